/*
 * Lets the user set up a picture signature: where its text comes from, a TrueType font taken from
 * a folder, a colour, a background, a size, and a placement given either as a 3x3 grid cell or as
 * X/Y percent offsets. These settings are stored as HKCU registry values. The constructor hooks up
 * owner drawing for the colour list and the Load handler. DlgSignaturLoad copies every stored
 * value, or its default, into the controls. Setting those controls raises the same change handlers
 * a user would, which normalize the numbers and keep the OK button's enabled state up to date.
 * BtnOKClick saves everything through WriteToRegistry, while Cancel writes nothing. The colour is
 * kept as three flag fields that the colour combo handler and SelectColor keep in step, and the
 * nine gravity check boxes are forced to act as a single choice by SetGravity.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;

namespace com.mivenia.transfer.dialogs
{
    public partial class DlgSignatur : System.Windows.Forms.Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgSignatur));
        /// <summary>
        /// Registry path under HKCU that both DlgSignaturLoad and WriteToRegistry use. If this path
        /// or any value name below changes, settings saved earlier are no longer found and the
        /// defaults apply instead.
        /// </summary>
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string SigUseTextKey = "SigUseText";
        private const string SigTextKey = "SigText";
        private const string SigFontPathKey = "SigFontPath";
        private const string SigFontKey = "SigFont";
        private const string SigGravityKey = "SigGravity";
        private const string SigSizeKey = "SigSize";
        private const string SigLeftKey = "SigLeft";
        private const string SigTopKey = "SigTop";

        /// <summary>
        /// Background value: 0, 1 and 2 match the cbHintergrund items "ohne", "hell" and "dunkel".
        /// Load maps the number to the item, and saving writes the selected index.
        /// </summary>
        private const string SigBackGrndKey = "SigBackGrnd";
        private const string SigRedKey = "SigRed";
        private const string SigGreenKey = "SigGreen";
        private const string SigBlueKey = "SigBlue";

        /// <summary>
        /// Colour of the signature as three components. Once the colour combo has been used they
        /// hold only 0 or 1 each. They are written to SigRed, SigGreen and SigBlue when OK is
        /// pressed.
        /// </summary>
        private int _red;
        private int _green;
        private int _blue;

        public DlgSignatur()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The controls must exist before the DrawItem handler can be attached. cbColor is
                // OwnerDrawFixed, so without ComboColorDrawItem its item text would not be
                // painted.
                InitializeComponent();
                cbColor.DrawItem += ComboColorDrawItem;
                // Filling is deferred to Load, so the registry values are read each time the form
                // is shown.
                Load += DlgSignaturLoad;
            }
        }
        /// <summary>
        ///Die Werte in die GUI-Felder einlesen
        /// </summary>
        private void DlgSignaturLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ApplyToolTips();
                // Any stored value other than the three known words falls back to the plain text
                // mode, the same as a missing value.
                string sigUseText = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigUseTextKey, @"text");
                switch (sigUseText)
                {
                    case "text":
                        rdSignaturText.Checked = true;
                        break;
                    case "autor":
                        rdSignaturAutor.Checked = true;
                        break;
                    case "kombination":
                        rdSignaturKombination.Checked = true;
                        break;
                    default:
                        rdSignaturText.Checked = true;
                        break;
                }

                txtSignaturText.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigTextKey, "");

                string fontsPath = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigFontPathKey, "");
                // Both an empty value and a folder that no longer exists end in the system Fonts
                // folder. This guarantees that FillFontsToCombo gets an existing directory, since
                // Directory.GetFiles would otherwise throw.
                if (string.IsNullOrEmpty(fontsPath))
                {
                    //default sonst
                    Logger.Info("Kein Fontpfad angegeben, verwende Windows-Fonts als default");
                    UpdateFontsFolder();
                }
                else
                {
                    txtVerzeichnisFonts.Text = fontsPath;
                    if (!Directory.Exists(fontsPath))
                    {
                        Logger.Warn("Angegebener Font-Pfad ist nicht korrekt, verwende Windows Standard.");
                        UpdateFontsFolder();
                    }
                }

                // The combo must be filled before the stored font name is applied, so that the
                // name can select a matching entry.
                FillFontsToCombo(txtVerzeichnisFonts.Text);

                string fontname = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigFontKey, "");
                if (!string.IsNullOrEmpty(fontname))
                {
                    cbFont.Text = fontname;
                }

                // z.B. 7
                int gravity = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigGravityKey, 0);
                // Gravity 0, the default, or any value outside 1 to 9 leaves every grid box
                // unchecked. GetGravity would then save 1.
                SetGravity(gravity);
                // Setting the text raises TxtPercentChanged, which normalizes the value and runs
                // EnableOK.
                txtSizePercent.Text = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigSizeKey, 50).ToString(CultureInfo.InvariantCulture);
                int left = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigLeftKey, 0);
                int top = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigTopKey, 0);
                // CheckPercentage never keeps a 0 in an offset box, so both offsets being 0 means
                // no offsets were entered. That case selects grid mode.
                if (left == 0 && top == 0)
                {
                    // Checking this raises RdPostionCheckedChanged, which disables and clears the
                    // offset boxes.
                    rdPostion.Checked = true;
                }
                else
                {
                    // Each assignment runs CheckPercentage. For example, a stored -5 turns into an
                    // empty box. The texts are set before rdOffset is checked, and checking
                    // rdOffset only enables the offset group, so the texts survive.
                    txtOffsetX.Text = left.ToString(CultureInfo.InvariantCulture);
                    txtOffsetY.Text = top.ToString(CultureInfo.InvariantCulture);
                    rdOffset.Checked = true;
                }

                int background = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigBackGrndKey, 0);
                // Any number other than 0, 1 or 2 leaves the background combo without a selection.
                switch (background)
                {
                    case 0:
                        cbHintergrund.Text = "ohne";
                        break;
                    case 1:
                        cbHintergrund.Text = "hell";
                        break;
                    case 2:
                        cbHintergrund.Text = "dunkel";
                        break;
                }

                int red = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigRedKey, 0);
                int green = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigGreenKey, 0);
                int blue = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, SigBlueKey, 0);
                // SelectColor chooses a combo entry. That selection raises
                // CbColorSelectedIndexChanged, which replaces the raw components with 0/1 flags.
                SelectColor(red, green, blue);
            }
        }

        /// <summary>
        /// Lokale Variablen der Farbe setzen und entsprechende Item selektieren
        /// </summary>
        private void SelectColor(int r, int g, int b)
        {
            _red = r;
            _green = g;
            _blue = b;
            // The eight tests cover every zero/positive pattern exactly once, so at most one of
            // them applies. For example, (255,0,0) picks index 1 "Rot", and the change handler
            // then sets _red to 1. If any component is negative, no test applies and the selection
            // stays as it was.
            if (r == 0 && g == 0 && b == 0)
            {
                cbColor.SelectedIndex = 0;
            }
            if (r > 0 && g == 0 && b == 0)
            {
                cbColor.SelectedIndex = 1;
            }
            if (r == 0 && g > 0 && b == 0)
            {
                cbColor.SelectedIndex = 2;
            }
            if (r == 0 && g == 0 && b > 0)
            {
                cbColor.SelectedIndex = 3;
            }
            if (r > 0 && g > 0 && b == 0)
            {
                cbColor.SelectedIndex = 4;
            }
            if (r == 0 && g > 0 && b > 0)
            {
                cbColor.SelectedIndex = 5;
            }
            if (r > 0 && g == 0 && b > 0)
            {
                cbColor.SelectedIndex = 6;
            }
            if (r > 0 && g > 0 && b > 0)
            {
                cbColor.SelectedIndex = 7;
            }
        }

        private void FillFontsToCombo(string pfad)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing the list also drops the current font selection, so a font has to be
                // chosen again after the folder changes.
                cbFont.Items.Clear();
                // Only the top level of the folder is searched. A three-letter extension pattern
                // such as "*.ttf" also matches longer extensions that begin with .ttf.
                string[] fonts = Directory.GetFiles(pfad, "*.ttf");
                foreach (string font in fonts)
                {
                    string fileName = Path.GetFileName(font);
                    // Only the file name is listed, such as "arial.ttf". That same name is what
                    // SigFontKey stores.
                    if (fileName != null)
                    {
                        cbFont.Items.Add(fileName);
                    }
                }
            }
        }

        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                // A single ToolTip instance serves all the controls below. ShowAlways keeps the
                // tips visible even when the form is not the active window.
                var ttCntrl = new ToolTip { ShowAlways = true };
                ttCntrl.SetToolTip(chkGravity1, "Platzierung der Signatur oben links");
                ttCntrl.SetToolTip(chkGravity2, "Platzierung der Signatur oben mitte");
                ttCntrl.SetToolTip(chkGravity3, "Platzierung der Signatur oben rechts");
                ttCntrl.SetToolTip(chkGravity4, "Platzierung der Signatur mitte links");
                ttCntrl.SetToolTip(chkGravity5, "Platzierung der Signatur mittel");
                ttCntrl.SetToolTip(chkGravity6, "Platzierung der Signatur mitte rechts");
                ttCntrl.SetToolTip(chkGravity7, "Platzierung der Signatur unten links");
                ttCntrl.SetToolTip(chkGravity8, "Platzierung der Signatur unten mitte");
                ttCntrl.SetToolTip(chkGravity9, "Platzierung der Signatur unten rechts");

                ttCntrl.SetToolTip(txtVerzeichnisFonts, "Fonts-Verzeichnis");
                ttCntrl.SetToolTip(cbFont, "Zeichensatz der Signatur");
                ttCntrl.SetToolTip(btnChooseFolderFonts, "Auswahl des Fonts-Verzeichnisses");

                ttCntrl.SetToolTip(cbColor, "Vordergrundfarbe der Signatur");
                ttCntrl.SetToolTip(cbHintergrund, "Hintergrundfarbe der Signatur");

                ttCntrl.SetToolTip(rdSignaturText, "Diesen Text als Signatur verwenden");
                ttCntrl.SetToolTip(rdSignaturAutor, "Den Autor des Bildes als Signatur verwenden");
                ttCntrl.SetToolTip(rdSignaturKombination, "Diesen Text und den Autor des Bildes als Signatur verwenden");

                ttCntrl.SetToolTip(txtSizePercent, "Prozentuale Größe der Signatur bezogen auf die Bildgröße");

                ttCntrl.SetToolTip(rdPostion, "Position der Signatur im Grid auswählen");
                ttCntrl.SetToolTip(rdOffset, "Position der Signatur durch Angabe von X und Y Offset in %");
            }
        }

        private void UpdateFontsFolder()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Falls back to the Fonts folder beside the System folder, e.g.
                // C:\Windows\System32 gives C:\Windows\Fonts.
                DirectoryInfo systemdir = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System));
                txtVerzeichnisFonts.Text = Path.Combine(systemdir.FullName, "Fonts");
            }
        }

        /// <summary>
        /// Parses the text as an integer. A positive value is written back in invariant form, so
        /// "07" becomes "7". Anything else, such as "0", "-3", "abc" or an empty box, clears the
        /// box. Because it runs inside TextChanged, assigning Text here raises the same event again
        /// with the already normalized text.
        /// </summary>
        private static void CheckPercentage(Control tb)
        {
            using (LogManager.GetTracer(Logger))
            {
                int p;
                if (int.TryParse(tb.Text, out p))
                {
                    if (p > 0)
                    {
                        tb.Text = p.ToString(CultureInfo.InvariantCulture);
                        return;
                    }
                }
                tb.Text = "";
            }
        }

        private static void ComboColorDrawItem(object sender, DrawItemEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The event's Graphics and Bounds are used directly. Each entry is drawn as its
                // name in its own colour on the standard item background.
                e.DrawBackground();
                string colString = ((ComboBox)sender).Items[e.Index].ToString();
                // Black is the fallback for any item text not listed in the switch.
                Brush redBullet = Brushes.Black;
                switch (colString)
                {
                    case "Schwarz":
                        redBullet = Brushes.Black;
                        break;
                    case "Rot":
                        redBullet = Brushes.Red;
                        break;
                    case "Grün":
                        redBullet = Brushes.Green;
                        break;
                    case "Blau":
                        redBullet = Brushes.Blue;
                        break;
                    case "Magenta":
                        redBullet = Brushes.Magenta;
                        break;
                    case "Hellblau":
                        redBullet = Brushes.DeepSkyBlue;
                        break;
                    case "Gelb":
                        redBullet = Brushes.Yellow;
                        break;
                    case "Weiß":
                        // The "Weiß" entry is drawn in gray rather than white.
                        redBullet = Brushes.Gray;
                        break;
                }
                //Here it's not necessary to fill any rectangle, just draw string
                e.Graphics.DrawString(colString, ((ComboBox)sender).Font, redBullet, e.Bounds.X, e.Bounds.Y);
            }
        }

        #region ==== Position und Offset ====
        private void RdPostionCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableOffsetPosition();
            }
        }

        /// <summary>
        /// Grid mode enables the 3x3 boxes, disables the offset group and empties both offsets, so
        /// saving writes empty SigLeft and SigTop values. Offset mode does the reverse but keeps
        /// the grid boxes' state.
        /// </summary>
        private void EnableOffsetPosition()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (rdPostion.Checked)
                {
                    gbPosition.Enabled = true;
                    gbOffset.Enabled = false;
                    txtOffsetX.Text = "";
                    txtOffsetY.Text = "";
                }
                else
                {
                    gbPosition.Enabled = false;
                    gbOffset.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Switching between the two radio buttons raises this handler and RdPostionCheckedChanged,
        /// one for the button that unchecks and one for the button that checks. Both re-evaluate
        /// from rdPostion, so the result is the same either way.
        /// </summary>
        private void RdOffsetCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableOffsetPosition();
            }
        }

        private void TxtPercentChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckPercentage(txtSizePercent);
                // Only the size takes part in enabling OK. The offset handlers below normalize
                // their boxes but leave the button alone.
                EnableOK();
            }
        }

        private void TxtOffsetXTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckPercentage(txtOffsetX);
            }
        }

        private void TxtOffsetYTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckPercentage(txtOffsetY);
            }
        }
        #endregion

        private void BtnChooseFolderFontsClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Browsing starts at the computer root and allows creating a new folder.
                // Cancelling leaves the folder and the font list unchanged.
                var fbd = new FolderBrowserDialog
                {
                    RootFolder = Environment.SpecialFolder.MyComputer,
                    Description = "Bitte wählen Sie das Verzeichnis mit Zeichensätzen",
                    ShowNewFolderButton = true
                };
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    txtVerzeichnisFonts.Text = fbd.SelectedPath;
                    // Assigning the folder text has already run EnableOK through TextChanged. It
                    // runs again here after the font list has been refilled, so the check sees the
                    // emptied font choice.
                    FillFontsToCombo(txtVerzeichnisFonts.Text);
                    EnableOK();
                }
            }
        }

        #region ==== Gravity ====
        /// <summary>
        /// Returns the number of the first checked box, scanning 1 to 9. Box numbers follow the
        /// grid row by row: 1 to 3 on top, 4 to 6 in the middle, 7 to 9 at the bottom. With nothing
        /// checked it returns 1.
        /// </summary>
        private int GetGravity()
        {
            if (chkGravity1.Checked)
            {
                return 1;
            }
            if (chkGravity2.Checked)
            {
                return 2;
            }
            if (chkGravity3.Checked)
            {
                return 3;
            }
            if (chkGravity4.Checked)
            {
                return 4;
            }
            if (chkGravity5.Checked)
            {
                return 5;
            }
            if (chkGravity6.Checked)
            {
                return 6;
            }
            if (chkGravity7.Checked)
            {
                return 7;
            }
            if (chkGravity8.Checked)
            {
                return 8;
            }
            if (chkGravity9.Checked)
            {
                return 9;
            }
            return 1;
        }

        private void SetGravity(int idx)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The handlers are detached because the Checked assignments below would otherwise
                // raise them and call SetGravity again from inside itself.
                chkGravity1.CheckedChanged -= ChkGravity1CheckedChanged;
                chkGravity2.CheckedChanged -= ChkGravity2CheckedChanged;
                chkGravity3.CheckedChanged -= ChkGravity3CheckedChanged;
                chkGravity4.CheckedChanged -= ChkGravity4CheckedChanged;
                chkGravity5.CheckedChanged -= ChkGravity5CheckedChanged;
                chkGravity6.CheckedChanged -= ChkGravity6CheckedChanged;
                chkGravity7.CheckedChanged -= ChkGravity7CheckedChanged;
                chkGravity8.CheckedChanged -= ChkGravity8CheckedChanged;
                chkGravity9.CheckedChanged -= ChkGravity9CheckedChanged;

                // Clearing every box first leaves at most one box checked once the switch has run.
                chkGravity1.Checked = false;
                chkGravity2.Checked = false;
                chkGravity3.Checked = false;
                chkGravity4.Checked = false;
                chkGravity5.Checked = false;
                chkGravity6.Checked = false;
                chkGravity7.Checked = false;
                chkGravity8.Checked = false;
                chkGravity9.Checked = false;

                switch (idx)
                {
                    case 1:
                        chkGravity1.Checked = true;
                        break;
                    case 2:
                        chkGravity2.Checked = true;
                        break;
                    case 3:
                        chkGravity3.Checked = true;
                        break;
                    case 4:
                        chkGravity4.Checked = true;
                        break;
                    case 5:
                        chkGravity5.Checked = true;
                        break;
                    case 6:
                        chkGravity6.Checked = true;
                        break;
                    case 7:
                        chkGravity7.Checked = true;
                        break;
                    case 8:
                        chkGravity8.Checked = true;
                        break;
                    case 9:
                        chkGravity9.Checked = true;
                        break;
                }


                // The handlers are attached again only after the final state is in place. This way
                // a later user click is handled, but none of the changes made above are.
                chkGravity1.CheckedChanged += ChkGravity1CheckedChanged;
                chkGravity2.CheckedChanged += ChkGravity2CheckedChanged;
                chkGravity3.CheckedChanged += ChkGravity3CheckedChanged;
                chkGravity4.CheckedChanged += ChkGravity4CheckedChanged;
                chkGravity5.CheckedChanged += ChkGravity5CheckedChanged;
                chkGravity6.CheckedChanged += ChkGravity6CheckedChanged;
                chkGravity7.CheckedChanged += ChkGravity7CheckedChanged;
                chkGravity8.CheckedChanged += ChkGravity8CheckedChanged;
                chkGravity9.CheckedChanged += ChkGravity9CheckedChanged;
            }
        }

        /// <summary>
        /// This runs on both checking and unchecking. Clicking an already checked box therefore
        /// checks it again through SetGravity(1), so once a cell has been chosen one box always
        /// stays checked. The other eight handlers behave the same way for their own cell.
        /// </summary>
        private void ChkGravity1CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(1);
            }
        }

        private void ChkGravity2CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(2);
            }
        }

        private void ChkGravity3CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(3);
            }
        }

        private void ChkGravity4CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(4);
            }
        }

        private void ChkGravity5CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(5);
            }
        }

        private void ChkGravity6CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(6);
            }
        }

        private void ChkGravity7CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(7);
            }
        }

        private void ChkGravity8CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(8);
            }
        }

        private void ChkGravity9CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SetGravity(9);
            }
        }

        #endregion
        //=== Textbox-Events

        private void TxtSignaturTextTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableOK();
            }
        }

        /// <summary>
        /// OK requires a non-blank signature text, font folder, font and size. A string of only
        /// spaces counts as blank because of Trim. Each failing test disables the button and
        /// returns at once, and only when all four pass is the button enabled. The text is required
        /// in every signature mode, including the author-only mode.
        /// </summary>
        private void EnableOK()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(txtSignaturText.Text.Trim()))
                {
                    btnOK.Enabled = false;
                    return;
                }
                if (string.IsNullOrEmpty(txtVerzeichnisFonts.Text.Trim()))
                {
                    btnOK.Enabled = false;
                    return;
                }
                if (string.IsNullOrEmpty(cbFont.Text.Trim()))
                {
                    btnOK.Enabled = false;
                    return;
                }
                if (string.IsNullOrEmpty(txtSizePercent.Text.Trim()))
                {
                    btnOK.Enabled = false;
                    return;
                }
                btnOK.Enabled = true;
            }
        }

        private void TxtVerzeichnisFontsTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableOK();
            }
        }

        private void CbFontSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableOK();
            }
        }

        private void BtnOKClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The settings are saved before DialogResult is set and the form closes, so a
                // caller that sees OK can read the new values right away.
                WriteToRegistry();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void WriteToRegistry()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The radio buttons are mapped back to the same three words that DlgSignaturLoad
                // understands. Plain text is the fallback when neither of the other buttons is
                // checked.
                string sigUseText = "text";
                if (rdSignaturAutor.Checked)
                {
                    sigUseText = "autor";
                }
                if (rdSignaturKombination.Checked)
                {
                    sigUseText = "kombination";
                }

                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigUseTextKey, sigUseText);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigTextKey, txtSignaturText.Text);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigFontPathKey, txtVerzeichnisFonts.Text);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigFontKey, cbFont.Text);
                // The gravity is stored as a number, 1 to 9.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigGravityKey, GetGravity());
                // Size and offsets are stored as the trimmed text of their boxes. In grid mode the
                // offset boxes are empty, so empty strings are written.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigSizeKey, txtSizePercent.Text.Trim());
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigLeftKey, txtOffsetX.Text.Trim());
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigTopKey, txtOffsetY.Text.Trim());

                // The selected index follows the order of the cbHintergrund items, which matches
                // the 0, 1, 2 cases read in Load.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigBackGrndKey, cbHintergrund.SelectedIndex);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigRedKey, _red);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigGreenKey, _green);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SigBlueKey, _blue);
            }
        }

        /// <summary>
        /// Nothing is written on Cancel, so the registry keeps whatever it held before the dialog
        /// opened.
        /// </summary>
        private void BtnCancelClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void CbColorSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                //Farben entsprechend den rgb-werten setzen
                _red = 0;
                // All three components are reset first, so each index sets exactly its own flags
                // and no earlier flags remain. For example, index 4 "Gelb" gives (1,1,0), which
                // SelectColor maps back to index 4 on the next load. Index 0 leaves all three at
                // 0, which is black.
                _green = 0;
                _blue = 0;

                //Schwarz
                switch (cbColor.SelectedIndex)
                {
                    //rot
                    case 1:
                        _red = 1;
                        break;
                    case 2:
                        _green = 1;
                        break;
                    case 3:
                        _blue = 1;
                        break;
                    case 4:
                        _red = 1;
                        _green = 1;
                        break;
                    case 5:
                        _green = 1;
                        _blue = 1;
                        break;
                    case 6:
                        _red = 1;
                        _blue = 1;
                        break;
                    case 7:
                        _red = 1;
                        _green = 1;
                        _blue = 1;
                        break;
                }
            }
        }
    }
}
