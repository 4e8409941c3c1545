/*
 * Saves and loads query sets as semicolon-separated text lines, and fetches shared definition
 * files from a web service into a filterable grid. On save, each key of _mapSqlStatements becomes
 * one line of key, flattened statement and flattened description, where the description may carry
 * a leading '~' for the _mapFlagBildsuche flag. Readfile parses that format back into the three
 * maps and the statement combo box. A remote file is downloaded on one BackgroundWorker into the
 * temp folder and extracted on a second one. The extracted SD.csv is then loaded through ReadFile,
 * with the cancel flags passing each worker's outcome to its completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.common;
using com.mivenia.query.core;
using com.mivenia.query.lorneRaService;
using com.mivenia.query.tools;
using com.mivenia.thesaurus.tools;
using com.mivenia.transfer.tools;
using Lassalle.PrnFlow;
using ICSharpCode.SharpZipLib.Zip;
using LogManager = com.mivenia.framework.common.logging.LogManager;

namespace com.mivenia.query.dialogs
{
   public partial class DlgQuery : Form
   {
      /// <summary>
      /// Asks for a path when none is set or the new-file checkbox set _saveNewFile, and returns
      /// false only if that dialog is cancelled. I/O exceptions are not caught here. Example: key
      /// "A", statement "SELECT *\r\nFROM t", flag true and description "x" give the line "A;SELECT
      /// *#FROM t;~x".
      /// </summary>
      private bool WriteFile()
      {
         using (LogManager.GetTracer(Logger))
         {
            if (CurrentFileName.Length == 0 || _saveNewFile)
            {
               SaveFileDialog saveFileDialog = new SaveFileDialog
                                               {
                                                  Filter = @"PQL-Dateien|*.pql",
                                                  Title  = @"Datei wählen"
                                               };
               // Proposes a sibling name so Save As does not overwrite the current file by
               // default, e.g. "C:\q\a.pql" suggests "C:\q\a_kopie.pql"; with no directory part
               // the dialog starts empty.
               if (!string.IsNullOrEmpty(CurrentFileName))
               {
                  string fn   = Path.GetFileNameWithoutExtension(CurrentFileName);
                  string path = Path.GetDirectoryName(CurrentFileName);
                  if (!string.IsNullOrEmpty(path))
                  {
                     saveFileDialog.FileName = Path.Combine(path, fn + "_kopie.pql");
                  }
               }
               if (saveFileDialog.ShowDialog() == DialogResult.OK)
               {
                  CurrentFileName = saveFileDialog.FileName;
               }
               else
               {
                  return false;
               }
            }

            // FileMode.Create truncates an existing file, so the file ends up holding exactly the
            // current map contents, in the maps' key enumeration order.
            using (FileStream fs = new FileStream(CurrentFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
               using (StreamWriter writer = new StreamWriter(fs))
               {
                  foreach (String s in _mapSqlStatements.Keys)
                  {
                     string str = "";
                     str = s + ";";
                     str += FlatString(_mapSqlStatements[s]) + ";";
                     // Looks up the same key in _mapFlagBildsuche and _mapDescriptions, so all
                     // three maps must hold the same keys, as Readfile fills them.
                     if (_mapFlagBildsuche[s])
                     {
                        // The tilde sits directly before the description text; Readfile detects it
                        // on the third field and strips it to restore the flag.
                        str += "~";
                     }
                     str += FlatString(_mapDescriptions[s]);
                     writer.WriteLine(str);
                  }
               }
            }
            IsDirty = false;
            return true;
         }
      }

      /// <summary>
      /// Writes key;statement;description lines to a caller-given path without the '~' flag marker,
      /// and leaves CurrentFileName and IsDirty unchanged. Any exception is logged, shown to the
      /// user and reported as false.
      /// </summary>
      public bool SaveSelectionAs(string fileName)
      {
         using (LogManager.GetTracer(Logger))
         {
            try
            {
               using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
               {
                  using (StreamWriter writer = new StreamWriter(fs))
                  {
                     foreach (string key in _mapSqlStatements.Keys)
                     {
                        String str = key + ";" + FlatString(_mapSqlStatements[key]) + ";" + FlatString(_mapDescriptions[key]);
                        writer.WriteLine(str);
                     }
                  }
               }
               return true;
            }
            catch (Exception err)
            {
               string s = "Die Datei " + Environment.NewLine + fileName + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                          "kontte nicht geschrieben werden." + err.Message;
               Logger.Warn(s);
               XMessageBox.Show(s, @"Problem beim Datei Schreiben");
               return false;
            }
         }
      }

      /// <summary>
      /// Makes a value fit one field of one line: newlines become '#', the ends are trimmed, double
      /// spaces are replaced once, and semicolons are dropped so they cannot split the line on
      /// reading. Example: "a;b\r\n  c" becomes "a;b#  c", then "a;b# c", then "ab# c". v must not
      /// be null.
      /// </summary>
      private static string FlatString(string v)
      {
         using (LogManager.GetTracer(Logger))
         {
            string s = v.Replace(Environment.NewLine, "#");
            s = s.Trim();
            s = s.Replace("  ", " ");
            s = s.Replace(";", "");
            return s;
         }
      }

      /// <summary>
      /// Replaces German umlauts and ß with two-letter ASCII spellings, e.g. "Größe" becomes
      /// "Groeße" and then "Groesse".
      /// </summary>
      private static string SimplifyString(string v)
      {
         using (LogManager.GetTracer(Logger))
         {
            string s = v.Replace("ä", "ae");
            s = s.Replace("ö", "oe");
            s = s.Replace("ü", "ue");
            s = s.Replace("Ä", "Ae");
            s = s.Replace("Ö", "Oe");
            s = s.Replace("Ü", "Ue");
            s = s.Replace("ß", "ss");
            return s;
         }
      }

      /// <summary>
      /// Clears every map and the combo box before opening, so if the file cannot be opened they
      /// stay empty. Returns the number of accepted lines. A repeated key overwrites the map
      /// values, but it is still added to the combo box again and still counted.
      /// </summary>
      private int Readfile(string name)
      {
         using (LogManager.GetTracer(Logger))
         {
            _mapDescriptions.Clear();
            _mapSqlStatements.Clear();
            _mapFlagBildsuche.Clear();
            _mapAttributes.Clear();
            _cbStatements.Items.Clear();

            int totalQueries = 0;
            using (FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
               using (StreamReader reader = new StreamReader(fs))
               {
                  String     zeile;
                  while ((zeile = reader.ReadLine()) != null)
                  {
                     zeile = zeile.Trim();
                     // Every line needs at least three ';'-separated parts. A shorter line,
                     // including an empty one, is skipped.
                     String[] teile = zeile.Split(new[] { ';' });
                     if (teile.Length < 3)
                     {
                        continue;
                     }

                     // Fields after the third are ignored, and the key is taken as written between
                     // line start and the first ';'.
                     _mapSqlStatements[teile[0]] = UnFlatString(teile[1]);

                     String v = UnFlatString(teile[2]);
                     // The test runs after UnFlatString has trimmed the field, so "A;sql; ~x" also
                     // sets the flag and yields the description "x".
                     if (v.StartsWith("~"))
                     {
                        _mapDescriptions[teile[0]] = v.Substring(1);
                        _mapFlagBildsuche[teile[0]] = true;
                     }
                     else
                     {
                        _mapDescriptions[teile[0]] = v;
                        _mapFlagBildsuche[teile[0]] = false;
                     }
                     _cbStatements.Items.Add(teile[0]);
                     totalQueries++;
                  }
               }
            }
            return totalQueries;
         }
      }

      /// <summary>
      /// Only when at least one query was read does it set the status text, adopt fileName as
      /// CurrentFileName, select the first statement, clear IsDirty and switch to the query tab.
      /// With zero queries the maps stay emptied, but the file name and status text keep their old
      /// values.
      /// </summary>
      private void ReadFile(string fileName)
      {
         using (LogManager.GetTracer(Logger))
         {
            int totalQueries = Readfile(fileName);
            if (totalQueries > 0)
            {
               if (totalQueries == 1)
               {
                  _statusLabel.Text = @"Es wurde eine Abfrage gelesen";
               }
               else
               {
                  _statusLabel.Text = @"Es wurden " + totalQueries + @" Abfragen gelesen";
               }
               CurrentFileName = fileName;
               // Items[0] exists here because a positive count means Readfile added at least one
               // item.
               _cbStatements.Text = _cbStatements.Items[0].ToString();
               IsDirty = false;
               _btnBereitstellen.Enabled = true;
               tabQuery.SelectedTab = tabAnfrage;
               SetFirstQuery();
            }
         }
      }

      /// <summary>
      /// When the read tab appears, focus goes to the radio button of the active source. In remote
      /// mode the grid takes focus instead if it has rows. The parameter tab focuses the first
      /// parameter box.
      /// </summary>
      private void TabQuerySelectedIndexChanged(object sender, EventArgs e)
      {
         if (tabQuery.SelectedTab == tabEinlesen)
         {
            if (radioButtonUseLocalFile.Checked)
            {
               radioButtonUseLocalFile.Focus();
            }
            else
            {
               radioButtonUseRemoteFile.Focus();
               if (dataGridView1.RowCount > 0)
               {
                  dataGridView1.Focus();
               }
            }
         }
         if (tabQuery.SelectedTab == tabParameter)
         {
            txtParam1.Focus();
         }
      }

      /// <summary>
      /// Reverses FlatString's newline step: every '#' becomes a newline, then the text is trimmed
      /// and double spaces are replaced once. Semicolons dropped while writing stay dropped.
      /// </summary>
      private static string UnFlatString(string v)
      {
         using (LogManager.GetTracer(Logger))
         {
            string s = v.Replace("#", Environment.NewLine);
            s = s.Trim();
            s = s.Replace("  ", " ");
            return s;
         }
      }

      /// <summary>
      /// With the box checked, the next WriteFile always opens the save dialog.
      /// </summary>
      private void ChkBoxNewFileCheckedChanged(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            _saveNewFile = _chkBoxNewFile.Checked;
            _btnBereitstellen.Enabled = _btnSaveQuery.Enabled;
         }
      }

      /// <summary>
      /// Runs on the download BackgroundWorker. It requests RemoteDownloadPath plus
      /// _filenameToDownload and streams the body in 4096-byte chunks to a fixed file name in the
      /// temp folder. It also sets _localDownloadedFile and _localDownloadPath for the unzip step.
      /// Cancel paths set _downloadCanceled and end the wait state themselves. On success the wait
      /// state stays active for UnzipDownloadedFileCompleted to end.
      /// </summary>
      private void DownloadFileThread(object sender, DoWorkEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // Reset on each run because the flag would otherwise carry a previous download's
            // outcome into DownloadFileThreadCompleted.
            _downloadCanceled = false;
            string localTempPath = Path.GetTempPath();
            // Path.GetTempPath returns a path ending in a separator, so plain concatenation yields
            // a full file path.
            _localDownloadedFile = localTempPath + LocalDownloadedFile;
            _localDownloadPath = localTempPath;
            HttpWebResponse serverResponse;
            try
            {
               HttpWebRequest control = (HttpWebRequest) WebRequest.Create(RemoteDownloadPath + _filenameToDownload);
               serverResponse = (HttpWebResponse) control.GetResponse();
            }
            catch (Exception ex)
            {
               // The exception is caught, so e.Error stays null in the completion handler, which
               // must rely on _downloadCanceled instead.
               Suspender.EndSuspension();
               _downloadCanceled = true;
               Logger.Warn("Download cancelled: " + ex.Message);
               return;
            }

            // FileMode.Create overwrites the file from an earlier download.
            using (FileStream fs = new FileStream(_localDownloadedFile, FileMode.Create))
            {
               using (Stream reader = serverResponse.GetResponseStream())
               {
                  if (reader == null)
                  {
                     _downloadCanceled = true;
                     Suspender.EndSuspension();
                     Logger.Warn("Download cancelled.");
                     return;
                  }

                  while (true)
                  {
                     // Checked before every chunk, so a pending cancel takes effect after at most
                     // one more 4096-byte read.
                     if (CheckUserCancelation(sender, e))
                     {
                        _downloadCanceled = true;
                        Suspender.EndSuspension();
                        Logger.Warn("Download cancelled.");
                        return;
                     }
                     byte[] buffer = new byte[4096];
                     int    read   = reader.Read(buffer, 0, 4096);
                     // A zero-byte read marks the end of the response stream.
                     if (read == 0)
                     {
                        break;
                     }
                     fs.Write(buffer, 0, read);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns true and sets e.Cancel only when sender is a BackgroundWorker with
      /// CancellationPending; any other sender yields false.
      /// </summary>
      private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null && worker.CancellationPending)
            {
               Logger.Info("Cancelled by User");
               e.Cancel = true;
               return true;
            }
            return false;
         }
      }

      /// <summary>
      /// Continues only when the worker neither flagged a cancel nor threw: it reports the download
      /// to the web service and starts the unzip worker. The wait state is ended here only when the
      /// worker threw or these two calls fail, since the worker's own cancel paths already ended
      /// it.
      /// </summary>
      private void DownloadFileThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            if (!_downloadCanceled && e.Error == null)
            {
               try
               {
                  _webservice.CountDownload(_filenameToDownload);
                  _unzipService.RunWorkerAsync();
               }
               catch (Exception ex)
               {
                  Suspender.EndSuspension();
                  Logger.Error("Download abgebrochen: " + ex.Message);
                  XMessageBox.Show("Download abgebrochen.");
               }
            }
            else
            {
               if (e.Error != null)
               {
                  Suspender.EndSuspension();
               }
               Logger.Error("Download abgebrochen");
               XMessageBox.Show("Download abgebrochen.");
            }
         }
      }

      /// <summary>
      /// Runs on the unzip worker and writes each entry into _localDownloadPath using only its
      /// file-name part, so folder structure is flattened. A later entry with the same name
      /// replaces an earlier one. A cancel between entries sets _unzipCanceled for the completion
      /// handler.
      /// </summary>
      private void UnzipDownloadedFile(object sender, DoWorkEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            _unzipCanceled = false;

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(_localDownloadedFile)))
            {
               ZipEntry theEntry;
               while ((theEntry = s.GetNextEntry()) != null)
               {
                  if (CheckUserCancelation(sender, e))
                  {
                     _unzipCanceled = true;
                     Logger.Warn("Unzip wurde abgrbrochen.");
                     return;
                  }
                  // Path.GetFileName gives "" for a directory entry such as "dir/" and "SD.csv"
                  // for "dir/SD.csv", so only file entries are written.
                  string directoryName = Path.GetFileName(theEntry.Name);
                  if (directoryName != string.Empty)
                  {
                     string targetFile = _localDownloadPath + "\\" + directoryName;
                     // A file left by an earlier download with the same name is removed before the
                     // entry is written.
                     if (File.Exists(targetFile))
                     {
                        Logger.Info("Die Zieldatei '" + targetFile + "' existiert bereits und wird zuvor gelöscht.");
                        File.Delete(targetFile);
                     }
                     using (FileStream fileWriter = File.Create(targetFile))
                     {
                        byte[] data = new byte[2048];
                        while (true)
                        {
                           // ZipInputStream.Read returns data of the current entry only and 0 at
                           // that entry's end, which ends the copy loop.
                           int size = s.Read(data, 0, data.Length);
                           if (size > 0)
                           {
                              fileWriter.Write(data, 0, size);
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
      }

      /// <summary>
      /// Ends the wait state started for the download, whatever the unzip outcome. If not
      /// cancelled, it loads the extracted SD.csv through ReadFile, so its lines must follow the
      /// .pql line format.
      /// </summary>
      private void UnzipDownloadedFileCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            Suspender.EndSuspension();
            if (!_unzipCanceled)
            {
               _readFilePath = _localDownloadPath + "\\SD.csv";

               Logger.Info("New file provided: " + _readFilePath);
               ReadFile(_readFilePath);
               SetFirstQuery();
               _btnBereitstellen.Enabled = true;
            }
            else
            {
               Logger.Warn("Unzip cancelled.");
               XMessageBox.Show(
                  "Das Entpacken der heruntergeladenen Datei wurde abgebrochen, " + Environment.NewLine +
                  "darum kann die Datei auch nicht angezeigt werden.", "Abbruch Datei Laden", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
         }
      }

      private void TxtBeschreibungTextChanged(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            IsDirty = true;
         }
      }

      private void BtnRefreshMarkedClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            ShowMarked();
         }
      }

      private void BtnClearResultsClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            _txtResult.Text = "";
         }
      }

      /// <summary>
      /// The two buttons follow the text's emptiness. Scroll bars are then recomputed from the
      /// measured text size, and _txtResultsBusy keeps a nested TextChanged from recomputing while
      /// scroll bars are being set.
      /// </summary>
      private void TxtResultTextChanged(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // enable or disable delete button dependent of length of text in results
            _btnClearResults.Enabled = !String.IsNullOrEmpty(_txtResult.Text);
            _btnExportResult.Enabled = _btnClearResults.Enabled;

            if (_txtResultsBusy)
               return;

            _txtResultsBusy = true;
            TextBox tb = _txtResult;
            Size sz = TextRenderer.MeasureText(tb.Text, tb.Font);
            // The vertical bar is needed when the text height plus a margin of one font size
            // exceeds the client height. Example: client 100 px, text 95 px, font size 9 gives 104
            // > 100.
            bool vertNecessary = tb.ClientSize.Height < sz.Height + Convert.ToInt32(tb.Font.Size);
            bool horizNecessary = tb.ClientSize.Width < sz.Width;
            // Picks one of four states: both bars, none, vertical only or horizontal only.
            if (vertNecessary && horizNecessary != false)
            {
               tb.ScrollBars = ScrollBars.Both;
            }
            else
            {
               if (!vertNecessary && !horizNecessary)
               {
                  tb.ScrollBars = ScrollBars.None;
               }
               else
               {
                  if (vertNecessary)
                  {
                     tb.ScrollBars = ScrollBars.Vertical;
                  }
                  else
                  {
                     tb.ScrollBars = ScrollBars.Horizontal;
                  }
               }
            }
            _txtResultsBusy = false;
         }
      }

      /// <summary>
      /// Removes the marks through the external routine, then refreshes the marked view and clears
      /// the status text.
      /// </summary>
      private void BtnClearMarksClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            Logger.Info(@"Entferne Markierunzgen in mivenia...");

            Mivenia32.MarkierungenEntfernen();

            ShowMarked();
            _statusLabel.Text = "";
         }
      }

      /// <summary>
      /// Local mode disables all remote parameter controls and relabels the read button and its
      /// tooltip for opening a file.
      /// </summary>
      private void RadioButtonUseLocalFileCheckedChanged(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            Globals.EnableControltree(groupRemoteFileAccessParameters, false);
            _btnAbfrageEinlesen.Text = "Einlesen ...";
            _toolTip1.SetToolTip(_btnAbfrageEinlesen, "Datei mit Datenbankabfragen öffnen (CTRL-O)");
         }
      }

      /// <summary>
      /// CheckedChanged also fires on unchecking, so only the checked state proceeds. Remote
      /// controls are enabled only when the server call succeeds. On failure
      /// GetStrukturDefinitionenFromServer has already switched back to local mode.
      /// </summary>
      private void RadioButtonUseRemoteFileCheckedChanged(object sender, EventArgs e)
      {
          if (!radioButtonUseRemoteFile.Checked)
              return;
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            if (GetStrukturDefinitionenFromServer())
            {
               Globals.EnableControltree(groupRemoteFileAccessParameters, true);
               _btnAbfrageEinlesen.Text = "Laden";
               DataBind();
               _toolTip1.SetToolTip(_btnAbfrageEinlesen, "Ausgewählte Datenbankabfragen vom Server laden (CTRL-O)");
            }
         }
         if (dataGridView1.RowCount > 0)
         {
            dataGridView1.Focus();
         }
      }

      /// <summary>
      /// Shows the no-network warning inside a wait-cursor scope on this form.
      /// </summary>
      public void NoNetWarning()
      {
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            XMessageBox.Show(this, "Es besteht keine Internetverbindung, darum kann auf diese Ressourcen nicht zugegriffen werden." + Environment.NewLine + 
               "Bitte prüfen Sie die Netzwerkverbindung Ihres Computers und versuchen es anschließend erneut.", @"Keine Netzwerkverbindung", 
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }

      /// <summary>
      /// Opens the product website in the default browser only when IsOnline is true; otherwise it
      /// shows the no-network warning. The two following link handlers work the same way.
      /// </summary>
      private void LinkPixaWebseiteQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            if (IsOnline)
            {
               Process.Start("http://www.vendor-site.example");
            }
            else
            {
               NoNetWarning();
            }
         }
      }

      private void LinkLabelQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            if (IsOnline)
            {
               Process.Start("http://www.vendor-site.example/produkte/komponenten/query.html");
            }
            else
            {
               NoNetWarning();
            }
         }
      }

      private void LinkPixaForumQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            if (IsOnline)
            {
               Process.Start("http://www.vendor-site.example/service/support/diskussionsforum.html");
            }
            else
            {
               NoNetWarning();
            }
         }
      }

      /// <summary>
      /// Exits only when CloseApplication agrees, and sets _exitConfirmed before Application.Exit.
      /// </summary>
      private void BtnCloseClick(object sender, EventArgs e)
      {
          using (Suspender.ShowSandTimerAndSuspend(this))
         {
            if (CloseApplication())
            {
               Logger.Info("User selects to close.");
               _exitConfirmed = true;
               Application.Exit();
            }
         }
      }

      /// <summary>
      /// Copies the sequence into a SortableBindingList so the grid gets a sortable list.
      /// Enumerating here runs the deferred filter query from AlleInformationen with the current
      /// filter values.
      /// </summary>
      private static SortableBindingList<StructureQueryFileInfo> ToList(IEnumerable<StructureQueryFileInfo> iter)
      {
         using (LogManager.GetTracer(Logger))
         {
            SortableBindingList<StructureQueryFileInfo> list = new SortableBindingList<StructureQueryFileInfo>();
            foreach (StructureQueryFileInfo f in iter)
            {
               list.Add(f);
            }
            return list;
         }
      }

      /// <summary>
      /// Reloads _lstFiles with approved entries only and rebinds the grid. Returns true whenever
      /// the service answered, including a null answer, and false when there is no service or the
      /// call failed. A WebException shows an unavailability message, and other exceptions show
      /// their text. Both failure cases switch back to local mode.
      /// </summary>
      private bool GetStrukturDefinitionenFromServer()
      {
         using (LogManager.GetTracer(Logger))
         {
            _lstFiles.Clear();
            if (_webservice != null)
            {
               try
               {
                  StructureQueryFileInfo[] info = _webservice.GetVersions();
                  if (info != null)
                  {
                     foreach (StructureQueryFileInfo f in info)
                     {
                        if (f.Approved)
                        {
                           _lstFiles.Add(f);
                        }
                     }
                     // The count shown is the number of approved entries only.
                     lblCountSDs.Text = "Verfügbare Definitionsdateien: " + _lstFiles.Count;

                     DataBind();
                  }
                  else
                  {
                     lblCountSDs.Text = @"Keine Definitionsdateien verfügbar.";
                  }
                  return true;
               }
               catch (WebException)
               {
                  XMessageBox.Show(@"Der mivenia Query-Server ist aktuell nicht verfügbar." + Environment.NewLine +
                                   @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  ResetRadioToLocal();
               }
               catch (Exception e)
               {
                  XMessageBox.Show(
                     @"Beim Aufruf des mivenia Query-Servers kam es zu einem Fehler: " + Environment.NewLine + Environment.NewLine +
                     e.Message + Environment.NewLine + Environment.NewLine + @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  ResetRadioToLocal();
               }
            }
            return false;
         }
      }

      /// <summary>
      /// Same flow as the parameterless version, but asks the service only for entries matching
      /// wort.
      /// </summary>
      private bool GetStrukturDefinitionenFromServer(string wort)
      {
         using (LogManager.GetTracer(Logger))
         {
            _lstFiles.Clear();
            if (_webservice != null)
            {
               try
               {
                  StructureQueryFileInfo[] info = _webservice.GetVersionsForKeyword(wort);
                  if (info != null)
                  {
                     // Here the label shows all returned entries, including unapproved ones: 5
                     // returned with 3 approved shows 5 while the grid lists 3.
                     lblCountSDs.Text = "Verfügbare Definitionsdateien: mit " + wort + ": " + info.Length;
                     foreach (StructureQueryFileInfo f in info)
                     {
                        if (f.Approved)
                        {
                           _lstFiles.Add(f);
                        }
                     }

                     DataBind();
                  }
                  else
                  {
                     lblCountSDs.Text = @"Keine Definitionsdateien verfügbar.";
                  }
                  return true;
               }
               catch (WebException)
               {
                  XMessageBox.Show(@"Der mivenia Query-Server ist aktuell nicht verfügbar." + Environment.NewLine +
                                   @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  ResetRadioToLocal();
               }
               catch (Exception e)
               {
                  XMessageBox.Show(
                     @"Beim Aufruf des mivenia Query-Servers kam es zu einem Fehler: " + Environment.NewLine + Environment.NewLine +
                     e.Message + Environment.NewLine + Environment.NewLine + @"Bitte versuchen Sie es später erneut.", @"mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                  ResetRadioToLocal();
               }
            }
            return false;
         }
      }

      /// <summary>
      /// Detaches both radio handlers before setting Checked in code, so the remote handler does
      /// not call the server again and the local handler does not run. It disables the remote
      /// controls itself, then reattaches both handlers.
      /// </summary>
      private void ResetRadioToLocal()
      {
         using (LogManager.GetTracer(Logger))
         {
            radioButtonUseRemoteFile.CheckedChanged -= RadioButtonUseRemoteFileCheckedChanged;
            radioButtonUseLocalFile.CheckedChanged -= RadioButtonUseLocalFileCheckedChanged;
            radioButtonUseLocalFile.Checked = true;
            radioButtonUseRemoteFile.Checked = false;
            Globals.EnableControltree(groupRemoteFileAccessParameters, false);

            radioButtonUseRemoteFile.CheckedChanged += RadioButtonUseRemoteFileCheckedChanged;
            radioButtonUseLocalFile.CheckedChanged += RadioButtonUseLocalFileCheckedChanged;
         }
      }

      /// <summary>
      /// Clearing DataSource first drops the old binding before the freshly filtered list is bound;
      /// the label then counts the rows that passed the filters.
      /// </summary>
      private void DataBind()
      {
         using (LogManager.GetTracer(Logger))
         {
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = ToList(AlleInformationen);
            lblCountCurrentView.Text = dataGridView1.RowCount + @" Sätze";
         }
      }

      /// <summary>
      /// Turns null filters into "" and returns a deferred query in which an entry must match all
      /// three filters.
      /// </summary>
      private IEnumerable<StructureQueryFileInfo> AlleInformationen
      {
         get
         {
            if (_filterAutor == null)
            {
               _filterAutor = "";
            }
            if (_filterAttribut == null)
            {
               _filterAttribut = "";
            }
            if (_filterBeschreibung == null)
            {
               _filterBeschreibung = "";
            }

            return from info in _lstFiles
                   where MatchesFilter(_filterAutor, info.Author)
                   where MatchesFilter(_filterBeschreibung, info.Description)
                   where MatchesFilter(_filterAttribut, info.Attribut)
                   select info;
         }
      }

      /// <summary>
      /// Case-insensitive substring test, e.g. filter "mül" matches author "Müller". An empty or
      /// null filter matches everything, and property must be non-null whenever a filter is set.
      /// </summary>
      private static bool MatchesFilter(string filter, string property)
      {
         using (LogManager.GetTracer(Logger))
         {
            if (!string.IsNullOrEmpty(filter))
            {
               string first = property.ToLower();
               string second = filter.ToLower();
               return first.Contains(second);
            }
            return true;
         }
      }

      /// <summary>
      /// Opens the filter dialog with the current values. On OK it stores the new values and shows
      /// the warning panel when any filter is non-empty. It then rebinds the grid.
      /// </summary>
      private void BtnFilterClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            DlgFilter filter = new DlgFilter(_filterAutor, _filterBeschreibung, _filterAttribut);
            if (filter.ShowDialog() == DialogResult.OK)
            {
               _filterAutor = filter.Autor;
               _filterAttribut = filter.Attribut;
               _filterBeschreibung = filter.Beschreibung;
               _panelFilterWarning.Visible = (!string.IsNullOrEmpty(_filterAutor)) ||
                                             (!string.IsNullOrEmpty(_filterAttribut)) ||
                                             (!string.IsNullOrEmpty(_filterBeschreibung));
               DataBind();
            }
         }
      }

      private void BtnRefreshClientClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            GetStrukturDefinitionenFromServer();
         }
      }

      /// <summary>
      /// Clears the statement name, description and input so a new query can be entered on the
      /// query tab.
      /// </summary>
      private void BtnAddQueryClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            _cbStatements.Text = "";
            _txtBeschreibung.Text = "";
            _txtUserInput.Text = "";
            tabQuery.SelectedTab = tabAnfrage;
         }
      }

      /// <summary>
      /// Marks the set as changed; the keep-marks checkbox is shown only while the query checkbox
      /// is checked.
      /// </summary>
      private void ChkAbfrageCheckedChanged(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            IsDirty = true;
            _chkKeepMarks.Visible = _chkAbfrage.Checked;
         }
      }

      private void Button1Click(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            tabQuery.SelectedTab = tabParameter;
         }
      }
   }
}
