/*
 * Shows a dialog that lists the messages XMessageBox reports as suppressed and lets the user
 * re-enable one or all of them, or pick the result that is returned in their place. The tree has
 * two levels: topic nodes, and message nodes beneath them. The node texts are the only key passed
 * back to XMessageBox: the parent's text is the topic and the node's text is the message. On Load
 * the tree is rebuilt from XMessageBox.SuppressedMessages and tooltips are applied. Selecting a
 * message node fills the return-value combo for that message's button set. A new result, chosen in
 * the combo or by answering a double-clicked preview, is stored through ReSuppressMessage, with an
 * extra confirmation for Cancel, No or Abort.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
	/// <summary>
	/// Bietet Möglichkeiten zur Anzeige und Verwaltung der Meldungen
	/// </summary>
	public class XMessageBoxManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns imageList1, which is created with this container, so disposing the container in
		/// Dispose also releases the image list.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Two-level tree: topic nodes use image 1 and message nodes use image 0, matching the
		/// order of the images in imageList1.
		/// </summary>
		private System.Windows.Forms.TreeView _treeViewMessages;
		/// <summary>
		/// Holds the translated button texts for the selected message; its Text is converted back
		/// to a MessageResult when a new default is stored.
		/// </summary>
		private System.Windows.Forms.ComboBox _cbReturnValue;
		private System.Windows.Forms.Button _btnActivateMessage;
		private System.Windows.Forms.Button _btnActivateAllMessages;
		private System.Windows.Forms.Button _btnHelp;		
		#region Dispose
		
        /// <summary>
        /// The form is disposed,
        /// its components are
        /// disposed
        /// </summary>
        /// <param name="disposing">Flag to dispose component</param>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path; the base call runs in both cases.
            if( disposing )
            {
                if(components != null) { components.Dispose(); }
            }
            base.Dispose( disposing );
        }
        #endregion
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btnClose;
		
		#region Constructor & Initialize
		
		/// <summary>
		/// Ctor to create new instance of message manager form
		/// </summary>
		public XMessageBoxManager()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			// Lets the form see Escape and F1 before the focused control consumes them.
			KeyPreview = true;
			KeyDown +=new System.Windows.Forms.KeyEventHandler(OnKeyDown);			
			// InitializeComponent has already attached OnXMessageBoxManagerLoad to Load, so on
			// Load the tree is built first and the tooltips are applied after it.
			Load +=new System.EventHandler(XMessageBoxManagerLoad);
		}
		
		/// <summary>
		/// Form has been loaded, 
		/// apply tool tips
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void XMessageBoxManagerLoad(object sender, System.EventArgs e)
		{
			ApplyToolTips();
		}
		
		#region OnKeyDown
		
		/// <summary>
		/// Allow key shortcuts 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		    // Escape and F1 are checked independently, so each key press triggers at most its own
		    // action.
		    if (e.KeyCode == Keys.Escape)
		    {
		        Close();
		    }
		    
		    // F1 opens help only while the help button is visible.
		    if (e.KeyCode == Keys.F1 && _btnHelp.Visible)
		    {
		        OnHelpClicked(sender, e);
		    }		    		    		    
		}
		
		#endregion OnKeyDown
		
		#region ApplyToolTips
		
		/// <summary>
		/// Add explanation to buttons
		/// </summary>
		private void ApplyToolTips() 
		{
			// A new ToolTip is created on each Load; ShowAlways makes the tips appear even when
			// the form is not the active window.
			ToolTip tooltip = new System.Windows.Forms.ToolTip();
            tooltip.ShowAlways = true;
            tooltip.SetToolTip(_btnHelp, 
                "Hilfe zur Verwaltung von Meldungen");            
            tooltip.SetToolTip(btnClose, 
                "Schließt diesen Dialog");            
            tooltip.SetToolTip(_cbReturnValue, 
                "Wählen Sie hier den Rückgabewert der Meldung, " 
                    + System.Environment.NewLine + "der vom Programm verwendet werden soll, " 
                    + "anstatt die Meldung anzuzeigen."); 
            tooltip.SetToolTip(_btnActivateAllMessages, 
                ("Hiermit werden alle aktuell ausgeblendeten " + System.Environment.NewLine + "Meldungen, wieder aktiviert und angezeigt.")); 
            tooltip.SetToolTip(_btnActivateMessage,
			    ("Hiermit wird die aktuell" + System.Environment.NewLine + "markierte Meldung wieder aktiviert und angezeigt."));
		}
		
		#endregion
				
		#region OnLoad
		
		/// <summary>
		/// When form is loaded: 
		/// 1. show all suppressed messages,
		///    that were recorded by xm.library 
		/// 2. Disable buttons ativate message and ReturnValue drop down box
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnXMessageBoxManagerLoad(object sender, System.EventArgs e)
		{
			BuildMessageTree();
			// Must follow BuildMessageTree, which enables the single-message controls; afterwards
			// only the activate-all button stays enabled until a message node is selected.
			DisableButtons();
		}
		
		#endregion OnLoad
		
		#region OnBtnActivateMessageClick

		/// <summary>
		/// Activate message, 
		/// so the message will be displayed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBtnActivateMessageClick(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = _treeViewMessages.SelectedNode;
			// Only message nodes have a parent; a selected topic node does nothing here.
			if (selectedNode.Parent != null) {
				string topic = selectedNode.Parent.Text;
				string message = selectedNode.Text;
				XMessageBox.UnSuppressMessage(topic, message);
				// When the last suppressed message has been re-enabled there is nothing left to
				// manage, so the dialog closes instead of showing an empty tree.
				if (XMessageBox.SuppressedMessages.Count == 0) 
				{
					Close();
				} 
				else 
				{
					// Rebuilding reselects the first topic node, which resets the combo and the
					// single-message button.
					BuildMessageTree();
				}
			}
		}
		#endregion OnBtnActivateMessageClick
		
		#region OnBtnActivateAllMessagesClick

		/// <summary>
		/// Activate all suppressed messages,
		/// so all messages will be displayed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBtnActivateAllMessagesClick(object sender, System.EventArgs e)
		{			
			// Closes right away because the list of suppressed messages is expected to be empty
			// after this call.
			XMessageBox.UnSuppressAllMessages();
			Close();
		}
		#endregion OnBtnActivateAllMessagesClick
		
		#region OnTreeViewMessagesDoubleClick

		/// <summary>
		/// On double click the message is displayed
		/// and its return value can be modified
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTreeViewMessagesDoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a topic node, or having no selection, is ignored.
			if (_treeViewMessages.SelectedNode != null && _treeViewMessages.SelectedNode.Parent != null) {
				string topic = _treeViewMessages.SelectedNode.Parent.Text;
				string msg = _treeViewMessages.SelectedNode.Text;
				var messagetxt = XMessageBox.GetMessageText(topic, msg);
				System.Windows.Forms.MessageBoxIcon icon = XMessageBox.GetMessageIcon(topic, msg);
				System.Windows.Forms.MessageBoxButtons buttons = XMessageBox.GetMessageButtons(topic, msg);
				// The preview is built from the stored text, icon and buttons, with an empty help
				// URL, so the user sees the message as it would normally appear.
				var message = XMessageBox.Create(this, messagetxt, topic, buttons, icon);
				message.HelpUrl = string.Empty;
				message.ShowMessageManager = false;
				System.Windows.Forms.DialogResult r = message.Show(true);
				// The dialog result goes through its enum name as text, e.g. DialogResult.No
				// becomes "No" before it is converted to MessageResult.
				var result = r.ToString().ConvertFrom<MessageResult>();
				// Because the condition short-circuits, the confirmation is asked only for Cancel,
				// No or Abort; any answer other than Yes leaves the stored default unchanged.
				if ((result == MessageResult.Cancel ||
				    result == MessageResult.No ||
				    result == MessageResult.Abort)
				    && XMessageBox.Show(this, XMessageBoxForm.NachfrageUntypischerDefaultwert(topic, result),
				           "Standardwert für Dialog",
				           MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false, "hauptmas.htm#Meldungen") !=
				   System.Windows.Forms.DialogResult.Yes) {
					return;
				}
				// Stores the answer given in the preview as the new value returned in place of the
				// suppressed message, then shows it in the combo in translated form.
				XMessageBox.ReSuppressMessage(topic, msg, result);
				var button = result.ConvertTo<ButtonText>();
				_cbReturnValue.Text = XMessageBox.TranslateButtonText(button);
			}
		}
		#endregion OnTreeViewMessagesDoubleClick
		
		#region OnTreeViewMessagesAfterSelect
		
		/// <summary>
		/// On select a message from tree
		/// its default value will be displayed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTreeViewMessagesAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// A topic node has no parent and no result of its own, so selecting one disables the
			// controls that act on a single message.
			if (e.Node.Parent != null) {
				string topic = e.Node.Parent.Text;
				string msg = e.Node.Text;
				// Shows the currently stored result first, then refills the combo with the choices
				// allowed by this message's button set.
				var result = XMessageBox.GetMessageResult(topic, msg);
				var button = result.ConvertTo<ButtonText>();
				_cbReturnValue.Text = XMessageBox.TranslateButtonText(button);
				_btnActivateMessage.Enabled = true;
				var buttons = XMessageBox.GetMessageButtons(topic, msg);
				FillMessageReturnCombo(buttons);
				_cbReturnValue.Enabled = true;
			} else {
				DisableButtons();
			}
		}
		
		#endregion OnTreeViewMessagesAfterSelect
		
		#region DisableButtons
		
		/// <summary>
		/// Disable buttons
		/// 1. text of label with default value
		/// 2. ReturnValue dropdown box
		/// </summary>
		private void DisableButtons()
		{
			// Clears the displayed value so that a disabled combo does not show a stale result
			// from the previous message.
			_cbReturnValue.Text = "";
			_btnActivateMessage.Enabled = false;
			_cbReturnValue.Enabled = false;
		}
		
		#endregion DisableButtons
				
		#region OnCbReturnValueSelectedIndexChanged

		/// <summary>
		/// On index changed the new default
		/// value for a message will be returned
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCbReturnValueSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skips empty or one-character text, e.g. the "" set by DisableButtons.
			if (_cbReturnValue.Text != null && _cbReturnValue.Text.Length > 1) {
				TreeNode selectedNode = _treeViewMessages.SelectedNode;
				if (selectedNode != null && selectedNode.Parent != null) {
					string topic = selectedNode.Parent.Text;
					string message = selectedNode.Text;
					// The combo text is converted straight to a MessageResult, so the stored
					// result follows the translated button text the user picked.
					MessageResult result = _cbReturnValue.Text.ConvertFrom<MessageResult>();
					// Cancel, No and Abort need a Yes in the confirmation before they are stored
					// as the default.
					if ((result == MessageResult.Cancel ||
					    result == MessageResult.No ||
					    result == MessageResult.Abort)
					    && XMessageBox.Show(this, XMessageBoxForm.NachfrageUntypischerDefaultwert(topic, result),
					           "Standardwert für Dialog",
					           MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false, "hauptmas.htm#Meldungen") != System.Windows.Forms.DialogResult.Yes) {
						// The handler is detached while the text is reset, so that changing the
						// combo's value below does not run this handler again and ask a second
						// time.
						_cbReturnValue.SelectedIndexChanged -= OnCbReturnValueSelectedIndexChanged;
						// Falls back to the first item that reads Yes or Ok, e.g. Yes for a
						// YesNoCancel list and Ok for an OKCancel list.
						foreach (string s in _cbReturnValue.Items) {
							if (s == XMessageBox.TranslateButtonText(ButtonText.Yes)) {
								_cbReturnValue.Text = s;
								break;
							} else if (s == XMessageBox.TranslateButtonText(ButtonText.Ok)) {
								_cbReturnValue.Text = s;
								break;
							}
						}
						_cbReturnValue.SelectedIndexChanged += OnCbReturnValueSelectedIndexChanged;
						return;
					}
					// Saves the confirmed choice as the result returned while this message stays
					// suppressed.
					XMessageBox.ReSuppressMessage(topic, message, result);
				} else {
					// With no message node selected there is nothing to save, so the chosen text
					// is cleared.
					_cbReturnValue.Text = "";
				}
			}
		}
		
		#endregion OnCbReturnValueSelectedIndexChanged
		
		#region OnHelpClicked
		
		/// <summary>
		/// On click help, this method
		/// links to online help for message manager
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnHelpClicked(object sender, System.EventArgs e)
		{
			XMessageBoxForm.ShowOnlineHelp("hauptmas.htm#Meldungsmanager");
		}
		
		#endregion OnHelpClicked
		
		#region HasNode
		
		/// <summary>
		/// Test if tree node is available
		/// </summary>
		/// <param name="tnc">tree node collection</param>
		/// <param name="name">name of tree node</param>
		/// <returns>treenode if it exists or null</returns>
		private static TreeNode HasNode(IEnumerable tnc, string name)
		{
			// Linear search by node text that returns the first match; it takes IEnumerable so
			// that it works on both TreeView.Nodes and TreeNode.Nodes.
			foreach (TreeNode node in tnc) {
				if (node.Text == name) {
					return node;
				}
			}
			return null;
		}
		
		#endregion HasNode
		
		#region FillMessageReturnCombo
		
		
		/// <summary>
		/// Fills the message's default return value
		/// </summary>
		/// <param name="messageBoxButtons">
		/// </param>
		private void FillMessageReturnCombo(MessageBoxButtons messageBoxButtons)
		{
			// Cleared first so that switching between messages does not append to the previous
			// list.
			_cbReturnValue.Items.Clear();
			switch (messageBoxButtons) {
				case MessageBoxButtons.AbortRetryIgnore:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Abort));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Retry));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Ignore));
					break;
					
				case MessageBoxButtons.OKCancel:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Ok));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Cancel));
					break;
					
				case MessageBoxButtons.RetryCancel:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Retry));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Cancel));
					break;
					
				case MessageBoxButtons.YesNo:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Yes));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.No));
					break;
					
				case MessageBoxButtons.YesNoCancel:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Yes));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.No));
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Cancel));
					break;
					
				// OK and any other button set get a single Ok entry.
				default:
					_cbReturnValue.Items.Add(XMessageBox.TranslateButtonText(ButtonText.Ok));
					break;
			}
		}		
		
		#endregion FillMessageReturnCombo
		
		#region AddTopicToMessageTree
		
		
		/// <summary>
		/// Adds a topic node to message tree if not available
		/// </summary>
		/// <param name="topic">
		/// </param>
		private void AddTopicToMessageTree(string topic)
		{
            // Each topic is added only once, even when several suppressed messages share it.
            TreeNode topicTree = HasNode(_treeViewMessages.Nodes, topic);
            if (topicTree == null) {
                _treeViewMessages.Nodes.Add(topic);
                // The newly added node is found again by its text so that its images can be set.
                TreeNode tnNeu = HasNode(_treeViewMessages.Nodes, topic);
                tnNeu.ImageIndex = 1;
                tnNeu.SelectedImageIndex = 1;
                tnNeu.ImageIndex = 1;
            }
		}
		
		#endregion AddTopicToMessageTree
		
		#region AddMessageToMessageTree
		
		
		/// <summary>
		/// Adds a message node to message tree node if not available
		/// </summary>
		/// <param name="topic">
		/// </param>
		/// <param name="message">
		/// </param>
		private void AddMessageToMessageTree(string topic, string message)
		{
			// Without a topic node the message has nowhere to go; BuildMessageTree always adds the
			// topic first.
			TreeNode topicNode = HasNode(_treeViewMessages.Nodes, topic);
			if (topicNode == null) {
				return;
			} else {
				// A message text that is already under this topic is not added a second time.
				TreeNode nMessage = HasNode(topicNode.Nodes, message);
				if (nMessage == null) {
					topicNode.Nodes.Add(message);
					TreeNode tnNeu = HasNode(topicNode.Nodes, message);
					tnNeu.ImageIndex = 0;
					tnNeu.SelectedImageIndex = 0;
				}
			}
		}
		
		#endregion AddMessageToMessageTree
		
		#region BuildMessageTree
		
		/// <summary>
		/// Build a complete message tree
		/// </summary>
		private void BuildMessageTree()
		{
			// delete old messages
			_treeViewMessages.Nodes.Clear();
			
			// create new tree
			foreach (XMessageBox.MessageTopic messageTopic in XMessageBox.SuppressedMessages) {
				// E.g. the entries (A, m1), (A, m2), (B, m3) give two topic nodes, with A holding
				// two messages and B holding one.
				AddTopicToMessageTree(messageTopic.Topic);
				AddMessageToMessageTree(messageTopic.Topic, messageTopic.Message);
			}
			
			// enable buttons after new tree is created
			if (_treeViewMessages.Nodes.Count > 0) {
				_treeViewMessages.ExpandAll();
				// Selecting the first node, which is a topic, runs AfterSelect and so
				// DisableButtons; the lines that follow then enable the controls again.
				_treeViewMessages.SelectedNode = _treeViewMessages.Nodes[0];
				_btnActivateMessage.Enabled = true;
				_btnActivateAllMessages.Enabled = true;
				_cbReturnValue.Enabled = true;
			} else {
				// With nothing suppressed, every action control is disabled and the combo is
				// cleared.
				_cbReturnValue.Text = "";
				_btnActivateMessage.Enabled = false;
				_cbReturnValue.Enabled = false;
				_btnActivateAllMessages.Enabled = false;
			}
		}
		
		#endregion BuildMessageTree
		
		#endregion Constructor & Initialize
		
		#region Class methods defined in the Class containers
		
		#region OnBtnCloseClick
		
		/// <summary>
		/// Close form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnCloseClick(object sender, System.EventArgs e)
		{
			// Closing only hides the dialog from view; every change was already written to
			// XMessageBox when it was made.
			Close();
		}
		
		#endregion OnBtnCloseClick
		
		#endregion Class methods defined in the Class containers
		#region InitializeComponent
		/// <summary>
		/// This method is automatically generated to initialize 
		/// the Designer-supporting parts of the code. 
		/// It does not support the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMessageBoxManager));
			this._treeViewMessages = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this._cbReturnValue = new System.Windows.Forms.ComboBox();
			this._btnActivateMessage = new System.Windows.Forms.Button();
			this._btnActivateAllMessages = new System.Windows.Forms.Button();
			this._btnHelp = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _treeViewMessages
			// 
			this._treeViewMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this._treeViewMessages.HideSelection = false;
			this._treeViewMessages.ImageIndex = 1;
			this._treeViewMessages.ImageList = this.imageList1;
			this._treeViewMessages.Location = new System.Drawing.Point(12, 32);
			this._treeViewMessages.Name = "_treeViewMessages";
			this._treeViewMessages.SelectedImageIndex = 1;
			this._treeViewMessages.Size = new System.Drawing.Size(556, 193);
			this._treeViewMessages.TabIndex = 0;
			this._treeViewMessages.DoubleClick += new System.EventHandler(this.OnTreeViewMessagesDoubleClick);
			this._treeViewMessages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewMessagesAfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Dialog.png");
			this.imageList1.Images.SetKeyName(1, "Dialogs.png");
			// 
			// _cbReturnValue
			// 
			this._cbReturnValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbReturnValue.FormattingEnabled = true;
			this._cbReturnValue.Location = new System.Drawing.Point(12, 232);
			this._cbReturnValue.Name = "_cbReturnValue";
			this._cbReturnValue.Size = new System.Drawing.Size(88, 21);
			this._cbReturnValue.TabIndex = 1;
			this._cbReturnValue.SelectedIndexChanged += new System.EventHandler(this.OnCbReturnValueSelectedIndexChanged);
			// 
			// _btnActivateMessage
			// 
			this._btnActivateMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnActivateMessage.Location = new System.Drawing.Point(116, 231);
			this._btnActivateMessage.Name = "_btnActivateMessage";
			this._btnActivateMessage.Size = new System.Drawing.Size(156, 23);
			this._btnActivateMessage.TabIndex = 2;
			this._btnActivateMessage.Text = "Meldung wieder einblenden";
			this._btnActivateMessage.UseVisualStyleBackColor = true;
			this._btnActivateMessage.Click += new System.EventHandler(this.OnBtnActivateMessageClick);
			// 
			// _btnActivateAllMessages
			// 
			this._btnActivateAllMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnActivateAllMessages.Location = new System.Drawing.Point(278, 231);
			this._btnActivateAllMessages.Name = "_btnActivateAllMessages";
			this._btnActivateAllMessages.Size = new System.Drawing.Size(195, 23);
			this._btnActivateAllMessages.TabIndex = 3;
			this._btnActivateAllMessages.Text = "Alle Meldungen wieder einblenden";
			this._btnActivateAllMessages.UseVisualStyleBackColor = true;
			this._btnActivateAllMessages.Click += new System.EventHandler(this.OnBtnActivateAllMessagesClick);
			// 
			// _btnHelp
			// 
			this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnHelp.AutoSize = true;
			this._btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this._btnHelp.FlatAppearance.BorderSize = 0;
			this._btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("_btnHelp.Image")));
			this._btnHelp.Location = new System.Drawing.Point(547, 4);
			this._btnHelp.Name = "_btnHelp";
			this._btnHelp.Size = new System.Drawing.Size(22, 22);
			this._btnHelp.TabIndex = 47;
			this._btnHelp.TabStop = false;
			this._btnHelp.UseVisualStyleBackColor = true;
			this._btnHelp.Click += new System.EventHandler(this.OnHelpClicked);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(474, 13);
			this.label1.TabIndex = 48;
			this.label1.Text = "Doppelklick auf eine Meldung zeigt diese an und erlaubt einen anderen Standardwer" +
	"t auszuwählen";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(485, 231);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(83, 23);
			this.btnClose.TabIndex = 50;
			this.btnClose.Text = "Schließen";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
			// 
			// XMessageBoxManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(581, 267);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._btnHelp);
			this.Controls.Add(this._btnActivateAllMessages);
			this.Controls.Add(this._btnActivateMessage);
			this.Controls.Add(this._cbReturnValue);
			this.Controls.Add(this._treeViewMessages);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(589, 170);
			this.Name = "XMessageBoxManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anzeige von Meldungen verwalten";
			this.Load += new System.EventHandler(this.OnXMessageBoxManagerLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		
	}
}
