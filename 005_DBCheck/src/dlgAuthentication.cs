using System;
using System.Windows.Forms;
using Form1 = com.mivenia.administration.dbcheck.dialogs.DlgMain;

namespace DBCheck
{
    public partial class dlgAuthentication : Form
    {
        Form1 _parent;
        public dlgAuthentication(Form1 parent)
        {
            _parent = parent;
            InitializeComponent();
        }

        private void btnAnmelden_Click(object sender, EventArgs e)
        {
            // Passes the credentials straight to the parent form. Closes only after Authenticate
            // returns without throwing.
            _parent.Authenticate(txtKennung.Text, txtPasswort.Text);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
