/*
 * Runs an image-processing server behind a window that shows the image being worked on. A
 * background worker calls ServerTransaction over and over. ServerTransaction creates a mailslot,
 * polls it for messages and hands each one to ServerCall, which splits off the command, then to
 * Answer, which dispatches to a do* handler. The handler's reply text goes back through
 * MailSlot_WriteMessage to a second mailslot. All handlers share _imageViewer, _currentImagePath
 * and _currentImageType, so OpenImage must run before TransformImage or a save. Errors from any
 * thread go through DiagnoseError, which collects them in the hidden txtErr box on the UI thread.
 * The window can only close after a shutdown request has set _appIsShutDown.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Atalasoft.Imaging;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.Metadata;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using log4net;

namespace mivenia.MailSlotServer
{
	/// <summary>
	/// mivenia_GFX_propsheet.
	/// </summary>
	public class mivenia_GFX_Form : System.Windows.Forms.Form
	{
		#region Strings
		/// <summary>
		/// Command words, compared case-sensitively in ServerCall with the text before the first
		/// '#' of a message.
		/// </summary>
		private const string sZOOM                   = "zoom";                  
		private const string sGETIMAGEATTRIBUTES     = "getImageAttributes";    
		private const string sGETIMAGEATTRIBUTESANDZOOM = "getImageAttribsAndzoom";
		private const string sROTATE                 = "rotate";                
		private const string sANNOTATE               = "annotate";              
		private const string sCVTTIF                 = "convertTIF";            
		private const string sCVTRAW                 = "convertRAW";            
		private const string sIPTC                   = "writeIPTC";             
		private const string sGETEXIF                = "getEXIFData";           
		private const string sSHUTDOWN               = "shutdown";              
		#endregion

		/// <summary>
		/// Container disposed in Dispose; InitializeComponent does not assign it, so Dispose checks
		/// it for null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Controls
		private System.Windows.Forms.PictureBox btnAbout;
		private System.Windows.Forms.RichTextBox txtErr;
		private Atalasoft.Imaging.WinControls.WorkspaceViewer _imageViewer;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox btnMinimize;
		private System.Windows.Forms.PictureBox btnError;
		private System.Windows.Forms.PictureBox imgWorking;
		#endregion

		#region Private Member
		/// <summary>Name des Mailslots (ohne \\.\mailslot\)</summary>
		private string _pipeName;
		/// <summary>
		/// Full path of the reply mailslot; every answer, including error texts, is written here
		/// after a request is handled.
		/// </summary>
		private string _pipeNameBack;
		/// <summary>
		/// Set only when a shutdown request is handled; lets the Closing handler allow the close
		/// and stops DiagnoseError from showing the window again.
		/// </summary>
		private bool   _appIsShutDown;
		/// <summary>
		/// Counts DiagnoseError calls on the UI thread so the collected error text is reset after
		/// more than 100 entries.
		/// </summary>
		private int    _countErr;

		/// <summary>
		/// Type and path of the image last opened; set by OpenImage and TransferIPTCData, read by
		/// TransformImage, rotateExifData and doAnnotate to choose the encoder and the EXIF source.
		/// </summary>
		private Atalasoft.Imaging.Codec.ImageType _currentImageType;
		private string _currentImagePath;

		private static readonly ILog logger = 
		LogManager.GetLogger(typeof(mivenia_GFX_Form));

		#region Request
		/// <summary>
		/// Request codes returned by ServerCall and switched on in Answer; Answer also passes
		/// SHUTDOWN through as the reply code that ServerTransaction checks.
		/// </summary>
		private const int ZOOM                   = 0                   ;
		private const int GETIMAGEATTRIBUTES     = 1                   ;
		private const int GETIMAGEATTRIBUTESANDZOOM = 2                ;
		private const int ROTATE                 = 3                   ;
		private const int SHUTDOWN               = 4                   ;
		private const int UNKNOWN                = 5                   ;
		private const int ANNOTATE       = 6                  ;     
		private const int CVTTIF         = 7                  ;
		private const int WIPTC          = 8                  ;
		private const int GETEXIFDATA    = 9                  ;
		private const int CVTRAW    = 10                  ;
		#endregion

		/// <summary>
		/// Returned by handlers for malformed arguments and by Answer for unknown commands;
		/// ServerTransaction then replaces the reply text with "Error", so any reply text a handler
		/// set before returning it never reaches the client.
		/// </summary>
		private const int IPCERROR               = 99                  ;
		#endregion Private Member

        /// <summary>Beim Startup von mivenia erfolgt im Hatuptprozess die Festlegung des Pipenamen
        /// dieser Prozess arbeitet dann die Anweisungen ab, die hier gepostet werden
        /// </summary>
		public mivenia_GFX_Form(string pipeName)
		{
			logger.Debug(">Start...");

			//
			// Required for Windows Form Designer support
            //
			InitializeComponent();
			// Must come after InitializeComponent because the tooltips attach to the buttons
			// created there.
			ApplyToolTips();
			// KeyPreview lets the form see F1 even when a child control has the focus.
			KeyPreview = true;
			KeyDown += new System.Windows.Forms.KeyEventHandler(this.mivenia_GFX_Form_KeyDown);

			// The server loop starts only from Load, so no requests are read before the window has
			// loaded.
			Load += new System.EventHandler(this.Form_Load);
			NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
			// Seeds the online flag; the availability event keeps it current, and the about dialog
			// receives it.
			IsOnline = NetworkInterface.GetIsNetworkAvailable();
			// Puts the RAW decoder at the front of the registered decoder list, ahead of the
			// decoders already registered.
			RegisteredDecoders.Decoders.Insert(0, new RawDecoder());

			// The worker runs ServerTransaction in an endless loop; cancellation is switched off
			// because the loop has no exit.
			_workerThread.DoWork +=
				new DoWorkEventHandler(worker_DoWork);
			_workerThread.WorkerSupportsCancellation = false;

			// Both paths are complete mailslot names: for a name "abc" the server reads
			// \\.\mailslot\abc and answers on \\.\mailslot\BACK\abc.
			_pipeName =SLOT+ pipeName;
			//Pipe für Rückantworten
			_pipeNameBack = @"\\.\mailslot\BACK\" + pipeName;

			#region Init Viewer
			// Synchronous viewer operations finish Open, ApplyCommand and Save before the next
			// line of a handler reads or saves the image.
			_imageViewer.Asynchronous = false;  
            #endregion

			#region Init Form
			#region Event Hooks
			// Closing is cancelled unless the server was shut down by request.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.mivenia_GFX_Form_Closing);
			#endregion 

			#region Fill Controls
			logger.Debug("getting lblFile.Text... ");
			// The label shows the assembly version until the first image path replaces it through
			// SetLabel.
			string Version = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.lblFile.Text = Version;
			logger.Debug("getting lblFile.Text: "+Version);
            #endregion

			#endregion

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class always
			// gets the call.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: txtErr stays hidden and only stores error text, and btnError and
		/// imgWorking stay hidden until an error or a running request makes them visible.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mivenia_GFX_Form));
			this.txtErr = new System.Windows.Forms.RichTextBox();
			this._imageViewer = new Atalasoft.Imaging.WinControls.WorkspaceViewer();
			this.lblFile = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnError = new System.Windows.Forms.PictureBox();
			this.btnMinimize = new System.Windows.Forms.PictureBox();
			this.btnAbout = new System.Windows.Forms.PictureBox();
			this.imgWorking = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinimize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgWorking)).BeginInit();
			this.SuspendLayout();
			// 
			// txtErr
			// 
			this.txtErr.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtErr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.txtErr.Location = new System.Drawing.Point(439, 318);
			this.txtErr.Name = "txtErr";
			this.txtErr.Size = new System.Drawing.Size(49, 23);
			this.txtErr.TabIndex = 35;
			this.txtErr.Text = "";
			this.txtErr.Visible = false;
			// 
			// _imageViewer
			// 
			this._imageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._imageViewer.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
			this._imageViewer.Centered = true;
			this._imageViewer.DisplayProfile = null;
			this._imageViewer.Image = ((Atalasoft.Imaging.AtalaImage)(resources.GetObject("_imageViewer.Image")));
			this._imageViewer.Location = new System.Drawing.Point(12, 27);
			this._imageViewer.Magnifier.BackColor = System.Drawing.Color.White;
			this._imageViewer.Magnifier.BorderColor = System.Drawing.Color.Black;
			this._imageViewer.Magnifier.Size = new System.Drawing.Size(100, 100);
			this._imageViewer.Name = "_imageViewer";
			this._imageViewer.OutputProfile = null;
			this._imageViewer.ScrollBarStyle = Atalasoft.Imaging.WinControls.ScrollBarVisibility.Standard;
			this._imageViewer.Selection = null;
			this._imageViewer.Size = new System.Drawing.Size(390, 301);
			this._imageViewer.SmoothScroll = false;
			this._imageViewer.TabIndex = 38;
			this._imageViewer.Text = "workspaceViewer1";
			this._imageViewer.Zoom = 0.23579201934703747;
			// 
			// lblFile
			// 
			this.lblFile.AutoSize = true;
			this.lblFile.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblFile.Location = new System.Drawing.Point(0, 0);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(16, 13);
			this.lblFile.TabIndex = 41;
			this.lblFile.Text = "...";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.lblFile);
			this.panel1.Location = new System.Drawing.Point(12, 5);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(302, 16);
			this.panel1.TabIndex = 42;
			// 
			// btnError
			// 
			this.btnError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnError.Image = Server.Properties.Resources.WarningHS;
			this.btnError.Location = new System.Drawing.Point(342, 5);
			this.btnError.Name = "btnError";
			this.btnError.Size = new System.Drawing.Size(16, 16);
			this.btnError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnError.TabIndex = 44;
			this.btnError.TabStop = false;
			this.btnError.Visible = false;
			this.btnError.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnError_MouseClick);
			// 
			// btnMinimize
			// 
			this.btnMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMinimize.Image = Server.Properties.Resources.Minimize;
			this.btnMinimize.Location = new System.Drawing.Point(364, 5);
			this.btnMinimize.Name = "btnMinimize";
			this.btnMinimize.Size = new System.Drawing.Size(16, 16);
			this.btnMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnMinimize.TabIndex = 43;
			this.btnMinimize.TabStop = false;
			this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbout.Image = Server.Properties.Resources.Help;
			this.btnAbout.Location = new System.Drawing.Point(386, 5);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(16, 16);
			this.btnAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnAbout.TabIndex = 34;
			this.btnAbout.TabStop = false;
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// imgWorking
			// 
			this.imgWorking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.imgWorking.Image = ((System.Drawing.Image)(resources.GetObject("imgWorking.Image")));
			this.imgWorking.Location = new System.Drawing.Point(320, 5);
			this.imgWorking.Name = "imgWorking";
			this.imgWorking.Size = new System.Drawing.Size(16, 16);
			this.imgWorking.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.imgWorking.TabIndex = 45;
			this.imgWorking.TabStop = false;
			this.imgWorking.Visible = false;
			// 
			// mivenia_GFX_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(414, 340);
			this.Controls.Add(this.imgWorking);
			this.Controls.Add(this.btnError);
			this.Controls.Add(this.btnMinimize);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._imageViewer);
			this.Controls.Add(this.txtErr);
			this.Controls.Add(this.btnAbout);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "mivenia_GFX_Form";
			this.Text = "mivenia Gfx Kernel";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinimize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imgWorking)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary></summary>
		/// <param name="Topic"></param>
		public static void ShowOnlineHelp(string Topic)
		{
			// The help file is looked up next to the first module of the executing assembly, so it
			// has to be deployed in the same folder.
			string s = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\mivenia.chm";
			Help.ShowHelp(null, s,  HelpNavigator.Topic, Topic);
		}


		#region Event Handler
		private void mivenia_GFX_Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F1 opens the fixed help topic of this window.
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				mivenia_GFX_Form.ShowOnlineHelp("gfx.htm");
			}
		}

		private void mivenia_GFX_Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			logger.Debug(">mivenia_GFX_Form_Closing");
			// After a shutdown request the close goes ahead; every other close attempt shows the
			// explanation and is cancelled.
			if (_appIsShutDown)
				return;

			MessageBox.Show(this,
				"Der gfx-Kernel kann nur von mivenia geschlossen werden."+Environment.NewLine
				+Environment.NewLine+
				"Zum Schließen des Fensters verfahren Sie bitte wie folgt:"+Environment.NewLine+
				" - Beenden Sie mivenia, dann wird auch dieses Fenster geschlossen."+Environment.NewLine+
				" - Wenn mivenia nicht läuft, starten Sie es erneut und schließen Sie es anschließend."+Environment.NewLine+
				Environment.NewLine+
				"Sie können das Gfx-Kernel Fenster auch mit dem blauen Dreieck rechts oben minimieren,"+Environment.NewLine+
				" - es bleibt dann für die aktuelle Laufzeit von mivenia ausgeblendet"+Environment.NewLine+
				" - Ausnahme: bei einem Fehler in der Verarbeitung des Gfx-Kernels wird es wieder angezeigt."
				,"Gfx-Kernel schließen",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);

			// Cancelling keeps the form and the server loop alive.
			e.Cancel = true;

		}

		/// <summary>
		/// Starts the server loop on a thread-pool thread, so request handling never blocks the UI
		/// thread.
		/// </summary>
		private void Form_Load(object sender, System.EventArgs e)
		{
			//  Run workerThread asynchronously.
			_workerThread.RunWorkerAsync();
		}
		#endregion

		/// <summary>
		/// Worker that hosts the server loop.
		/// </summary>
		private System.ComponentModel.BackgroundWorker _workerThread= new BackgroundWorker ();   

		//
		// This method is invoked on a ThreadPool thread.
		//
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Here is the background work.
			while(true)
			{
				// ServerTransaction returns only after an exception, which it has already reported
				// and whose handle it has closed; after 100 ms a fresh mailslot is created and
				// polling resumes.
				this.ServerTransaction();
				Thread.Sleep(100);
			}
		} // end worker_DoWork 


		#region Support Functions
		/// <summary>
		/// Throws if the file is missing. Path and type are stored before the viewer opens the
		/// file, so a failing Open still leaves them pointing at the new file.
		/// </summary>
		private void OpenImage(string path)
		{
			if (!File.Exists(path))
				throw new Exception("[OpenImage] Bild nicht gefunden: " + path);

			_currentImagePath = path;

			_currentImageType = RegisteredDecoders.GetImageInfo(path).ImageType;

			_imageViewer.Open(path);

			SetLabel(path);

		}
		#region ApplyToolTips ----------------------------------------------------------------------------------------
		/// <summary>
		/// A single ToolTip instance serves all three picture buttons; each tip appears after one
		/// second and stays for five.
		/// </summary>
		private void ApplyToolTips()
		{
			logger.Debug(">ApplyToolTips");

			ToolTip tt = new ToolTip();
			tt.AutoPopDelay = 5000;
			tt.InitialDelay = 1000;
			tt.ReshowDelay = 500;
			tt.ShowAlways = true;


			tt.SetToolTip(this.btnAbout, "zeigt Informationen zur aktuellen Version des Gfx Kernels");
			tt.SetToolTip(this.btnError, "Linker Mausbutton: Anzeige zu Fehlern, rechter Mausbutton Löschen der Fehler");
			tt.SetToolTip(this.btnMinimize, "Minimiert den Gfx-Kernel bis zum nächsten Start von mivenia");

		}
		#endregion

		/// <summary>
		/// The about dialog receives the current network availability.
		/// </summary>
		private void btnAbout_Click(object sender, System.EventArgs e)
		{
			com.mivenia.gfx.dialogs.DlgAbout Dialog = new com.mivenia.gfx.dialogs.DlgAbout(IsOnline);
			Dialog.ShowDialog();
		}

		/// <summary>
		/// Only hides the window; DiagnoseError shows it again on the next error unless the server
		/// has been shut down.
		/// </summary>
		private void btnMinimize_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// A left click opens the diagnosis dialog with all collected error text; any other button
		/// clears the text and hides the error icon.
		/// </summary>
		private void btnError_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button==System.Windows.Forms.MouseButtons.Left)
			{
				var Diagnose = new com.mivenia.framework.common.logging.DlgDiagnose();
				Diagnose.HinweisZumFehler = txtErr.Text;
				Diagnose.ShowDialog();
			}
			else
			{
				this.txtErr.Text = "";
				this.btnError.Visible = false;
				MessageBox.Show(this,"Informationen über aufgetretene Fehler wurden gelöscht.","Fehlerzustand zurückgesetzt");
			}
		}
		#endregion


		#region Set-Methoden for UI
		/// <summary>
		/// Delegates used to re-post UI updates from the worker thread through BeginInvoke.
		/// </summary>
		private delegate void SetTextDelegate(string p);
		private delegate void SetBoolDelegate(bool  b);

		/// <summary>
		/// Logs on the calling thread, then re-posts itself to the UI thread without waiting, so
		/// when it is called from the worker the debug line is written once here and again when the
		/// posted call runs.
		/// </summary>
		private void DiagnoseError(string text)
		{
			logger.Debug("Problem: "+text);

			if (InvokeRequired)
			{
				BeginInvoke(new SetTextDelegate(DiagnoseError),new object[] {text});
				return;
			}
			this.btnError.Visible = true;
			// On the 101st call the counter drops to 0 and the text is cleared before the new
			// message is appended, so the list restarts with the latest error while the icon stays
			// hidden until the next error.
			_countErr++;
			if (_countErr>100)
			{
				this.btnError.Visible = false;
				_countErr = 0;
				txtErr.Text   = "";
			}

			this.txtErr.Text = this.txtErr.Text+text+Environment.NewLine;
			// Every error brings the window back, even after the minimize button, as long as no
			// shutdown has happened.
			if (!_appIsShutDown)
				this.Show ();
		}

		/// <summary>
		/// Shows or hides the busy icon; any exception, for example from posting to the UI thread,
		/// is swallowed so the icon can never break a request.
		/// </summary>
		private void ShowWorking(bool work)
		{
			try
			{
				if (InvokeRequired)
				{
					BeginInvoke(new SetBoolDelegate(ShowWorking),new object[] {work});
					return;
				}
				imgWorking.Visible = work;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Marshals through the label's own InvokeRequired before setting the text.
		/// </summary>
		private void SetLabel(string text)
		{
			if (lblFile.InvokeRequired)
			{
				lblFile.BeginInvoke(new SetTextDelegate(SetLabel),new object[] {text});
				return;
			}
			lblFile.Text = text;
		}
		#endregion

		#region Mailbox reading
		/// <summary>
		/// Reads exactly nSize characters with code page 1252, one byte per character, so the byte
		/// size reported for the next mailslot message equals the character count. The handle is
		/// wrapped without ownership so disposing the stream leaves the mailslot open. A short read
		/// throws, and every exception is reported and rethrown, so the method returns true or
		/// throws and never returns false.
		/// </summary>
		private bool MailSlot_ReadMessage(SafeFileHandle slotHandle, int nSize, out string MsgRead)
		{
			bool bRes = false;
			MsgRead = "";
			try
			{
				// must be valid
				if (slotHandle.IsInvalid)
					throw new Exception("slot is invalid");
				if (slotHandle.IsClosed)
					throw new Exception("slot is closed");

				SafeFileHandle slotHandle2 = new SafeFileHandle(slotHandle.DangerousGetHandle(), false);
				using (FileStream slotStream= new FileStream(slotHandle2, FileAccess.Read))
				{
					using (StreamReader bin = new StreamReader(slotStream, System.Text.Encoding.GetEncoding(1252)))
					{
						Char[] data = new Char[nSize];
						int nRead = bin.Read(data, 0, nSize);
						if (nRead == nSize)
						{
							MsgRead = new string(data);
							bRes = true;
						}
						else
							throw new Exception("Anzahl gelesen "+nRead+" != "+nSize+" sollte gelesen werden!");
					}
				}
			}
			catch (Exception excep)
			{
				DiagnoseError("[MailSlot_ReadMessage] "+excep.Message);
				throw ;
			}
			return bRes;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pipeName"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		private bool MailSlot_WriteMessage(string pipeName, string message)
		{
			bool bRes = false;

			try
			{
				// max 424 bytes when posted to a remote mailslot
				if (message.Length > 400)	// Puffer
					throw new Exception("Message too long: " + message.Length.ToString() + " Bytes");

				SafeFileHandle hSlot = External.CreateFile(pipeName, 2, (uint)External.FileShare.FILE_SHARE_READ, 0,(uint)External.FileMode.OPEN_EXISTING,(uint) External.FileAttributes.FILE_ATTRIBUTE_NORMAL, 0);
				// Non-owning copy of the handle, so disposing the stream does not close the
				// handle.
				SafeFileHandle hSlot2 = new SafeFileHandle(hSlot.DangerousGetHandle(), false);
				using (FileStream fs = new FileStream(hSlot2, FileAccess.Write))
				{
					// must be valid
					if (hSlot.IsInvalid)
						throw new Exception("slot is invalid: " + pipeName+ " Nachricht "+message);
					if (hSlot2.IsInvalid)
						throw new Exception("SafeFileHandle is invalid: " + pipeName+ " Nachricht "+message);
					if (hSlot.IsClosed)
						throw new Exception("slot is closed: " + pipeName+ " Nachricht "+message);
					if (hSlot2.IsClosed)
						throw new Exception("SafeFileHandle is closed: " + pipeName+ " Nachricht "+message);

					// write
					if (fs.CanWrite)
					{
						using (StreamWriter writer = new StreamWriter(fs))
						{
							writer.Write(message);
							writer.Flush();
							bRes = true;
						}
					}
				}
			}
			catch (Exception excep) 
			{
				DiagnoseError("[MailSlot_WriteMessage] Error "+ excep.Message + " Args: " + message + " - Retrying ...");
			}

			return bRes;
		}
		#endregion


		#region Server Function
		/// <summary>
		/// Creates the server mailslot, then polls it forever. Each message is read, parsed,
		/// answered and replied to in arrival order, and one request finishes before the next is
		/// read. Any exception ends the loop, is reported and closes the handle, and the worker
		/// then calls this method again.
		/// </summary>
		private void ServerTransaction()
		{
			// server handles creating mailslot
            SafeFileHandle hSlot = External.CreateMailslot(_pipeName,(uint)0, -1, (IntPtr)0);
			IntPtr cbMaxMessage;   
			IntPtr cbNextMessage;   
			IntPtr cMessage; 
			IntPtr cReadTimeout;
			cbMaxMessage = default(IntPtr);   
			cbNextMessage = default(IntPtr);
			cMessage = default(IntPtr);
			cReadTimeout = default(IntPtr);

			try
			{
				while (true)
				{
					// must be valid
					if (hSlot.IsInvalid)
						throw new Exception("slot is invalid");
					if (hSlot.IsClosed)
						throw new Exception("slot is closed");
					
					// check for message
					if(!External.GetMailslotInfo(hSlot,
						out cbMaxMessage,
						out cbNextMessage, 
						out cMessage, 
						out cReadTimeout))
						throw new Exception("GetMailslotInfo");
					
					// The message count is a snapshot; messages that arrive later are picked up on
					// the next polling pass.
					int nMessages = cMessage.ToInt32(); 
					for (int i = 0; i < nMessages; i++)
					{
						// get message
						if(!External.GetMailslotInfo(hSlot,
							out cbMaxMessage,
							out cbNextMessage, 
							out cMessage, 
							out cReadTimeout))
							throw new Exception("GetMailslotInfo");
						string message;
						// Up to ten read attempts with 1 ms between them; a failing read throws
						// instead of returning false, so the exception ends the whole loop.
						int nRet = 10;
						while (!MailSlot_ReadMessage(hSlot, cbNextMessage.ToInt32(), out message) && nRet > 0)
						{
							Thread.Sleep (1);
							nRet--;
						}
						
						if (nRet == 0)
							throw new Exception("MailSlot_ReadMessage not possible");

						// change server operations
						// decide response
						ShowWorking (true);
						string Args;
						int Request    = ServerCall (message, out Args);
						string strAns;
						int Reply      = Answer     (Request, Args, out strAns);
						// Error replies carry only the text "Error".
						if (Reply== IPCERROR)
							strAns = "Error";
						// do something and fill answer

						if (Reply == SHUTDOWN)
						{
						// release handle
						External.CloseHandle(hSlot);	
						_appIsShutDown = true;
						Application.Exit();
						}
						// Up to ten write attempts 1 ms apart; if all fail, the exception ends the
						// loop and the mailslot is recreated.
						nRet = 10;
						while (!MailSlot_WriteMessage(_pipeNameBack, strAns) && nRet > 0)
						{
							Thread.Sleep (1);
							nRet--;
						}
						if (nRet == 0)
							throw new Exception("MailslotWriteMessage not possible");
						ShowWorking (false);
					}
					Thread.Sleep (1);
				}
			}
			catch (Exception excep)
			{
				DiagnoseError("[Serverloop] "+excep.Message);
			}
			finally
			{
				// release handle
				External.CloseHandle(hSlot);
			}	
		}
		/// <summary>
		/// Array data gives at most the first eight elements joined by ", ", with "..." appended
		/// when there are more, so ten values give "v0, ..., v7...". Scalar data gives the tag's
		/// text after the first ':' and one more character; with no ':' the first character is
		/// dropped. Callers compare this text with fixed strings such as "Left Bottom".
		/// </summary>
		private string GetExifDataString(ExifTag exif)
		{
			string result = "";
			if (exif.Data.GetType().IsArray)
			{
				System.Array arr = (System.Array)exif.Data;
				int max = Convert.ToInt32(Math.Min(arr.Length, 8));
				for (int i = 0; i < max; i++)
				{
					result += arr.GetValue(i).ToString();
					if (i != max -1) result += ", ";
				}
				if (arr.Length > 8) result += "...";
			}
			else
			{
				string s = exif.ToString();
				result = s.Substring(s.IndexOf(":", 0) + 2);
			}
			return result;
		}

		#region Args-Funktionen

		/// <summary>
		/// Skips the '#' at idx, returns the rest, and sets idx to the next '#' in that rest. With
		/// Args "a#b#c#" and idx 1 the result is "b#c#" with idx 1, so the caller's Substring(0,
		/// idx) gives "b". With no further '#' the problem is reported and idx is -1, which every
		/// caller turns into IPCERROR.
		/// </summary>
		private string NextArg(string Args, ref int idx)
		{
			string tmpArgs;
			tmpArgs = Args.Substring (idx+1);
			idx = tmpArgs.IndexOf ('#');
			if ( idx == -1 )
				DiagnoseError ("Argumente nicht in korrekter Form!");
			return tmpArgs;
		}

		/// <summary>
		/// Splits at the first '#': "rotate#x.jpg#90#0#" gives command "rotate" and Args
		/// "x.jpg#90#0#". Without any '#' the request is UNKNOWN and Args is empty.
		/// </summary>
		private int ServerCall(string pszRequest, out string Args)
		{
			string bind = pszRequest; 
			int Request   =  UNKNOWN;
			Args       = "";
			int idx =  bind.IndexOf ('#');
			if (idx ==-1)
				return Request;

			string command = bind.Substring (0, idx);
			Args           = bind.Substring (idx+1);

			switch ( command )
			{
				case sZOOM                        :
					Request =  ZOOM;
					break;
				case sGETIMAGEATTRIBUTES          :
					Request =  GETIMAGEATTRIBUTES;
					break;
				case sGETIMAGEATTRIBUTESANDZOOM :
					Request =  GETIMAGEATTRIBUTESANDZOOM;
					break;
				case sROTATE                      :
					Request =  ROTATE;
					break;
				case sANNOTATE                    :
					Request =  ANNOTATE;              
					break;
				case sCVTTIF                      :
					Request =  CVTTIF;                    
					break;
				case sCVTRAW                      :
					Request =  CVTRAW;                    
					break;
				case sIPTC                        :
					Request =  WIPTC;                     
					break;
				case sSHUTDOWN                    :
					Request =  SHUTDOWN;
					break;
				case sGETEXIF                     :
					Request =  GETEXIFDATA;         
					break;
				default                           :
					Request =  UNKNOWN;
					break;
			}
			return Request;
		}

		/// <summary>
		/// Every handler returns its status code and fills Reply; unknown requests keep the default
		/// text and return IPCERROR.
		/// </summary>
		private int Answer(int Request, string Args, out string Reply)
		{
			Reply = "Error: Generic!";

			switch ( Request )
			{
				case ZOOM:
					return doZoom(Args, out Reply);
				case GETIMAGEATTRIBUTES:
					return doGetImageAttributes(Args, out Reply);
				case GETIMAGEATTRIBUTESANDZOOM:
					return doGetImageAttribsAndZoom(Args, out Reply);
				case ROTATE:
					return doRotate(Args, out Reply);
                case CVTTIF:
                      return doConvertTIF(Args, out  Reply);
                case CVTRAW:
                    return doConvertRAW(Args, out Reply);
				case ANNOTATE:
					return doAnnotate(Args, out Reply);
				case WIPTC :
					return doWriteIPTC(Args, out Reply);
				case GETEXIFDATA :
					return doGetEXIFData(Args, out Reply);
                case SHUTDOWN:
					return SHUTDOWN;
               default:
					return IPCERROR;
			}
		}

		/// <summary>
		/// Pads day and month to two digits and joins them with dots: day 5, month 3 gives "05.03."
		/// followed by the unpadded year.
		/// </summary>
		private string ConvertDate(DateTime d) 
		{
			string day, month, year;
			day   = d.Day.ToString();
			month = d.Month.ToString();
			year  = d.Year.ToString();
			if (day.Length == 1) 
			{
				day = "0" + day;
			}
			if (month.Length == 1) 
			{
				month = "0" + month;
			}
			return day + "." + month + "." + year;
		}

		/// <summary>
		/// Pads each part to two digits: 9 h, 5 min, 7 s gives "09:05:07".
		/// </summary>
		private string ConvertTime(DateTime d) 
		{
			string hour, minute, second;
			hour   = d.Hour.ToString();
			minute = d.Minute.ToString();
			second = d.Second.ToString();
			if (hour.Length == 1) 
			{
				hour = "0" + hour;
			}
			if (minute.Length == 1) 
			{
				minute = "0" + minute;
			}
			if (second.Length == 1) 
			{
				second = "0" + second;
			}
			return hour + ":" + minute + ":" + second;
		}
        /// <summary>
        /// Collapses every "\\" to "\" and then restores one leading backslash, so
        /// \\server\dir\\a.jpg becomes \server\dir\a.jpg and then \\server\dir\a.jpg again. An
        /// empty string throws when its first character is read.
        /// </summary>
        private string UNCRemoveDoubleSlashes(String strIn)
        {
            string strResult;
            strResult = strIn.Replace(@"\\",@"\");
            if (strResult[0].Equals('\\'))
                strResult = @"\" + strResult;
            return strResult;
        }

		#region Availability
		/// <summary>
		/// Raised by the framework on a thread other than the UI thread; the handler only stores
		/// the flag.
		/// </summary>
		private void NetworkChange_NetworkAvailabilityChanged(object sender ,
			System.Net.NetworkInformation.NetworkAvailabilityEventArgs  e)
		{
			IsOnline = e.IsAvailable;
		}

		private bool _isOnline;

		/// <summary>
		/// Read only when the about dialog is created.
		/// </summary>
		private bool IsOnline
		{
			get { return _isOnline; }
			set { _isOnline = value; }
		}
		#endregion
		#region Atalasoft dotImage methods
		/// <summary>
		/// Wraps a TIFF tag with text views: TagDescription gives the enum name when the ID is a
		/// known TiffTagID and the number otherwise, and DataString gives the same eight-element
		/// summary as GetExifDataString. The setter accepts only scalar tags and throws for arrays.
		/// </summary>
		public class TiffTagExtended : TiffTag
		{
			public TiffTagExtended (TiffTag tag)
				: base(tag.ID, tag.Data, tag.Type)
			{
			}

			public string TagDescription
			{
				get
				{
					if (Enum.IsDefined(typeof (TiffTagID), ID))
						return ((TiffTagID) ID).ToString (CultureInfo.InvariantCulture);
					else
						return ID.ToString (CultureInfo.InvariantCulture);
				}
			}

			public string DataString
			{
				get
				{
					string result = "";
					if (Data.GetType().IsArray)
					{
						System.Array arr = (System.Array)Data;
						int max = Convert.ToInt32(Math.Min(arr.Length, 8));
						for (int i = 0; i < max; i++)
						{
							result += arr.GetValue(i).ToString();
							if (i != max -1) result += ", ";
						}
						if (arr.Length > 8) result += "...";
					}
					else
					{
						result = Data.ToString();
					}
					return result;
				}
				set
				{
					if (Data.GetType().IsArray)
						throw new NotImplementedException ("This demo does not implement editing of array tag items.");
					else
						Data = value;
				}
			}
		}

		/// <summary>
		/// Typed list of wrapped TIFF tags over CollectionBase; the constructor that takes a
		/// collection wraps each tag in its order.
		/// </summary>
		public class TiffTagExtendedCollection : CollectionBase
		{
			public TiffTagExtendedCollection ()
			{
			}

			public TiffTagExtendedCollection (TiffTagCollection tags)
			{
				foreach (TiffTag tag in tags)
					InnerList.Add (new TiffTagExtended (tag));
			}

			public TiffTagExtended this [int index]
			{
				get
				{
					return ((TiffTagExtended) InnerList[index]);
				}
			}

			/// <summary>
			/// Copies Count items starting at index in the target array, which must have room for
			/// all of them.
			/// </summary>
			public void CopyTo (TiffTagExtended[] tags,
				int index)
			{
				for (int cur = 0; cur < Count; ++cur )
					tags[cur + index] = (TiffTagExtended) InnerList[cur];
			}

			public void Add (TiffTagExtended tag)
			{
				InnerList.Add (tag);
			}

			public void Remove (TiffTagExtended tag)
			{
				InnerList.Remove (tag);
			}

			public int IndexOf (TiffTagExtended tag)
			{
				return (InnerList.IndexOf (tag));
			}

			public void Insert (int index,
				TiffTagExtended source)
			{
				InnerList.Insert (index, source);
			}

			public bool Contains (TiffTagExtended source)
			{
				return (InnerList.Contains (source));
			}
		}
		/// <summary>
		/// Linear search that returns the first tag with the ID, or null.
		/// </summary>
		private static TiffTag GetTagWithId (int id,
			TiffTagCollection col)
		{
			foreach (TiffTag tag in col)
			{
				if (tag.ID == id)
					return (tag);
			}

			return (null);
		}

		/// <summary>
		/// Removes an existing tag that has the same ID and is a different object, then adds the
		/// new tag, so the collection ends with the new tag for that ID.
		/// </summary>
		private static void MergeTagInto (TiffTag tag,
			TiffTagCollection col)
		{
			TiffTag tagInCol = GetTagWithId (tag.ID, col);

			if ((tagInCol != null) &&
				(tagInCol != tag))
				col.Remove (tagInCol);

			col.Add (tag);
		}

		/// <summary>
		/// Trims the value and adds a tag only when something is left, so empty or blank fields
		/// write nothing.
		/// </summary>
		private void AddIPTC(ref IptcCollection iptc, int section, int id, int index,string data)
		{
			string strData = data.Trim();
			if (strData.Length>0) 
			{
				iptc.Add (new IptcTag(section,id,index,strData));
			}
		}
		/// <summary>
		/// IPTC dataset numbers, used with record 2 in TransferIPTCData.
		/// </summary>
		private const int IPTC_OBJECT_NAME                      =  5;
		private const int IPTC_EDIT_STATE                       =  7;
		private const int IPTC_PRIORITY                         = 10;
		private const int IPTC_CATEGORY                         = 15;
		private const int IPTC_SUPPLEMENTAL_CATEGORIES          = 20;
		private const int IPTC_FIXTURE_IDENTIFIER               = 22;
		private const int IPTC_KEYWORD                          = 25;
		private const int IPTC_DATE_RELEASED                    = 30;
		private const int IPTC_TIME_RELEASED                    = 35;
		private const int IPTC_SPECIAL_INSTRUCTIONS             = 40;
		private const int IPTC_REFRENCE_SERVICE                 = 45;
		private const int IPTC_REFRENCE_DATE                    = 47;
		private const int IPTC_REFRENCE_NUMBER                  = 50;
		private const int IPTC_DATE_CREATED                     = 55;
		private const int IPTC_TIME_CREATED                     = 60;
		private const int IPTC_PROGRAM_CREATED                  = 65;
		private const int IPTC_PROGRAMVERSION_CREATED           = 70;
		private const int IPTC_OBJECT_CYCLE                     = 75;
		private const int IPTC_BYLINE                           = 80;
		private const int IPTC_BYLINE_TITLE                     = 85;
		private const int IPTC_CITY                             = 90;
		private const int IPTC_STATE                            = 95;
		private const int IPTC_COUNTRY_CODE                     = 100;
		private const int IPTC_COUNTRY                          = 101;
		private const int IPTC_ORIGINAL_TRANSMISSION_REFERENCE  = 103;
		private const int IPTC_HEADLINE                         = 105;
		private const int IPTC_CREDITS                          = 110;
		private const int IPTC_SOURCE                           = 115;
		private const int IPTC_COPYRIGHT_NOTICE                 = 116;
		private const int IPTC_CAPTION                          = 120;
		private const int IPTC_LOCAL_CAPTION                    = 121;
		private const int IPTC_CAPTION_WRITER                   = 122;

		/// <summary>
		/// This method copies the a JPEG image, and sets up a new PhotoshopImageResource
		/// (applies to the GIF, TIFF, and JPEG file formats). 
		/// </summary>
		private void TransferIPTCData(String FileNameSrc, 
			string FileNameDst, 
			string strObjektbeschreibung,
			string strAutor,
			string strUeberschrift,
			string strHinweise,
			string strSchlagworte,
			string strKategorien,
			string strAutorname,
			string strTitel,
			string strRechte,
			string strQuelle,
			string strObjektname,
			string strErstellungsdatum,
			string strOrte,
			string strStaat,
			string strLand,
			string strAuftraggeberCode,
			string strCopyrightVermerk,
			string strDringlichkeit
			)
		{
			// Sets the current path and type without opening the viewer, then reads the existing
			// EXIF and IPTC data; a file without IPTC starts from an empty collection.
			if (!File.Exists(FileNameSrc)) 
				throw new Exception("Quelldatei: "+FileNameSrc+" existiert nicht");

			_currentImagePath = FileNameSrc;
			_currentImageType = RegisteredDecoders.GetImageInfo(_currentImagePath).ImageType;
			ExifParser tagparser = null;
			ExifCollection tags = null;
			tagparser = new ExifParser ();
			tags = tagparser.ParseFromImage (FileNameSrc);
			IptcParser iptcparser = null;
			IptcCollection iptctags = null;

			iptcparser= new IptcParser ();
			iptctags = iptcparser.ParseFromImage (FileNameSrc) ?? new IptcCollection ();

			int index = 0;
			// Comma lists become one tag per entry with rising index: "a, b" adds "a" at index 0
			// and "b" at index 1. A blank entry is skipped, but the index still advances.
			string[] arrOrte = strOrte.Split(',');

			foreach (string s in arrOrte) 
			{
				AddIPTC(ref iptctags,2,IPTC_CITY, index, s);
				index ++;
			}
			index = 0;
			string[] arrSchlagworte = strSchlagworte.Split(',');
			foreach (string s in arrSchlagworte) 
			{
				AddIPTC(ref iptctags,2,IPTC_KEYWORD, index, s);
				index ++;
			}
			index = 0;
			string[] arrKategorien = strKategorien.Split(',');
			foreach (string s in arrKategorien) 
			{
				AddIPTC(ref iptctags,2,IPTC_SUPPLEMENTAL_CATEGORIES, index, s);
				index ++;
			}

			// Single-value fields always use index 0 and are added next to any tags already
			// present in the file.
			AddIPTC(ref iptctags,2,IPTC_CAPTION_WRITER, 0, strAutor);
			AddIPTC(ref iptctags,2,IPTC_HEADLINE, 0, strUeberschrift);
			AddIPTC(ref iptctags,2,IPTC_SPECIAL_INSTRUCTIONS, 0, strHinweise);
			AddIPTC(ref iptctags,2,IPTC_BYLINE, 0, strAutorname);
			AddIPTC(ref iptctags,2,IPTC_BYLINE_TITLE, 0, strTitel);
			AddIPTC(ref iptctags,2,IPTC_CREDITS, 0, strRechte);
			AddIPTC(ref iptctags,2,IPTC_SOURCE, 0, strQuelle);
			AddIPTC(ref iptctags,2,IPTC_OBJECT_NAME, 0, strObjektname);
			AddIPTC(ref iptctags,2,IPTC_STATE, 0, strStaat);
			AddIPTC(ref iptctags,2,IPTC_COUNTRY, 0, strLand);
			AddIPTC(ref iptctags,2,IPTC_ORIGINAL_TRANSMISSION_REFERENCE, 0,strAuftraggeberCode);
			AddIPTC(ref iptctags,2,IPTC_COPYRIGHT_NOTICE, 0, strCopyrightVermerk);
			AddIPTC(ref iptctags,2,IPTC_PRIORITY, 0, strDringlichkeit);
			AddIPTC(ref iptctags,2,IPTC_CAPTION, 0, strObjektbeschreibung);

			JpegMarkerCollection jpegMarkers = null;
			// The JPEG and TIFF branches copy the file with new metadata; other types are decoded
			// and saved again.
			switch (this._currentImageType) 
			{
				case ImageType.JPEG:
					// The source's application markers are read, the encoder receives the IPTC
					// tags, and the comment text is set to an empty collection.
					jpegMarkers = new JpegMarkerCollection (FileNameSrc);
					JpegEncoder encoder = new JpegEncoder ();
					encoder.IptcTags = iptctags;
					encoder.ComText = new ComTextCollection ();
					// Delete old Exif marker
					if (jpegMarkers != null) 
					{
						// Only the first Exif marker is removed before the markers are handed to
						// the encoder.
						foreach (JpegMarker jpegMarker in jpegMarkers) 
						{
							if (jpegMarker.Type == JpegMarkerTypes.Exif) 
							{
								// remove the old marker so that images saved do not all have 2 EXIF sections
								jpegMarkers.Remove (jpegMarker);
								break;
							}
						}
					}

					encoder.AppMarkers = jpegMarkers;

					//  Copy the EXIF data from the original into a new EXIF marker.
					//  without this step, a JPEG image's EXIF goes to waste. 

					if (tags != null) 
					{
						if (encoder.AppMarkers == null) 
						{
							encoder.AppMarkers = new JpegMarkerCollection ();
						}
						// A new Exif marker is built from the tags parsed earlier, so the EXIF
						// data is carried over once.
						encoder.AppMarkers.Add (new JpegMarker (JpegMarkerTypes.Exif, tags.ToByteArray ()));
					}
					if (jpegMarkers != null) 
					{
						// When source and destination are the same file, the copy goes to a random
						// file name in the current working directory, the source is deleted, and
						// the copy is moved into its place.
						if (FileNameSrc.Equals(FileNameDst))
						{
							FileNameDst = Path.GetRandomFileName();
							encoder.CopyJpegWithNewMarkers (FileNameSrc, FileNameDst);
							File.Delete(FileNameSrc);
							File.Move(FileNameDst,FileNameSrc);
						}
						else
							encoder.CopyJpegWithNewMarkers (FileNameSrc, FileNameDst);
					}
					break;
				case ImageType.TIFF:
					// The whole TIFF is read from the source, and only the first image directory
					// receives new EXIF and IPTC tags.
					FileStream fsRead    = new FileStream(FileNameSrc, FileMode.Open, FileAccess.Read, FileShare.Read);
					string FileNameTmp = Path.GetRandomFileName();
					
					FileStream fsWrite   = new FileStream(FileNameTmp, FileMode.Create, FileAccess.Write, FileShare.Write);
					// Starts empty, so before merging it holds at most the single IPTC tag added
					// below.
					TiffTagExtendedCollection metaData  = new TiffTagExtendedCollection (new TiffTagCollection ());
					TiffFile tif = new TiffFile ();
					tif.Read (fsRead);
					TiffDirectory tiffDir = tif.Images[0];
					if (tags != null) 
					{
						tiffDir.ExifTags = tags;
					}

					if ((iptctags != null) && (iptctags.Count > 0)) 
					{
						// This is an IPTC block (it is Photoshop-specific).  Add this IPTC block to the TIFF IFD header.
						metaData.Add (new TiffTagExtended (new TiffTag (0x83BB, iptctags.CreateIptcDataBlock (), TiffTagDataType.Byte)));
						// Photoshop 7.0 will use this 0x8649 tag instead,
						// and it is recommended to remove the old version of the IPTC data in this tag.
						foreach (TiffTagExtended tag in metaData) 
						{
							if (tag.ID == 0x8649) 
							{
								metaData.Remove (tag);
								break;
							}
						}
					}
					if (metaData != null) 
					{
						foreach (TiffTag tag in metaData) 
						{
							// Each new tag replaces any tag with the same ID in the directory.
							MergeTagInto (tag, tiffDir.Tags);
						}
					}

					// Saved to a temporary file in the working directory; the source stream is
					// closed before the destination is deleted, so a destination equal to the
					// source can be replaced.
					tif.Save(fsWrite);
					fsRead.Close();
					fsWrite.Close();
					File.Delete(FileNameDst);
					File.Move(FileNameTmp,FileNameDst);
					break;
				default:
					// Re-encodes with the encoder chosen for the detected type.
					Atalasoft.Imaging.AtalaImage img = new AtalaImage (FileNameSrc);
					img.Save (FileNameDst , this.GetEncoder(_currentImageType), null);
					img.Dispose ();
					break;
			}
		}

		/// <summary>
		/// Maps the detected type to an encoder. Any type not listed, such as a RAW source, falls
		/// back to a JPEG encoder, so the data written is JPEG whatever the file name says.
		/// </summary>
		private Atalasoft.Imaging.Codec.ImageEncoder GetEncoder(Atalasoft.Imaging.Codec.ImageType t)
		{
			Atalasoft.Imaging.Codec.ImageEncoder enc=null;
			switch (t) 
			{
				case Atalasoft.Imaging.Codec.ImageType.JPEG: 
					enc = new JpegEncoder (100);
					break;
				case Atalasoft.Imaging.Codec.ImageType.PNG : 
					enc = new PngEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.TIFF: 
					enc = new TiffEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.PCX: 
					enc = new PcxEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.TGA: 
					enc = new TgaEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.BMP: 
					enc = new BmpEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.WMF: 
					enc = new WmfEncoder();
					break;
				case Atalasoft.Imaging.Codec.ImageType.EMF:
					enc = new EmfEncoder ();
					break;
			case Atalasoft.Imaging.Codec.ImageType.PSD:
					enc = new PsdEncoder ();
					break;
			case Atalasoft.Imaging.Codec.ImageType.WBMP:
					enc = new WbmpEncoder ();
					break;
			case Atalasoft.Imaging.Codec.ImageType.GIF:
					enc = new GifEncoder ();
					break;
			case Atalasoft.Imaging.Codec.ImageType.TLA:
					enc = new TlaEncoder ();
					break;
			default:
					enc = new JpegEncoder ();
					break;
			}
			return enc;
		}
		/// <summary>
		/// Applies cmd to the image in the viewer and saves it to fileNameOut, or over the current
		/// file when fileNameOut is empty. EXIF is read from the file on disk before the command
		/// runs and only when a command is given, so a null cmd always leads to a plain save
		/// without copied EXIF.
		/// </summary>
		private void TransformImage (string fileNameOut,ImageCommand cmd)
		{
			SetLabel (_currentImagePath);
			if (fileNameOut.Length == 0)
				fileNameOut = _currentImagePath;
			_imageViewer.Asynchronous = false;
			ExifParser parser = null;
			ExifCollection tags = null;
			if (null != cmd) 
			{
				try
				{
					parser = new ExifParser ();
					tags = parser.ParseFromImage (_currentImagePath);
				}
				catch(Exception)
				{
					tags = null;
				}
				_imageViewer.ApplyCommand (cmd);
			}
			// The encoder follows _currentImageType, which doConvertRAW sets to JPEG before
			// calling here.
			Atalasoft.Imaging.Codec.ImageEncoder enc =this.GetEncoder(_currentImageType);
			if (tags != null) 
			{
				if (this._currentImageType == Atalasoft.Imaging.Codec.ImageType.JPEG) 
				{
					JpegEncoder encoder = (JpegEncoder) enc;
					// Markers come from the source file, not from fileNameOut.
					JpegMarkerCollection jpegMarkers = new JpegMarkerCollection (_currentImagePath);
					// Delete old Exif marker
					if (jpegMarkers != null) 
					{
						foreach (JpegMarker jpegMarker in jpegMarkers) 
						{
							if (jpegMarker.Type == JpegMarkerTypes.Exif) 
							{
								// remove the old marker so that images saved do not all have 2 EXIF sections
								jpegMarkers.Remove (jpegMarker);
								break;
							}
						}
					}

					encoder.AppMarkers = jpegMarkers;

					//  Copy the EXIF data from the original into a new EXIF marker.
					//  without this step, a JPEG image's EXIF goes to waste. 

					if (tags != null) 
					{
						if (encoder.AppMarkers == null) 
						{
							encoder.AppMarkers = new JpegMarkerCollection ();
						}

						// alle Exifdaten kopieren
						ExifCollection exifNew = new ExifCollection();
						// All EXIF tags are copied unchanged into a new collection; a failure
						// while building the marker bytes is swallowed and the image is saved
						// without EXIF.
						foreach (ExifTag exif in tags)
						{
							exifNew.Add (exif);
						}

						byte [] bytes;
						try
						{
							bytes = exifNew.ToByteArray ();
							if (bytes!=null) 
							{
								encoder.AppMarkers.Add (new JpegMarker (JpegMarkerTypes.Exif, bytes));
							}
						}
						catch(Exception)
						{
						}
					}

					try 
					{
						try
						{
							// The output is made writable and deleted before saving; a file that
							// survives the delete is only reported.
							if (File.Exists(fileNameOut))
							{
								File.SetAttributes(fileNameOut, FileAttributes.Normal);
								File.Delete(fileNameOut);
								if (File.Exists(fileNameOut)) 
								{
									DiagnoseError("[TransformImage] Error: could not delete file " + fileNameOut);
								}
							}
						}
						catch (Exception excep)
						{
							DiagnoseError("[TransformImage] Exception: " + excep.Message);
							throw;
						}

						_imageViewer.Save(fileNameOut , encoder);
					} 
					catch (Exception e) 
					{
						DiagnoseError("[TransformImage 3] Exception: " + e.Message);
						// A failed save counts as success when an output file exists, so the
						// caller still replies with success text.
						if (!File.Exists(fileNameOut)) 
						{
							throw;
						}
					}
				}
				else
				{
					try 
					{
						_imageViewer.Save(fileNameOut , enc);
					} 
					catch (Exception e) 
					{
						DiagnoseError("[TransformImage 4] Exception: " + e.Message);
						if (!File.Exists(fileNameOut)) 
						{
							throw;
						}
					}
				}
			}
			else
			{
				try 
				{
					_imageViewer.Save(fileNameOut , enc);
				} 
				catch (Exception e) 
				{
					DiagnoseError("[TransformImage 5] Exception: " + e.Message);
					if (!File.Exists(fileNameOut)) 
					{
						throw;
					}
				}
			}
		}
		#endregion
		#endregion
		#endregion

		#region Funktionshandler

		#region Requests
		/// <summary></summary>
		/// <param name="Args"></param>
		/// <param name="Reply"></param>
		/// <returns></returns>
		private int doZoom(string Args, out string Reply)
		{
			// Expects "src#dst#zoom#width#height#colors#"; each field must end with '#' or the
			// request returns IPCERROR.
			Reply = "ERROR# - Fehler beim Zoomen. Details finden Sie in der Diagnose des Gfx-Kernels.";

			int idx       = 0;

			idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[Zoom] Argumente nicht in korrekter Form!");
				return IPCERROR;
			}
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string zoomvalue = Args.Substring (0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string oldWidth = Args.Substring(0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string oldHeight = Args.Substring(0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string oldColorcount = Args.Substring(0, idx);

			// The last three numbers are parsed only to check them. A non-numeric value throws
			// outside the try, escapes through Answer and ends the server loop without a reply.
			int zoom = int.Parse (zoomvalue);
			int.Parse(oldWidth);
			int.Parse(oldHeight);
			int.Parse(oldColorcount);

			try
			{
				OpenImage(FileNameSrc);
				// The zoom value goes straight to ResampleCommand; the result is written to dst,
				// or over src when dst is empty.
				TransformImage(FileNameDst,new ResampleCommand(zoom));
                Reply = "Zoom done";
			}
			catch(Exception excep)
			{ 
				DiagnoseError("[Zoom] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Zoomen. Details finden Sie in der Diagnose des Gfx-Kernels.";
			}
			// The status is 0 even on failure; the reply text carries the error.
			return 0;
		}

		/// <summary>
		/// Reopens the file just written and re-saves it with its EXIF and IPTC data. When either
		/// parse fails, tags is null and a plain save follows. For JPEG the Orientation tag is
		/// dropped when it reads "Left Bottom" and the angle is -90, or "Right Top" and the angle
		/// is 90; every other tag is kept.
		/// </summary>
		private void rotateExifData(string imageFile, double Angle)
		{
			ExifParser exifParser = null;
			ExifCollection tags = null;
			IptcCollection iptctags = null;
			this.OpenImage(imageFile);
			try
			{
				exifParser = new ExifParser();
				tags = exifParser.ParseFromImage (imageFile);
				IptcParser iptcParser = new IptcParser();
				iptctags = iptcParser.ParseFromImage (imageFile);
			}
			catch (Exception)
			{
				tags = null;
			}
			try
			{
				// Clears attributes such as read-only so the save over the same file can succeed;
				// failures are ignored.
				File.SetAttributes(imageFile, FileAttributes.Normal);
			}
			catch(Exception)
			{
			}
			Atalasoft.Imaging.Codec.ImageEncoder rotatedEncoder = this.GetEncoder(this._currentImageType);
			if (tags != null) 
			{
				if (this._currentImageType==Atalasoft.Imaging.Codec.ImageType.JPEG) 
				{
					JpegEncoder encoder = (JpegEncoder) rotatedEncoder;
					// Starts from an empty marker list, so only the rebuilt Exif marker and the
					// IPTC tags are written.
					encoder.AppMarkers = new JpegMarkerCollection ();

					// falsche Orientation wird auf dem imageExportViewer zurückgesetzt
					string dummy = "";
					bool remove = false;
					ExifTag exiforientation = tags.LookupTag (ExifTagID.Orientation, ExifTagIfd.ExifData);
					if (exiforientation!=null) 
					{
						dummy = GetExifDataString(exiforientation);
						if (dummy.Equals("Left Bottom")) 
						{
							if (Angle == -90.0)
								remove = true;
						}
						else if (dummy.Equals("Right Top"))
						{
							if (Angle == 90.0)
								remove = true;
						}
					}
					// copy tags

					ExifCollection exifNew = new ExifCollection();
					foreach (ExifTag exif in tags)
					{
						if (remove)
						{
							if (exif!=exiforientation)
								exifNew.Add(exif);
						}
						else
				 			exifNew.Add(exif);
					}

					byte [] exifBytes;
					
					try
					{
						encoder.IptcTags = iptctags;
						exifBytes = exifNew.ToByteArray ();
						if (exifBytes!=null) 
						{
							encoder.AppMarkers.Add (new JpegMarker (JpegMarkerTypes.Exif, exifBytes));
						}
					}
					catch(Exception)
					{
					}
						_imageViewer.Save(imageFile , encoder);
				}
				else
				{
					_imageViewer.Save(imageFile , rotatedEncoder);
				}
			}
			else
			{
				_imageViewer.Save(imageFile , rotatedEncoder);
			}
		}

		/// <summary></summary>
		/// <param name="Args"></param>
		/// <param name="Reply"></param>
		private int doRotate(string Args,out string Reply)
		{
			// Expects "src#dst#angle#colors#". The result is saved twice: first by TransformImage
			// after the rotation, then by rotateExifData with adjusted EXIF.
			Reply = "ERROR# - Fehler beim Rotieren. Details finden Sie in der Diagnose des Gfx-Kernels.";

			int idx       = 0;

			idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[Rotate] Argumente nicht in korrekter Form!");
				return IPCERROR;
			}
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			// A dot becomes a comma and the text is parsed as German, so "90.5" and "90,5" both
			// give 90.5. A parse failure here escapes the handler and ends the server loop.
			string rotValue = Args.Substring (0, idx).Replace('.',',');

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Colorcount = Args.Substring (0, idx);

			double angle = double.Parse (rotValue, new CultureInfo("de-DE"));
			int Colorcount_i = int.Parse(Colorcount);

			try
			{
				OpenImage(FileNameSrc);
				TransformImage(FileNameDst,new RotateCommand(angle));
				rotateExifData(FileNameDst,angle);
				Reply = "Rotate done.";
			}
			catch(Exception excep)
			{ 
				DiagnoseError("[Rotate] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Rotieren. Details finden Sie in der Diagnose des Gfx-Kernels.";
			}
			return 0;
		}

		/// <summary>
		/// Needs only "src#". The reply is "width#height#colors#"; when the image cannot be opened
		/// it is "0#0#0#", and a failing color count gives 0.
		/// </summary>
		private int doGetImageAttributes(string Args, out string Reply)
		{
			Reply = "ERROR# - Fehler beim EXIF-Daten Ermitteln. Details finden Sie in der Diagnose des Gfx-Kernels.";
			int idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[GetImageAttributes] Argumente nicht in korrekter Form!");
				return IPCERROR;
			}

			string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			try
			{
				bool oklZoom = true;
				int width = 0;
				int height = 0;
				int colorcount = 0;
				try 
				{
					OpenImage(FileNameSrc);
				}
				catch (Exception)
				{
					oklZoom = false;
				}

				if (oklZoom)
				{
					width = _imageViewer.Image.Width;
					height = _imageViewer.Image.Height;
					colorcount = 0;
					try 
					{
						colorcount = (int)_imageViewer.Image.CountColors();
					}
					catch (Exception)
					{
					}
						
				}

				Reply = width + "#" + height + "#" + colorcount + "#";
			}
			catch(Exception excep)
			{ 
				DiagnoseError("[GetImageAttributes] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "0#0#0";
			}
			return 0;

		}

		/// <summary>
		/// Same six fields as the zoom request. It reports the source's size and color count before
		/// resampling, and a failing color count gives 100. Here the numbers are parsed inside the
		/// try, so bad values give an error reply instead of ending the loop.
		/// </summary>
		private int doGetImageAttribsAndZoom(string Args, out string Reply)
			{
			Reply = "ERROR# - Fehler beim Zoomen / EXIF-Daten Ermitteln. Details finden Sie in der Diagnose des Gfx-Kernels.";
			int idx = Args.IndexOf ('#');
			if ( idx == -1 )
				{
				DiagnoseError ("[GetImageAttributesAndZoom] Argumente nicht in korrekter Form!");
				return IPCERROR;
				}

            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args, ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string zoomvalue = Args.Substring (0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sOldImageWidth = Args.Substring (0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sOldImageHeight = Args.Substring (0, idx);

			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sOldColorcount = Args.Substring (0, idx);

			try
			{
				OpenImage(FileNameSrc);
				int width              = _imageViewer.Image.Width;
				int height             = _imageViewer.Image.Height;
				int colorcount = 0;
				try 
				{
					colorcount = (int) _imageViewer.Image.CountColors();
				}
				catch (Exception)
				{
					colorcount = 100;
				}
				int zoom               = int.Parse (zoomvalue);
				int.Parse (sOldImageWidth);
				TransformImage(FileNameDst,new ResampleCommand(zoom));
				Reply = width + "#" + height + "#"+colorcount+"#";
			}
			catch(Exception excep)
				{ 
				DiagnoseError("[GetImageAttributesAndZoom] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Zoomen / EXIF-Daten Ermitteln. Details finden Sie in der Diagnose des Gfx-Kernels.";
				}
			return 0;
			}

		private int doWriteIPTC(string Args, out string Reply)
		{
			// Default success reply; it changes only when the transfer throws.
			Reply = "OK#";
			int idx       = 0;
			idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[WriteIPTC] Argumente nicht in korrekter Form!");
				Reply = "ERROR# - Fehler beim Schreiben von IPTC-Daten. Details finden Sie in der Diagnose des Gfx-Kernels.";
				return IPCERROR;
			}
            // Expects twenty '#'-terminated fields in the order of TransferIPTCData's parameters.
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Objektbeschreibung = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Autor = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Ueberschrift = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Hinweise = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Schlagworte = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Kategorien = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Autorname = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Titel = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Rechte = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Quelle = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Objektname = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Erstellungsdatum = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Orte = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Staat = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Land = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Auftraggebercode = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Copyrightvermerk = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Dringlichkeit = Args.Substring (0, idx);

			try
			{
				TransferIPTCData(FileNameSrc,
					FileNameDst,
					Objektbeschreibung,
					Autor		,
					Ueberschrift,
					Hinweise	,
					Schlagworte,
					Kategorien,
					Autorname	,
					Titel		,
					Rechte		,
					Quelle		,
					Objektname	,
					Erstellungsdatum,
					Orte		,
					Staat		,
					Land		,
					Auftraggebercode,
					Copyrightvermerk,
					Dringlichkeit
					);
			}
			catch (Exception excep)
			{
				DiagnoseError("[WriteIPTC] Datei: "+FileNameSrc+"Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Schreiben von IPTC-Daten. Details finden Sie in der Diagnose des Gfx-Kernels.";
			}

			return 0;
		}

		private int doAnnotate      (string Args, out string Reply)
		{
			// Expects thirteen '#'-terminated fields: src, dst, text, font file path, size
			// percent, x percent, y percent, red, green, blue, background code, grid position and
			// one more field.
			Reply = "OK#";
			int idx       = 0;
			idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[Annotate] Argumente nicht in korrekter Form!");
				Reply = "ERROR# - Fehler beim Signieren. Details finden Sie in der Diagnose des Gfx-Kernels.";
				return IPCERROR;
			}
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string text = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string Fontname = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sGroesse = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string dPosX = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string dPosY = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sRedValue = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sGreenValue = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sBlueValue = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sBackground = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string sPos = Args.Substring (0, idx);
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
			string NavigationPoint = Args.Substring (0, idx);
			// An empty signature text gives an error reply with status 0, so the client receives
			// the specific text rather than "Error".
			if (text.Length == 0)
			{
				DiagnoseError("[Annotate] Keine Signatur angegeben.");
				Reply = "ERROR# - Fehler beim Signieren. Details finden Sie in der Diagnose des Gfx-Kernels.";
				return 0;
			}
			try
				{
				OpenImage (FileNameSrc);
				Canvas canvas = new Canvas (_imageViewer.Image);
				TextParameters textParams = new TextParameters ();         
				// Each color field is multiplied by 255, so only 0 and 1 are valid: "1","0","0"
				// gives red, and any value above 1 exceeds 255 and throws, which produces the
				// error reply.
				textParams.Color = Color.FromArgb(Convert.ToInt32 (sRedValue)*255,Convert.ToInt32 (sGreenValue)*255,Convert.ToInt32 (sBlueValue)*255);
				int iPosition = Convert.ToInt32(sPos);
				Point p;
				p = new Point();
				// Thirds of the image split it into a 3x3 grid numbered 1 to 9, row by row. For a
				// 900x600 image, position 6 starts at (600, 200).
				int Smallpart = _imageViewer.Image.Width / 3;
				int Largepart = _imageViewer.Image.Height / 3;
				switch (iPosition) 
				{
					case 1 : 
						p.X = 0;
						p.Y = 0;
						break;
					case 2 :
						p.X = Smallpart;
						p.Y = 0;
						break;
					case 3 :
						p.X = Smallpart + Smallpart;
						p.Y = 0;
						break;
					case 4 :
						p.X = 0;
						p.Y = Largepart;
						break;
					case 5 :
						p.X = Smallpart;
						p.Y = Largepart;
						break;
					case 6 :
						p.X = Smallpart + Smallpart;
						p.Y = Largepart;
						break;
					case 7 :
						p.X = 0;
						p.Y = Largepart + Largepart;
						break;
					case 8 :
						p.X = Smallpart;
						p.Y = Largepart + Largepart;
						break;
					// Any value outside 1 to 8 starts in the bottom-right cell; the alignment
					// below only refines 9, so position 0 keeps that cell's corner.
					default :
						p.X = Smallpart + Smallpart;
						p.Y = Largepart + Largepart;
						break;
				}
				textParams.Position = new Point (0,Largepart+Largepart);
				PrivateFontCollection myFonts = new PrivateFontCollection();
				// The font comes from a file path, and its first family is used.
				myFonts.AddFontFile(Fontname);
				textParams.Text =  text;
				int fsize = 5;
				bool gClicked = false;
				SizeF size = (SizeF)Canvas.CalculateTextSize (textParams.Text, textParams.Font);
				// Starting at 5 pt, the size grows until the text is at least as wide as the
				// image, so fsize is the first size that fills the width.
				while (! gClicked )
				{
					textParams.Font = new Font(myFonts.Families[0], fsize);
					size = (SizeF)Canvas.CalculateTextSize (textParams.Text, textParams.Font);

					if (size.Width < _imageViewer.Image.Width) 
					{
						fsize += 1;
					}
					else
					{
						gClicked = true;
					}
				}
				int igroesse = Convert.ToInt32(sGroesse);
				// The fitted size is scaled by the size percentage and truncated: 40 pt at 50
				// gives 20 pt. A percentage that yields 0 makes the Font constructor throw, which
				// produces the error reply.
				double groesse = fsize / 100.0 * igroesse;
				int T_groesse = (int)groesse;
				igroesse = T_groesse;
				textParams.Position = new Point (p.X , p.Y);
				textParams.Font = new Font(myFonts.Families[0],T_groesse);
				size = (SizeF)Canvas.CalculateTextSize (textParams.Text, textParams.Font);
				int NavigationBeginx = Convert.ToInt32(dPosX);
				int NavigationBeginy = Convert.ToInt32(dPosY);
				if ( NavigationBeginx > 0 || NavigationBeginy > 0) 
				{
					// Integer division comes first: a width of 950 and x = 50 give 9 * 50 = 450,
					// not 475.
					int ImPosX = _imageViewer.Image.Width / 100 * NavigationBeginx;
					int ImPosY = _imageViewer.Image.Height / 100 * NavigationBeginy;
					textParams.Position = new Point(ImPosX,ImPosY);
				}
				else
				{
					// Bottom row aligns to the lower edge, middle column centers horizontally,
					// middle row centers vertically, and right column aligns to the right edge;
					// each later rule overrides only its own coordinate.
					if (iPosition == 7 || iPosition == 8 || iPosition == 9)
						textParams.Position = new Point (textParams.Position.X , _imageViewer.Image.Height - Convert.ToInt32(size.Height));

					if (iPosition == 2 || iPosition == 5 || iPosition == 8)
						textParams.Position = new Point (Convert.ToInt32((_imageViewer.Image.Width - size.Width)/2) , textParams.Position.Y);

					if (iPosition == 4 || iPosition == 5 || iPosition == 6)
						textParams.Position = new Point (textParams.Position.X , Convert.ToInt32((_imageViewer.Image.Height - size.Height)/2));

					if (iPosition == 3 || iPosition == 6 || iPosition == 9)
						textParams.Position = new Point (Convert.ToInt32(_imageViewer.Image.Width - size.Width) , textParams.Position.Y);
				}
				canvas.SmoothingLevel = textParams.SmoothingLevel;
				canvas.FontQuality = textParams.FontQuality;

				TextFormat format = textParams.GetTextFormat();
				// 1 gives a white box behind the text, 2 a black box, and any other value no box.
				int iBackgroundColor = Convert.ToInt32(sBackground);
				Color BackgroundColor;
				switch (iBackgroundColor) 
				{
					case 1 : 
						BackgroundColor = Color.White;
						break;
					case 2 :
						BackgroundColor = Color.Black;
						break;
					default :
						BackgroundColor = Color.Transparent;
						break;
				}
                canvas.DrawText(textParams.Text, textParams.Position, textParams.Font, new SolidFill(textParams.Color), new SolidFill(BackgroundColor), format);
                // The destination is made writable before the save overwrites it.
                if (File.Exists(FileNameDst))
                    File.SetAttributes(FileNameDst, FileAttributes.Normal);
				_imageViewer.Save( FileNameDst, GetEncoder(_currentImageType));
				}
			catch(Exception excep)
				{ 
				DiagnoseError("[Annotate] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Signieren. Details finden Sie in der Diagnose des Gfx-Kernels.";
				}
			return 0;
			}

		/// <summary></summary>
		/// <param name="Args"></param>
		/// <param name="Reply"></param>
		/// <returns></returns>
		private int doConvertTIF (string Args, out string Reply)
			{
			// TIF conversion uses exactly the RAW path.
			return this.doConvertRAW(Args,out Reply);
			}

		/// <summary></summary>
		/// <param name="Args"></param>
		/// <param name="Reply"></param>
		/// <returns></returns>
		private int doConvertRAW(string Args, out string Reply)
			{
			Reply = "OK#";
			int idx       = 0;

			idx = Args.IndexOf ('#');
			if ( idx == -1 )
				{
				DiagnoseError ("[ConvertRAW] Argumente nicht in korrekter Form!");
				Reply = "ERROR# - Fehler beim Konvertieren einer RAW- oder TIF-Datei. Details finden Sie in der Diagnose des Gfx-Kernels.";
				return IPCERROR;
				}
            // Expects "src#dstDir#". The output name is the destination field plus the source name
            // without extension plus "__.jpg", joined without a separator, so "D:\out\" and
            // "img.nef" give "D:\out\img__.jpg".
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			Args = NextArg (Args,ref idx);
			if ( idx == -1 )
				return IPCERROR;
            string FileNameDst = UNCRemoveDoubleSlashes(Args.Substring (0, idx));
			FileNameDst += Path.GetFileNameWithoutExtension(FileNameSrc) + "__.jpg";
			// An old output is deleted first; failures are ignored and surface later when the save
			// fails.
			if (File.Exists(FileNameDst)) 
			{
				try 
				{
					File.Delete(FileNameDst);
				} 
				catch (Exception) 
				{
					// ignore
				}
			}

			try
				{
				OpenImage(FileNameSrc);
				// Forcing JPEG makes TransformImage pick the JPEG encoder; with a null command no
				// EXIF is carried over.
				_currentImageType = ImageType.JPEG;
				TransformImage(FileNameDst,null);
				}
			catch(Exception excep)
				{ 
				DiagnoseError("[ConvertRAW] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Konvertieren einer RAW-Datei. Details finden Sie in der Diagnose des Gfx-Kernels.";
				}
			return 0;
			}

		/// <summary>
		/// Greatest common divisor by repeated subtraction: 10 and 2500 give 10. Both inputs must
		/// be positive, otherwise the loop never ends, so the caller checks both first.
		/// </summary>
		private int ggT(int a, int b) 
		{
			while (a != b) 
			{
				if (a > b) 
				{
					a -= b;
				}
				else 
				{
					b -= a;
				}
			}
			return a;
		}

		private int doGetEXIFData(string Args, out string Reply)
		{
			// Needs only "src#". The reply lists make, model, flash, sRGB, distance, f-number,
			// exposure, focal length and ISO, then an empty field, then orientation, date and
			// time, each ended by '#'.
			Reply = "ERROR# - Fehler beim Ermitteln der EXIF-Daten. Details finden Sie in der Diagnose des Gfx-Kernels.";
			int idx = Args.IndexOf ('#');
			if ( idx == -1 )
			{
				DiagnoseError ("[GetEXIFData] Argumente nicht in korrekter Form!");
				return IPCERROR;
			}
            string FileNameSrc = UNCRemoveDoubleSlashes(Args.Substring (0, idx));

			try
				{
				OpenImage(FileNameSrc);
				ExifParser parser = new ExifParser();
				ExifCollection tags = parser.ParseFromImage(FileNameSrc);

					string make = "";
					string model = "";
					string flash = "NEIN";
					string sRGB = "JA";
					string subjectdistance = "";
					string fnumber = "";
					string exposuretime = "";
					string focallength = "";
					string iso = "";
					string orientation = "0";
					string Exif = "";
					string Exiftime = "";
					
					if (tags != null) 
					{ 

						
						//---------------------------------------------
						//             Kopiert aus ExifDemo

						ExifTag exifmake = tags.LookupTag (ExifTagID.Make, ExifTagIfd.ExifData);
						if (exifmake!=null) 
						{
							make = GetExifDataString(exifmake);
						}

						ExifTag exifmodel = tags.LookupTag (ExifTagID.Model, ExifTagIfd.ExifData);
						if (exifmodel!=null) 
						{
							model = GetExifDataString(exifmodel);
						}

						ExifTag exifflash = tags.LookupTag (ExifTagID.Flash, ExifTagIfd.ExifSpec);
						if (exifflash!=null) 
						{
							string Wert = GetExifDataString(exifflash);
							// Any flash text not starting with "Flash did not" counts as flash
							// used.
							if (Wert.StartsWith("Flash did not"))
								flash = "NEIN";
								else
								flash = "JA";
						}
						
						ExifTag exifsRGB = tags.LookupTag (ExifTagID.ColorSpace, ExifTagIfd.ExifSpec);
						if (exifsRGB!=null) 
						{
							string Wert = GetExifDataString(exifsRGB);
							if (Wert == "sRGB")
								sRGB = "JA";
							else
								sRGB = "NEIN";
						}
						
						ExifTag exifsubjectdistance = tags.LookupTag (ExifTagID.SubjectDistance, ExifTagIfd.ExifSpec);
						if (exifsubjectdistance!=null) 
						{
							subjectdistance = GetExifDataString(exifsubjectdistance);
						}
						ExifTag exiffnumber = tags.LookupTag (ExifTagID.FNumber, ExifTagIfd.ExifSpec);
						if (exiffnumber!=null) 
						{
							string Wert = GetExifDataString(exiffnumber);
							// Only fractions are used: "28/10" gives 2.8, printed with a dot even
							// in cultures that use a decimal comma. A value without '/' leaves the
							// field empty.
							if (Wert.Contains("/"))
							{
								string [] part = Wert.Split('/');
								double zahl = double.Parse(part[0]);
								double zahi = double.Parse(part[1]);
								try
								{
									double v = Math.Round(zahl/zahi,2);
									fnumber      = v.ToString();
									if (fnumber.Contains(","))
										fnumber = fnumber.Replace(',','.');

								}
								catch (Exception)
								{
									fnumber = "";
								}
							}
						}
						ExifTag exifexposuretime = tags.LookupTag (ExifTagID.ExposureTime, ExifTagIfd.ExifSpec);
						if (exifexposuretime!=null) 
						{
							exposuretime = GetExifDataString(exifexposuretime);
							try
							{
								// Reduces the fraction: "10/2500" becomes "1/250". A reduced text
								// longer than ten characters is replaced by the rounded decimal.
								string [] part = exposuretime.Split ('/');
								if (part.Length==2) 
								{
									int zae = Convert.ToInt32(part[0]);
									int nen = Convert.ToInt32(part[1]);
									if (zae>0 && nen>0) 
									{
										int ggTexposuretime = ggT(zae,nen);
										int nexposuretime = nen / ggTexposuretime;
										int zaexposuretime = zae  / ggTexposuretime;
										exposuretime = zaexposuretime+"/"+nexposuretime;
										if (exposuretime.Length >10)
										{
											try
											{
												double v = Math.Round(((double) zaexposuretime/(double) nexposuretime),2);
												exposuretime      = v.ToString();
												if (exposuretime.Contains(","))
													exposuretime = exposuretime.Replace(',','.');

											}
											catch(Exception)
											{
												exposuretime = "";
											}
										}
									}
								}
							}
							catch (Exception)
							{
							}
						}
						ExifTag exiffocallength = tags.LookupTag (ExifTagID.FocalLength, ExifTagIfd.ExifSpec);
						if (exiffocallength!=null) 
						{
							focallength = GetExifDataString(exiffocallength);
							if (focallength.Contains("/")) 
							{
								string [] part = focallength.Split('/');
								// Integer division truncates: "355/10" gives "35". A zero
								// denominator throws and empties the field, while a non-numeric
								// part throws outside the inner try and turns the whole request
								// into an error reply.
								int zae = int.Parse(part[0]);
								int nen = int.Parse(part[1]);
								try
								{
									int erg = zae/nen;
									focallength = erg.ToString();
									if (focallength.Length > 10) 
									{
										try
										{
											double v = Math.Round(((double) zae/(double) nen),2);
											focallength      = v.ToString();
											if (focallength.Contains(","))
												focallength = focallength.Replace(',','.');

										}
										catch(Exception)
										{
											focallength = "";
										}
									}
								}
								catch(Exception)
								{
									focallength = "";
								}
							}
						}
						ExifTag exifiso = tags.LookupTag (ExifTagID.ISOSpeedRatings, ExifTagIfd.ExifSpec);
						if (exifiso!=null) 
						{
							iso = GetExifDataString(exifiso);
						}
						ExifTag exiforientation = tags.LookupTag (ExifTagID.Orientation, ExifTagIfd.ExifData);
						if (exiforientation!=null) 
						{
							orientation = GetExifDataString(exiforientation);
							// Only the two rotated orientations are passed on, as "L" and "R";
							// everything else becomes "0".
							if (orientation.Equals("Left Bottom")) 
								orientation = "L";
							else if (orientation.Equals("Right Top"))
								orientation = "R";
							else
								orientation = "0";
						}
						
						ExifTag exifdatum = tags.LookupTag (ExifTagID.DateTimeOriginal, ExifTagIfd.ExifSpec);
						if (exifdatum!=null) 
						{
							try
							{
								// The first ten characters are taken as the date and everything
								// from the twelfth on as the time. A date that fails to parse as
								// German empties both fields. A parsed value of DateTime.MinValue
								// or MaxValue is replaced by the file's last write time. Otherwise
								// the original text is kept unchanged.
								string Wert = GetExifDataString(exifdatum);
								Exif = Wert.Substring(0,10);
								Exiftime = Wert.Substring(11);

								IFormatProvider df = new CultureInfo("de-DE", true).DateTimeFormat;
								DateTime d = Convert.ToDateTime(Exif, df);
								if (d <= DateTime.MinValue || d >= DateTime.MaxValue)
								{
									DateTime t = File.GetLastWriteTime(FileNameSrc);
									if (t <= DateTime.MinValue || t >= DateTime.MaxValue)
									{
										Exif  = "";
										Exiftime = "";
									}
									else
									{
										Exif = ConvertDate(t);
										Exiftime = ConvertTime(t);
									}
								}
							}
							catch(Exception)
							{
								Exif              ="";
								Exiftime          = "";
							}
						}
					}

				//---------------------------------------------
				//             Copying trimming
				//---------------------------------------------
				if (make.Contains("\0")) 
				{
					make	  = make.Replace('\0',' ');
					if (make.Contains("   ")) 
					{
						make      = make.Replace("   ","|");
						string [] part = make.Split('|');
						make        = part[0];
						model          = part[1];
					}
					else
						model          = "";
				}
				// Fields are cut to fixed maximum lengths: 31 characters for make, 41 for model
				// and 10 for distance, exposure and focal length.
				if (make.Length >31)
					make      = make.Substring(0,31);
				model       = model.Replace('\0',' ');
				if (model.Length >41)
					model      = model.Substring(0,41);
				if (subjectdistance.Length >10)
					subjectdistance  = subjectdistance.Substring(0,10);
				if (exposuretime.Length >10)
					exposuretime  = exposuretime.Substring(0,10);
				if (focallength.Length >10)
					focallength  = focallength.Substring(0,10);
				Reply = make     + "#" + 
					model          + "#" + 
					flash         + "#" + 
					sRGB          + "#" + 
					subjectdistance + "#" + 
					fnumber       + "#" + 
					exposuretime  + "#" + 
					focallength   + "#" +
					iso           + "##"+
					orientation   + "#" +
					Exif          + "#" +
					Exiftime      + "#";
				}
			catch(Exception excep)
				{ 
				DiagnoseError("[GetEXIFData] Datei: "+FileNameSrc+" Meldung: "+excep.Message);
				Reply = "ERROR# - Fehler beim Ermitteln der EXIF-Daten. Details finden Sie in der Diagnose des Gfx-Kernels.";
				}
			return 0;
		}
		#endregion

		#region Annotation-Code
		/// <summary>
		/// Annotation settings with defaults of Verdana 32, black, smoothing 20 and anti-aliasing.
		/// GetTextFormat copies the alignment, angle and spacing into a new TextFormat.
		/// </summary>
		private class TextParameters : TextFormat
			{
				#region InitVars
				private string        text = "mivenia GbR";
				private Font          font = new Font("Verdana", 32);
				private Color fillColor = Color.Black;
				private double smoothingLevel = 20;
				private Point position = Point.Empty;
				private FontQuality _quality = FontQuality.AntiAlias;
				#endregion
				public TextParameters()
					{
					}
				public string Text
					{
						get 
						{
							return text;
						}
						set 
						{
							text = value;
						}
					}
				public Font Font
					{
						get 
						{
							return font;
						}
						// Replacing the font disposes the previous one, so a Font object must not
						// be used again after it has been replaced here.
						set 
						{ 
							if (font != null) 
							{
								font.Dispose();
							}
							font = value; 
						}
					}
				[ Description("The color of the text.") ]
				public Color Color
					{
						get 
						{ 
							return fillColor; 
						} 
						set 
						{ 
							fillColor = value;	
						}
					}

				public double SmoothingLevel
					{
						get 
						{ 
							return smoothingLevel; 
						}
						set 
						{ 
							smoothingLevel = value;
						}
					}
				public TextFormat GetTextFormat() 
					{
						return new TextFormat (Alignment, Angle, InterCharacterSpace);
					}

				[ Description("The top/left position to place the text.\nThis is ignored is a selection is visible.") ]
				public Point Position
					{
					get 
					{
						return position;
					}
					set 
					{ 
						position = value; 
					}
				}
				public FontQuality FontQuality
					{
						get 
						{
							return _quality;
						}
						set 
						{
							_quality = value; 
						}
					}
			}
		#endregion

		#endregion
		private const int SLEEP = 1	; //in ms

        /// <summary>Name des Mailslots (ohne \\.\mailslot\)</summary>
		private const string SLOT   = @"\\.\mailslot\";
	}

}
