/*
 * A sign-in dialog that passes the entered id and password to the owning `DlgMain`'s
 * `Authenticate` and then closes. Cancel closes without calling it.
 */
using System;
using System.Windows.Forms;
using com.mivenia.administration.dbcheck.dialogs;

namespace DBCheck
{
    public partial class dlgAuthentication : Form
    {
        DlgMain _parent;
        public dlgAuthentication(DlgMain parent)
        {
            _parent = parent;
            InitializeComponent();
        }

        private void btnAnmelden_Click(object sender, EventArgs e)
        {
            _parent.Authenticate(txtKennung.Text, txtPasswort.Text);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
