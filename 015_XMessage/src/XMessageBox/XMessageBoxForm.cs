/*
 * Shows a modal message dialog that works like MessageBox. The static ShowForm entry points first
 * ask XMessageBox for a stored answer and return it without showing anything. Otherwise they build
 * the form, put captions and results on up to three right-aligned buttons, pick a system icon,
 * size the window to the measured text and centre it. The setup order matters, because
 * ResizeDialog reads the font, the minimum width taken from the buttons and the text box width
 * left by SetDialogIcon. A toggle button lets the user ask for the chosen answer to be stored; the
 * closing handlers confirm negative answers and then pass the answer to
 * XMessageBox.SuppressMessage.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace com.mivenia.framework.common.ui.XMessageBox
{
	/// <summary>
	/// Alternatives Message Box für Net.Framework kompatible Programme (0.6.11)
	/// </summary>
	public class XMessageBoxForm : Form
	{
		/// <summary>
		/// Parallel caption tables indexed by the integer value of a ButtonText. Both keep the same
		/// order (Ok, Cancel, Yes, No, Abort, Retry, Ignore) and the same length of seven.
		/// </summary>
		public static readonly string[] EnButtonCaptions = {"Ok", "Cancel", "Yes", "No", "Abort", "Retry", "Ignore"};
		public static readonly string[] DeButtonCaptions = {"Ok", "Abbrechen", "Ja", "Nein", "Beenden", "Wiederholen", "Ignorieren"};
		
		

		#region  Properties

		/// <summary>
		/// The form title doubles as half of the key used to look up stored answers, together with
		/// MessageText.
		/// </summary>
		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public string MessageText
		{
			get { return _richTextBoxMessage.Text; }
			set { _richTextBoxMessage.Text = value; }
		}

		public Font MessageFont
		{
			get { return _richTextBoxMessage.Font; }
			set
			{
				_richTextBoxMessage.Font = value;
				Font = value;
				// The form font is set too, which child controls inherit by default. The three
				// answer buttons are then set back to the system message box font so their
				// captions keep the standard look.
				_button1.Font = SystemFonts.MessageBoxFont;
				_button2.Font = SystemFonts.MessageBoxFont;
				_button3.Font = SystemFonts.MessageBoxFont;
			}
		}

		public string HelpUrl
		{
			get { return _helpUrl; }
			set
			{
				_helpUrl = value;
				// A non-empty link shows the help button at x=10 and moves both hide buttons to
				// x=32, right beside it. With no link, the hide buttons take over x=10.
				if (!String.IsNullOrEmpty(_helpUrl))
				{
					_btnHelp.Visible = true;
					_btnHideThisBoxGrey.Left = LeftPositionBtnHideThisBox;
					_btnHideThisBoxActive.Left = LeftPositionBtnHideThisBox;
				}
				else
				{
					_btnHelp.Visible = false;
					_btnHideThisBoxGrey.Left = LeftPositionBtnHelp;
					_btnHideThisBoxActive.Left = LeftPositionBtnHelp;
				}

			}
		}

		public bool ShowMessageManager
		{
			get { return _showMessageManager; }
			set
			{
				_showMessageManager = value;
				// Only the grey hide button is toggled here; the active one appears only by
				// hovering over the grey one, so false removes the suppress option entirely.
				_btnHideThisBoxGrey.Visible = value;
			}
		}

		/// <summary>
		/// Stored by Create and used as the dialog owner by Show(bool).
		/// </summary>
		public IWin32Window MsgBoxOwner
		{
			get { return _msgBoxOwner; }
			set { _msgBoxOwner = value; }
		}

		public MessageBoxButtons AvailableButtons
		{
			get { return _availableButtons; }
			set { _availableButtons = value; }
		}

		/// <summary>
		/// Holds the icon enum name written by SetDialogIcon; it is passed to SuppressMessage with
		/// the stored answer.
		/// </summary>
		public string NameMessageBoxIcon
		{
			get { return _nameMessageBoxIcon; }
			set { _nameMessageBoxIcon = value; }
		}

		#endregion


		#region Member-Variablen

		/// <summary>
		/// Defaults to true, so forms built by Create offer the hide option.
		/// </summary>
		private bool _showMessageManager = true;

		private readonly bool _isGermanSystem;
		
		/// <summary>
		/// Set by InitializeButtons and read only when the form is shown, to pick which visible
		/// button gets focus.
		/// </summary>
		private MessageBoxDefaultButton _defaultButton;

		/// <summary>
		/// Number of visible answer buttons, 1 to 3, set by InitializeButtons.
		/// </summary>
		private int _countButtons;

		private string _helpUrl;

		/// <summary>
		/// Shared tooltip for the help and hide buttons. RemoveAll on it clears both, so every text
		/// change re-adds them.
		/// </summary>
		private readonly ToolTip _toolTip = new ToolTip();

		#endregion

		//#########################################################################################
		#region Public Methods

		public XMessageBoxForm()
		{
			InitializeComponent();
			// InstalledUICulture is the operating system's install language, not the thread's
			// current culture; a "de" code selects the German captions.
			_isGermanSystem = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.Contains("de");
			_richTextBoxMessage.LinkClicked += OnMessageBoxLinkClicked;
			// Focus is set on Shown rather than here, because the default button is only known
			// after InitializeButtons runs on the finished form.
			Shown += OnMessageBoxShown;
			KeyDown += OnKeyDown;
			_btnHelp.Click += OnHelpClicked;
			// Closing runs before Closed and can veto the close, so Closed only sees answers that
			// went through confirmation.
			Closing += OnXMessageBoxFormClosing;
			Closed += OnXMessageBoxFormClosed;

			_toolTip.ShowAlways = true;
			_toolTip.SetToolTip(_btnHideThisBoxActive, "Diese Meldung nicht mehr anzeigen und stattdessen" + Environment.NewLine + "die gewählte Dialogantwort in Zukunft automatisch wählen.");
			ApplyTooltips();
		}

		/// <summary>
		/// Re-adds the help tooltip after each RemoveAll, so the help text survives changes to the
		/// hide tooltip.
		/// </summary>
		private void ApplyTooltips()
		{
			_toolTip.SetToolTip(_btnHelp, "Hilfe zur aktuellen Meldung");
		}

		private static string[] SplitMessage(string message)
		{
			// Splits only on '\n', so a "\r\n" message leaves a trailing '\r' on each piece. Null
			// or empty text yields null, which ResizeDialog replaces with an empty array.
			return string.IsNullOrEmpty(message) ? null : message.Split('\n');
		}

		public string TranslateButtonText(ButtonText buttonTextIndex)
		{
		    // The enum value is used as a raw array index, so a value outside 0..6 throws
		    // IndexOutOfRangeException.
		    return _isGermanSystem ? DeButtonCaptions[Convert.ToInt32(buttonTextIndex)] : EnButtonCaptions[Convert.ToInt32(buttonTextIndex)];
		}


		#endregion


		#region Local Procedures

		private static void SetDialogStartPosition(Form xMessageBoxForm, IWin32Window owner)
		{
			// With an owner, the designer's CenterParent start position stays in effect; only
			// ownerless dialogs are placed by hand.
			if (owner != null) return;

			// center
			var screen = Screen.FromPoint(Cursor.Position);
			// Centres on the screen holding the mouse pointer. For example, a 400 px wide form on
			// a 1920 px screen starting at x=1920 gets Left = 1920 + 960 - 200 = 2680.
			xMessageBoxForm.StartPosition = FormStartPosition.Manual;
			xMessageBoxForm.Left = screen.Bounds.Left + (screen.Bounds.Width/2 - (xMessageBoxForm.Width/2));
			xMessageBoxForm.Top = screen.Bounds.Top + (screen.Bounds.Height/2 - (xMessageBoxForm.Height/2));
		}


		/// <summary>
		/// Sizes the form from the text. The widest line sets the width and the line count times
		/// one line height sets the height, each plus the space the form uses around the text box.
		/// </summary>
		private static void ResizeDialog(XMessageBoxForm xMessageBoxForm, string text)
		{
			// constantes initialisieren
			xMessageBoxForm.MaximumSize =
				new Size(Convert.ToInt32(SystemInformation.WorkingArea.Width*XMessageBox.MaxWidth/100),
				         Convert.ToInt32(SystemInformation.WorkingArea.Height*XMessageBox.MaxHeight/100));

			var maxWidth = 0;
			float height;
			var lines = SplitMessage(text) ?? new string[0];

			using (var graphics = xMessageBoxForm.CreateGraphics())
			{
				// height of one text line
				var size = graphics.MeasureString(" ", xMessageBoxForm.MessageFont);
				// The height of a single space serves as the line height for every line, so lines
				// that wrap are not counted as extra lines.
				height = size.Height;

				// max width in pixel
				foreach (var line in lines)
				{
					// Passing the maximum form width as layout width caps each measured line at
					// that limit, so longer lines wrap instead of widening the form.
					var lineSize = graphics.MeasureString(line, xMessageBoxForm.MessageFont, xMessageBoxForm.MaximumSize.Width).ToSize();
					if (lineSize.Width > maxWidth)
					{
						maxWidth = lineSize.Width;
					}
				}
			}

			// Adds the form's border around the text box. For example, a 300 px widest line on a
			// 440 px form with a 366 px text box gives 300 + 74 = 374.
			var width = maxWidth + xMessageBoxForm.Width - xMessageBoxForm._richTextBoxMessage.Width;
			
			// _minWidth comes from InitializeButtons, so this must run after it; it keeps every
			// visible button on the form.
			if (width < xMessageBoxForm._minWidth) width = xMessageBoxForm._minWidth;
			
			// One line or none reserves two extra line heights, more lines reserve one. With a 15
			// px line height, 1 line gives 45 px and 3 lines give 60 px, each plus the form height
			// minus the text box height.
			var height2 = lines.Length < 2 ? Convert.ToInt32(height*(lines.Length + 2)) + xMessageBoxForm.Height -
			              xMessageBoxForm._richTextBoxMessage.Height : Convert.ToInt32(height*(lines.Length + 1)) + xMessageBoxForm.Height -
			                                                           xMessageBoxForm._richTextBoxMessage.Height;
			
			// The scroll bar width is added because the text box shows a vertical scroll bar. The
			// form's MaximumSize set above still limits the result.
			xMessageBoxForm.Size = new Size(width + SystemInformation.VerticalScrollBarWidth, height2);
		}

		private static void SetDialogIcon(XMessageBoxForm xMessageBoxForm, MessageBoxIcon icon)
		{
			xMessageBoxForm.NameMessageBoxIcon = icon.ToString();
			switch (icon)
			{
				// Information, Warning, Error and Stop share values with these four members, so
				// they land in the same cases.
				case MessageBoxIcon.Asterisk:
					xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Information.ToBitmap();
					break;
				case MessageBoxIcon.Exclamation:
					xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Warning.ToBitmap();
					break;
				case MessageBoxIcon.Hand:
					xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Error.ToBitmap();
					break;
				case MessageBoxIcon.Question:
					xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Question.ToBitmap();
					break;
				default:
					// Any other icon, including None, hides the picture box and widens the text
					// box leftward by its width. Because this changes the text box width,
					// ResizeDialog must run afterwards.
					xMessageBoxForm._pictureBoxForIcon.Visible = false;
					xMessageBoxForm._richTextBoxMessage.Left -= xMessageBoxForm._pictureBoxForIcon.Width;
					xMessageBoxForm._richTextBoxMessage.Width += xMessageBoxForm._pictureBoxForIcon.Width;
					break;
			}
		}

		/// <summary>
		/// Buttons fill from the right: one button uses _button3, two use _button2 and _button3,
		/// and three use all of them. Each case sets captions, results and a minimum width.
		/// </summary>
		private static void InitializeButtons(XMessageBoxForm xMessageBoxForm, MessageBoxButtons buttons,
		                                      MessageBoxDefaultButton defaultButton)
		{
			xMessageBoxForm.AvailableButtons = buttons;
			switch (buttons)
			{
				case MessageBoxButtons.AbortRetryIgnore:
					xMessageBoxForm._countButtons = 3;
					xMessageBoxForm._button1.Visible = true;
					xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Abort);
					// button 1 abort
					xMessageBoxForm._button1.DialogResult = DialogResult.Abort;

					xMessageBoxForm._button2.Visible = true;
					xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
					// button 2 retry
					xMessageBoxForm._button2.DialogResult = DialogResult.Retry;

					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ignore);
					// button 3 ignore
					xMessageBoxForm._button3.DialogResult = DialogResult.Ignore;

					// With no cancel answer the close box is removed, and OnKeyDown lets Escape
					// close the form only when ControlBox is true.
					xMessageBoxForm.ControlBox = false;
					// With the designer's 75 px buttons this is 75 * 5 = 375 px.
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width +
					                            2*xMessageBoxForm._button1.Width;
					break;

				case MessageBoxButtons.OKCancel:
					xMessageBoxForm._countButtons = 2;
					xMessageBoxForm._button2.Visible = true;
					xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
					// button 2 ok
					xMessageBoxForm._button2.DialogResult = DialogResult.OK;
					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
					// button 3 cancel
					xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;
					// CancelButton makes Escape press _button3 and answer Cancel.
					xMessageBoxForm.CancelButton = xMessageBoxForm._button3;
					// Uses _button1's width as the unit: 75 + 75 + 150 = 300 px with designer
					// widths.
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + 2*xMessageBoxForm._button1.Width;
					break;

				case MessageBoxButtons.RetryCancel:
					xMessageBoxForm._countButtons = 2;
					xMessageBoxForm._button2.Visible = true;
					xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
					// button 2 retry
					xMessageBoxForm._button2.DialogResult = DialogResult.Retry;

					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
					// button 3 cancel
					xMessageBoxForm._button3.DialogResult= DialogResult.Cancel;
					xMessageBoxForm.CancelButton = xMessageBoxForm._button3;
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + 2*xMessageBoxForm._button1.Width;
					break;

				case MessageBoxButtons.YesNo:
					xMessageBoxForm._countButtons = 2;
					xMessageBoxForm._button2.Visible = true;
					xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
					// button 2 yes
					xMessageBoxForm._button2.DialogResult = DialogResult.Yes;

					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
					// button 3 no
					xMessageBoxForm._button3.DialogResult= DialogResult.No;

					// Yes/No has no cancel answer, so the close box is removed, as for
					// Abort/Retry/Ignore.
					xMessageBoxForm.ControlBox = false;
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + 2*xMessageBoxForm._button1.Width;
					break;

				case MessageBoxButtons.YesNoCancel:
					xMessageBoxForm._countButtons = 3;
					xMessageBoxForm._button1.Visible = true;
					xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
					// button 1 yes
					xMessageBoxForm._button1.DialogResult = DialogResult.Yes;

					xMessageBoxForm._button2.Visible = true;
					xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
					// button 2 no
					xMessageBoxForm._button2.DialogResult = DialogResult.No;

					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
					// button 3 cancel
					xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;
					xMessageBoxForm.CancelButton = xMessageBoxForm._button3;
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width +
					                            2*xMessageBoxForm._button1.Width;
					break;

				default:
					// Covers OK and any other value with a single OK button. Since CancelButton is
					// _button3, Escape answers OK.
					xMessageBoxForm._countButtons = 1;
					xMessageBoxForm._button3.Visible = true;
					xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
					// button 3 only ok
					xMessageBoxForm._button3.DialogResult = DialogResult.OK;
					xMessageBoxForm.CancelButton = xMessageBoxForm._button3;
					// 75 * 3 = 225 px with the designer's widths.
					xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + 2*xMessageBoxForm._button1.Width;
					break;
			}
			xMessageBoxForm._defaultButton = defaultButton;
		}

		private void OnXMessageBoxFormClosed(object sender, EventArgs e)
		{
			// Runs only after a close that was not vetoed. When the hide toggle is on, it stores
			// the mapped answer, so a later ShowForm or Show with the same caption and text
			// returns it without showing the dialog.
			if (!_hideThis) return;

			MessageResult result;
			switch (DialogResult)
			{
				case DialogResult.None:
					// A close without any button result is stored as No.
					result = MessageResult.No;
					break;
				case DialogResult.OK:
					result = MessageResult.Ok;
					break;
				case DialogResult.Cancel:
					result = MessageResult.Cancel;
					break;
				case DialogResult.Abort:
					result = MessageResult.Abort;
					break;
				case DialogResult.Retry:
					result = MessageResult.Retry;
					break;
				case DialogResult.Ignore:
					result = MessageResult.Ignore;
					break;
				case DialogResult.Yes:
					result = MessageResult.Yes;
					break;
				case DialogResult.No:
					result = MessageResult.No;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			XMessageBox.SuppressMessage(Caption, MessageText, result, AvailableButtons, NameMessageBoxIcon);
		}

		private void OnXMessageBoxFormClosing(object sender, CancelEventArgs e)
		{
			// Uses the same mapping as the Closed handler, but only so that negative answers can
			// be confirmed before they are stored.
			if (!_hideThis) return;

			MessageResult result;
			switch (DialogResult)
			{
				case DialogResult.None:
					result = MessageResult.No;
					break;
				case DialogResult.OK:
					result = MessageResult.Ok;
					break;
				case DialogResult.Cancel:
					result = MessageResult.Cancel;
					break;
				case DialogResult.Abort:
					result = MessageResult.Abort;
					break;
				case DialogResult.Retry:
					result = MessageResult.Retry;
					break;
				case DialogResult.Ignore:
					result = MessageResult.Ignore;
					break;
				case DialogResult.Yes:
					result = MessageResult.Yes;
					break;
				case DialogResult.No:
					result = MessageResult.No;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			switch (result)
			{
				case MessageResult.Cancel:
				case MessageResult.No:
				case MessageResult.Abort:
					// Asks through a nested dialog owned by this form. Any answer but Yes cancels
					// the close, which leaves the dialog open with the toggle still on.
					if (XMessageBox.Show(this, NachfrageUntypischerDefaultwert(Caption, result), @"Standardwert für Dialog",
					                     MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false, @"hauptmas.htm#Meldungen") !=
					    DialogResult.Yes)
					{
						e.Cancel = true;
					}
					break;
			}
		}

		public static string NachfrageUntypischerDefaultwert(string caption, MessageResult result)
		{

			// The result's name is converted to a ButtonText so it can be shown as the localized
			// button caption inside the German confirmation text.
			var ergebnis = Converter.ConvertFrom<ButtonText>(result.ToString());

			var button = XMessageBox.TranslateButtonText(ergebnis);

			return "Sie haben als Standardwert für die gewählte Abfragemeldung " + Environment.NewLine + "   \"" + caption + "\"" + Environment.NewLine + button + " gewälht." + Environment.NewLine + Environment.NewLine + "Das kann dazu führen, dass eine Aktion der Anwendung an der betreffenden Programmstelle" + Environment.NewLine + "komplett entfernt wird. Bitte beachten Sie die Hilfe für Beispiele." + Environment.NewLine + Environment.NewLine + "Möchten Sie mit der getroffenen Auswahl fortfahren?";
		}

		private static void OnMessageBoxLinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Starts the clicked link through the shell. The finally block restores the cursor
				// even when Process.Start throws, and the exception still propagates.
				Process.Start(e.LinkText);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void OnMessageBoxShown(object sender, EventArgs e)
		{
			// Maps the default button to 1..3. For example, Button2 with two buttons gives 2,
			// unclamped, plus 1 = 3, which focuses _button3; Button3 with one button is clamped to
			// 1, plus 2 = 3.
			var tabIndexButtonDefault = _defaultButton == MessageBoxDefaultButton.Button2 ? 2 : (_defaultButton == MessageBoxDefaultButton.Button3 ? 3 : 1);
			if (tabIndexButtonDefault > _countButtons) tabIndexButtonDefault = _countButtons;
			// Buttons fill from the right, so the position is shifted onto the visible buttons.
			tabIndexButtonDefault += 3 - _countButtons;
			switch (tabIndexButtonDefault)
			{
				case 3:
					_button3.Focus();
					break;
				case 2:
					_button2.Focus();
					break;
				default:
					_button1.Focus();
					break;
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on in the designer, so these keys reach the form even while a button
			// has focus.
			if ((e.KeyCode == Keys.Escape) && ControlBox) Close();
			// F1 opens help only when a help link has made the help button visible.
			if ((e.KeyCode == Keys.F1) && _btnHelp.Visible) OnHelpClicked(sender, e);
		}

		//#############################################################################

		public static void ShowOnlineHelp(string topic)
		{
			// Looks for the help file in the directory of the executing assembly's first module;
			// if there is no directory, nothing happens.
			var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			if (!String.IsNullOrEmpty(path))
			{
				var helpFile = Path.Combine(path, "mivenia.chm");
				// Opens the compiled help file at the given topic, with no owner window.
				Help.ShowHelp(null, helpFile, HelpNavigator.Topic, topic);
			}
		}

		private void OnHelpClicked(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ShowOnlineHelp(_helpUrl);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}


		private void OnBtnHideThisBoxGreyMouseHover(object sender, EventArgs e)
		{
			// Mono lays out only visible anchored controls, so the hidden active button is put in place here.
			_btnHideThisBoxActive.Location = _btnHideThisBoxGrey.Location;
			// Hovering swaps the grey icon for the clickable active one.
			_btnHideThisBoxGrey.Visible = false;
			_btnHideThisBoxActive.Visible = true;
		}

		private void OnBtnHideThisBoxActiveMouseLeave(object sender, EventArgs e)
		{
			// Once the toggle is on, the active icon stays visible as a sign that the answer will
			// be stored.
			if (_hideThis) return;
			_btnHideThisBoxGrey.Visible = true;
			_btnHideThisBoxActive.Visible = false;
		}

		/// <summary>
		/// Flipped by the active hide button and read by both closing handlers.
		/// </summary>
		private bool _hideThis;
		private IWin32Window _msgBoxOwner;
		private MessageBoxButtons _availableButtons;
		private string _nameMessageBoxIcon;
		/// <summary>
		/// Lower bound for the width in ResizeDialog, written by InitializeButtons.
		/// </summary>
		private int _minWidth;

		private void OnBtnHideThisBoxActiveClick(object sender, EventArgs e)
		{
			// Each click flips the toggle and swaps the tooltip to describe what the next click
			// does.
			_hideThis = !_hideThis;
			if (!_hideThis)
			{
				// RemoveAll also drops the help tooltip, hence ApplyTooltips before the new text
				// is set.
				_toolTip.RemoveAll();
				ApplyTooltips();
				_toolTip.SetToolTip(_btnHideThisBoxActive, "Diese Meldung nicht mehr anzeigen und stattdessen" + Environment.NewLine + "die gewählte Dialogantwort in Zukunft automatisch wählen.");
			}
			else
			{
				_toolTip.RemoveAll();
				ApplyTooltips();
				_toolTip.SetToolTip(_btnHideThisBoxActive, "Der Dialog wird ausgeblendet - hier klicken, um " + Environment.NewLine + "den Dialog doch anzeigen zu lassen.");
			}
		}

		#endregion

		//#########################################################################################
		#region Static Methods

		public static DialogResult ShowForm(IWin32Window owner, string text,
									 string caption, MessageBoxButtons buttons,
									 MessageBoxIcon icon,
									 MessageBoxDefaultButton defaultButton)
		{
			// Delegates with the hide option shown and no per-call help link, so HelpUrl falls
			// back to XMessageBox.HelpUrl.
			return ShowForm(owner, text, caption, buttons, icon, defaultButton, true, String.Empty);
		}

		
		//#########################################################################################
		public static DialogResult ShowForm(IWin32Window owner, string text,
									 string caption, MessageBoxButtons buttons,
									 MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager,
									 string helplink)
		{
			DialogResult result;
			// A stored answer for this caption and text skips everything below, and no form is
			// created.
			if (XMessageBox.GetDialogResultOfSuppressedMessage(caption, text, out result)) return result;
			// MessageFont and MessageText must be set here, before ResizeDialog measures the text.
			var xMessageBoxForm = new XMessageBoxForm
			                      	{
										ShowInTaskbar = false,
										MessageFont = XMessageBox.Font,
										Caption = caption,
										MessageText = text,
										HelpUrl = !String.IsNullOrEmpty(helplink) ? helplink : XMessageBox.HelpUrl,
										ShowMessageManager = showMessageManager
			                      	};
			// Must run before ResizeDialog, which reads _minWidth. SetDialogIcon must also come
			// first, because it changes the text box width.
			InitializeButtons(xMessageBoxForm, buttons, defaultButton);
			SetDialogIcon(xMessageBoxForm, icon);

			ResizeDialog(xMessageBoxForm, text);
			// Positioning comes last, because centring uses the final size.
			SetDialogStartPosition(xMessageBoxForm, owner);

			return xMessageBoxForm.ShowDialog(owner);
		}

		/// <summary>
		/// Zeigt das gestylte MessageBoxForm an
		/// </summary>
		/// <returns>MessageBoxResult vom Dialog</returns>
		public DialogResult Show(bool ignoreSuppression)
		{
			DialogResult result;
			// Stored answers are checked against the current Caption and MessageText, so changes
			// made after Create count. Passing true always shows the dialog.
			if (!ignoreSuppression && XMessageBox.GetDialogResultOfSuppressedMessage(Caption, MessageText, out result)) return result;
			return ShowDialog(_msgBoxOwner);
		}

		/// <summary>
		/// Zeigt das gestylte MessageBoxForm an
		/// </summary>
		/// <returns>MessageBoxResult vom Dialog</returns>
		public DialogResult Show()
		{
			return Show(false);
		}
		 

		/// <summary>
		/// Builds and lays out the form like ShowForm but neither checks for a stored answer nor
		/// shows it. ShowMessageManager keeps its default of true, and the owner is kept for Show.
		/// </summary>
		public static XMessageBoxForm Create(IWin32Window owner, string text,
											string caption, MessageBoxButtons buttons,
											MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			var xMessageBoxForm = new XMessageBoxForm
				{
					ShowInTaskbar = false,
					MsgBoxOwner = owner,
					MessageFont = XMessageBox.Font,
					Caption = caption,
					MessageText = text,
					HelpUrl = XMessageBox.HelpUrl
				};

			//---
			InitializeButtons(xMessageBoxForm, buttons, defaultButton);
			SetDialogIcon(xMessageBoxForm, icon);

			ResizeDialog(xMessageBoxForm, text);
			SetDialogStartPosition(xMessageBoxForm, owner);

			return xMessageBoxForm;
		}

		#endregion Static Methods

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when present, then the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private IContainer components;
		private Panel _panel1;
		private PictureBox _pictureBoxForIcon;
		private Button _button1;
		private Button _button2;
		private Button _button3;
		private RichTextBox _richTextBoxMessage;
		/// <summary>
		/// The help button sits at x=10 and is 22 px wide, so it ends at 32, where the hide buttons
		/// start when help is visible.
		/// </summary>
		private const int LeftPositionBtnHelp = 10;
		private const int LeftPositionBtnHideThisBox = 32;
		private Button _btnHelp;
		/// <summary>
		/// The grey and active hide buttons share one position and take turns being visible.
		/// </summary>
		private Button _btnHideThisBoxGrey;

		private Button _btnHideThisBoxActive;

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMessageBoxForm));
			this._panel1 = new Panel();
			this._richTextBoxMessage = new System.Windows.Forms.RichTextBox();
			this._pictureBoxForIcon = new System.Windows.Forms.PictureBox();
			this._button1 = new System.Windows.Forms.Button();
			this._button2 = new System.Windows.Forms.Button();
			this._button3 = new System.Windows.Forms.Button();
			this._btnHelp = new Button();
			this._btnHideThisBoxGrey = new Button();
			this._btnHideThisBoxActive = new Button();
			this._panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxForIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// _panel1
			// 
			this._panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panel1.BackColor = System.Drawing.SystemColors.Window;
			this._panel1.Controls.Add(this._richTextBoxMessage);
			this._panel1.Controls.Add(this._pictureBoxForIcon);
			this._panel1.Location = new System.Drawing.Point(-1, -1);
			this._panel1.Name = "_panel1";
			this._panel1.Size = new System.Drawing.Size(428, 179);
			this._panel1.TabIndex = 0;
			// 
			// _richTextBoxMessage
			// 
			this._richTextBoxMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._richTextBoxMessage.BackColor = System.Drawing.SystemColors.Window;
			this._richTextBoxMessage.BorderStyle = BorderStyle.None;
			this._richTextBoxMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._richTextBoxMessage.Location = new System.Drawing.Point(59, 10);
			this._richTextBoxMessage.Name = "_richTextBoxMessage";
			this._richTextBoxMessage.ReadOnly = true;
			this._richTextBoxMessage.ScrollBars = RichTextBoxScrollBars.Vertical;
			this._richTextBoxMessage.Size = new System.Drawing.Size(366, 166);
			this._richTextBoxMessage.TabIndex = 0;
			this._richTextBoxMessage.TabStop = false;
			this._richTextBoxMessage.Text = "MessageText";
			// 
			// _pictureBoxForIcon
			// 
			this._pictureBoxForIcon.BackColor = System.Drawing.Color.Transparent;
			this._pictureBoxForIcon.Location = new System.Drawing.Point(11, 9);
			this._pictureBoxForIcon.Name = "_pictureBoxForIcon";
			this._pictureBoxForIcon.Size = new System.Drawing.Size(32, 32);
			this._pictureBoxForIcon.TabIndex = 0;
			this._pictureBoxForIcon.TabStop = false;
			// 
			// _button1
			// 
			this._button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._button1.AutoSize = true;
			this._button1.Location = new System.Drawing.Point(174, 185);
			this._button1.MinimumSize = new System.Drawing.Size(0, 23);
			this._button1.Name = "_button1";
			this._button1.Size = new System.Drawing.Size(75, 24);
			this._button1.TabIndex = 2;
			this._button1.Text = "Nein";
			this._button1.UseVisualStyleBackColor = true;
			this._button1.Visible = false;
			// 
			// _button2
			// 
			this._button2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._button2.AutoSize = true;
			this._button2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._button2.Location = new System.Drawing.Point(257, 185);
			this._button2.MinimumSize = new System.Drawing.Size(0, 23);
			this._button2.Name = "_button2";
			this._button2.Size = new System.Drawing.Size(75, 24);
			this._button2.TabIndex = 3;
			this._button2.Text = "Ja";
			this._button2.UseVisualStyleBackColor = true;
			this._button2.Visible = false;
			// 
			// _button3
			// 
			this._button3.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._button3.AutoSize = true;
			this._button3.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._button3.Location = new System.Drawing.Point(340, 185);
			this._button3.MinimumSize = new System.Drawing.Size(0, 23);
			this._button3.Name = "_button3";
			this._button3.Size = new System.Drawing.Size(75, 24);
			this._button3.TabIndex = 0;
			this._button3.Text = "Abbrechen";
			this._button3.UseVisualStyleBackColor = true;
			this._button3.Visible = false;
			// 
			// _btnHelp
			// 
			this._btnHelp.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this._btnHelp.AutoSize = true;
			this._btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._btnHelp.FlatAppearance.BorderSize = 0;
			this._btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("_btnHelp.Image")));
			this._btnHelp.Location = new System.Drawing.Point(LeftPositionBtnHelp, 186);
			this._btnHelp.Name = "_btnHelp";
			this._btnHelp.Size = new System.Drawing.Size(22, 22);
			this._btnHelp.TabIndex = 46;
			this._btnHelp.TabStop = false;
			this._btnHelp.UseVisualStyleBackColor = true;
			this._btnHelp.Visible = false;
			// 
			// _btnHideThisBoxGrey
			// 
			this._btnHideThisBoxGrey.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this._btnHideThisBoxGrey.AutoSize = true;
			this._btnHideThisBoxGrey.Cursor = System.Windows.Forms.Cursors.Hand;
			this._btnHideThisBoxGrey.FlatAppearance.BorderSize = 0;
			this._btnHideThisBoxGrey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnHideThisBoxGrey.Image = XMessage.Properties.Resources.hideBoxGrey2;
			this._btnHideThisBoxGrey.Location = new System.Drawing.Point(LeftPositionBtnHideThisBox, 186);
			this._btnHideThisBoxGrey.Name = "_btnHideThisBoxGrey";
			this._btnHideThisBoxGrey.Size = new System.Drawing.Size(22, 22);
			this._btnHideThisBoxGrey.TabIndex = 47;
			this._btnHideThisBoxGrey.TabStop = false;
			this._btnHideThisBoxGrey.UseVisualStyleBackColor = true;
			this._btnHideThisBoxGrey.MouseHover += OnBtnHideThisBoxGreyMouseHover;
			// 
			// _btnHideThisBoxActive
			// 
			this._btnHideThisBoxActive.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this._btnHideThisBoxActive.AutoSize = true;
			this._btnHideThisBoxActive.Cursor = System.Windows.Forms.Cursors.Hand;
			this._btnHideThisBoxActive.FlatAppearance.BorderSize = 0;
			this._btnHideThisBoxActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnHideThisBoxActive.Image = XMessage.Properties.Resources.cancel;
			this._btnHideThisBoxActive.Location = new System.Drawing.Point(LeftPositionBtnHideThisBox, 186);
			this._btnHideThisBoxActive.Name = "_btnHideThisBoxActive";
			this._btnHideThisBoxActive.Size = new System.Drawing.Size(22, 22);
			this._btnHideThisBoxActive.TabIndex = 48;
			this._btnHideThisBoxActive.TabStop = false;
			this._btnHideThisBoxActive.UseVisualStyleBackColor = true;
			this._btnHideThisBoxActive.Visible = false;
			this._btnHideThisBoxActive.MouseLeave += OnBtnHideThisBoxActiveMouseLeave;
			this._btnHideThisBoxActive.Click += OnBtnHideThisBoxActiveClick;
			// 
			// XMessageBoxForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 216);
			this.Controls.Add(this._btnHelp);
			this.Controls.Add(this._panel1);
			this.Controls.Add(this._button2);
			this.Controls.Add(this._button3);
			this.Controls.Add(this._button1);
			this.Controls.Add(this._btnHideThisBoxGrey);
			this.Controls.Add(this._btnHideThisBoxActive);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "XMessageBoxForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Caption";
			this.TopMost = true;
			this._panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxForIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
