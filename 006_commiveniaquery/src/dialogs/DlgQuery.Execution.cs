/*
 * Turns the text typed into the query dialog into SQL and runs it through core.Mivenia32. A
 * marking query inserts matching image ids into MARKIERUNG; a plain query writes its rows to a
 * file whose content is shown on the result tab. GenerateSql checks the input and builds the final
 * statement in the shared field _miveniaAnfrage. It then checks that the $1..$9 placeholders are
 * numbered without gaps, and either asks for parameter values or writes the converted SQL into
 * txtAnfrage. ExecuteQuery runs whatever txtAnfrage holds, so generation must come first, and any
 * edit of the input resets txtAnfrage to a placeholder text. Results are put in front of earlier
 * ones in _txtResult, and small helpers refresh the status bar, the caption and the button states.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.query.dialogs
{
	/// <summary>
	/// This dialog handles user input and the conversion to SQL commands. Optional it can be used to call mivenia
	/// to execute the SQL as an arbitrary query
	/// </summary>
	public partial class DlgQuery : Form
	{
		#region user-defined actions

		/// <summary>
		/// Ausfuehrung des generierten Query
		/// </summary>
		private void ExecuteQuery()
		{
            // Runs the SQL shown in txtAnfrage. The three guards below reject an empty text, the
            // prompt that CheckParameter leaves while parameters are still missing, and statements
            // of 4000 characters or more.
            using (LogManager.GetTracer(Logger))
            {
                if (txtAnfrage.Text.Length == 0)
                {
                    Logger.Warn("Es muss erst eine Anfrage generiert werden!");
                    XMessageBox.Show(this,"Es muss erst eine Anfrage generiert werden!",
                                "mivenia Query", 
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");
                    return;
                }
                // While parameter values are missing, CheckParameter writes a message with this
                // prefix into txtAnfrage instead of SQL, so the prefix marks a statement that is
                // not ready to run.
                if (txtAnfrage.Text.StartsWith("Es müssen"))
                {
                    Logger.Warn("Es muessen noch Parameter eingegeben und eingesetzt werden!");
                    XMessageBox.Show(this, "Es müssen noch Parameter eingegeben und eingesetzt werden!", "mivenia Query", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");
                    return;
                }
                if (txtAnfrage.Text.Length >= 4000)
                {
                    Logger.Warn("Die Anfrage ist zu lang!");
                    XMessageBox.Show(this, "Das Anfragestatement ist zu lang, es darf maximal 4000 Zeichen lang sein.!",
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");
                    return;
                }

                // With the marking option off, the statement runs as a plain query whose rows go
                // to the result tab, and the marking path below is skipped.
                if (!_chkAbfrage.Checked)
                {
                    // 	Individuelle Abfrage ausfuehren
                    IndividuelleAbfrageAusfuehren();
                    // The result tab is selected even when the plain query failed and added no new
                    // output.
                    tabQuery.SelectedTab = tabErgebnis;
                    return;
                }

                // Filled by Query with the number of images it marked.
                long anzahl = 0;

                // vorher alle Markierungen entfernen
                if (!_bMarkierungenBeibehalten)
                {
                    Logger.Info("Entferne Markierunzgen in mivenia...");
                    // vorher alle Markierungen entfernen
                    core.Mivenia32.MarkierungenEntfernen();
                }

                // Datenbankverbindung ergaenzen
                QueryAttributes(txtAnfrage.Text);

                // Query returns false when the statement fails. On success anzahl holds the count,
                // the status bar and mark counter are refreshed, and a timestamped entry with the
                // query name, its parameters and the count is put in front of the earlier result
                // text.
                if (core.Mivenia32.Query(txtAnfrage.Text, ref anzahl))
                {
                    String s = "Es wurden " + anzahl + " Bilder  markiert.";
                    Logger.Info(s);
                    _statusLabel.Text = s;
                    ShowMarked();
                    _txtResult.Text = System.DateTime.Now + ": " + _currentQueryName + " ausgeführt " + Environment.NewLine +
                        Environment.NewLine + " Parameter: " + GetParameter() + Environment.NewLine + Environment.NewLine + " -> " +
                        s + Environment.NewLine + Environment.NewLine + _txtResult.Text;
                    // Clears any selection and puts the caret at the start, where the newest entry
                    // now is.
                    _txtResult.Select(0, 0);  
                    // Together with the tab switch this makes the new marking result visible at
                    // once.
                    ErgebnisseSichtbar = true;
                    tabQuery.SelectedTab = tabErgebnis;
                }
                else
                {
                    // The full statement goes only to the log; the user sees a short message.
                    Logger.Warn("Die Anfrage ist fehlerhaft: " + txtAnfrage.Text);
                    XMessageBox.Show(this,"Die Anfrage ist fehlerhaft!", "mivenia Query", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");
                }
            }
		}

		/// <summary>
		/// Handles click event on copy button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BntCopyClick(object sender, EventArgs e)
		{
			// Copies the displayed SQL to the clipboard. Clipboard.SetText throws for an empty
			// string and when the clipboard cannot be opened; such failures are only logged, so
			// the user sees no error dialog.
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					Clipboard.Clear();
					Clipboard.SetText(txtAnfrage.Text);
				}
				catch (Exception ex)
				{
					Logger.Error(ex.Message);
				}
			}
		}

		/// <summary>
		/// Event handler for text changed of user input
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TxtUserInputTextChanged(object sender, EventArgs e)
		{            
			// Any edit makes the generated statement stale, so txtAnfrage gets a placeholder text
			// that ExecuteQuery does not treat as parameter prompt or empty input.
			using (LogManager.GetTracer(Logger))
			{
                txtAnfrage.Text = "Anfrage muss noch generiert werden";
				if (_txtUserInput.Text.Length == 0)
				{
                    // Saving, generating, clearing and _btnBereitstellen are enabled only while
                    // the input is non-empty.
                    _btnSaveQuery.Enabled = false;
                    _btnGenerate.Enabled = false;
                    _btnClearSQL.Enabled = false;
                    _btnBereitstellen.Enabled = false;						
				}
				else
				{
                    _btnSaveQuery.Enabled = true;
                    _btnBereitstellen.Enabled = true;
                    _btnGenerate.Enabled = true;
                    _btnClearSQL.Enabled = true;
				}
                // Marks the dialog as changed on every edit, including when the input is cleared.
                IsDirty = true;
			}
		}
		

        private void SetParameterName(Label lbl, int parameterNumber)
        {
            // A placeholder can carry a display name in angle brackets right after it, as in
            // $2<Name>. The greedy ^.* makes the pattern take the last such tag for that number,
            // and the lazy group stops at the first closing bracket after it. For example, a
            // statement with "id = $2<Name>" gives the label Name, and without a tag the label
            // reads Parameter 2.
            using (LogManager.GetTracer(Logger))
            {
                
                if (Regex.IsMatch(_miveniaAnfrage, "^.*\\$" + parameterNumber + "<.*?>"))              
                {
                    Match m = Regex.Match(_miveniaAnfrage, @"^.*\$" + parameterNumber + @"<(.*?)>");
                    string ret = m.Groups[1].Value;
                    lbl.Text = ret;
                    Logger.Info("Setze Parameter Name fuer " + parameterNumber + " --> " + ret);
                }
                else
                {
                    lbl.Text = "Parameter " + parameterNumber;   
                }
            }
        }

        private string ReplaceParameterValue(string anfrageString, int parameterNumber, string parameterValue)
        {
            // Returns the statement with placeholder number parameterNumber replaced by
            // parameterValue. When a $N<...> tag is found, every occurrence of the bracketed name
            // is removed first so it does not end up in the SQL. For example, "x = $2<Name>" with
            // value 'abc' becomes "x = $2" and then "x = 'abc'".
            using (LogManager.GetTracer(Logger))
            {
                string name = "";
                if (Regex.IsMatch(anfrageString, "^.*\\$" + parameterNumber + "<.*?>"))
                {
                    Match m = Regex.Match(_miveniaAnfrage, @"^.*\$" + parameterNumber + @"<(.*?)>");
                    name = m.Groups[1].Value;
                }
                if (!String.IsNullOrEmpty(name))
                {
                    anfrageString = anfrageString.Replace("<" + name + ">", "");
                }
                // Replace hits every occurrence, so a placeholder used several times gets the same
                // value everywhere.
                string ret = anfrageString.Replace("$" + parameterNumber, parameterValue);
                Logger.Info("Austausch von Parameter mit Wert " + parameterNumber + " --> " + ret);

                return ret;
            }
        }

        /// <summary>
        /// Handle single maintainance query
        /// </summary>
        private void IndividuelleAbfrageAusfuehren()
        {
            // Runs the statement as an arbitrary query. ArbitraryQuery writes the rows to a file
            // in the private log directory, and the file is then read back and shown on the result
            // tab.
            using (LogManager.GetTracer(Logger))
            {
                // neues Query im Log Dir ablegen
                string fn = LogManager.GetPrivateLogfile("lorneRaResult.txt");

                // Datei immer loeschen, damit neue erzeugt wird
                if (File.Exists(fn))
                {
                    // If an old result file cannot be removed, the query is not run at all,
                    // because a leftover file would be read back below as if it were the new
                    // result.
                    try
                    {
                        File.Delete(fn);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Konnte Ergebnisdatei " + fn + " nicht löschen: " + ex.Message);
                        return;
                    }
                }

                // Datenbankverbindung ergaenzen
                QueryAttributes(txtAnfrage.Text);

                long anzahl = 0;
                // On success anzahl holds the number of rows found, and the output is expected in
                // fn.
                if (core.Mivenia32.ArbitraryQuery(txtAnfrage.Text, fn, ref anzahl))
                {                    
                    Logger.Info("Datenbankabfrage erfolgreich.");
                    if (File.Exists(fn))
                    {
                        StringBuilder sb = new StringBuilder();

                        // Opened with FileShare.ReadWrite so reading still works if another handle
                        // has the file open for writing. Lines are decoded with Encoding.Default,
                        // and each one is trimmed before it is collected.
                        using (Stream f = new FileStream(fn, FileMode.Open,
                                                         FileAccess.Read, FileShare.ReadWrite))
                        using (StreamReader r = new StreamReader(f, Encoding.Default))
                        {
                            string s;
                            while ((s = r.ReadLine()) != null)
                            {
                                s = s.Trim();
                                sb.AppendLine(s);
                            }
                        }
                        // New output goes in front of the earlier results, headed by a timestamp
                        // and _currentQueryName.
                        _txtResult.Text = System.DateTime.Now + ": " + _currentQueryName + " ausgeführt " + Environment.NewLine +
                                          Environment.NewLine + sb + Environment.NewLine + Environment.NewLine + _txtResult.Text;
                        _txtResult.Select(0,0);

                        string message = "Es wurden " + anzahl + " Sätze gefunden.";
                        Logger.Info(message);
                        _statusLabel.Text = message;
                        ErgebnisseSichtbar = true;
                        tabQuery.SelectedTab = tabErgebnis;
                    }
                    else
                    {
                        // Success without an output file counts as no result: the status bar is
                        // cleared and a log entry is written, with no dialog.
                        _statusLabel.Text = "";
                        Logger.Error("Keine Ergebnisse von der Datenbank erhalten!");
                    }
                }
                else
                {
                    // A failed query only logs and clears the status bar; no message box is shown
                    // here.
                    _statusLabel.Text = "";
                    Logger.Error("Datenbankabfrage nicht erfolgreich!");
                }
            }
        }


        /// <summary>
        /// Generate an SQL from the user input
        /// </summary>
        /// <returns></returns>
        private bool GenerateSql()
        {

            // Checks the user input and builds the statement in _miveniaAnfrage. Returns true only
            // when finished SQL was written to txtAnfrage, and false when the input was rejected
            // or parameter values still have to be entered.
            using (LogManager.GetTracer(Logger))
            {
                if (_txtUserInput.Text.Length == 0)
                {
                    Logger.Warn("Es wurde noch keine Abfrage eingegeben!");
                    XMessageBox.Show(this,"Es wurde noch keine Abfrage eingegeben!", "mivenia Query", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                    
                    return false;
                }

                // Semicolons and line breaks become spaces, so the input becomes a single line
                // without statement separators.
                String anfrageStr = _txtUserInput.Text.Replace(';', ' ');
                anfrageStr = anfrageStr.Replace(Environment.NewLine, " ");
                // modifying statements are not allowed in any spelling; the INSERT INTO MARKIERUNG
                // of a marking query is put around the text later
                anfrageStr = Regex.Replace(anfrageStr, @"(?<=^|[\s(])(insert|update|delete)(?=[\s)]|$)", "???", RegexOptions.IgnoreCase);

                // Checkbox auf jede Faelle auf Bilder markieren setzen
                if (!anfrageStr.Contains("BildID"))
                {
                    // Input that never names BildID (case-sensitive) always runs as a plain query.
                    _chkAbfrage.Checked = false;
                }
                else
                {
                    if (!_chkAbfrage.Checked)
                    {
                        // Input that names BildID while marking is off asks whether to switch
                        // marking on. Answering No keeps it off, and the input is handled as a
                        // plain query.
                        if (XMessageBox.Show(this,
                                    "Die aktuelle Abfrage sieht so aus, als sollten Bilder markiert werden." + Environment.NewLine +
                                    "Dies ist aber durch die Auswahl von 'Keine Bilder markieren' deaktiviert." + Environment.NewLine + Environment.NewLine +
                                    "Soll diese Auswahl umgeschaltet werden?","mivenia Query", 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "lorneRa.htm#Abfrage") == DialogResult.Yes)
                        {
                            _chkAbfrage.Checked = true;
                        }
                    }                 
                }

                if (!_chkAbfrage.Checked)
                {
                    // 	Individuelle Abfrage ausfuehren
                    txtAnfrage.Text = ConvertSql(anfrageStr);
                    // On the plain path the converted input is both shown and stored as
                    // _miveniaAnfrage, so the parameter checks below work on the same text.
                    tabQuery.SelectedTab = tabGenerat;
                    _miveniaAnfrage = txtAnfrage.Text;

                    if (!CheckConsistentParameter())
                    {
                        MessageInkonsistentParameters();
                        return false;
                    }

                    return CheckParameter();
                }


                // First occurrence of where in any letter case. The marking path uses it to split
                // the input into the FROM part and the condition.
                int whereNo = anfrageStr.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);


                // where pruefen

                if (whereNo == -1)
                {
                    Logger.Warn("Es wurde keine WHERE Bedingung angegeben!");
                    XMessageBox.Show(this,"Es wurde keine WHERE Bedingung angegeben", 
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                    
                    return false;
                }

                // select BildID from pruefen
                if (!anfrageStr.StartsWith("select BildID from", StringComparison.CurrentCultureIgnoreCase))
                {
                    Logger.Warn("Jede Anfrage muss beginnen mit: select BildID from!");
                    XMessageBox.Show(this,"Jede Anfrage muss beginnen mit: select BildID from ", 
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                   
                    return false;
                }

                // FROM-Klausel pruefen
                string tab = anfrageStr.Substring(0, whereNo).ToUpper().Trim();

                // tab holds everything before where in upper case. The prefix "SELECT BILDID FROM"
                // is 18 characters, so a length of 19 or less leaves no table name. For example,
                // "SELECT BILDID FROM LOGBOOK LOG" keeps "LOGBOOK LOG" after Substring(19), which
                // drops the prefix and the space after it.
                if (tab.Length <= 19)
                {
                    Logger.Warn("Es wurde keine Tabelle im FROM-Teil angegeben.");
                    XMessageBox.Show(this,"Es wurde keine Tabelle im FROM-Teil angegeben.", 
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                    
                    return false;
                }

                // From-Klausel: Tabelle abtrennen
                tab = tab.Substring(19);

                // whereNo + 6 skips the five letters of where and the character after them.
                // Math.Min keeps the start inside the string when where ends the input, which
                // gives an empty condition.
                string where = anfrageStr.Substring(Math.Min(whereNo + 6, anfrageStr.Length));

                // BildID-Abfrage pruefen
                if (!where.Contains("BildID"))
                {
                    Logger.Warn("In jeder WHERE Bedingung muss nach BildID gesucht werden!");
                    XMessageBox.Show(this,"In jeder WHERE Bedingung muss nach BildID gesucht werden!", 
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                   
                    return false;
                }


                // Anzahl: Bild-Tabelle mit Abkuerzung in die Bedingung setzen
                where = where.Replace("BildID", "xbild.id");
                // anzStr is the last space-separated word of the condition, including its leading
                // space, and serves as the row count for XLOGASC/XLOGDESC. It is empty when the
                // condition has no space; for example, "xbild.id = log.bildid XLOGDESC 5" gives "
                // 5".
                string anzStr = where.TrimEnd().LastIndexOf(' ') >= 0 ? where.TrimEnd().Substring(where.TrimEnd().LastIndexOf(' ')) : "";


                // The keywords count here only when a space follows them, leaving room for a row
                // count. Either keyword then needs a count and a table LOGBOOK named log in the
                // FROM part, because the built statement sorts by log.date.
                if (where.ToUpper().Contains("XLOGASC ") || where.ToUpper().Contains("XLOGDESC "))
                {
                    if (string.IsNullOrEmpty(anzStr))
                    {
                        Logger.Warn("Problem mit XLOGASC/XLOGDESC: Es fehlt die Angabe der zu berücksichtigenden Zeilen");
                        XMessageBox.Show(this,"Bei Verwendung von XLOGASC und XLOGDESC muss eine Anzahl Zeilen eingegeben werden!", 
                            "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                       
                        return false;
                    }
                    if (!tab.ToUpper().Contains("LOGBOOK LOG"))
                    {
                        Logger.Warn("Problem mit XLOGASC/XLOGDESC: Es fehlt die Angabe von Tabelle LOGBOOK log");
                        XMessageBox.Show(this,
                                           "Bei Verwendung von XLOGASC und XLOGDESC muss die Tabelle " + Environment.NewLine +
                                           "LOGBOOK mit dem Namen log im FROM Bereich angegeben werden!", "mivenia Query", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");
                        return false;
                    }
                }


                if (where.ToUpper().Contains("XLOGASC "))
                {
                    // Uses the last XLOGASC and keeps only the condition before it, so the keyword
                    // and count stay out of the WHERE clause. The inner DISTINCT select also
                    // returns log.date, so the outer query can sort by it and keep the first
                    // anzStr rows.
                    int posXlogasc = where.ToUpper().LastIndexOf("XLOGASC ");
                    _miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT userid, bildid FROM ( SELECT DISTINCT" +
                                     " xuser.id as userid, xbild.id as bildid, log.date as xdate FROM USER xuser, BILD xbild, " + tab +
                                     " WHERE xuser.login=user " +
                                     "AND " + where.Substring(0, posXlogasc) +
                                     ") AS xxx ORDER BY xdate ASC FETCH FIRST " + anzStr + " ROWS ONLY";
                }
                else if (where.ToUpper().Contains("XLOGDESC "))
                {
                    // Same as the XLOGASC branch, sorted descending. For example, where "xbild.id
                    // = log.bildid XLOGDESC 5" with tab "LOGBOOK LOG" ends in "AND xbild.id =
                    // log.bildid ) AS xxx ORDER BY xdate desc FETCH FIRST  5 ROWS ONLY".
                    int posXlogdesc = where.ToUpper().LastIndexOf("XLOGDESC ");
                    _miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT userid, bildid FROM ( SELECT DISTINCT" +
                                     " xuser.id as userid, xbild.id as bildid, log.date as xdate FROM USER xuser, BILD xbild, " + tab +
                                     " WHERE xuser.login=user " +
                                     "AND " + where.Substring(0, posXlogdesc) +
                                     ") AS xxx ORDER BY xdate desc FETCH FIRST " + anzStr + " ROWS ONLY";
                }

                else
                {
                    // Inserts one MARKIERUNG row per distinct pair of USER id and BILD id. The
                    // user's login must equal user, and the input condition must hold.
                    _miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, " + tab
                                     + " WHERE xuser.login=user AND " + where;

                    // Reached only when neither keyword was followed by a space. A keyword still
                    // present here was therefore written without a space before its count, such as
                    // XLOGDESC5, and the statement is rejected.
                    if (_miveniaAnfrage.ToUpper().Contains("XLOGASC") || _miveniaAnfrage.ToUpper().Contains("XLOGDESC"))
                    {
                        Logger.Warn("Problem mit XLOGASC/XLOGFIRST: Es fehlt ein Leerzeichen zwischen der Angabe der zu berücksichtigenden Zeilen");
                        XMessageBox.Show(this,"Bei Verwendung von XLOGASC und XLOGDESC muss nach einem Leerzeichen eine Anzahl Zeilen eingegeben werden!", 
                            "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Error, false, "lorneRa.htm#Abfrage");                        
                        return false;
                    }

                }


                Logger.Info("Anfrage: " + _miveniaAnfrage);

                // Both the plain and the marking path end with the same placeholder checks on
                // _miveniaAnfrage.
                if (!CheckConsistentParameter())
                {
                    MessageInkonsistentParameters();
                    return false;
                }

                return CheckParameter();

            }
        }

        private void MessageInkonsistentParameters()
        {
            // Only informs the user; the callers shown return false after it.
            XMessageBox.Show(this, 
                "Die aktuelle Abfrage enthält keine konsistenten Parameter." + Environment.NewLine + 
                "Parameter müssen mit $1...$9 durchnummeriert werden und auch fortlaufend ohne Lücken vergeben sein." +
                Environment.NewLine + "Es ist beispielsweise unzulässig nur einen Parameter zu definieren und diesen mit $2 zu benennen",
                "Inkonsistente Parameter",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false, "lorneRa.htm#Abfrage");                        
        }


        private bool CheckParameter()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Reset first, so ParameterEingabe ends up true exactly when at least one of
                // $1..$9 occurs in _miveniaAnfrage.
                ParameterEingabe = false;

                // Each placeholder found shows its label and input box, with the label text set by
                // SetParameterName. Boxes for numbers not found keep whatever visibility they
                // already had.
                if (_miveniaAnfrage.Contains("$1"))
                {
                    SetParameterName(lblParam1, 1);
                    lblParam1.Visible = true;
                    txtParam1.Visible = true;
                    ParameterEingabe = true;
                }
                if (_miveniaAnfrage.Contains("$2"))
                {
                    SetParameterName(lblParam2, 2);
                    lblParam2.Visible = true;
                    txtParam2.Visible = true;
                    ParameterEingabe = true;
                }
                if (_miveniaAnfrage.Contains("$3"))
                {
                    SetParameterName(lblParam3, 3);
                    lblParam3.Visible = true;
                    txtParam3.Visible = true;
                    ParameterEingabe = true;
                }
                if (_miveniaAnfrage.Contains("$4"))
                {
                    SetParameterName(lblParam4, 4);
                    lblParam4.Visible = true;
                    txtParam4.Visible = true;
                    ParameterEingabe = true;
                }
                if (_miveniaAnfrage.Contains("$5"))
                {
                    SetParameterName(lblParam5, 5);
                    lblParam5.Visible = true;
                    txtParam5.Visible = true;
                    ParameterEingabe = true;
                }
                if (_miveniaAnfrage.Contains("$6"))
                {
                    SetParameterName(lblParam6, 6);
                    lblParam6.Visible = true;
                    txtParam6.Visible = true;
                    ParameterEingabe = true;
                }

                if (_miveniaAnfrage.Contains("$7"))
                {
                    SetParameterName(lblParam7, 7);
                    lblParam7.Visible = true;
                    txtParam7.Visible = true;
                    ParameterEingabe = true;
                }

                if (_miveniaAnfrage.Contains("$8"))
                {
                    SetParameterName(lblParam8, 8);
                    lblParam8.Visible = true;
                    txtParam8.Visible = true;
                    ParameterEingabe = true;
                }

                if (_miveniaAnfrage.Contains("$9"))
                {
                    SetParameterName(lblParam9, 9);
                    lblParam9.Visible = true;
                    txtParam9.Visible = true;
                    ParameterEingabe = true;
                }

                // Unless _isBereitstellen is set, found parameters stop generation. txtAnfrage
                // gets the prompt that ExecuteQuery refuses to run, and the parameter tab with
                // _btnParameterEinsetzen is shown.
                if (ParameterEingabe && !_isBereitstellen)
                {
                    txtAnfrage.Text = "Es müssen Parameter eingegeben und eingesetzt werden!";
                    tabQuery.SelectedTab = tabParameter;
                    _lblQueryBeschreibung.Text = _txtBeschreibung.Text;
                    _btnParameterEinsetzen.Visible = true;
                    return false;
                }
                // Without parameters, or with _isBereitstellen set, the statement is converted and
                // shown as it is, placeholders included.
                txtAnfrage.Text = ConvertSql(_miveniaAnfrage);
                tabQuery.SelectedTab = tabGenerat;
                return true;
            }
        }

        private bool CheckConsistentParameter()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Placeholders must run from $1 without gaps: if a number is present, every lower
                // number must be present too. For example, $1 with $3 fails at the $3 test because
                // $2 is missing, a lone $2 fails at the last test, and a statement without
                // placeholders passes.
                if (_miveniaAnfrage.Contains("$9") && (
                    !_miveniaAnfrage.Contains("$8") ||
                    !_miveniaAnfrage.Contains("$7") ||
                    !_miveniaAnfrage.Contains("$6") ||
                    !_miveniaAnfrage.Contains("$5") ||
                    !_miveniaAnfrage.Contains("$4") ||
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$8") && (
                    !_miveniaAnfrage.Contains("$7") ||
                    !_miveniaAnfrage.Contains("$6") ||
                    !_miveniaAnfrage.Contains("$5") ||
                    !_miveniaAnfrage.Contains("$4") ||
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$7") && (
                    !_miveniaAnfrage.Contains("$6") ||
                    !_miveniaAnfrage.Contains("$5") ||
                    !_miveniaAnfrage.Contains("$4") ||
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$6") && (
                    !_miveniaAnfrage.Contains("$5") ||
                    !_miveniaAnfrage.Contains("$4") ||
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$5") && (
                    !_miveniaAnfrage.Contains("$4") ||
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$4") && (
                    !_miveniaAnfrage.Contains("$3") ||
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$3") && (
                    !_miveniaAnfrage.Contains("$2") ||
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                if (_miveniaAnfrage.Contains("$2") && (
                    !_miveniaAnfrage.Contains("$1")))
                {
                    return false;
                }

                // Reached when the highest placeholder has all lower ones, or when there is none.
                return true;
            }
        }


        /// <summary>
        /// Generate a stream-safe copy from an sql build by the user.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private static String ConvertSql(String query)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Tidies spacing and upper-cases a fixed set of SQL keywords, but only where they
                // are written in lower case between spaces; mixed spellings such as Select stay
                // unchanged. The leading space lets a keyword at the very start match the
                // space-bounded patterns.
                String converted = " " + query;              

                // to be able to find the expessions without case sensitivity
                // translate them to uppercase only
                converted = converted.Replace("\t", " ");
                // Parentheses are padded with spaces so that keywords next to them, such as
                // count(, also match.
                converted = converted.Replace("(", " ( ");
                converted = converted.Replace(")", " ) ");
                // Line breaks are parked as the marker <X> so the whitespace collapse below cannot
                // remove them; they are restored at the end.
                converted = converted.Replace("\r\n", " <X> ");
                converted = converted.Replace(" select ", " SELECT ");
                converted = converted.Replace(" from ", " FROM ");
                converted = converted.Replace(" where ", " WHERE ");
                converted = converted.Replace(" and ", " AND ");
                converted = converted.Replace(" distinct ", " DISTINCT ");
                converted = converted.Replace(" or ", " OR ");
                converted = converted.Replace(" in ", " IN ");
                converted = converted.Replace(" is ", " IS ");
                converted = converted.Replace(" as ", " AS ");
                converted = converted.Replace(" by ", " BY ");
                converted = converted.Replace(" null ", " NULL ");
                converted = converted.Replace(" case ", " CASE ");
                converted = converted.Replace(" when ", " WHEN ");
                converted = converted.Replace(" else ", " ELSE ");
                converted = converted.Replace(" count ", " COUNT ");
                converted = converted.Replace(" order ", " ORDER ");
                converted = converted.Replace(" group ", " GROUP ");
                converted = converted.Replace(" having ", " HAVING ");
                converted = converted.Replace(" concat ", " CONCAT ");
                converted = converted.Replace(" year ", " YEAR ");
                converted = converted.Replace(" month ", " MONTH ");
                converted = converted.Replace(" day ", " DAY ");
                converted = converted.Replace(" char ", " CHAR ");              

                // converted statements are not allowed
                converted = converted.Replace(" insert ", " ??? ");
                converted = converted.Replace(" update ", " ??? ");
                converted = converted.Replace(" delete ", " ??? ");

                // Runs of two or more whitespace characters become one space. For example, "select
                // count(x) from t" comes out as "SELECT COUNT ( x ) FROM t".
                converted = Regex.Replace(converted, @"\s\s+", " ");
                converted = converted.Trim();
                // The spaces that padded the marker stay, so "a\r\nb" comes back as "a \r\n b".
                converted = converted.Replace("<X>", "\r\n");

                Logger.Debug("Convert SQL: " + converted);

                return converted;
            }
        }

        private void HideParams()
        {
            // Hides all nine label and input pairs; CheckParameter only ever switches them on.
            using (LogManager.GetTracer(Logger))
            {
                lblParam1.Visible = false;
                txtParam1.Visible = false;
                lblParam2.Visible = false;
                txtParam2.Visible = false;
                lblParam3.Visible = false;
                txtParam3.Visible = false;
                lblParam4.Visible = false;
                txtParam4.Visible = false;
                lblParam5.Visible = false;
                txtParam5.Visible = false;
                lblParam6.Visible = false;
                txtParam6.Visible = false;
                lblParam7.Visible = false;
                txtParam7.Visible = false;
                lblParam8.Visible = false;
                txtParam8.Visible = false;
                lblParam9.Visible = false;
                txtParam9.Visible = false;
            }
        }

        /// <summary>
        /// Shows the number of marked images in the status bar
        /// </summary>
        public void ShowMarked()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Reads the current mark count from core.Mivenia32 on each call; the clear-marks
                // button is enabled only when at least one image is marked.
                long anz = core.Mivenia32.AnzahlMakiert;
                _tsMarkiert.Text = "Markierte Bilder: " + anz;
                _btnClearMarks.Enabled = anz > 0;
            }
        }

        /// <summary>
        /// Aktualisiert die Caption
        /// </summary>
        private void SetCaption()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Caption and save button both follow IsDirty, so an asterisk and an enabled save
                // button always appear together; the file label shows the file name from _fileName
                // and AnzahlAbfragen.
                Text = IsDirty ? "mivenia Query *" : "mivenia Query";
                _btnSaveQuery.Enabled = IsDirty;
                _tsFile.Text = Path.GetFileName(_fileName) + " - " + AnzahlAbfragen + " Abfragen";
            }
        }

		#endregion

	}
}
