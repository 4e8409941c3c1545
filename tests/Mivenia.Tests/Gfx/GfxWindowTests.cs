/*
 * Drives the kernel window and its about box as a user would, calling their event handlers by name
 * and handling each modal box they open through GfxKernel.Modal. The tests share the "Gfx"
 * collection with the request tests, so xUnit never runs them in parallel with those. The
 * character-set test changes a static setting of ExifAnalyzer and sets it back to UTF8 in a
 * finally block.
 */
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.gfx.dialogs;
using com.mivenia.metadata;
using Xunit;

namespace Mivenia.Tests.Gfx
{
    /// <summary>What the user does in the kernel window and its about box.</summary>
    [Collection("Gfx")]
    public class GfxWindowTests
    {
        [Fact]
        public void AboutBoxShowsVersionAndClosesOnEscape()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // The first action opens the box through the About button's handler, and the
                    // second receives the open form.
                    GfxKernel.Modal(() => Ui.Call(k.Form, "btnAbout_Click", null, System.EventArgs.Empty), f =>
                    {
                        Xunit.Assert.IsType<DlgAbout>(f);
                        Xunit.Assert.StartsWith("Version ", Ui.Get<Label>(f, "_labelVersion").Text);
                        // The about box must report "32 Bit".
                        Xunit.Assert.Equal("32 Bit", Ui.Get<Label>(f, "_lbl3264").Text);
                        // Pressing Escape in the box hides it.
                        Ui.Call(f, "DlgAboutBox_KeyDown", f, new KeyEventArgs(Keys.Escape));
                        Xunit.Assert.False(f.Visible);
                    });
                }
            });
        }

        [Fact]
        public void LinksTellThatThereIsNoConnectionWhenOffline()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var about = new DlgAbout(false))
                {
                    // Built with false, the about box answers a click on its press link with a box
                    // titled "Keine Internetverbindung".
                    GfxKernel.Modal(() => Ui.Call(about, "LinkPresseLinkClicked", null, null),
                        f => Xunit.Assert.Equal("Keine Internetverbindung", f.Text));
                }
            });
        }

        [Fact]
        public void CharacterSetChosenInTheAboutBoxReadsUndeclaredTexts()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // The camera make holds non-ASCII letters, which the check below uses to tell
                    // the character sets apart.
                    string jpeg = k.ExifJpeg("a.jpg", 1, "Kamera äö");
                    GfxKernel.Modal(() => new DlgAbout(false).ShowDialog(), f =>
                    {
                        var combo = Ui.Get<ComboBox>(f, "comboCharset");
                        Xunit.Assert.Equal(ExifAnalyzer.CharacterSets.ToArray(), combo.Items.Cast<string>().ToArray());
                        // Choosing Latin in the combo box sets ExifAnalyzer's current character
                        // set, which is checked after the box has closed.
                        combo.SelectedItem = "Latin";
                    });
                    try
                    {
                        Xunit.Assert.Equal("Latin", ExifAnalyzer.CharacterSets.ElementAt(ExifAnalyzer.CurrentCharacterSetIndex));
                        // Read as Latin the make comes back intact, and read as UTF8 it does not,
                        // so the setting decides how undeclared text is decoded.
                        Xunit.Assert.Contains(new ExifAnalyzer(jpeg), t => t.Name == "Make" && t.Value == "Kamera äö");
                        ExifAnalyzer.SetCharacterSet("UTF8");
                        Xunit.Assert.DoesNotContain(new ExifAnalyzer(jpeg), t => t.Name == "Make" && t.Value == "Kamera äö");
                    }
                    finally
                    {
                        // The setting is static and would otherwise affect later tests.
                        ExifAnalyzer.SetCharacterSet("UTF8");
                    }
                }
            });
        }

        [Fact]
        public void ErrorsAreShownSentToDiagnoseAndCleared()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    var btnError = Ui.Get<PictureBox>(k.Form, "btnError");
                    var txtErr = Ui.Get<RichTextBox>(k.Form, "txtErr");
                    // Minimizing hides the window.
                    Ui.Call(k.Form, "btnMinimize_Click", null, System.EventArgs.Empty);
                    Xunit.Assert.False(k.Form.Visible);

                    // A failing request shows the window again, together with the error button and
                    // an error line naming the file.
                    Xunit.Assert.StartsWith("ERROR#", k.Request($"zoom#{k.File("missing.jpg")}#{k.File("z.jpg")}#100#0#0#0#"));
                    Xunit.Assert.True(btnError.Visible);
                    Xunit.Assert.True(k.Form.Visible);
                    Xunit.Assert.Contains("[Zoom] Datei: " + k.File("missing.jpg"), txtErr.Text);

                    // A left click opens the diagnose dialog with the error text as its hint.
                    GfxKernel.Modal(() => Ui.Call(k.Form, "btnError_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)), f =>
                    {
                        Xunit.Assert.IsType<DlgDiagnose>(f);
                        Xunit.Assert.Equal(txtErr.Text, ((DlgDiagnose)f).HinweisZumFehler);
                    });
                    // A right click resets the error state, confirms it in a box with that title,
                    // clears the text and hides the button.
                    GfxKernel.Modal(() => Ui.Call(k.Form, "btnError_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)),
                        f => Xunit.Assert.Equal("Fehlerzustand zurückgesetzt", f.Text));
                    Xunit.Assert.Equal("", txtErr.Text);
                    Xunit.Assert.False(btnError.Visible);
                }
            });
        }

        [Fact]
        public void TheUserCannotCloseTheKernel()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // Closing the window asks first, in a box titled "Gfx-Kernel schließen".
                    GfxKernel.Modal(() => k.Form.Close(), f => Xunit.Assert.Equal("Gfx-Kernel schließen", f.Text));
                    // Pending messages are processed so that a deferred close would already have
                    // happened before the checks.
                    Application.DoEvents();
                    Xunit.Assert.True(k.Form.Visible);
                    Xunit.Assert.False(k.Form.IsDisposed);
                }
            });
        }
    }
}
