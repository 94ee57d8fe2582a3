using System;
using System.Windows.Forms;

namespace Tag_v2
{
    public partial class frmTag_v2 : Form
    {
        public frmTag_v2()
        {
            // Attach tags only after this, so captions copy the designer text.
            InitializeComponent();
        }

        private void btn1_Click(object sender, EventArgs e)
        {

        }
    }
}
