/*
 * Manages up to eight image variants in the transfer dialog. The user adds variant boxes one at a
 * time and fills in a file format, size, colour space, category and keyword for each, then starts
 * creation. BtnCreateVariantsClick checks every entered category and keyword against the known
 * lists and the user's rights, then starts the first pass on _preProcessor with CreateVariante as
 * the per-image method. CreateVariantsCompleted handles the end of each pass: it loads the next
 * variant's settings by index and restarts the worker, so the passes run one after another. After
 * the last pass, the dialog's main settings are written back to _imageList and the marked items
 * can receive the original category and keyword. The passes share _idxVariantenErzeugung,
 * _countVarianten and the _varianten* fields that CreateVariante reads.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.core;

#endregion

namespace com.mivenia.transfer.dialogs
{
    public partial class DlgTransferMain : Form
    {
        #region private Methoden

        /// <summary>
        /// Shows the next variant box and lays it out below the previous one. The counter is raised
        /// before the switch, so the case number is the number of the box being revealed. The first
        /// call after start-up therefore reveals box 2.
        /// </summary>
        private void AddNewVariante()
        {
            using (LogManager.GetTracer(Logger))
            {
                _countVarianten++;
                // _anzahlVarianten is kept equal to _countVarianten after every addition.
                _anzahlVarianten = _countVarianten;
                // At 8 the add button is disabled, so no click handler can push the counter past
                // the last case of the switch.
                btnAddVariante.Enabled = _countVarianten < 8;

                // Only the new box is moved, to just below the box before it with a gap of
                // 10 pixels. Each step moves the delete button to the newest box, so only the
                // last variant can be removed. There is no case 1 because variant 1 is always
                // present.
                switch (_countVarianten)
                {
                    // Unlike the later cases, no delete button is switched here, because there is
                    // no earlier one to hide. Case 3 is the first to hide btnDeleteVariante2.
                    case 2:
                        // Example: if gbVariante1 has Top 20 and Height 150, gbVariante2 is placed
                        // at Top 180. Each later case chains off the box before it, so the boxes
                        // stack even if an earlier box has been resized.
                        gbVariante2.Top = gbVariante1.Top + gbVariante1.Height + 10;
                        gbVariante2.Visible = true;
                        break;

                    case 3:
                        gbVariante3.Top = gbVariante2.Top + gbVariante2.Height + 10;
                        btnDeleteVariante2.Visible = false;
                        btnDeleteVariante3.Visible = true;
                        gbVariante3.Visible = true;
                        break;

                    case 4:
                        gbVariante4.Top = gbVariante3.Top + gbVariante3.Height + 10;
                        btnDeleteVariante3.Visible = false;
                        btnDeleteVariante4.Visible = true;
                        gbVariante4.Visible = true;
                        break;

                    case 5:
                        gbVariante5.Top = gbVariante4.Top + gbVariante4.Height + 10;
                        btnDeleteVariante4.Visible = false;
                        btnDeleteVariante5.Visible = true;
                        gbVariante5.Visible = true;
                        break;

                    case 6:
                        gbVariante6.Top = gbVariante5.Top + gbVariante5.Height + 10;
                        btnDeleteVariante5.Visible = false;
                        btnDeleteVariante6.Visible = true;
                        gbVariante6.Visible = true;
                        break;

                    case 7:
                        gbVariante7.Top = gbVariante6.Top + gbVariante6.Height + 10;
                        btnDeleteVariante6.Visible = false;
                        btnDeleteVariante7.Visible = true;
                        gbVariante7.Visible = true;
                        break;

                    case 8:
                        gbVariante8.Top = gbVariante7.Top + gbVariante7.Height + 10;
                        btnDeleteVariante7.Visible = false;
                        btnDeleteVariante8.Visible = true;
                        gbVariante8.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs once per image path during a variant pass. It looks up the original image that
        /// belongs to the path. It then passes both paths to the access layer together with the
        /// category, keyword and grouping flag currently loaded for the pass.
        /// </summary>
        private void CreateVariante(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                var originalPath = _imageList.GetOriginalImage(path);
                // _variantenKategorie and _variantenSchlagwort are read at call time. They must
                // already hold the current pass's values, which BtnCreateVariantsClick and
                // CreateVariantsCompleted set before each RunWorkerAsync.
                MiveniaAccessLayer.ErzeugeVariante(originalPath, path, _variantenKategorie, _variantenSchlagwort, _variantenGruppieren);
            }
        }

        /// <summary>
        /// Completion handler for one variant pass, assigned to _transMissionRunWorkerCompleted by
        /// BtnCreateVariantsClick. It either starts the next pass or, after the last one, restores
        /// the dialog's normal settings.
        /// </summary>
        private void CreateVariantsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Example with three variants: the click starts pass 1. The completions then raise
                // the index to 2, 3 and finally 4. Because 4 is greater than 3, the else branch
                // runs, so the worker runs exactly three times.
                _idxVariantenErzeugung++;
                if (_idxVariantenErzeugung <= _countVarianten)
                {
                    // The status text uses the 1-based pass number, such as "2.
                    // Variantendurchlauf".
                    StatusMessage = _idxVariantenErzeugung + ". Variantendurchlauf";
                    ShowProgressbar();

                    // The colour space is stored both in _farbraumConvert and on _imageList. The
                    // format and size come from the variant's combo boxes by the same index.
                    _farbraumConvert = GetFarbraum(_idxVariantenErzeugung);
                    _imageList.Farbraum = _farbraumConvert;
                    _imageList.Dateiformat = DateiFormat(_idxVariantenErzeugung);
                    _imageList.Dateigroesse = DateiGroesse(_idxVariantenErzeugung);

                    _variantenKategorie = Kategorie(_idxVariantenErzeugung);
                    _variantenSchlagwort = Schlagwort(_idxVariantenErzeugung);

                    // Restarting the worker from inside its own completion handler is what chains
                    // the passes. If this call is removed, creation stops after the first variant.
                    _preProcessor.RunWorkerAsync();
                }
                else
                {
                    // The settings that the click handler overwrote for the variant run are taken
                    // back from the main controls here. This includes compression, encryption, the
                    // original-file-name flag and the per-variant format, size and colour space.
                    StatusMessage = _countVarianten +
                                    " unterschiedliche Varianten erfolgreich erzeugt.";
                    _imageList.Dateiformat = comboDateiformat.Text;
                    _imageList.Dateigroesse = comboDateigroesse.Text;
                    _farbraumConvert = ConvertStringToFarbraum(comboFarbraum.Text);
                    _imageList.Farbraum = _farbraumConvert;
                    _imageList.Verschluesseln = chkCrypt.Checked;
                    _imageList.OriginalDateinamenVerwenden = chkUseOriginalFileNames.Checked;
                    UseCompression = chkKomprimiert.Checked;
                    // MarkItems runs after the settings are restored, so any marking uses the
                    // normal export configuration rather than the last variant's.
                    _imageList.MarkItems();

                    // Labelling is skipped only when both the original keyword and the original
                    // category are empty. If either one is filled, the call is made.
                    if (!string.IsNullOrEmpty(txtSchlagwortOriginal.Text)
                        || !string.IsNullOrEmpty(txtKategorieOriginal.Text))
                    {
                        // Only the keyword and category arguments carry values. The other four are
                        // passed as empty strings.
                        MiveniaAccessLayer.MarkierteBeschriften("", "", "", txtSchlagwortOriginal.Text,
                                                               txtKategorieOriginal.Text, "");
                    }
                }
            }
        }

        /// <summary>
        /// Maps a 1-based variant number to the text of that variant's size combo box. For example,
        /// 3 returns _cbDateiGroesseVariante3.Text.
        /// </summary>
        private string DateiGroesse(int idx)
        {
            switch (idx)
            {
                case 1:
                    {
                        return _cbDateiGroesseVariante1.Text;
                    }
                case 2:
                    {
                        return _cbDateiGroesseVariante2.Text;
                    }
                case 3:
                    {
                        return _cbDateiGroesseVariante3.Text;
                    }
                case 4:
                    {
                        return _cbDateiGroesseVariante4.Text;
                    }
                case 5:
                    {
                        return _cbDateiGroesseVariante5.Text;
                    }
                case 6:
                    {
                        return _cbDateiGroesseVariante6.Text;
                    }
                case 7:
                    {
                        return _cbDateiGroesseVariante7.Text;
                    }
                case 8:
                    {
                        return _cbDateiGroesseVariante8.Text;
                    }
                // Reached for 0, negative values or anything above 8. The else branch of
                // CreateVariantsCompleted takes over before the index can exceed _countVarianten,
                // so that path never gets here.
                default:
                    {
                        return "Original";
                    }
            }
        }

        /// <summary>
        /// Same 1-to-8 mapping as DateiGroesse, but reading the file-format combo boxes. Unknown
        /// indexes fall back to "Original".
        /// </summary>
        private string DateiFormat(int idx)
        {
            switch (idx)
            {
                case 1:
                    {
                        return _cbDateFormatVariante1.Text;
                    }
                case 2:
                    {
                        return _cbDateFormatVariante2.Text;
                    }
                case 3:
                    {
                        return _cbDateFormatVariante3.Text;
                    }
                case 4:
                    {
                        return _cbDateFormatVariante4.Text;
                    }
                case 5:
                    {
                        return _cbDateFormatVariante5.Text;
                    }
                case 6:
                    {
                        return _cbDateFormatVariante6.Text;
                    }
                case 7:
                    {
                        return _cbDateFormatVariante7.Text;
                    }
                case 8:
                    {
                        return _cbDateFormatVariante8.Text;
                    }
                default:
                    {
                        return "Original";
                    }
            }
        }

        /// <summary>
        /// Reads the colour-space combo box for the given variant and converts its text with
        /// ConvertStringToFarbraum. Indexes outside 1 to 8 yield Farbraum.Original without any
        /// conversion.
        /// </summary>
        private Farbraum GetFarbraum(int idx)
        {
            switch (idx)
            {
                case 1:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante1.Text);
                    }
                case 2:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante2.Text);
                    }
                case 3:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante3.Text);
                    }
                case 4:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante4.Text);
                    }
                case 5:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante5.Text);
                    }
                case 6:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante6.Text);
                    }
                case 7:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante7.Text);
                    }
                case 8:
                    {
                        return ConvertStringToFarbraum(cbFarbraumVariante8.Text);
                    }
                default:
                    {
                        return Farbraum.Original;
                    }
            }
        }

        /// <summary>
        /// Returns the keyword text box contents for variants 1 to 8. Any other index gives an
        /// empty string, which CheckBegriff-style callers treat as "no keyword".
        /// </summary>
        private string Schlagwort(int idx)
        {
            switch (idx)
            {
                case 1:
                    {
                        return txtWortVariante1.Text;
                    }
                case 2:
                    {
                        return txtWortVariante2.Text;
                    }
                case 3:
                    {
                        return txtWortVariante3.Text;
                    }
                case 4:
                    {
                        return txtWortVariante4.Text;
                    }
                case 5:
                    {
                        return txtWortVariante5.Text;
                    }
                case 6:
                    {
                        return txtWortVariante6.Text;
                    }
                case 7:
                    {
                        return txtWortVariante7.Text;
                    }
                case 8:
                    {
                        return txtWortVariante8.Text;
                    }
                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// Returns the category text box contents for variants 1 to 8. Any other index gives an
        /// empty string.
        /// </summary>
        private string Kategorie(int idx)
        {
            switch (idx)
            {
                case 1:
                    {
                        return txtKategorieVariante1.Text;
                    }
                case 2:
                    {
                        return txtKategorieVariante2.Text;
                    }
                case 3:
                    {
                        return txtKategorieVariante3.Text;
                    }
                case 4:
                    {
                        return txtKategorieVariante4.Text;
                    }
                case 5:
                    {
                        return txtKategorieVariante5.Text;
                    }
                case 6:
                    {
                        return txtKategorieVariante6.Text;
                    }
                case 7:
                    {
                        return txtKategorieVariante7.Text;
                    }
                case 8:
                    {
                        return txtKategorieVariante8.Text;
                    }
                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// Decides whether a term typed by the user may be used. An empty term or one already in
        /// lstBegriffe passes. A new term passes only if the user holds the matching tree right;
        /// otherwise a message is shown and false is returned.
        /// </summary>
        private static bool CheckBegriff(string begriff2Check, ICollection<string> lstBegriffe, bool kategorie)
        {
            using (LogManager.GetTracer(Logger))
            {
                // List<string>.Contains uses ordinal, case-sensitive comparison. For example,
                // "natur" is treated as new when the list holds only "Natur", so it needs the
                // creation right.
                if (begriff2Check.Length > 0 && !lstBegriffe.Contains(begriff2Check))
                {
                    // The kategorie flag chooses which right is checked and which message is
                    // shown. Category terms require CurrentUserMayChangeKategoriebaum, and keyword
                    // terms require CurrentUserMayChangeSchlagwortbaum.
                    if (kategorie)
                    {
                        if (!MiveniaAccessLayer.CurrentUserMayChangeKategoriebaum)
                        {
                            XMessageBox.Show("Es wurde eine neue Kategorie eingegeben." + Environment.NewLine +
                                             Environment.NewLine +
                                             "Sie verfügen aktuell aber nicht über das Recht, Kategorien anzulegen." +
                                             Environment.NewLine + "Die Kategorie " + begriff2Check +
                                             " kann darum nicht gespeichert werden." +
                                             Environment.NewLine + Environment.NewLine +
                                             "Bitte entfernen Sie die Kategorie, wählen Sie eine existierende Kategorie aus, " +
                                             Environment.NewLine +
                                             "oder beantragen Sie die Berechtigung 'CLASSIC-USR-Kategoriebaum'" +
                                             Environment.NewLine + "und versuchen es anschließend erneut.",
                                             "Fehlende Berechtigung für Kategorien", MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk, false);
                            // Returning false makes BtnCreateVariantsClick stop before anything is
                            // started. The user sees at most one such message per click.
                            return false;
                        }
                    }
                    else
                    {
                        if (!MiveniaAccessLayer.CurrentUserMayChangeSchlagwortbaum)
                        {
                            XMessageBox.Show("Es wurde ein neues Schlagwort eingegeben." + Environment.NewLine +
                                             Environment.NewLine +
                                             "Sie verfügen aktuell aber nicht über das Recht, Schlagworte anzulegen." +
                                             Environment.NewLine + "Das Schlagwort " + begriff2Check +
                                             " kann darum nicht gespeichert werden." +
                                             Environment.NewLine + Environment.NewLine +
                                             "Bitte entfernen Sie das Schlagwort, wählen Sie ein existierendes Schlagwort aus, " +
                                             Environment.NewLine +
                                             "oder beantragen Sie die Berechtigung 'CLASSIC-USR-Schlagwortbaum' " +
                                             Environment.NewLine + "und versuchen es anschließend erneut.",
                                             "Fehlende Berechtigung für Schlagworte", MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk, false);
                            return false;
                        }
                    }
                }
                // Also reached for new terms when the user does have the right. The term is then
                // accepted as is, and nothing is created here.
                return true;
            }
        }

        #endregion

        #region Event-Handler

        /// <summary>
        /// Starts variant creation. It validates all categories, then all keywords, asks for
        /// confirmation, wires this partial's methods into the transmission fields and launches
        /// pass 1.
        /// </summary>
        private void BtnCreateVariantsClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The access layer's categories are copied into a List once, so all nine
                // CheckBegriff calls below search the same snapshot.
                var kategorieList = new List<string>();
                foreach (var kategorie in MiveniaAccessLayer.Kategorien)
                {
                    kategorieList.Add(kategorie);
                }
                // The checks cover the original box and all eight variant boxes, whatever
                // _countVarianten is. Text left in a box that is not shown is still validated and
                // can block the start.
                if (!CheckBegriff(txtKategorieOriginal.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante1.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante2.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante3.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante4.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante5.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante6.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante7.Text, kategorieList, true))
                {
                    return;
                }
                if (!CheckBegriff(txtKategorieVariante8.Text, kategorieList, true))
                {
                    return;
                }

                // Keywords are checked only after every category has passed, so a category problem
                // is always reported first.
                var schlagList = new List<string>();
                foreach (var schlagwort in MiveniaAccessLayer.Schlagworte)
                {
                    schlagList.Add(schlagwort);
                }

                if (!CheckBegriff(txtSchlagwortOriginal.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante1.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante2.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante3.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante4.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante5.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante6.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante7.Text, schlagList, false))
                {
                    return;
                }
                if (!CheckBegriff(txtWortVariante8.Text, schlagList, false))
                {
                    return;
                }

                // This is set before the confirmation dialog, so it stays false even if the user
                // declines. Only the final branch of CreateVariantsCompleted restores it from
                // chkKomprimiert.
                UseCompression = false;

                // Everything below runs only if this summary dialog returns true. Otherwise the
                // click ends with the export flags untouched.
                if (ZusammenfassendeMeldung("Erzeugen von Datenbank-Varianten", false, true))
                {
                    // Encryption, PAI export and original file names are switched off for the
                    // variant run. CreateVariantsCompleted restores encryption and original file
                    // names from their check boxes, but PaiExport is not set back there.
                    _imageList.Verschluesseln = false;
                    _imageList.PaiExport = false;
                    _imageList.OriginalDateinamenVerwenden = false;

                    _preProcessor2NdStep = _transmissionService;

                    // These two assignments redirect the shared transmission fields to this file's
                    // per-image method and completion handler. The index must start at 1 so that
                    // the completion handler's increment moves on to variant 2.
                    _transMissionRunWorkerCompleted = CreateVariantsCompleted;
                    _transmissionMethod = CreateVariante;
                    _idxVariantenErzeugung = 1;

                    ShowProgressbar();

                    // The first pass loads variant 1's settings the same way
                    // CreateVariantsCompleted loads the later ones. Here the colour space goes
                    // only into _farbraumConvert.
                    _farbraumConvert = GetFarbraum(_idxVariantenErzeugung);
                    _imageList.Dateiformat = DateiFormat(_idxVariantenErzeugung);
                    _imageList.Dateigroesse = DateiGroesse(_idxVariantenErzeugung);

                    _variantenKategorie = Kategorie(_idxVariantenErzeugung);
                    _variantenSchlagwort = Schlagwort(_idxVariantenErzeugung);

                    // Category and keyword are fixed in the fields before the worker starts,
                    // because CreateVariante reads them while the worker runs.
                    _preProcessor.RunWorkerAsync();
                }
            }
        }
        /// <summary>
        /// Each delete handler passes its own box and the delete button of the box before it. This
        /// is the button AddNewVariante hid when this box was added.
        /// </summary>
        private void BtnDeleteVariante8Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante8, btnDeleteVariante7);
            }
        }

        private void BtnDeleteVariante7Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante7, btnDeleteVariante6);
            }
        }

        private void BtnDeleteVariante6Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante6, btnDeleteVariante5);
            }
        }

        private void BtnDeleteVariante5Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante5, btnDeleteVariante4);
            }
        }

        private void BtnDeleteVariante4Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante4, btnDeleteVariante3);
            }
        }

        private void BtnDeleteVariante3Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisableVarainte(gbVariante3, btnDeleteVariante2);
            }
        }

        private void BtnDeleteVariante2Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // For box 2 no earlier delete button was hidden by AddNewVariante, so null is
                // passed instead of a button.
                DisableVarainte(gbVariante2, null);
            }
        }

        /// <summary>
        /// Opens the term list for the given database function as a modal dialog.
        /// </summary>
        private static void SelectBegriff(TextBox tb, MiveniaAccessLayer.DbFunktion func)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgBegriffsliste dlg = new DlgBegriffsliste(func);
                // The text box is changed only when the dialog returns OK. Cancelling or closing
                // it keeps whatever the user had typed.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    tb.Text = dlg.SelectedValue;
                }
            }
        }

        /// <summary>
        /// Each list button is tied to exactly one text box and one DbFunktion. When adding or
        /// renumbering variants, the button, text box and Kategorien/Schlagworte pairing must be
        /// kept in step.
        /// </summary>
        private void BtnListKategorienV1Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante1, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV1Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante1, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV2Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante2, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV2Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante2, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV3Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante3, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV3Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante3, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV4Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante4, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV4Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante4, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV5Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante5, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV5Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante5, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV6Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante6, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV6Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante6, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV7Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante7, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV7Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante7, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        private void BtnListKategorienV8Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieVariante8, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnListWorteV8Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtWortVariante8, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        /// <summary>
        /// The original category and keyword boxes use the same picker. Their values are only used
        /// in the final labelling step of CreateVariantsCompleted.
        /// </summary>
        private void BtnKategorieOriginalClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtKategorieOriginal, MiveniaAccessLayer.DbFunktion.Kategorien);
            }
        }

        private void BtnSchlagwortOriginalClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectBegriff(txtSchlagwortOriginal, MiveniaAccessLayer.DbFunktion.Schlagworte);
            }
        }

        /// <summary>
        /// Keeps _variantenGruppieren in step with the check box.
        /// </summary>
        private void ChkVariantenGruppierenCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // CreateVariante reads this field on every call, so toggling the box while a run
                // is in progress affects the images processed after the change.
                _variantenGruppieren = chkVariantenGruppieren.Checked;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Replaces the extension of completePath in place. newExtension must carry its own dot:
        /// "C:\bilder\a.tif" with ".jpg" becomes "C:\bilder\a.jpg", while "jpg" would give
        /// "C:\bilder\ajpg".
        /// </summary>
        private static void ConvertExtension(ref string completePath, string newExtension)
        {
            var path = Path.GetDirectoryName(completePath);
            var filename = Path.GetFileNameWithoutExtension(completePath);
            // A bare file name such as "a.tif" has an empty directory part. It is therefore
            // rebuilt without Path.Combine and becomes "a.jpg".
            if (string.IsNullOrEmpty(path))
            {
                completePath = filename + newExtension;
            }
            else
            {
                // Only the last extension is dropped. For example, "x\b.tar.gz" with ".zip"
                // becomes "x\b.tar.zip".
                completePath = Path.Combine(path, filename + newExtension);
            }
        }

        #endregion
    }
}
