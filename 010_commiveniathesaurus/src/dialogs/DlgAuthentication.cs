/*
 * Sign-in dialog: the login button hands the entered ID and password to the owning thesaurus
 * dialog and closes, while Cancel closes without handing anything over.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.thesaurus.dialogs {
    public partial class DlgAuthentication : Form {
        private readonly DlgThesaurus _parent;
        private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgAuthentication));

        public DlgAuthentication(DlgThesaurus parent) {
            using (LogManager.GetTracer(Logger)) {
                _parent = parent;
                InitializeComponent();
            }
        }

        private void BtnAnmeldenClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Authenticate is called before Close, so the credentials reach the parent while
                // this dialog still exists.
                _parent.Authenticate(txtKennung.Text, txtPasswort.Text);
                Close();
            }
        }

        private void BtnCancelClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                Close();
            }
        }
    }
}
