/*
 * Tests that run the transfer program's main dialog end to end. Each test empties the working
 * folder and the export folder, imports a generated picture into the archive with pixin and copies
 * it into the working folder. It then opens the dialog, sets its private controls by reflection,
 * clicks a button, and checks the files, the archive or the registry. Melvilia owns the dialog's
 * lifetime on its own STA thread: the job runs from the Shown handler, any exception is captured
 * and rethrown on the test thread, and the dialog is closed with the closing prompt answered Yes.
 * Warten pumps messages while a job waits, so background work that posts back to the form can
 * finish.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.gfx.dialogs;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.core;
using com.mivenia.transfer.dialogs;
using Xunit;
using Assert = Xunit.Assert;

namespace Mivenia.Tests.Transfer
{
    /// <summary>
    /// The local jobs of melviLia, run in the shown main dialog as a user would: output options and
    /// presets, signature, export to a folder, PAI export, variants in the archive, settings, toolbar, close.
    /// </summary>
    public class LocalJobsTransferTests
    {
        /// <summary>
        /// HKCU key whose TempDir value names the working folder; the melviLia_ settings checked by
        /// the settings, closing and empty-folder tests are read from here too.
        /// </summary>
        private const string Picdb = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        /// <summary>
        /// Export folder, recreated empty for each test, so the assertions can expect exactly one
        /// file with Single().
        /// </summary>
        private static readonly string Ziel = Path.Combine(TestArchive.Bin, "export");

        /// <summary>Imports a picture with pixin.exe and puts it into TempDir as the main program does; returns its TempDir path.</summary>
        internal static string Bild(string optionen = "")
        {
            // The size-preset test depends on these sizes: 50 percent gives 32x24, and the
            // resolution mode must keep 64x48.
            const int breite = 64, hoehe = 48;
            // A fresh GUID name keeps repeated imports in one run from colliding in the temp
            // folder.
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            using (var bild = new Bitmap(breite, hoehe))
            {
                // Solid red lets later tests tell colour apart from grey by comparing R with G and
                // B at one pixel.
                using (Graphics g = Graphics.FromImage(bild)) g.Clear(Color.Red);
                bild.Save(datei, ImageFormat.Jpeg);
            }
            string bilder = Path.Combine(TestArchive.Bin, "archiv", "bilder");
            // Snapshot of the archive pictures: the imported file is the set difference, and
            // Single() fails if the import adds none or more than one.
            string[] vorher = Directory.GetFiles(bilder);
            // Extra options from the caller are appended unchanged after the file argument, as the
            // PAI test does to attach a description.
            TestArchive.Run(MiveniaAccessLayer.PixinProgramPath, "-U admin -P geheim -q y -T -f \"" + datei + "\" " + optionen);
            string gespeichert = Directory.GetFiles(bilder).Except(vorher).Single();
            string temp = RegistryAccessor.HKCUReadString(Picdb, "TempDir");
            // Drops the first character of the stored name; the working copy gets an "x" prefix
            // and the thumbnail a "tx" prefix without extension, the names the picture list pairs
            // originals and thumbnails by.
            string name = Path.GetFileName(gespeichert).Substring(1);
            File.Copy(gespeichert, Path.Combine(temp, "x" + name), true);
            File.Copy(gespeichert, Path.Combine(temp, "tx" + Path.GetFileNameWithoutExtension(name)), true);
            return Path.Combine(temp, "x" + name);
        }

        /// <summary>
        /// Each test calls this first, so state left by an earlier test never reaches the next one.
        /// </summary>
        private static void LeererArbeitsordner()
        {
            TestArchive.Install();
            Crypter.Password = "melviLia-mivenia"; // as the program's start sets it
            string temp = RegistryAccessor.HKCUReadString(Picdb, "TempDir");
            // Deleting and recreating gives an empty folder whether or not it existed before.
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
            Directory.CreateDirectory(temp);
            if (Directory.Exists(Ziel)) Directory.Delete(Ziel, true);
            Directory.CreateDirectory(Ziel);
        }

        /// <summary>Starts melviLia on a thread of its own, runs <paramref name="job"/> once it is shown, then closes it (answering Yes).</summary>
        private static void Melvilia(Action<DlgTransferMain> job, Action<XMessageBoxForm> meldung = null)
        {
            // Written from the dialog thread; the job's exception wins over a later one because
            // the outer catch only fills it if still null.
            Exception fehler = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Mono posts every worker's completion to the thread of the process's first control:
                    // here they go to this form's thread, as in the program, where that is the one thread.
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    var form = new DlgTransferMain();
                    // Completions posted to the current context are routed through BeginInvoke
                    // onto this form's thread.
                    SynchronizationContext.SetSynchronizationContext(new FormContext(form));
                    form.Authenticate(TestArchive.User, TestArchive.Password);
                    // Registered before Application.Run, so a message box shown while the dialog
                    // starts up is caught too.
                    if (meldung != null) Ui.WhenShown(meldung);
                    form.Shown += (s, e) =>
                    {
                        try { job(form); }
                        catch (Exception ex) { fehler = ex; }
                        // Registered only after the job, so it answers the prompt raised by Close
                        // and not a message the job handles itself.
                        Ui.WhenShown<XMessageBoxForm>(f => Ui.Answer(f, DialogResult.Yes));
                        form.Close();
                    };
                    // Blocks until the form closes; if the form never shows, the job never runs.
                    Application.Run(form);
                }
                catch (Exception ex) { fehler = fehler ?? ex; }
            });
            // Windows Forms needs a single-threaded apartment for its UI thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // After two minutes without the thread ending, the test fails instead of hanging.
            Assert.True(thread.Join(120000), "melviLia hängt");
            // Rethrown with ToString in the message, so the dialog thread's stack trace reaches
            // the test output.
            if (fehler != null) throw new Exception(fehler.ToString());
        }

        /// <summary>
        /// Post queues the callback asynchronously with BeginInvoke, and Send blocks with Invoke.
        /// CreateCopy returns the same instance because only the form reference is held.
        /// </summary>
        private class FormContext : SynchronizationContext
        {
            private readonly Control _form;
            public FormContext(Control form) { _form = form; }
            public override void Post(SendOrPostCallback d, object state) { _form.BeginInvoke(d, state); }
            public override void Send(SendOrPostCallback d, object state) { _form.Invoke(d, state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        /// <summary>Pumps messages until <paramref name="fertig"/> holds.</summary>
        private static void Warten(Func<bool> fertig)
        {
            // Each wait is capped at 60 seconds; the condition is tested first, so one that
            // already holds returns at once.
            DateTime ende = DateTime.Now.AddSeconds(60);
            while (!fertig())
            {
                Assert.True(DateTime.Now < ende, "Zeitüberschreitung");
                // The job runs on the form's own thread, so posted completions only run when this
                // loop pumps messages.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A control of the dialog by its field name.</summary>
        private static T C<T>(Form form, string name) where T : class
        {
            // Reads a non-public instance field; a wrong name makes GetField return null and
            // GetValue throw, and a wrong T fails the cast.
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Clicks a transfer button, confirms the summary and waits for the end of the job.</summary>
        private static void Uebertragen(DlgTransferMain form, string knopf)
        {
            // Registered before the click because the summary box opens during the click.
            Ui.WhenShown<XMessageBoxForm>(f => Ui.Answer(f, DialogResult.Yes));
            Ui.Click(C<Button>(form, knopf));
            // Success means the form is enabled again and the status names success; a failed
            // transfer leaves this false until Warten times out.
            Warten(() => form.Enabled && form.StatusMessage.Contains("erfolgreich"));
        }

        [Fact]
        public void ExportToAFolderCopiesThePicturesInTheChosenFormat()
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                C<ComboBox>(form, "comboDateiformat").SelectedItem = "PNG";
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
            });
            // The export folder started empty, so Single() also proves exactly one picture was
            // written.
            string datei = Directory.GetFiles(Ziel).Single();
            Assert.EndsWith(".png", datei);
            // RawFormat checks the real encoding, not only the extension.
            using (var bild = Image.FromFile(datei)) Assert.Equal(ImageFormat.Png, bild.RawFormat);
        }
    

        /// <summary>Exports the picture with size preset, scaling mode and value, format and colour space as chosen; returns the exported file.</summary>
        private static string Exportiert(string groesse, string modus, string feld, string wert, string format = "JPG", string farbraum = "Original")
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                // The size preset is set on both combo boxes, before and after the scaling mode
                // and value, so both take the same preset.
                C<ComboBox>(form, "cbDateiGroesseVoreinstellung").SelectedItem = groesse;
                C<RadioButton>(form, modus).Checked = true;
                C<TextBox>(form, feld).Text = wert;
                C<ComboBox>(form, "comboDateigroesse").SelectedItem = groesse;
                C<ComboBox>(form, "comboDateiformat").SelectedItem = format;
                C<ComboBox>(form, "comboFarbraum").SelectedItem = farbraum;
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
            });
            return Directory.GetFiles(Ziel).Single();
        }

        [Fact]
        public void SizePresetsScaleByPercentageDimensionOrResolution()
        {
            // 50 percent of 64x48 traces to 32x24.
            using (var bild = new Bitmap(Exportiert("mittel", "rdProzent", "txtProzentwert", "50")))
                Assert.Equal(new Size(32, 24), bild.Size);
            // Only the width is fixed at 16 pixels; the height is not checked.
            using (var bild = new Bitmap(Exportiert("klein", "rdDimension", "txtDimensionX", "16")))
                Assert.Equal(16, bild.Width);
            // In resolution mode the pixel size stays 64x48 and only the stored dpi changes; the
            // float resolution is rounded before comparing with 300.
            using (var bild = new Bitmap(Exportiert("groß", "rdAufloesung", "txtDpi", "300")))
            {
                Assert.Equal(new Size(64, 48), bild.Size);
                Assert.Equal(300, (int)Math.Round(bild.HorizontalResolution));
            }
        }

        [Fact]
        public void GreyscaleTurnsTheColoursGrey()
        {
            using (var bild = new Bitmap(Exportiert("Original", "rdProzent", "txtProzentwert", "100", "PNG", "Graustufen")))
            {
                Color c = bild.GetPixel(10, 10);
                // Equal channels show grey, and R below 255 shows the red channel of the source
                // did not survive unchanged.
                Assert.True(c.R == c.G && c.G == c.B, c.ToString());
                Assert.NotEqual(255, c.R);
            }
        }
    

        [Fact]
        public void PaiExportWritesTheDescriptionBesideTheUnformattedPicture()
        {
            LeererArbeitsordner();
            // The returned working-folder path is compared byte for byte with the exported copy
            // below.
            string bild = Bild("-s \"Hafen\"");
            Melvilia(form =>
            {
                C<ComboBox>(form, "comboDateiformat").SelectedItem = "PNG";
                C<RadioButton>(form, "rbDatenbankExport").Checked = true;
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
            });
            // A PAI export copies the working file unchanged even though PNG is selected.
            Assert.Equal(File.ReadAllBytes(bild), File.ReadAllBytes(Path.Combine(Ziel, Path.GetFileName(bild))));
            // Exactly one .pai file is written, and it holds the description given at import.
            string pai = Directory.GetFiles(Ziel, "*.pai").Single();
            Assert.Contains("Hafen", File.ReadAllText(pai));
        }

        [Fact]
        public void VariantsGoIntoTheArchiveAndTheNextTransferKeepsItsOwnColours()
        {
            LeererArbeitsordner();
            Bild();
            string bilder = Path.Combine(TestArchive.Bin, "archiv", "bilder");
            // The variant is found as the one file the archive gains during this run.
            string[] vorher = Directory.GetFiles(bilder);
            Melvilia(form =>
            {
                C<ComboBox>(form, "_cbDateiGroesseVariante1").SelectedItem = "Original";
                C<ComboBox>(form, "_cbDateFormatVariante1").SelectedItem = "PNG";
                C<ComboBox>(form, "cbFarbraumVariante1").SelectedItem = "Graustufen";
                C<TextBox>(form, "txtWortVariante1").Text = "Variantenwort";
                C<TextBox>(form, "txtSchlagwortOriginal").Text = "Originalwort";
                C<ComboBox>(form, "comboFarbraum").SelectedItem = "Original";
                Ui.WhenShown<XMessageBoxForm>(f => Ui.Answer(f, DialogResult.Yes));
                Ui.Click(C<Button>(form, "btnCreateVariants"));
                // Variant creation reports its own success text, which this waits for before the
                // export starts.
                Warten(() => form.Enabled && form.StatusMessage.Contains("Varianten erfolgreich"));

                C<ComboBox>(form, "comboDateiformat").SelectedItem = "PNG";
                C<ComboBox>(form, "comboDateigroesse").SelectedItem = "Original";
                C<RadioButton>(form, "rdEinfacherDateiExport").Checked = true;
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
            });
            string variante = Directory.GetFiles(bilder).Except(vorher).Single();
            Assert.EndsWith(".png", variante);
            Assert.Contains("Variantenwort", MiveniaAccessLayer.Schlagworte);
            Assert.Contains("Originalwort", MiveniaAccessLayer.Schlagworte);
            // The variant was greyscale, but the export with the Original colour space must stay
            // coloured, so R still differs from G.
            using (var bild = new Bitmap(Directory.GetFiles(Ziel).Single()))
                Assert.NotEqual(bild.GetPixel(10, 10).R, bild.GetPixel(10, 10).G);
        }
    

        [Fact]
        public void TheSignatureIsDrawnOnThePictures()
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                // Fills in and confirms the signature dialog whenever it appears during this job.
                Ui.WhenShown<DlgSignatur>(dlg =>
                {
                    C<TextBox>(dlg, "txtSignaturText").Text = "Anna";
                    C<ComboBox>(dlg, "cbFont").SelectedItem = "DejaVuSans-Bold.ttf";
                    C<TextBox>(dlg, "txtSizePercent").Text = "80";
                    C<RadioButton>(dlg, "rdPostion").Checked = true;
                    C<CheckBox>(dlg, "chkGravity5").Checked = true;
                    C<Button>(dlg, "btnOK").PerformClick();
                });
                C<CheckBox>(form, "chkSignImages").Checked = true;
                // The box must still be ticked after the signature dialog is confirmed.
                Assert.True(C<CheckBox>(form, "chkSignImages").Checked);
                C<ComboBox>(form, "comboDateiformat").SelectedItem = "PNG";
                C<ComboBox>(form, "comboDateigroesse").SelectedItem = "Original";
                C<ComboBox>(form, "comboFarbraum").SelectedItem = "Original";
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
                // Unticked again before the dialog closes.
                C<CheckBox>(form, "chkSignImages").Checked = false;
            });
            using (var bild = new Bitmap(Directory.GetFiles(Ziel).Single()))
            {
                // The red background keeps R high, so any pixel with R below 128 is counted as
                // drawn signature.
                int signiert = 0;
                for (int x = 0; x < bild.Width; x++)
                    for (int y = 0; y < bild.Height; y++)
                        if (bild.GetPixel(x, y).R < 128) signiert++;
                Assert.True(signiert > 0);
            }
        }
    

        [Fact]
        public void TheSettingsTabStoresItsValuesEncryptedAndLoadsThemAgain()
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                TabControl tabs = C<TabControl>(form, "tabModes");
                tabs.SelectedTab = C<TabPage>(form, "tabSettings");
                object einstellungen = C<PropertyGrid>(form, "propertySettings").SelectedObject;
                // Values are set through TypeDescriptor, the same path the PropertyGrid uses to
                // edit them.
                System.ComponentModel.TypeDescriptor.GetProperties(einstellungen)["DatenPassPhase"].SetValue(einstellungen, "Ein neuer Satz");
                System.ComponentModel.TypeDescriptor.GetProperties(einstellungen)["EmailShowExifMetadata"].SetValue(einstellungen, true);
            });
            // Read after the first run closes: the passphrase must be stored, and not in plain
            // text.
            string gespeichert = RegistryAccessor.HKCUReadString(Picdb, "melviLia_DatenCryptKey");
            Assert.False(string.IsNullOrEmpty(gespeichert));
            Assert.DoesNotContain("neuer", gespeichert);
            Assert.True(RegistryAccessor.HKCUReadBool(Picdb, "melviLia_EmailShowExifMetadata", false));
            // A second start must load both values back, the passphrase decrypted.
            Melvilia(form =>
            {
                var geladen = (MelviLiaSettings)C<PropertyGrid>(form, "propertySettings").SelectedObject;
                Assert.Equal("Ein neuer Satz", geladen.DatenPassPhase);
                Assert.True(geladen.EmailShowExifMetadata);
            });
        }

        [Fact]
        public void ClosingStoresTheSettingsAndTheHiddenMessages()
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                C<RadioButton>(form, "rdDimension").Checked = true;
                // A message is suppressed during the first run, so closing has a hidden message to
                // store.
                XMessageBox.SuppressMessage("Probe", "Ausgeblendet", MessageResult.Ok, MessageBoxButtons.OK, "Information");
            });
            // Runs on the test thread between the two dialog runs.
            XMessageBox.UnSuppressAllMessages();
            Melvilia(form =>
            {
                // The export path and scaling mode chosen in the first run must be restored at the
                // next start.
                Assert.Equal(Ziel, C<TextBox>(form, "txtExportDateisystemPfad").Text);
                Assert.True(C<RadioButton>(form, "rdDimension").Checked);
                Assert.True(C<ToolStripItem>(form, "toolbarButtonMessagebox").Visible);
            });
        }

        [Fact]
        public void AboutDiagnoseAndHiddenMessagesOpenFromTheToolbar()
        {
            LeererArbeitsordner();
            Bild();
            Melvilia(form =>
            {
                // Each handler is registered before its trigger and closes the window it opened,
                // so the job can go on to the next button.
                Ui.WhenShown<DlgAbout>(f => f.Close());
                Ui.Click(C<Button>(form, "btnAbout"));
                Ui.WhenShown<DlgDiagnose>(f => f.Close());
                C<ToolStripItem>(form, "tsDiagnose").PerformClick();
                Ui.WhenShown<XMessageBoxManager>(f => f.Close());
                C<ToolStripItem>(form, "toolbarButtonMessagebox").PerformClick();
            });
        }
    

        [Fact]
        public void AnEmptyWorkingFolderEndsTheProgramWithAMessage()
        {
            LeererArbeitsordner();
            // A saved variant exists before the start; the final assertion shows the program
            // ending leaves it untouched.
            RegistryAccessor.HKCUWrite(Picdb, "melviLia_Variante_1", "klein|PNG|Hafen|Urlaub");
            string titel = null;
            bool gezeigt = false;
            // The job only records whether the form was visible; the message handler receives the
            // first message box shown.
            Melvilia(form => gezeigt = form.Visible, f =>
            {
                titel = f.Text;
                // Registered before answering f, because the next prompt follows the OK, and the
                // filter keeps it from answering f itself.
                Ui.WhenShown<XMessageBoxForm>(g => Ui.Answer(g, DialogResult.Yes), g => g != f); // "beenden?" as the program ends
                Ui.Answer(f, DialogResult.OK);
            });
            Assert.Equal("Keine Bilder", titel);
            // Stays false if the job never ran or the form was not visible when it did.
            Assert.False(gezeigt);
            Assert.Equal("klein|PNG|Hafen|Urlaub", RegistryAccessor.HKCUReadString(Picdb, "melviLia_Variante_1")); // the saved variants stay
        }

        [Fact]
        public void AnExistingFileIsReplacedOnlyWithOverwriteTicked()
        {
            LeererArbeitsordner();
            string name = Path.GetFileName(Bild());
            string ziel = Path.Combine(Ziel, name);
            // A known file sits at the name the export will use.
            File.WriteAllText(ziel, "alt");
            Melvilia(form =>
            {
                C<ComboBox>(form, "comboDateiformat").SelectedItem = "Original";
                C<RadioButton>(form, "rdEinfacherDateiExport").Checked = true;
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                C<CheckBox>(form, "chkOverwrite").Checked = false;
                Uebertragen(form, "btnExportToFilesystem");
                // Without overwrite the file keeps its content, yet the transfer still reports
                // success.
                Assert.Equal("alt", File.ReadAllText(ziel));
                C<CheckBox>(form, "chkOverwrite").Checked = true;
                Uebertragen(form, "btnExportToFilesystem");
            });
            Assert.NotEqual("alt", File.ReadAllText(ziel));
        }
    

        [Fact]
        public void CompressionPacksThePicturesUnderTheirOriginalNamesIntoOneZip()
        {
            LeererArbeitsordner();
            string bild = Path.GetFileName(Bild());
            Melvilia(form =>
            {
                C<ComboBox>(form, "comboDateiformat").SelectedItem = "Original";
                C<RadioButton>(form, "rdEinfacherDateiExport").Checked = true;
                C<CheckBox>(form, "chkUseOriginalFileNames").Checked = true;
                C<CheckBox>(form, "chkKomprimiert").Checked = true;
                C<TextBox>(form, "txtExportDateisystemPfad").Text = Ziel;
                Uebertragen(form, "btnExportToFilesystem");
                C<CheckBox>(form, "chkKomprimiert").Checked = false;
                C<CheckBox>(form, "chkUseOriginalFileNames").Checked = false;
            });
            // Only the archive is written; the pictures are not also saved separately.
            Assert.EndsWith("Bilder.zip", Directory.GetFiles(Ziel).Single());
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(Ziel, "Bilder.zip")))
                Assert.Equal(MiveniaAccessLayer.GetImageOrigfileName(bild), Path.GetFileName(zip.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Single().Name));
        }
    }
}
