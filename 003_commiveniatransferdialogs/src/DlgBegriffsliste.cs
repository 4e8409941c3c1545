/*
 * Lets the user pick one term from the list MiveniaAccessLayer holds for the given DbFunktion.
 * Kategorien and Orte each choose their own list and title, and any other value falls back to
 * Schlagworte. The choice is confirmed by OK or a double-click and read through SelectedValue.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.transfer.core;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Lets the user pick a keyword, category or place of the archive.
    /// </summary>
    public class DlgBegriffsliste : Form
    {
        private readonly ListBox listBegriffe = new ListBox();

        public DlgBegriffsliste(MiveniaAccessLayer.DbFunktion funktion)
        {
            Text = funktion == MiveniaAccessLayer.DbFunktion.Kategorien ? "Kategorie auswählen"
                 : funktion == MiveniaAccessLayer.DbFunktion.Orte ? "Ort auswählen" : "Schlagwort auswählen";
            ClientSize = new Size(300, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            listBegriffe.SetBounds(10, 10, 280, 310);
            listBegriffe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            var begriffe = funktion == MiveniaAccessLayer.DbFunktion.Kategorien ? MiveniaAccessLayer.Kategorien
                         : funktion == MiveniaAccessLayer.DbFunktion.Orte ? MiveniaAccessLayer.Orte : MiveniaAccessLayer.Schlagworte;
            // Empty strings are left out so no blank line can be picked.
            listBegriffe.Items.AddRange(begriffe.Where(b => b.Length > 0).Cast<object>().ToArray());
            // Setting DialogResult on a modal form closes it; a double-click with no selection
            // does nothing.
            listBegriffe.DoubleClick += (s, e) => { if (listBegriffe.SelectedItem != null) DialogResult = DialogResult.OK; };
            // The form keeps a sizable border, so the buttons are anchored to the lower right and
            // the list to all sides.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 328), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(215, 328), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { listBegriffe, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string SelectedValue
        {
            // OK without a selection yields an empty string, never null.
            get { return listBegriffe.SelectedItem as string ?? string.Empty; }
        }
    }
}
