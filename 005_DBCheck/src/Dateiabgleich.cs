/*
 * Shows two checkable lists handed in by the caller and lets the user act on them in bulk. The
 * left list holds file paths: selecting one decodes it into the `_image` preview, and checked
 * entries can be deleted from disk or moved to a chosen folder. The right list holds image
 * entries: selecting one fetches its attributes through `getImgAttr` into the description label,
 * and checked entries are removed from the database through `DeleteImage`. Each bulk action
 * detaches that list's selection handler while it runs and removes only the entries it has
 * processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.Codec;

namespace DBCheck
{
    public partial class Dateiabgleich : Form
    {
        /// <summary>
        /// `lstMissing` fills the right list and `lstUnknown` the left one, in order and with
        /// duplicates kept. The `foreach` casts each element to string, so any non-string element
        /// throws `InvalidCastException`.
        /// </summary>
        public Dateiabgleich(ArrayList lstMissing, ArrayList lstUnknown)
        {
            try { InitializeComponent(); }
            catch (System.Exception) { };

            // The designer sets `KeyPreview`, so Escape closes the form even while a list has
            // focus.
            KeyDown += new KeyEventHandler(Dateiabgleich_KeyDown);

            foreach (string element in lstMissing)
            {
                chkLstFehlende.Items.Add(element);
            }
            foreach (string element in lstUnknown)
            {
                chkLstUeberfluessige.Items.Add(element);
            }
        }


        void Dateiabgleich_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void chkLstUeberfluessige_SelectedIndexChanged(object sender, EventArgs e)
        {
            // `SelectedItem` is null when nothing is selected, for example after entries were
            // removed; the preview is then left as it is.
            string imgName = (string)chkLstUeberfluessige.SelectedItem;
            if (imgName != null)
                try
                {
                    // The entry is opened as a file path as it stands; a relative path resolves
                    // against the current directory.
                    using (FileStream inStream = new FileStream(imgName, FileMode.Open,
                         FileAccess.Read))
                    {
                        ImageDecoder decoder = null;
                        try
                        {
                            // The decoder is chosen from the stream's content. If detection
                            // throws, `RawDecoder` is used instead.
                            decoder = RegisteredDecoders.GetDecoder(inStream);
                        }
                        catch
                        {
                            decoder = new RawDecoder();
                        }
                        // Detection reads from the stream, so it is rewound before decoding starts
                        // at the first byte.
                        inStream.Position = 0;
                        try
                        {
                            // Bild mit dem gefundenen Decoder aus dem Stream lesen
                            _image.Image = decoder.Read(inStream, null);
                            inStream.Close();
                            inStream.Dispose();
                        }
                        catch (Exception)
                        {
                            // A stream that no decoder can read clears the preview instead of
                            // showing the previous image.
                            _image.Image = null;
                        }
                    }
                }
                catch (Exception)
                {
                    // A file that is gone or cannot be read clears the preview as well.
                    _image.Image = null;
                }
        }

        private void chkLstFehlende_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every output is initialised because C# requires definite assignment for arguments
            // passed by `ref`.
            string strDesk = "";
            string strCat = "";
            string strPlace = "";
            string strBez = "";
            string strImgDat = "";
            string strKopf = "";
            string strBes = "";
            string strAction = "";
            string strTakenAt = "";
            string strTransDat = "";
            string strEinfDat = "";

            int iZoom = 0;
            int iImgType = 0;

            string strTransUser = "";
            string strExLib = "";
            string strVH = "";
            string strVV = "";
            string strVF = "";
            string strRH = "";
            string strRV = "";
            string strRF = "";
            string strRO = "";
            string strGH = "";
            string strGV = "";
            string strGF = "";
            string strGO = "";
            string strNGH = "";
            string strNGV = "";
            string strNGF = "";
            string strNGO = "";
            string strPosX = "";
            string strPosY = "";
            string strKorr = "";
            string strRotAngl = "";
            string strEprel = "";
            string strEpWsRel = "";
            string strKZ = "";

            int _Publ = 0;
            int _ExtPubl = 0;
            long _NrInCat = 0;

            int iAttr1 = 0;
            int iAttr2 = 0;
            int iAttr3 = 0;
            int iAttr4 = 0;
            int iAttr5 = 0;

            long exList = 0;
            long imgId = 0;
            long lAttr = 0;

            int iRes = 0;
            string strImgPath = (string)chkLstFehlende.SelectedItem;
            if (strImgPath != null)
            {
                // `getImgAttr` fills all these variables by `ref`. Only seven of them are shown to
                // the user.
                iRes = mivenia.mivenia32.getImgAttr(
                            strImgPath,
                            ref strDesk,
                            ref strCat,
                            ref strPlace,
                            ref strBez,
                            ref strImgDat,
                            ref strKopf,
                            ref strBes,
                            ref strAction,
                            ref strTakenAt,
                            ref strTransDat,
                            ref strEinfDat,
                            ref iZoom,
                            ref iImgType,
                            ref strTransUser,
                            ref strExLib,
                            ref strVH,
                            ref strVV,
                            ref strVF,
                            ref strRH,
                            ref strRV,
                            ref strRF,
                            ref strRO,
                            ref strGH,
                            ref strGV,
                            ref strGF,
                            ref strGO,
                            ref strNGH,
                            ref strNGV,
                            ref strNGF,
                            ref strNGO,
                            ref strPosX,
                            ref strPosY,
                            ref strKorr,
                            ref strRotAngl,
                            ref strEprel,
                            ref strEpWsRel,
                            ref strKZ,
                            ref _Publ,
                            ref _ExtPubl,
                            ref _NrInCat,
                            ref iAttr1,
                            ref iAttr2,
                            ref iAttr3,
                            ref iAttr4,
                            ref iAttr5,
                            ref exList,
                            ref imgId,
                            ref lAttr
                            );

                // Only a result of 0 updates the label. Any other result leaves the text from the
                // previous selection in place.
                if (iRes == 0)
                {
                    // Empty fields are left out. With only places "Bonn" and image date "2001"
                    // set, the label reads "Orte: Bonn - Bilddatum: 2001 - ".
                    lblBeschreibung.Text =
                        CvtAusgabe("Schlagworte", strDesk) +
                        CvtAusgabe("Kategorien", strCat) +
                        CvtAusgabe("Orte", strPlace) +
                        CvtAusgabe("Personen", strBez) +
                        CvtAusgabe("Beschreibung", strKopf) +
                        CvtAusgabe("Einfügedatum", strEinfDat) +
                        CvtAusgabe("Bilddatum", strImgDat);
                }

            }
        }

        /// <summary>
        /// Returns an empty string for an empty `Val`, so the field is skipped. Otherwise it
        /// returns a label-value pair with a trailing separator, e.g. ("Orte", "Bonn") gives "Orte:
        /// Bonn - ". `Val.Length` needs a non-null `Val`.
        /// </summary>
        private string CvtAusgabe(string Kat, string Val)
        {
            if (Val.Length > 0)
                return Kat + ": " + Val + " - ";
            return "";
        }

        /// <summary>
        /// This and the three handlers below check or uncheck every entry by index; on an empty
        /// list the loop does nothing.
        /// </summary>
        private void btnAlleUeberfluessige_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkLstUeberfluessige.Items.Count; i++)
            {
                chkLstUeberfluessige.SetItemChecked(i, true);
            }
        }

        private void btnKeineUeberfluessige_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkLstUeberfluessige.Items.Count; i++)
            {
                chkLstUeberfluessige.SetItemChecked(i, false);
            }
        }

        private void btnAlleFehlende_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkLstFehlende.Items.Count; i++)
            {
                chkLstFehlende.SetItemChecked(i, true);
            }
        }

        private void btnKeineFehlenden_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chkLstFehlende.Items.Count; i++)
            {
                chkLstFehlende.SetItemChecked(i, false);
            }
        }

        private void btnDeleteSelectedUeberfluessige_Click(object sender, EventArgs e)
        {
            // Counts checked entries, not the highlighted selection; with none checked, nothing
            // happens and no prompt appears.
            int anzSelected = chkLstUeberfluessige.CheckedItems.Count;
            if (anzSelected > 0)
            {
                if (MessageBox.Show("Möchten Sie die ausgewählten " + anzSelected.ToString() +
                    " Dateien löschen ? ", "Überflüssige Dateien löschen",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removing entries can change the selection and fire this handler, which would
                    // try to open files that were just deleted.
                    chkLstUeberfluessige.SelectedIndexChanged -= new EventHandler(chkLstUeberfluessige_SelectedIndexChanged);
                    _image.Image = null;
                    // Collects the paths deleted successfully so they can be removed from the list
                    // after the enumeration ends.
                    List<string> itemList = new List<string>();
                    try
                    {
                        foreach (string checkedItem in chkLstUeberfluessige.CheckedItems)
                        {
                            File.SetAttributes(checkedItem, FileAttributes.Normal);    // so kann man auch read-only-files löschen
                            File.Delete(checkedItem);
                            itemList.Add(checkedItem);   //wegen Fehlermeldung > Collection was modified...
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failure ends the loop, so later checked files are neither
                        // deleted nor removed from the list.
                        MessageBox.Show("Beim Löschen ist ein Fehler aufgetreten: \n" + ex.Message, "Löschen überflüssiger Dateien");
                    }
                    finally
                    {
                        // Runs on success and on failure alike: only files that were actually
                        // deleted leave the list, and the handler is always reattached.
                        foreach (string itemString in itemList)
                        {
                            chkLstUeberfluessige.Items.Remove(itemString);
                        }
                        chkLstUeberfluessige.SelectedIndexChanged += new EventHandler(chkLstUeberfluessige_SelectedIndexChanged);
                    }
                }
            }
        }

        private void btnMoveSelectedUeberfluessige_Click(object sender, EventArgs e)
        {
            int anzSelected = chkLstUeberfluessige.CheckedItems.Count;
            if (anzSelected > 0)
            {
                if (MessageBox.Show("Möchten Sie die ausgewählten " + anzSelected.ToString() +
                    " Dateien verschieben ? ", "Überflüssige Dateien verschieben",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // Cancelling the folder dialog ends the action with no file touched.
                    folderBrowserDialog.Description = "Bitte wählen das Verzeichnis, in das die Dateien verschoben werden sollen.";
                    folderBrowserDialog.ShowNewFolderButton = true;
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {

                        chkLstUeberfluessige.SelectedIndexChanged -= new EventHandler(chkLstUeberfluessige_SelectedIndexChanged);
                        _image.Image = null;
                        string moveTarget = folderBrowserDialog.SelectedPath;
                        List<string> itemList = new List<string>();
                        try
                        {
                            foreach (string checkedItem in chkLstUeberfluessige.CheckedItems)
                            {
                                File.SetAttributes(checkedItem, FileAttributes.Normal);    // so kann man auch read-only-files verschieben
                                // Keeps the file name and swaps the folder, e.g. "C:\a\b.jpg"
                                // moved to "D:\x" becomes "D:\x\b.jpg". `File.Move` throws if that
                                // target already exists, which ends the loop through the catch
                                // below.
                                File.Move(checkedItem, Path.Combine(moveTarget, Path.GetFileName(checkedItem)));
                                itemList.Add(checkedItem);   //wegen Fehlermeldung > Collection was modified...
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Beim Verschieben ist ein Fehler aufgetreten: \n" + ex.Message, "Verschieben überflüssiger Dateien");
                        }
                        finally
                        {
                            foreach (string itemString in itemList)
                            {
                                chkLstUeberfluessige.Items.Remove(itemString);
                            }
                            chkLstUeberfluessige.SelectedIndexChanged += new EventHandler(chkLstUeberfluessige_SelectedIndexChanged);
                        }
                    }
                }
            }
        }

        private void btnDeleteFromDB_Click(object sender, EventArgs e)
        {
            int anzSelected = chkLstFehlende.CheckedItems.Count;
            if (anzSelected > 0)
            {
                if (MessageBox.Show("Möchten Sie die ausgewählten " + anzSelected.ToString() +
                    " Bilder aus der Datenbank entfernen ? ", "Fehlende Bilder aus der Datenbank entfernen",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The handler is detached so that removing entries does not reload attributes,
                    // and the stale description is cleared.
                    chkLstFehlende.SelectedIndexChanged -= new EventHandler(chkLstFehlende_SelectedIndexChanged);
                    lblBeschreibung.Text = "";
                    List<string> itemList = new List<string>();
                    foreach (string checkedItem in chkLstFehlende.CheckedItems)
                    {
                        uint imgID = 0;
                        try
                        {
                            // The id is the text after the first character, cut at the first dot.
                            // For example "a123.tif" becomes "123.tif", then "123", then 123.
                            // Empty or non-numeric text throws inside the try and leaves `imgID`
                            // at 0.
                            string numString = checkedItem.Substring(1);
                            if (numString.Contains("."))
                            {
                                int offset = numString.IndexOf('.');
                                numString = numString.Substring(0, offset);
                            }
                            imgID = uint.Parse(numString);
                        }
                        catch (Exception)
                        {
                        }
                        // An id of 0, from a failed parse or a literal zero, skips the database
                        // call. The entry is still removed from the list below.
                        if (imgID > 0)
                        {
                            mivenia.mivenia32.DeleteImage(imgID);
                        }
                        itemList.Add(checkedItem);   //wegen Fehlermeldung > Collection was modified...
                    }
                    foreach (string itemString in itemList)
                    {
                        chkLstFehlende.Items.Remove(itemString);
                    }
                    chkLstFehlende.SelectedIndexChanged += new EventHandler(chkLstFehlende_SelectedIndexChanged);
                }
            }
        }
    }
}
