/*
 * Builds and runs the social media page of the transfer dialog. InitSocialMedia fills a table with
 * one image viewer and one caption box per image, building each caption from the image's stored
 * properties and the settings. With Twitter selected, MarkTwitterBox checks each caption on every
 * edit and sets its background colour. UpdateExcludedImages reads that colour back, so an empty or
 * over-long caption keeps its image out of the transfer. ShortenTweet shortens a caption by one
 * step per double-click. The remaining handlers manage the user id, the provider choice and the
 * connection, where ConnectSocialMediaServer loads provider keys into the shared client, tries a
 * login and, if that fails, runs an authentication-code flow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.tools;
using Atalasoft.Imaging.WinControls;

namespace com.mivenia.transfer.dialogs
{
  /// <summary>
  /// Diese Form umfasst die komplette Übertragungs-Funktionalität.
  /// </summary>
  public partial class DlgTransferMain : Form
  {
		/// <summary>
		/// Replaces every listed part found in item with a space, then collapses double spaces and
		/// trims. Example: "a, b" with "," becomes "a  b", then "a b". The result is true if at
		/// least one part was found, which ShortenTweet uses to stop after one step.
		/// </summary>
		private static bool RemoveStringPart(ref string item, IEnumerable<string> lstToRemove)
		{
			// Stays false when no listed part occurs, so the caller moves on to its next
			// shortening step.
			var removed = false;
			using (LogManager.GetTracer(Logger))
			{
				foreach (var s in lstToRemove)
					if (item.Contains(s))
					{
						item = item.Replace(s, " ");
						// A single Replace pass only halves runs of spaces, so three spaces in a
						// row leave two.
						item = item.Replace("  ", " ").Trim();
						removed = true;
					}
			}
			return removed;
		}

		private static string ShortenTweet(string tweet)
		{
			string result;

			using (LogManager.GetTracer(Logger))
			{
				var item = tweet;
				// A negative value is the number of characters too many, and it drives the hard
				// cut at the end.
				var remaining = GetTwitterRemainingTweetLength(tweet);
				if (remaining < 0)
				{
					// Counts '#' in the unmodified tweet. "a #b #c #d" splits into four parts,
					// giving 3, which is enough to reach step 5.
					int nrOfHashTags = tweet.Split('#').Length - 1;

					var footer = MelviLiaSettings.Instance.SocialMediaFooter.Trim();
					var copyright = MelviLiaSettings.Instance.SocialMediaCopyrightNote.Trim();

					// 1. remove optional parts
					if (MelviLiaSettings.Instance.SocialMediaShowFooter && RemoveStringPart(ref item, footer))
					{
						// The footer is removed only if it is enabled in the settings, because
						// InitSocialMedia only appends it in that case.
						result = item;
						return result;
					}
					if (MelviLiaSettings.Instance.SocialMediaShowCopyright && RemoveStringPart(ref item, copyright))
					{
						result = item;
						return result;
					}

					// Line breaks are the separators InitSocialMedia puts between caption parts;
					// they become single spaces.
					if (RemoveStringPart(ref item, new[] { "\r\n", "\r", "\n" }))
					{
						result = item;
						return result;
					}

					// 2. remove additional information
					if (RemoveStringPart(ref item, new[] { AbgebildetePersonen, Ortsangaben, Schlagworte, Kategorien, FotoVon}))
					{
						result = item;
						return result;
					}

					// 3. remove punctuation
					if (RemoveStringPart(ref item, new[] { ",", "/", ".", "\\", "!", "\"", ":" }))
					{
						result = item;
						return result;
					}

					// 4. better language
					if (item.Contains(" und ") || item.Contains(" oder ") || item.Contains(" mit "))
					{
						// " und " loses its surrounding spaces, so "Hund und Katze" becomes
						// "Hund+Katze".
						item = item.Replace(" und ", "+");
						item = item.Replace(" oder ", " o ");
						item = item.Replace(" mit ", " m ");
						item = item.Replace("  ", " ");
						result = item.Trim();
						return result;
					}

					// 5. if too many hashtags then
					if (nrOfHashTags > 2)
					{
						item = item.Replace("#", " ");
						item = item.Replace("  ", " ");
						result = item.Trim();
						return result;
					}

					// else
					item = item.Substring(0, item.Length + remaining);
				}
				else
				{
					// perphaps reduce spaces
					if (RemoveStringPart(ref item, new[] { "\r\n", "\r", "\n" }))
					{
						result = item;
						return result;
					}
				}

				result = item.Trim();
			}
			return result;
		}

		/// <summary>
		/// The new text goes through the TextBox setter, which raises TextChanged, so TbTextChanged
		/// colours the box again and updates the exclusion for the shortened caption.
		/// </summary>
		void TbDoubleClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				var tb = sender as TextBox;
				if (tb == null)
					return;
				tb.Text = ShortenTweet(tb.Text);
			}
		}

		void TbTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Only Twitter has a length limit here; with any other provider the box is left as
				// it is.
				if (cbSocialMediaProvider.Text != Twitter)
					return;
				var tb = sender as TextBox;
				if (tb == null)
					return;
				MarkTwitterBox(tb);
			}
		}

		/// <summary>
		/// Keeps the image list's exclusions in step with the box colour: white puts the image
		/// back, and any other colour (pink or yellow) excludes it. A box with no registered image
		/// path is ignored.
		/// </summary>
		private void UpdateExcludedImages(TextBox tb) 
		{
			using (LogManager.GetTracer(Logger))
			{
				var originalPath = _imageList.PathForTextBox(tb);
				if (string.IsNullOrEmpty(originalPath))
					return;
				if (tb.BackColor == Color.White)
					_imageList.UndoExcludeFileFromTransfer(originalPath);
				else
					_imageList.ExcludeFileFromTransfer(originalPath);
			}
		}

		/// <summary>
		/// Sets the colour state that UpdateExcludedImages reads, so each branch has to set
		/// BackColor before calling it.
		/// </summary>
		private void MarkTwitterBox(TextBox tb)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (String.IsNullOrEmpty(tb.Text)) 
				{
					tb.BackColor = Color.LightPink;
					ToolTipHelper.SetTooltip(tb, "Jeder Tweet muss einen Text enthalten" + Environment.NewLine +
					                             "Ohne Text kann das Bild nicht geposted werden.");
					UpdateExcludedImages(tb);
					return;
				}

				var remaining = GetTwitterRemainingTweetLength(tb.Text);
				if (remaining < 0)
				{
					tb.BackColor = Color.Yellow;
					// remaining is negative here, so multiplying by -1 gives the excess. remaining
					// -7 reports 7 characters too many.
					ToolTipHelper.SetTooltip(tb, "Der Tweet ist zu lang und kann darum nicht geposted werden." +
					                             Environment.NewLine +
					                             "Es wurden " + remaining * -1 + " Zeichen zu viel eingegeben." + Environment.NewLine +
					                             "Bitte verkürzen Sie den Text z.B. mittels Doppelklick in diese Textbox");
					UpdateExcludedImages(tb);
					return;
				}

				tb.BackColor = Color.White;
				ToolTipHelper.RemoveTooltip(tb);
				UpdateExcludedImages(tb);
			}
		}

    /// <summary>
    /// Rebuilds the whole caption table from the current image list and provider, and is called
    /// again whenever the provider changes. It does nothing during cross posting.
    /// </summary>
    private void InitSocialMedia()
	    {
	    using (LogManager.GetTracer(Logger))
		    {
		      if (_crossPosting)
			      return;

					// All exclusions are reset first, because only Twitter boxes set them again
					// through MarkTwitterBox. Images for every other provider therefore start
					// included.
					_imageList.ClearExcludedImages();

		      // The panel stays hidden while its rows are rebuilt and is shown again at the end.
		      _tableLayoutPanelSocialMedia.Hide();
					_imageList.UnregisterAllTextBoxes();
					_tableLayoutPanelSocialMedia.RowStyles.Clear();
					_tableLayoutPanelSocialMedia.Controls.Clear();
					// Each row is 100 pixels: the height starts at 100 and grows by 100 for each
					// image added.
					_tableLayoutPanelSocialMedia.RowCount = _imageList.Count;
					_tableLayoutPanelSocialMedia.Height = 100;

			    var props = new List<IImageProperty>();

			    // Counts every thumbnail, including those without an original file. Such
			    // thumbnails leave an empty row, and the control names follow the same index.
			    var i = 0;
			    foreach (var file in _imageList.Thumbnails)
			      {
			        var originalFile = _imageList.GetOriginalImageForThumbnail(file);
			        if (!string.IsNullOrEmpty(originalFile))
			        {
					        var tb = new TextBox();
					        tb.Name = @"TB_Bild_" + (i + 1);
					        tb.Dock = DockStyle.Fill;
					        tb.Multiline = true;
					        _imageList.RegisterTextBox(originalFile, tb);
					        // The same list is reused for each file, so it must be cleared before
					        // it is filled again.
					        props.Clear();
					        GetImageProperties(originalFile, props);
					        if (MelviLiaSettings.Instance.SocialMediaShowDescription)
					        {
						        var desc = GetImageProperty(props, "mivenia", "Bildbeschreibung");
						        if (!string.IsNullOrEmpty(desc))
							        tb.Text = desc;
					        }
					        if (MelviLiaSettings.Instance.SocialMediaShowPersons)
					        {
						        var persons = GetImageProperty(props, "mivenia", "Person");
						        if (!string.IsNullOrEmpty(persons))
						        {
							        if (!string.IsNullOrEmpty(tb.Text))
								        tb.Text += Environment.NewLine;
							        tb.Text += AbgebildetePersonen + persons;
						        }
					        }
					        if (MelviLiaSettings.Instance.SocialMediaShowLocations)
					        {
						        var locations = GetImageProperty(props, "mivenia", "Ort");
						        if (!string.IsNullOrEmpty(locations))
						        {
							        if (!string.IsNullOrEmpty(tb.Text))
								        tb.Text += Environment.NewLine;
							        // For Twitter with the hashtag setting, locations become
							        // hashtags after a space and get no label. Otherwise the label
							        // prefix is used, which ShortenTweet step 2 can remove.
							        if (cbSocialMediaProvider.Text == Twitter && MelviLiaSettings.Instance.SocialMediaOrteAlsHashtag)
								        tb.Text += " " + ConvertToTwitterHashTags(locations);
							        else
								        tb.Text += Ortsangaben + locations;
						        }
					        }
					        if (MelviLiaSettings.Instance.SocialMediaShowKeywords)
					        {
						        var keywords = GetImageProperty(props, "mivenia", "Schlagwort");
						        if (!string.IsNullOrEmpty(keywords))
						        {
							        if (!string.IsNullOrEmpty(tb.Text))
								        tb.Text += Environment.NewLine;
							        if (cbSocialMediaProvider.Text == Twitter && MelviLiaSettings.Instance.SocialMediaSchlagworteAlsHashtag)
								        tb.Text += " " + ConvertToTwitterHashTags(keywords);
							        else
								        tb.Text += Schlagworte + keywords;
						        }
					        }
					        if (MelviLiaSettings.Instance.SocialMediaShowCategories)
					        {
						        var categ = GetImageProperty(props, "mivenia", "Kategorie");
						        if (!string.IsNullOrEmpty(categ))
						        {
							        if (!string.IsNullOrEmpty(tb.Text))
								        tb.Text += Environment.NewLine;
							        if (cbSocialMediaProvider.Text == Twitter && MelviLiaSettings.Instance.SocialMediaKategorienAlsHashtag)
								        tb.Text += " " + ConvertToTwitterHashTags(categ);
							        else
								        tb.Text += Kategorien + categ;
						        }
					        }
					        if (MelviLiaSettings.Instance.SocialMediaShowAutor)
					        {
						        var photog = GetImageProperty(props, "mivenia", "Autor");
						        if (!string.IsNullOrEmpty(photog))
						        {
							        if (!string.IsNullOrEmpty(tb.Text))
								        tb.Text += Environment.NewLine;
							        tb.Text += FotoVon + photog;
						        }
					        }
					        if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaCopyrightNote) &&
					            MelviLiaSettings.Instance.SocialMediaShowCopyright)
					        {
						        if (!string.IsNullOrEmpty(tb.Text))
							        tb.Text += Environment.NewLine;
						        tb.Text += MelviLiaSettings.Instance.SocialMediaCopyrightNote;
					        }
					        if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaFooter) &&
					            MelviLiaSettings.Instance.SocialMediaShowFooter)
					        {
						        if (!string.IsNullOrEmpty(tb.Text))
							        tb.Text += Environment.NewLine;
						        tb.Text += MelviLiaSettings.Instance.SocialMediaFooter;
					        }
									// Removing each handler before adding it keeps a box from
									// getting the same handler twice. MarkTwitterBox then sets the
									// first colour and exclusion for the text built above.
									if (cbSocialMediaProvider.Text == Twitter)
				          {
				            tb.TextChanged -= TbTextChanged;
				            tb.TextChanged += TbTextChanged;

					          tb.DoubleClick -= TbDoubleClick;
										tb.DoubleClick += TbDoubleClick;
										
					          MarkTwitterBox(tb);
				          }
				          else
				          {
					          // Other providers have no length check, so the box is simply shown
					          // as valid; its exclusion was already cleared above.
					          tb.BackColor = Color.White;
				          }

					        var v = new WorkspaceViewer();
					        v.Name = @"IM_Bild_" + (i + 1);
					        v.Dock = DockStyle.Fill;
					        v.Centered = true;
					        v.DisplayProfile = null;
					        v.OutputProfile = null;
					        v.Selection = null;
					        v.AutoZoom = AutoZoomMode.BestFit;
					        ReadImage(v, file);

					        // The percent height is set to 100 right after the style is added, so
					        // every row gets the same share. Column 0 holds the viewer and column
					        // 1 the caption box.
					        _tableLayoutPanelSocialMedia.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
					        _tableLayoutPanelSocialMedia.RowStyles[_tableLayoutPanelSocialMedia.RowStyles.Count - 1].Height = 100F;
					        _tableLayoutPanelSocialMedia.Controls.Add(v, 0, i);
					        _tableLayoutPanelSocialMedia.Controls.Add(tb, 1, i);
					        _tableLayoutPanelSocialMedia.Height += 100;
			          }

			        i++;
			      }

					_tableLayoutPanelSocialMedia.Show();
		      }
	    }

    /// <summary>
    /// Swaps the user label for an editable box filled with the current id. AcceptSocialMediaUser
    /// or the Escape key switches back.
    /// </summary>
    private void BtnAuthenticateUserSocialMediaClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          this.txtEnterCurrentSocialMediaUser.Visible = true;
          this._lblCurrentUserIdSocialMedia.Visible = false;
          this.btnAcceptSocialMediaUser.Visible = true;
          this.txtEnterCurrentSocialMediaUser.Text = this._lblCurrentUserIdSocialMedia.Text;
          this.txtEnterCurrentSocialMediaUser.Focus();
        }
    }
    /// <summary>
    /// After a provider change the old connection is dropped, the connect button is checked again
    /// and the captions are rebuilt for the new provider's rules.
    /// </summary>
    private void CbSocialMediaProviderSelectedIndexChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          ShowSocialNetworkProvider();
          DisconnectSocialNetworkServer(false);
          EnableConnectToSocialNetworkServer();

					InitSocialMedia();
        }
    }

    /// <summary>
    /// The trimmed entry becomes both the visible label text and the client's UserId. The connect
    /// button is then checked again, because it depends on that label being non-empty.
    /// </summary>
    private void AcceptSocialMediaUser()
    {
      using (LogManager.GetTracer(Logger))
        {
          this.txtEnterCurrentSocialMediaUser.Visible = false;
          this.btnAcceptSocialMediaUser.Visible = false;
          this._lblCurrentUserIdSocialMedia.Visible = true;

          var user = this.txtEnterCurrentSocialMediaUser.Text.Trim();
          this._lblCurrentUserIdSocialMedia.Text = user;
          this._socialMediaClient.UserId = user;
          Logger.Info("Social Media User: '" + user + "' übernommen");
          EnableConnectToSocialNetworkServer();
          this.ShowSocialMediaStatus();
        }
    }
    /// <summary>
    /// Only acts while the client is not connected. Connect and upload are disabled first and only
    /// connect is enabled again, and only when a user id is present; an empty id leaves a problem
    /// text instead.
    /// </summary>
    private void EnableConnectToSocialNetworkServer()
    {
      using (LogManager.GetTracer(Logger))
        {
          if (!this._socialMediaClient.IsConnected)
            {
              this._btnConnectSocialMedia.Enabled = false;
              this._btnUploadSocialMedia.Enabled = false;

              if (string.IsNullOrEmpty(this._lblCurrentUserIdSocialMedia.Text))
                {
                  this._currentSocialMediaProblem = "Kein Benutzer angegeben.";
                  return;
                }

              Logger.Info("Enabling connection social media");

              this._currentSocialMediaProblem = "";
              this._btnCancelConnectionSocialMedia.Visible = false;
              this._btnConnectSocialMedia.Visible = true;
              this._btnConnectSocialMedia.Enabled = true;
            }
        }
    }

    private void BtnAcceptSocialMediaUserClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          AcceptSocialMediaUser();
        }
    }

    /// <summary>
    /// Each logo click only opens the public web page of its service through OpenLink; it does not
    /// affect the connection.
    /// </summary>
    private void ImgFacebookClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          OpenLink("https://de-de.facebook.com/");
        }
    }

    private void ImgTumblrClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          OpenLink("http://www.tumblr.com/about/");
        }
    }

    private void ImgTwitterClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          OpenLink("http://www.twitter.com");
        }
    }

    private void ImgFlickrClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          OpenLink("http://www.flickr.com");
        }
    }

    private void TxtEnterCurrentSocialMediaUserKeyDown(object sender, KeyEventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          // Return works like the accept button, but only while that button is enabled.
          if (e.KeyCode == Keys.Return)
            {
              if (this.btnAcceptSocialMediaUser.Enabled)
                {
                  this.AcceptSocialMediaUser();
                }
              return;
            }
          // Escape closes the entry without changing the label text or the client's UserId.
          if ((e.KeyCode == Keys.Escape) && (this.btnAcceptSocialMediaUser.Enabled))
            {
              this.txtEnterCurrentSocialMediaUser.Visible = false;
              this.btnAcceptSocialMediaUser.Visible = false;
              this._lblCurrentUserIdSocialMedia.Visible = true;
              return;
            }
        }
    }

    /// <summary>
    /// Takes a code the user typed in by hand. This is the path left open when the browser dialog
    /// in ConnectSocialMediaServer returns no token. It restores the user display and enables
    /// connect so the next connect attempt uses the code.
    /// </summary>
    private void AcceptAuthCodeSocialMedia()
    {
      using (LogManager.GetTracer(Logger))
        {
          this._authCodeSocialMedia = this._txtEnterAuthCodeSocialMedia.Text; 
          Logger.Info("Authenticode gesetzt");
          this._btnAcceptAuthCodeSocialMedia.Visible = false;
          this._txtEnterAuthCodeSocialMedia.Visible = false;
          this._btnAuthenticateUserSocialMedia.Visible = true;
          this._lblCurrentUserIdSocialMedia.Visible = true;
          this._lblAuthenticodeCloudSocialMedia.Visible = false;
          this._btnConnectSocialMedia.Enabled = true;
        }
    }
    private void BtnAcceptAuthCodeSocialMediaClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
          this.AcceptAuthCodeSocialMedia();
        }
    }

    private void BtnConnectSocialMediaClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(Logger))
        {
					// Only the Ignore result goes on to connect, and only after the client's mock
					// mode has been switched off; every other result does nothing.
					switch (NeedsNetINstall())
						{
							case DialogResult.Ignore:
								_socialMediaClient.UseMock = false;
					      ConnectSocialMediaServer();
								break;
							case DialogResult.Cancel:
								break;
							case DialogResult.Abort:
								break;
							case DialogResult.Retry:
								break;
							case DialogResult.Yes:
								break;
							case DialogResult.No:
								break;
						}
        }
    }

	  /// <summary>
	  /// Runs a silent key check and a login for the given provider. It overwrites the client's
	  /// Server and UserId, so the client stays set to that provider afterwards.
	  /// </summary>
	  private bool IsConnectedSocialMediaProvider(string provider)
	  {
	    _socialMediaClient.Server = provider;
	    _socialMediaClient.UserId = _lblCurrentUserIdSocialMedia.Text;
			if (!GetSocialMediaKeys(true))
				return false;
			return _socialMediaClient.Login();
	  }

    private void ConnectSocialMediaServer()
    {
      using (LogManager.GetTracer(Logger))
        {
		      // Suspends the form for the whole connect attempt; the status bar is taken out of
		      // the suspender. Any return inside the try still disposes the suspender.
		      using (var suspender = Suspender.Suspend(this))
		        {
              suspender.RemoveControl(_statusBar);
              try
                {
                  _socialMediaClient.Server = cbSocialMediaProvider.Text.Trim();
                  _socialMediaClient.UserId = _lblCurrentUserIdSocialMedia.Text;
                  // Missing keys show the setup message here (not silent) and end the attempt
                  // without changing the buttons.
                  if (!GetSocialMediaKeys(false))
                    return;
			            if (!_socialMediaClient.Login())
				            {
						          // An authentication code is only requested when none is stored
						          // yet. If one is stored from earlier, it is just passed to the
						          // client below.
						          if (string.IsNullOrEmpty(_authCodeSocialMedia))
						            {
								          _btnConnectSocialMedia.Enabled = false;
								          _btnUploadSocialMedia.Enabled = false;
						              string authCodeRequestUrl;
						              if (_socialMediaClient.RequestAuthenticationCode(out authCodeRequestUrl))
						                {
						                  _btnAuthenticateUserSocialMedia.Visible = false;
						                  _lblCurrentUserIdSocialMedia.Visible = false;
						                  _txtEnterAuthCodeSocialMedia.Text = "";
						                  _txtEnterAuthCodeSocialMedia.Visible = true;
						                  _lblAuthenticodeCloudSocialMedia.Visible = true;
						                  _btnAcceptAuthCodeSocialMedia.Visible = true;
						                  _authCodeSocialMedia = "";
						                  // When the client supplies the code itself, a browser
						                  // dialog is opened on the request URL to pick up the
						                  // token. Otherwise the manual entry controls shown above
						                  // stay up for the user to fill in.
						                  if (_socialMediaClient.ProvidesAuthenticationCode)
						                    {
							                      var dlg = new DlgBrowser(authCodeRequestUrl);
							                      // Cancel hides the code entry again and resets the
							                      // connection.
							                      if (dlg.ShowDialog() == DialogResult.Cancel)
							                        {
							                          _txtEnterAuthCodeSocialMedia.Visible = false;
							                          _lblAuthenticodeCloudSocialMedia.Visible = false;
							                          _btnAcceptAuthCodeSocialMedia.Visible = false;
							                          _btnAuthenticateUserSocialMedia.Visible = true;
							                          _lblCurrentUserIdSocialMedia.Visible = true;
                                        this.ResetSocialNetworkConnection();
						                            return;
						                          }
							                      if (!string.IsNullOrEmpty(dlg.AuthenticationToken))
							                        {
						                            _authCodeSocialMedia = dlg.AuthenticationToken;
						                          }
							                      else
							                        {
							                          // No token: the entry controls stay visible so the
							                          // code can still be typed in and accepted by hand.
							                          return;
							                        }
						                    }
						                  _txtEnterAuthCodeSocialMedia.Visible = false;
						                  _lblAuthenticodeCloudSocialMedia.Visible = false;
						                  _btnAcceptAuthCodeSocialMedia.Visible = false;
						                  _btnAuthenticateUserSocialMedia.Visible = true;
						                  _lblCurrentUserIdSocialMedia.Visible = true;
						                  // An empty code at this point is replaced by a fixed
						                  // literal so the client's AuthenticationCode is never
						                  // empty.
						                  if (string.IsNullOrEmpty(_authCodeSocialMedia))
						                    _authCodeSocialMedia = "MyCode";
						                }
						              else
						                {
						                  this.ResetSocialNetworkConnection();
						                  return;
						                }
                    }
                  // Runs whenever the first login failed, and passes either the stored code or the
                  // one just obtained.
                  _socialMediaClient.AuthenticationCode = _authCodeSocialMedia;
						        }

					      // Reached after a successful login or after the code was handed to the
					      // client: connect is swapped for cancel and upload is enabled.
					      _btnConnectSocialMedia.Visible = false;
					      _btnCancelConnectionSocialMedia.Visible = true;
					      _btnUploadSocialMedia.Enabled = true;

			          StatusMessage = "Verbunden mit " + _socialMediaClient.Server;
			          StatusMessage2 = "";
                }
              catch (Exception ex)
                {
                  // Any exception during the attempt is shown to the user and the connection is
                  // reset.
                  XMessageBox.Show("Problem beim Social Media Zugriff" + Environment.NewLine +
                                   "Fehler: " + ex.Message);
                  this.ResetSocialNetworkConnection();
                }
		        }
				}
    }

    /// <summary>
    /// Copies the selected server's keys from the settings into the client. It returns false only
    /// when the provider check fails. An unknown server name shows a notice and still returns true.
    /// </summary>
    private bool GetSocialMediaKeys(bool silent)
      {
        using (LogManager.GetTracer(Logger))
          {
			    switch (_socialMediaClient.Server)
			      {
			        case Flickr:
			          if (!GetFlickrKeys(silent))
			            return false;
			          break;
			        case Facebook:
			          if (!GetFacebookKeys(silent))
			            return false;
			          break;
			        case Twitter:
			          if (!GetTwitterKeys(silent))
			            return false;
			          break;
			        case Tumblr:
			          if (!GetTumblrKeys(silent))
			            return false;
							  break;
			        default:
			          MessageBox.Show("Aktuell stehen nur Facebook, Twitter und Flickr zur Verfügung!");
			          break;
			      }
					return true;
				}
      }

	  /// <summary>
	  /// All four Twitter values must be non-empty. The consumer key and secret go into the
	  /// client's Username and Password, and the access token pair into its own fields. If any
	  /// value is missing it returns false, with the setup message shown unless silent.
	  /// </summary>
	  private bool GetTwitterKeys(bool silent)
	  {
	    using (LogManager.GetTracer(Logger))
	      {
		      if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTwitterConsumerKey) &&
		          !string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTwitterConsumerSecret) &&
		          !string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTwitterAccessToken) &&
		          !string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTwitterAccessTokenSecret)
		        )
		        {
		          _socialMediaClient.Username = MelviLiaSettings.Instance.SocialMediaTwitterConsumerKey;
		          _socialMediaClient.Password = MelviLiaSettings.Instance.SocialMediaTwitterConsumerSecret;
		          _socialMediaClient.AccessToken = MelviLiaSettings.Instance.SocialMediaTwitterAccessToken;
		          _socialMediaClient.AccessTokenSecret = MelviLiaSettings.Instance.SocialMediaTwitterAccessTokenSecret;
		        }
		      else
		        {
							if (!silent)
					      XMessageBox.Show("Fehlende Twitter Konfiguration" + Environment.NewLine + Environment.NewLine +
			                       "Für die Kommunikation mit Twitter muss auf Ihrer Twitter-Webseite eine App erstellt werden und " + Environment.NewLine +
			                       "die dort erzeugten Schlüssel müssen anschließend in den Einstellungen von mivenia Transfer" + Environment.NewLine +
			                       "eingetragen werden. " + Environment.NewLine + Environment.NewLine +
			                       "Bitte beachten Sie auch die Dokumentation durch Klick auf folgenden Link:" + Environment.NewLine +
			                       "http://www.transfer-docs.example/downloads/Twitter.pdf",
			                       "Twitter-Kommunikation einrichten",
			                       MessageBoxButtons.OK,
			                       MessageBoxIcon.Information,
                             true
			                       );
			    return false;
			}
		      return true;
		    }
    }

	  /// <summary>
	  /// Needs both client id and secret. They go into the client's Username and Password, and if
	  /// either is missing it returns false, showing the message unless silent.
	  /// </summary>
	  private bool GetFacebookKeys(bool silent)
	  {
	    using (LogManager.GetTracer(Logger))
	      {
		      if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaFacebookClientId) &&
					    !string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaFacebookClientSecret))
		      {
					  _socialMediaClient.Username = MelviLiaSettings.Instance.SocialMediaFacebookClientId;
					  _socialMediaClient.Password = MelviLiaSettings.Instance.SocialMediaFacebookClientSecret;
		      }
		      else
		        {
							if (!silent)
						    XMessageBox.Show("Fehlende Facebook Konfiguration" + Environment.NewLine + Environment.NewLine +
			                       "Für die Kommunikation mit Facebook muss auf Ihrer Facebook-Webseite eine App erstellt werden und " + Environment.NewLine +
			                       "die dort erzeugten Schlüssel müssen anschließend in den Einstellungen von mivenia Transfer" + Environment.NewLine +
			                       "eingetragen werden. " + Environment.NewLine + Environment.NewLine +
			                       "Bitte beachten Sie auch die Dokumentation durch Klick auf folgenden Link:" + Environment.NewLine +
			                       "http://www.transfer-docs.example/downloads/Facebook.pdf",
			                       "Facebook-Kommunikation einrichten",
			                       MessageBoxButtons.OK,
			                       MessageBoxIcon.Information,
                             true
			                       );
			      return false;
			    }
		      return true;
		    }
    }

	  /// <summary>
	  /// Same pattern as the Facebook check: the two Flickr values must both be set, and they are
	  /// copied into Username and Password.
	  /// </summary>
	  private bool GetFlickrKeys(bool silent)
	  {
	    using (LogManager.GetTracer(Logger))
	      {
		      if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaFlickrClientId) &&
					    !string.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaFlickrClientSecret))
		        {
					    _socialMediaClient.Username = MelviLiaSettings.Instance.SocialMediaFlickrClientId;
					    _socialMediaClient.Password = MelviLiaSettings.Instance.SocialMediaFlickrClientSecret;
		        }
		      else
		        {
							if (!silent)
						    XMessageBox.Show("Fehlende Flickr Konfiguration" + Environment.NewLine + Environment.NewLine +
			                       "Für die Kommunikation mit Flickr müssen auf Ihrer Flickr-Webseite 2 Schlüssel  " + Environment.NewLine +
			                       "beantragt werden, die anschließend in den Einstellungen von mivenia Transfer" + Environment.NewLine +
			                       "eingetragen werden. " + Environment.NewLine + Environment.NewLine +
			                       "Bitte beachten Sie auch die Dokumentation durch Klick auf folgenden Link:" + Environment.NewLine +
			                       "http://www.transfer-docs.example/downloads/Flickr.pdf",
			                       "Flickr-Kommunikation einrichten",
			                       MessageBoxButtons.OK,
			                       MessageBoxIcon.Information,
                             true
			                       );
			      return false;
			    }
		      return true;
		    }
    }
	}
}
