/*
 * Check list of social networks. The caller adds each provider through AddProvider before showing
 * the dialog, and after OK reads CountSelected and SelectedProviders. CheckOnClick makes a single
 * click toggle an item.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Lets the user tick the connected social networks a cross-posting goes to.
    /// </summary>
    public class DlgSelectSocialMediaProviders : Form
    {
        private readonly CheckedListBox listProviders = new CheckedListBox { CheckOnClick = true };

        public DlgSelectSocialMediaProviders()
        {
            Text = "Soziale Netzwerke auswählen";
            ClientSize = new Size(260, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            listProviders.SetBounds(10, 10, 240, 150);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(94, 168) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(175, 168) };
            Controls.AddRange(new Control[] { listProviders, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public void AddProvider(string provider)
        {
            // Every provider starts ticked, so the user unticks the ones to leave out.
            listProviders.Items.Add(provider, true);
        }

        public int CountSelected
        {
            get { return listProviders.CheckedItems.Count; }
        }

        public IEnumerable<string> SelectedProviders
        {
            // ToList returns a snapshot that later changes to the check boxes do not alter; the
            // cast holds because AddProvider adds only strings.
            get { return listProviders.CheckedItems.Cast<string>().ToList(); }
        }
    }
}
