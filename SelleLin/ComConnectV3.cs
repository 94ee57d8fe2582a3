using System.Windows.Forms;

namespace SelleLin
    {
    /// <summary>
    /// The settings of one link: ConnectString is the port name (RS232), the device description
    /// (FTDI) or the resource name (VISA).
    /// </summary>
    public class ComConnectV3
        {
        public string Name = "";
        public ComUtilV3.eComTypes comType = ComUtilV3.eComTypes.RS232;
        public string ConnectString = "";
        public int BPS = 0;

        public ComConnectV3() { }
        public ComConnectV3(ComConnectV3 comcon) { Copy(comcon); }
        // The combo's items are ComConnectV3 entries.
        public ComConnectV3(ComboBox cmb) { Copy((ComConnectV3)cmb.SelectedItem); }

        public void Copy(ComConnectV3 comcon)
            {
            Name = comcon.Name;
            comType = comcon.comType;
            ConnectString = comcon.ConnectString;
            BPS = comcon.BPS;
            }
        }
    }
