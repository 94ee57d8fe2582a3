using System;
using System.Windows.Forms;
using SelleLin;

namespace Tag_v2
{
    public partial class frmTag_v2 : Form
    {
        public frmTag_v2()
        {
            // Attach tags only after this, so captions copy the designer text.
            InitializeComponent();
            Tag2.GetTagX(btn1).Xt_Click += b => btn1_Click(b, EventArgs.Empty);
        }

        // The designer's hook runs before the tag moves the state, so it sees Off or On and does
        // nothing; the tag's Xt_Click runs after, with Call or Stop to answer.
        private void btn1_Click(object sender, EventArgs e)
        {
            if (btn1.Xt_IsCall()) btn1.Xt_ON();
            else if (Tag2.GetTagX(btn1).State == Tag2.E_procState.Stop) btn1.Xt_Off();
        }
    }
}
