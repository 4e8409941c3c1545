/*
 * Lists structure-definition files from the thesaurus web service, narrows them by author,
 * description and category prefixes and by the type chosen in the combo box, and binds the result
 * to the grid. Opening an approved row starts a chain of background workers: download into the
 * temp folder, unzip there, then read SD.csv through _threadReadFile. Each completed handler
 * starts the next stage, and the suspension ends on cancel, on error or after unzipping. Fields
 * such as _lstFiles, the filter strings, _sfi, _filenameToDownload and _localDownloadPath carry
 * state between these steps. Tree context actions cover web searches, moving and sorting nodes,
 * and a second tree that mirrors the first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.thesaurus.com.mivenia.thesaurus;
using com.mivenia.thesaurus.tools;
using com.mivenia.transfer.tools;
using ICSharpCode.SharpZipLib.Zip;

namespace com.mivenia.thesaurus.dialogs
{
	/// <summary>
	/// Fenster für die Aufnahme von Strukturdefinitionen per .NET-Webservices
	/// </summary>
	public partial class DlgThesaurus
	{
		#region General Events

		/// <summary>
		/// Shows the path of the node selected in the second tree in the status bar, but only while
		/// the tree tab is the active tab.
		/// </summary>
		private void TreeDataAfterSelect2(object sender, TreeViewEventArgs e)
		{
			using (var logger = LogManager.GetTracer(Logger))
			{
				TreeNode selectedNode = _treeData_2.SelectedNode;
				if ((selectedNode != null) && (tabControl1.SelectedTab == tabPageTree))
				{
					toolStripStatusCurrentTree.Text = GetPathInTree(selectedNode);
				}
			}
		}

		#endregion

		#region DataBinding

		/// <summary>
		/// Enumerates the lazy filter sequence at call time and copies it into a sortable binding
		/// list for the grid. A later filter change therefore needs another call to show up.
		/// </summary>
		private static SortableBindingList<StructureFileInfo> ToList(IEnumerable<StructureFileInfo> iter)
		{
			using(LogManager.GetTracer(Logger))
			{
				var list = new SortableBindingList<StructureFileInfo>();
				
				foreach (StructureFileInfo sfi in iter)
				{
					list.Add(sfi);
				}
				
				return list;
			}
		}

		/// <summary>
		/// A null or empty filter matches every value. Otherwise this is a culture-sensitive,
		/// case-sensitive prefix test: filter "Mü" matches "Müller" but not "müller". A property
		/// value must be non-null whenever the filter is set.
		/// </summary>
		private static bool MatchesFilter(string filter, string property)
		{
			
			using(LogManager.GetTracer(Logger))
			{
				
				if ( String.IsNullOrEmpty(filter) )
					return true;
				return property.StartsWith(filter);
				
			}
			
		}
		
		/// <summary>
		/// Lazy iterator over _lstFiles that reads the three filter fields on each enumeration, so
		/// it always reflects the current filters.
		/// </summary>
		private IEnumerable<StructureFileInfo> AlleInformationen
		{
			get
			{
				foreach (var info in _lstFiles)
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
						yield return info;
				}
			}
		}

		/// <summary>
		/// Same three prefix filters as AlleInformationen, then keeps only entries of type
		/// SchlagwortBaum.
		/// </summary>
		private IEnumerable<StructureFileInfo> SchlagwortBaumInformationen
		{
			get
			{
				foreach (var info in _lstFiles)
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{
						if ( info.Type == StructureType.SchlagwortBaum )
							yield return info;
					}
				}
			}
		}
		/// <summary>
		/// Prefix filters plus a type test for OrtBaum.
		/// </summary>
		private IEnumerable<StructureFileInfo> OrtBaumInformationen
		{
			get
			{
				foreach (var info in _lstFiles )
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{
						if ( info.Type == StructureType.OrtBaum )
							yield return info;
					}
				}
			}
		}
		
		/// <summary>
		/// Prefix filters plus a type test for KategorieBaum.
		/// </summary>
		private IEnumerable<StructureFileInfo> KategorieBaumInformationen
		{
			get
			{
				foreach (var info in _lstFiles )
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{					
						if ( info.Type == StructureType.KategorieBaum )
							yield return info;
					}
				}
			}
		}
		
		/// <summary>
		/// Prefix filters plus a type test for SynonymketteSchlagwort.
		/// </summary>
		private IEnumerable<StructureFileInfo> SynonymketteSchlagwortInformationen
		{
			get
			{
				foreach (var info in _lstFiles )
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{										
						if ( info.Type == StructureType.SynonymketteSchlagwort )
							yield return info;
					}
				}
			}
		}
		
		/// <summary>
		/// Prefix filters plus a type test for SynonymketteOrt.
		/// </summary>
		private IEnumerable<StructureFileInfo> SynonymketteOrtInformationen
		{
			get
			{
				foreach (var info in _lstFiles )
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{										
						if ( info.Type == StructureType.SynonymketteOrt )
							yield return info;
					}
				}
			}
		}
		
		/// <summary>
		/// Prefix filters plus a type test for SynonymketteKategorie.
		/// </summary>
		private IEnumerable<StructureFileInfo> SynonymketteKategorieInformationen
		{
			get
			{
				foreach (var info in _lstFiles)
				{
					if (MatchesFilter(_filterAutor, info.Author) && 
					    MatchesFilter(_filterBeschreibung, info.Description) &&
					    MatchesFilter(_filterKategorie, info.Kategorie) )
					{										
						if ( info.Type == StructureType.SynonymketteKategorie )
							yield return info;
					}
				}
			}
		}		
		
		#endregion

		/// <summary>
		/// Numeric import target read by CreateSummary, where 0 to 5 map to the six tree and
		/// synonym-chain names.
		/// </summary>
		public int IdStrukturdefinitionsTyp
		{
			get { return _idStrukturdefinitionsTyp; }
			set { _idStrukturdefinitionsTyp = value; }
		}
		
		/// <summary>
		/// The setter also retitles the window, appending " *" while changes are pending.
		/// </summary>
		public bool HasChanges
		{
			get { return _hasChanges; }
			set
			{
				_hasChanges = value;
				this.Text = _hasChanges ? "mivenia - Thesaurus *" : "mivenia - Thesaurus";
			}	
		}
		/// <summary>
		/// Combo text starting with "Alle" binds every filtered entry. Any other text goes through
		/// Globals.ConvertFromString. A type matching none of the six cases leaves the grid's
		/// DataSource as it was.
		/// </summary>
		private void DataBind()
		{
			if (comboBox1.Text.StartsWith("Alle"))
			{
				dataGridView1.DataSource = null;
				dataGridView1.DataSource = ToList(AlleInformationen);
			}
			else
			{
				var type = Globals.ConvertFromString(comboBox1.Text);
				switch (type)
				{
					case StructureType.SchlagwortBaum:
						dataGridView1.DataSource = ToList(SchlagwortBaumInformationen);
						break;
					case StructureType.OrtBaum:
						dataGridView1.DataSource = ToList(OrtBaumInformationen);
						break;
					case StructureType.KategorieBaum:
						dataGridView1.DataSource = ToList(KategorieBaumInformationen);
						break;
					case StructureType.SynonymketteSchlagwort:
						dataGridView1.DataSource = ToList(SynonymketteSchlagwortInformationen);
						break;
					case StructureType.SynonymketteOrt:
						dataGridView1.DataSource = ToList(SynonymketteOrtInformationen);
						break;
					case StructureType.SynonymketteKategorie:
						dataGridView1.DataSource = ToList(SynonymketteKategorieInformationen);
						break;
				}	
			}
			
			// RowCount is read after binding, so the label shows the filtered count, not the
			// server total.
			lblCountCurrentView.Text = dataGridView1.RowCount + " Sätze";
		}

		#region Support for Remote file download and process
		
		/// <summary>
		/// Returns an entry only when exactly one row is selected. Zero or several rows give null.
		/// As a side effect, the chosen file name goes to the status bar.
		/// </summary>
		private StructureFileInfo GetSelectedSfi()
		{
			if (dataGridView1.SelectedRows.Count == 1)
			{
				var row = dataGridView1.SelectedRows[0];
				var selected = row.DataBoundItem as StructureFileInfo;
				if (selected != null)
				{
					toolStripStatusFileName.Text = "Gewählte Strukturdefinitionsdatei: " + selected.DateiName;    
				}
				return selected;
			}
			return null;
		}
		/// <summary>
		/// Reloads the full list. The search-term warning is hidden because any keyword result is
		/// replaced here. Returns true whenever the call succeeds, even with a null array, and
		/// false without a web service or after an exception.
		/// </summary>
		private bool GetStrukturDefinitionenFromServer()
		{
			_lstFiles.Clear();
			_panelSuchBegriffWarning.Visible = false;
			
			if ( _webservice != null )
			{
				try
				{
					var versions = _webservice.GetVersions();
					if ( versions != null )
					{
						// The label counts every version the server returned, while only approved
						// ones enter _lstFiles. For example, 10 versions with 7 approved give a
						// label of 10 and at most 7 grid rows before filtering.
						lblCountSDs.Text = "Verfügbare Strukturdefinitionsdateien: " + versions.Length;
						foreach (var v in versions)
						{
							if (v.Approved)
							{
								_lstFiles.Add(v);
							}
						}
						DataBind();
					}
					else
					{
						lblCountSDs.Text = "Keine Strukturdefinitionsdateien verfügbar.";
					}
					return true;
				}
				catch (WebException ) 
				{
					XMessageBox.Show("Der Thesaurus-Server ist aktuell nicht verfügbar." + Environment.NewLine + 
					                 "Bitte versuchen Sie es später erneut.", 
					                 "Thesaurus-Server", 
					                 MessageBoxButtons.OK,
					                 MessageBoxIcon.Warning);
				}
				catch (Exception e)
				{
					XMessageBox.Show( 
					                 "Beim Aufruf des Thesaurus-Servers kam es zu einem Fehler: " + System.Environment.NewLine +
					                 System.Environment.NewLine +
					                 e.Message + System.Environment.NewLine +
					                 System.Environment.NewLine +
					                 "Bitte versuchen Sie es später erneut." ,
					                 "Thesaurus-Server", 
					                 MessageBoxButtons.OK,
					                 MessageBoxIcon.Warning,
					                 false);

				}
			}
			return false;
		}

		/// <summary>
		/// Keyword variant of the server load. _lstFiles is replaced only when the server returns
		/// an array, so a null result keeps the previous list and returns false, which the caller
		/// reports as "nothing found".
		/// </summary>
		private bool GetStrukturDefinitionenZuWortFromServer(string wort)
		{
			if ( _webservice != null )
			{
				try
				{
					var versions = _webservice.GetVersionsForKeyword(wort);
					if ( versions != null )
					{
						lblCountSDs.Text = "Strukturdefinitionsdateien mit " + wort + ": " + versions.Length;
						_lstFiles.Clear();
						foreach (var v in versions)
						{
							if (v.Approved)
							{
								_lstFiles.Add(v);
							}
						}
						DataBind();
						return true;
					}
				}
				catch (WebException ) 
				{
					XMessageBox.Show("Der Thesaurus-Server ist aktuell nicht verfügbar." + Environment.NewLine + 
					                 "Bitte versuchen Sie es später erneut.", 
					                 "Thesaurus-Server", 
					                 MessageBoxButtons.OK,
					                 MessageBoxIcon.Warning);
				}
				catch (Exception e)
				{
					XMessageBox.Show( 
					                 "Beim Aufruf des Thesaurus-Servers kam es zu einem Fehler: " + System.Environment.NewLine +
					                 System.Environment.NewLine +
					                 e.Message + System.Environment.NewLine +
					                 System.Environment.NewLine +
					                 "Bitte versuchen Sie es später erneut." ,
					                 "Thesaurus-Server", 
					                 MessageBoxButtons.OK,
					                 MessageBoxIcon.Warning,
					                 false);
				}
			}
			return false;
		}

		void ComboBox1SelectedIndexChanged(object sender, EventArgs e)
		{
			DataBind();
		}
		private void DataGridView1SelectionChanged(object sender, EventArgs e)
		{
			EnableOpenfileDependingOnSelectedRow();       
		}

		/// <summary>
		/// "Weiter" stays disabled unless exactly one selected row holds an approved entry.
		/// </summary>
		private void EnableOpenfileDependingOnSelectedRow()
		{
			_btnWeiter.Enabled = false;
			var sfi = GetSelectedSfi();
			if (sfi != null)
			{
				_btnWeiter.Enabled = sfi.Approved;
			}
		}
		
		/// <summary>
		/// Starts the download chain for the selected approved file. With _checkHinzuladen
		/// unchecked, existing data is cleared first; otherwise the data is merged and marked as
		/// changed. The suspension stays active on the download path and is ended here only when
		/// nothing can be loaded.
		/// </summary>
		private void OpenSelectedRemoteFile()
		{
			_sfi = GetSelectedSfi();
			if ( _sfi != null )
			{
				if (_sfi.Approved)
				{
					if (!_checkHinzuladen.Checked)
					{
						Clear();
					}
					else
					{
						HasChanges =  true;
					}
					Logger.Info("Starte Download von Datei: " + _sfi.DateiName);
					// Must be set before RunWorkerAsync, because DownloadFileThread and the
					// completed handler read it from the worker and UI threads.
					_filenameToDownload = _sfi.DateiName;
					_downloadService.RunWorkerAsync();						
				}
				else
				{
					Suspender.EndSuspension();
					Logger.Warn("Die Datei: " + _sfi.DateiName + "Kann nicht angezeigt werden (noch nicht freigegeben)");
					
					XMessageBox.Show("Eine Datei kann nicht angezeigt werden (noch nicht freigegeben) " + System.Environment.NewLine + 
					                 "Dateiname: " + _sfi.DateiName , "Entfernte Datei", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
				}
			}
			else
			{
				Suspender.EndSuspension();
			}
		}

		#endregion

		#region RadioButtons for read local file / remote files

		/// <summary>
		/// CheckedChanged also fires when this button is unchecked, so only the checked state
		/// switches modes.
		/// </summary>
		private void RadioButtonUseLocalFileCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonUseLocalFile.Checked)
			{
				SetSettingsForLocalFileUsage();
			}
		}
		
		/// <summary>
		/// In local mode "Weiter" is always enabled, whatever the grid selection is.
		/// </summary>
		private void SetSettingsForLocalFileUsage()
		{
			_readLocalFile = true;
			ShowInfosForReadingFile();
			
			// Enable/Disable Controls for file or remote source
			_btnWeiter.Enabled = true;
			toolStripStatusFileName.Text = "";
			Globals.EnableControltree(groupLocalFileAccessParameters, true);
			Globals.EnableControltree(groupRemoteFileAccessParameters, false);
		}
		
		/// <summary>
		/// The filter button and both count labels are visible only in remote mode.
		/// </summary>
		private void RadioButtonUseRemoteFileCheckedChanged(object sender, EventArgs e)
		{
			btnFilter.Visible = radioButtonUseRemoteFile.Checked;
			lblCountCurrentView.Visible = radioButtonUseRemoteFile.Checked;
			lblCountSDs.Visible = radioButtonUseRemoteFile.Checked;
			
			if ( radioButtonUseRemoteFile.Checked )
			{
				SetSettingsForRemoteFileUsage();
			}
		}
		
		/// <summary>
		/// The sand timer covers only the server call. EnableOpenfileDependingOnSelectedRow runs
		/// after the suspension ends, so its result overrides the _btnWeiter value set inside;
		/// after a fall back to local mode it is skipped, so "Weiter" stays enabled.
		/// </summary>
		private void SetSettingsForRemoteFileUsage()
		{
			using (Suspender.ShowSandTimerAndSuspend(this))
			{
				_readLocalFile = false;
				ShowInfosForReadingFile();
				
				// Enable/Disable Controls for file or remote source
				Globals.EnableControltree(groupLocalFileAccessParameters, false);
				Globals.EnableControltree(groupRemoteFileAccessParameters, true);
				
				// Retrieve Remoteinformation from web service
				if ( !GetStrukturDefinitionenFromServer() )
				{
					// Checking the local radio button runs RadioButtonUseLocalFileCheckedChanged,
					// which applies the local-mode settings.
					radioButtonUseLocalFile.Checked = true;
					_btnWeiter.Enabled = true;
					return;
				}				
			}
			
			EnableOpenfileDependingOnSelectedRow();
		}

		#endregion

		/// <summary>
		/// Refreshing reloads the full list, which also hides the search-term warning.
		/// </summary>
		void BtnRefreshClientClick(object sender, EventArgs e)
		{
			GetStrukturDefinitionenFromServer();
		}
		
		/// <summary>
		/// Runs on the download worker. It builds the URL from RemoteDownloadPath plus the file
		/// name and writes to the temp folder plus LocalDownloadedFile. Any failure to get a
		/// response sets _downloadCanceled, which the completed handler reports as a cancelled
		/// download.
		/// </summary>
		private void DownloadFileThread(object sender, DoWorkEventArgs e)
		{
			_downloadCanceled = false;
			
			string path = Path.GetTempPath();
			// Download
			_localDownloadedFile = path + LocalDownloadedFile;
			_localDownloadPath = path;
			
			HttpWebResponse webResponse; 
			
			try
			{	                
				HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(RemoteDownloadPath + _filenameToDownload);
                webResponse = (HttpWebResponse)wr.GetResponse();
            }
            catch (Exception) 
            {
                Suspender.EndSuspension();
                _downloadCanceled =  true;
                return;
            }
            
			// FileMode.Create overwrites a file left from an earlier download.
			using (FileStream fileStream = new FileStream(_localDownloadedFile, System.IO.FileMode.Create))
            using (Stream responseStream = webResponse.GetResponseStream())
            {
	            if ( responseStream == null )
	            {
					Suspender.EndSuspension();
					_downloadCanceled =  true;
	            	return;
	            }

                while (true)
                {
                	// A user cancel ends the suspension; ThreadsAbbrechen has set _downloadCanceled,
                	// so the completed handler neither counts the download nor unzips it.
                	if (CheckUserCancelation(sender, e))
                	{
                		Suspender.EndSuspension();
                		return;
                	}
                    // Copies the response in chunks of at most 4096 bytes until Read returns 0.
                    // For example, 10000 bytes could arrive as 4096, 4096 and 1808.
                    byte[] buffer = new byte[4096];
                    int nBytesRead = responseStream.Read(buffer, 0, 4096);
                    if (nBytesRead == 0) break;
                    fileStream.Write(buffer, 0, nBytesRead);
                }                
            }
		}
		
		/// <summary>
		/// Raised on the UI thread. The server download counter rises only for a download that was
		/// neither cancelled nor failed, and unzipping starts only after that call succeeds.
		/// </summary>
		private void DownloadFileThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if ( !_downloadCanceled && e.Error == null )
			{
				// Int den Downloadzähler des Servers
				try
				{
					// Counted only after a full download. If this call throws, unzipping is never
					// started and the user sees the cancellation message.
					_webservice.CountDownload(_filenameToDownload);
					
					// Datei vorhanden => Unzipen
					_unzipService.RunWorkerAsync();					
				}
				catch (Exception ex)
				{
					Suspender.EndSuspension();
					
					Logger.Warn("Download abgebrochen: " + ex.Message);
					XMessageBox.Show("Download abgebrochen.");
				}
			}
			else
			{
				Suspender.EndSuspension();
				Logger.Warn("Download abgebrochen");				
				XMessageBox.Show("Download abgebrochen.");
			}
		}
		
		/// <summary>
		/// Runs on the unzip worker. Path.GetFileName drops each entry's folder part, so all files
		/// land directly in the download folder. Directory entries produce an empty name and are
		/// skipped. The cancel check runs once per entry.
		/// </summary>
		private void UnzipDownloadedFile(object sender, DoWorkEventArgs e)
		{
			_unzipCanceled = false;			
			
			Logger.Info("Entpacke Datei " + _localDownloadedFile);
			using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(_localDownloadedFile)))
			{
				ZipEntry theEntry;
				while ( (theEntry = zipInputStream.GetNextEntry()) != null)
				{
					if (CheckUserCancelation(sender, e))
					{
						Suspender.EndSuspension();
						Logger.Warn("Entpacken abgebrochen");
						return;
					}
					
					string fileName = Path.GetFileName(theEntry.Name);
					
					// create file
					if (fileName != String.Empty)
					{
						string fullFileName = _localDownloadPath + "\\" + fileName;
						// A same-named file from an earlier run is deleted before it is recreated.
						if (File.Exists(fullFileName))
						{
							File.Delete(fullFileName);
						}

						using(FileStream streamWriter = File.Create(fullFileName))
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true)
							{
								// Copies the current entry in chunks of at most 2048 bytes. Read
								// returns 0 at the end of that entry, not at the end of the
								// archive.
								size = zipInputStream.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else
								{
									break;
								}
							}
						}

					}
				}
			}
		}
		
		/// <summary>
		/// Ends the suspension first in every case. On success the archive is expected to contain
		/// SD.csv, which the read worker loads after a new file name is requested.
		/// </summary>
		private void UnzipDownloadedFileCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Suspender.EndSuspension();
			
			if ( ! _unzipCanceled && e.Error == null )
			{
				_readFilePath = _localDownloadPath + "\\SD.csv";
				_needAskForNewFileName = true;
				toolStripStatusFileName.Text = _readFilePath;
				_threadReadFile.RunWorkerAsync();
			}
			else
			{
				XMessageBox.Show("Das Entpacken der heruntergeladenen Datei wurde abgebrochen, " + Environment.NewLine +
				                 "darum kann die Datei auch nicht angezeigt werden.", 
				                 "Abbruch Datei Laden", 
				                 MessageBoxButtons.OK, 
				                 MessageBoxIcon.Warning);
			}
		}

		#region Support Upload process

		/// <summary>
		/// Opens the modal upload dialog with the web service and the current selection count.
		/// </summary>
		void BtnUploadSelectionClick(object sender, EventArgs e)
		{
			var df = new DlgUpload(this, _webservice, _countSelected);
			df.ShowDialog();
		}
		
		#endregion

		#region Summary

		/// <summary>
		/// Builds the summary label and logs it. It returns early without logging when no lines
		/// were read or nothing is selected. The remote branch relies on _sfi, which is set in
		/// OpenSelectedRemoteFile.
		/// </summary>
		private void CreateSummary()
		{
			_lblZusammenfassung.Text = "Eingelesene Strukturdefinitionen ";
			if (_countLines == 0 || _countSelected == 0)
			{
				_lblZusammenfassung.Text += System.Environment.NewLine + System.Environment.NewLine;
				_lblZusammenfassung.Text += "Import nicht möglich: keine Daten eingelesen / selektiert.";
				return;
			}
			else
			{
				if ( _readLocalFile )
				{
					_lblZusammenfassung.Text += "aus lokaler Datei " + _readFilePath;
				}
				else
				{
					_lblZusammenfassung.Text += "aus öffentlichen Daten vom Server: ";
					_lblZusammenfassung.Text += System.Environment.NewLine + " - Kategorie: " + _sfi.Kategorie;
					_lblZusammenfassung.Text += System.Environment.NewLine + " - Beschreibung: " + _sfi.Description;
					_lblZusammenfassung.Text += System.Environment.NewLine + " - Autor: " + _sfi.Author;
				}
				
				_lblZusammenfassung.Text += Environment.NewLine;
				_lblZusammenfassung.Text += "Anzahl Datensätze: " + _countLines;
				_lblZusammenfassung.Text += Environment.NewLine;
				_lblZusammenfassung.Text += "Anzahl zu importierender Begriffe: " + _countSelected;
				
				if ( _countLines == 0)
				{
					_lblZusammenfassung.Text += Environment.NewLine + Environment.NewLine;
					_lblZusammenfassung.Text += "Import nicht möglich: keine Daten eingelesen.";
				}
				else if (_countSelected == 0)
				{
					_lblZusammenfassung.Text += Environment.NewLine + Environment.NewLine;
					_lblZusammenfassung.Text += "Import nicht möglich: keine Begriffe selektiert.";			
				}
				else
				{
					_lblZusammenfassung.Text += Environment.NewLine + Environment.NewLine;
					_lblZusammenfassung.Text += "Ziel des Imports: ";
					// Values outside 0 to 5 append nothing after "Ziel des Imports: ".
					switch (IdStrukturdefinitionsTyp)
					{
						case 0:
							_lblZusammenfassung.Text += "Schlagwortbaum";
							break;
						case 1:
							_lblZusammenfassung.Text += "Ortbaum";
							break;
						case 2:
							_lblZusammenfassung.Text += "Kategoriebaum";
							break;
						case 3:
							_lblZusammenfassung.Text += "Synonymkette Schlagworte";
							break;
						case 4:
							_lblZusammenfassung.Text += "Synonymkette Orte";
							break;
						case 5:
							_lblZusammenfassung.Text += "Synonymkette Kategorien";
							break;
					}
					_lblZusammenfassung.Text += Environment.NewLine + Environment.NewLine;
					_lblZusammenfassung.Text += "Simulation durchgeführt: ";
					_lblZusammenfassung.Text += _simulationDurchgefuehrt ? "ja" : "nein";
				}
				
			}
			
			Logger.Info(_lblZusammenfassung.Text);
		}
		
		#endregion
		
		#region Google search
		/// <summary>
		/// Escapes the node text and places it in the query fragment of the search URL. Without a
		/// connection, a warning is shown.
		/// </summary>
		void BegriffToolStripMenuItemClick(object sender, EventArgs e)
		{
			if ( IsOnline )
			{
				string begriff = _currentTreeViewInContext.SelectedNode.Text;
				Process.Start("https://www.google.de/?gws_rd=ssl#q=" + Uri.EscapeDataString(begriff ?? string.Empty));
			}
			else
			{
				NoNetWarning();
			}
		}
		
		void BegriffsketteToolStripMenuItemClick(object sender, EventArgs e)
		{
			if ( IsOnline )
			{
				// GetBegriffe builds the search text from the selected node before it is escaped
				// into the URL.
				string sKette = GetBegriffe(_currentTreeViewInContext.SelectedNode);
				Process.Start("https://www.google.de/?gws_rd=ssl#q=" + Uri.EscapeDataString(sKette ?? string.Empty));
			}
			else
			{
				NoNetWarning();
			}
		}
		#endregion
		
		#region Kopieren / Einfügen / Sortieren
		
		/// <summary>
		/// Stores a reference, not a copy. The paste action later moves this node.
		/// </summary>
		void KopierenToolStripMenuItemClick(object sender, EventArgs e)
		{
			_copiedTreenode = _currentTreeViewInContext.SelectedNode;
		}
		
		/// <summary>
		/// Moves the copied node rather than copying it: a clone is added under the target and the
		/// original is removed. Pasting onto the copied node or into its own subtree is refused.
		/// </summary>
		void EinfügenToolStripMenuItemClick(object sender, EventArgs e)
		{
			if ( _copiedTreenode != null )
			{
				var selectedNode = _currentTreeViewInContext.SelectedNode;
				if ( selectedNode != null )
				{
					if ( ! IsDirectParentNode( selectedNode, _copiedTreenode ) )
					{
						// The clone is added before the original is removed. Resetting the
						// reference afterwards makes a second paste do nothing.
						var newNode = (TreeNode)_copiedTreenode.Clone();
						selectedNode.Nodes.Add(newNode);
						_copiedTreenode.Remove();
						selectedNode.Expand();
						_copiedTreenode = null;
					}
				}
			}
		}
		
		/// <summary>
		/// Sorts only the direct children of the selected node, then brings the second tree in
		/// line.
		/// </summary>
		void AktuellenKnotenToolStripMenuItemClick(object sender, EventArgs e)
		{
			var selectedNode = _currentTreeViewInContext.SelectedNode;
			SortTreeElement(selectedNode);
			Synchronize2Trees();
		}
		
		/// <summary>
		/// Null nodes and nodes with fewer than two children are left unchanged. Otherwise the
		/// children are copied out, sorted with NodeSorter, and re-added in the new order.
		/// </summary>
		static void SortTreeElement(TreeNode targetNode)
		{
			if (targetNode != null && targetNode.Nodes.Count > 1)
			{
				var children = new System.Collections.ArrayList(targetNode.Nodes.Count);
				foreach(TreeNode childNode in targetNode.Nodes)
				{
					children.Add(childNode);
				}
				
				children.Sort(new NodeSorter());
				
				targetNode.Nodes.Clear();
				foreach(TreeNode sNode in children)
				{
					targetNode.Nodes.Add(sNode);	
				}				
			}
		}
		
		void AlleUntergeordnetenKnotenToolStripMenuItemClick(object sender, EventArgs e)
		{
			var selectedNode = _currentTreeViewInContext.SelectedNode;
			SortTreeElements(selectedNode);
			Synchronize2Trees();
		}

		/// <summary>
		/// Sorts a node's children first, then recurses into each child in the sorted order. The
		/// node must be non-null, because its Nodes collection is read after the sort.
		/// </summary>
		static void SortTreeElements(TreeNode node)
		{
			SortTreeElement(node);
			foreach (TreeNode xnode in node.Nodes)
			{
				SortTreeElements(xnode);
			}
		}
		
		#endregion
		
		#region Abfrage benutzereingaben
		
		/// <summary>
		/// The filter warning appears when any of the three filters is non-empty. The grid is then
		/// rebound with the new filters.
		/// </summary>
		void BtnFilterClick(object sender, EventArgs e)
		{
			var ofd = new DlgFilter(_filterAutor, _filterKategorie, _filterBeschreibung);
			if ( ofd.ShowDialog() == DialogResult.OK )
			{
				_filterAutor =  ofd.Autor;
				_filterKategorie =  ofd.Kategorie;
				_filterBeschreibung =  ofd.Beschreibung;
				
				_panelFilterWarning.Visible = !string.IsNullOrEmpty(_filterAutor) ||
											 !string.IsNullOrEmpty(_filterKategorie) ||
											 !string.IsNullOrEmpty(_filterBeschreibung);
				DataBind();
			}

		}
		
		/// <summary>
		/// A reset reloads all files. Otherwise a keyword search runs, and on success the last
		/// combo entry is selected and the search warning shown.
		/// </summary>
		void BtnSucheBegriffClick(object sender, EventArgs e)
		{
			var ofd = new DlgSucheBegriff();
			if ( ofd.ShowDialog() == DialogResult.OK )
			{
				if ( ofd.IsReset )
				{
					GetStrukturDefinitionenFromServer();
				}
				else
				{
					if ( GetStrukturDefinitionenZuWortFromServer(ofd.Suchbegriff))
					{
						comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
						_panelSuchBegriffWarning.Visible = true;
					}
					else
					{
						XMessageBox.Show("Es konnte keine Strukturdefinitionsdatei gefunden werden.", "Begriff suchen", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
					}
				}
			}

		}
		#endregion

		#region Show 2 trees
		/// <summary>
		/// Copies node text only, with no tags or images, while the target is hidden. Expansion is
		/// applied in a second pass, once every node exists. The selection is matched by text, so
		/// with duplicate texts the first match is selected.
		/// </summary>
		private static void CopyTree(TreeView src, TreeView dst)
		{
			dst.Visible =  false;
			
			foreach (TreeNode nd in src.Nodes)
			{
				TreeNode ndroot = new TreeNode(nd.Text);
				
				dst.Nodes.Add( ndroot );
				
				CloneTreeNodes(nd, dst, ndroot);
			}
			
			foreach (TreeNode nd in src.Nodes)
			{
				CloneExpansion(nd, dst);
			}
			
			if ( src.SelectedNode != null )
			{
				dst.SelectedNode = FindNodeInTree(src.SelectedNode.Text, dst);
			}
			
			dst.Visible = true;
		}

		/// <summary>
		/// Flips the two-view flag. When enabled, the left panel gets at least half the width and
		/// the second tree is cleared and refilled from the first.
		/// </summary>
		private void ToggleTwoViewDiwsplay()
		{
			_twoViewDisplay =  !_twoViewDisplay;
			if ( _twoViewDisplay )
			{
				splitContainer1.Panel2Collapsed = false;
				splitContainer1.Panel1MinSize = splitContainer1.Width/2;
				_treeData.BorderStyle = BorderStyle.FixedSingle;
				_treeData_2.BorderStyle = BorderStyle.FixedSingle;
				
				_treeData_2.Nodes.Clear();
				_treeData_2.Visible = true;
				
				CopyTree(_treeData, _treeData_2);
			}
			else
			{
				Disable2TreeView();
			}
		}

		/// <summary>
		/// Hides and empties the second tree, collapses its panel and restores the display of the
		/// current selection.
		/// </summary>
		private void Disable2TreeView()
		{
			// Disable Child Treeview
			_treeData.BorderStyle = BorderStyle.None;
			_treeData_2.BorderStyle = BorderStyle.None;
			_treeData_2.Nodes.Clear();
			_treeData_2.Visible = false;
			
			splitContainer1.Panel2Collapsed = true;
			AktuelleSelektionAnzeigen();
			
			_twoViewDisplay = false;
		}

		/// <summary>
		/// Finds the target node by text, so duplicate texts receive the expansion state of
		/// whichever source node is processed last.
		/// </summary>
		private static void CloneExpansion(TreeNode sourceNode, TreeView destTree)
		{
			var destNode = FindNodeInTree(sourceNode.Text, destTree);
			
			if ( sourceNode.IsExpanded )
				destNode.Expand();
			else
				destNode.Collapse();
			
			foreach (TreeNode nd in sourceNode.Nodes)
			{
				CloneExpansion(nd, destTree);
			}
		}

		/// <summary>
		/// Adds each child under the given target node through the target tree's SelectedNode.
		/// Selection thus moves while copying, and CopyTree sets it again afterwards.
		/// </summary>
		private static void CloneTreeNodes(TreeNode sourceNode, TreeView tvDest, TreeNode rootNodeDest)
		{
			foreach (TreeNode nd in sourceNode.Nodes)
			{
				TreeNode ndroot = new TreeNode(nd.Text);
				tvDest.SelectedNode = rootNodeDest;
				tvDest.SelectedNode.Nodes.Add(ndroot);

				CloneTreeNodes(nd, tvDest, ndroot);
			}
		}
		
		/// <summary>
		/// Searches root by root with FindNode and returns the first non-null result. Returns null
		/// when no root yields a match.
		/// </summary>
		private static TreeNode FindNodeInTree(string text, TreeView tree)
		{
			foreach (TreeNode nd in tree.Nodes)
			{
				var res = FindNode(nd, text);
				if ( res != null )
					return res;
			}
			return null;
		}
		
		void TwoViewClick(object sender, EventArgs e)
		{
			ToggleTwoViewDiwsplay();
		}
		
		#endregion
	}
}
