/*
 * Runs one stored query from a PQL file as a command-line batch: log in, read the query on the
 * chosen line, turn it into SQL, fill in $1..$9 and execute it. GenerateSql picks the path:
 * without BildID the query runs as a report whose rows go to a file or the console; with BildID it
 * becomes an INSERT that marks pictures, which may then be labelled. The steps pass state through
 * instance fields (_sqlAbfrage, _isSqlReport, _streamWriter), so they only work in the order Run
 * calls them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;


using com.mivenia.framework.common.logging;
using com.mivenia.query.core;


namespace com.mivenia.query.main
{
    public class QueryConsole
    {
        /// <summary>
        /// Command-line settings read by every step; never replaced after construction.
        /// </summary>
        readonly QueryCmdLineOptions _options;

        static readonly ILog Logger = LogManager.GetLogger(typeof(QueryConsole));

        /// <summary>
        /// Sends a message to three sinks: the log at info level, the console, and queryResult.txt
        /// when _outputToFile is set; the writer is only open inside Run.
        /// </summary>
        void ShowInfo(string s)
        {
            Logger.Info(s);
            Console.WriteLine(s);
            if (_outputToFile)
                _streamWriter.WriteLine(s);
        }

        /// <summary>
        /// Same three sinks as ShowInfo, logged as a warning; GenerateSql uses it to reject a
        /// query.
        /// </summary>
        void ShowWarning(string s)
        {
            Logger.Warn(s);
            Console.WriteLine(s);
            if (_outputToFile)
                _streamWriter.WriteLine(s);
        }

        /// <summary>
        /// Same three sinks as ShowInfo, logged as an error; the message is printed but never ends
        /// the run by itself.
        /// </summary>
        void ShowError(string s)
        {
            Logger.Error(s);
            Console.WriteLine(s);
            if (_outputToFile)
                _streamWriter.WriteLine(s);
        }

        public QueryConsole(QueryCmdLineOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// Directory of the running assembly: CodeBase is a file URI, so its path is unescaped (for
        /// example %20 back to a space) before the file name is cut off.
        /// </summary>
        private string CurrentPath
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }


        /// <summary>
        /// Drives the whole batch; every step returns early on failure except the parameter count
        /// check, whose mismatch is only reported, leaving CheckParameter to reject any placeholder
        /// left unfilled.
        /// </summary>
        public void Run()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Sinnvolle Ausgabe für Batch
                if (_options.CrossCall)
                    _outputToFile = true;
                // The result file is created (and emptied) on every run next to the assembly, but
                // only written to under CrossCall, where _outputToFile was set just above;
                // _streamWriter is bound to this using block, so it is closed when Run leaves.
                using (var fs = new FileStream(Path.Combine(CurrentPath, "queryResult.txt"), FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                using (_streamWriter = new StreamWriter(fs, Encoding.Default))
                {
                    if (!Authenticate())
                        return;

                    if (!ReadSql(_options.PqlFile))
                        return;

                    if (!GenerateSql(_geleseneSqlAbfrageInRohformat))
                        return;

                    // Needed counts distinct placeholders in the query, given counts non-empty
                    // options; e.g. a query using $1 twice and $2 once needs 2.
                    int countNeededParameters = GetCountNeededParameters(_sqlAbfrage);
                    int countGivenParameters = GetGivenParameters();
                    if (countGivenParameters < countNeededParameters)
                        ShowError($"Es wurden zu wenig Parameter ({countGivenParameters}) für die PQL-Datei angebenen. Erforderlich sind {countNeededParameters}");
                    if (countGivenParameters > countNeededParameters)
                        ShowError($"Es wurden zu viele Parameter ({countGivenParameters}) für die PQL-Datei angebenen. Erforderlich sind {countNeededParameters}");
                    if (countNeededParameters > 0)
                        ParmeterEinsetzen(_sqlAbfrage);

                    // CheckParameter also normalises _sqlAbfrage once more through ConvertSql, so
                    // both paths below run the substituted, reformatted text.
                    if (!CheckParameter(_sqlAbfrage))
                    {
                        ShowError("Problem mit den Parametern.");
                    }
                    else
                    {
                        // _isSqlReport was set by GenerateSql when the query names no BildID
                        // column.
                        if (_isSqlReport == true)
                        {
                            ExecuteReport();
                        }
                        else
                        {
                            ExecuteQuery();
                            // Markings are cleared after the query unless KeepAfter is set; this
                            // also runs when ExecuteQuery returned early, e.g. on a failed query
                            // or a rejected label list.
                            if (!_options.KeepAfter)
                            {
                                ShowInfo("Entferne alle Markierungen nach Query");
                                Mivenia32.MarkierungenEntfernen();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs into the database with the user and password from the options; any non-zero result
        /// from ConnectToDb counts as failure, and the password is masked in the message.
        /// </summary>
        private bool Authenticate()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (Mivenia32.ConnectToDb(_options.User, _options.Password) != 0)
                {
                    ShowError("Kennung und/oder Passwort falsch. Kennung: " + _options.User + " Passwort: xxx");
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Turns a one-line stored query back into multi-line text: each '#' becomes a line break,
        /// the ends are trimmed and one pass collapses double blanks, so four blanks become two,
        /// not one.
        /// </summary>
        static string UnFlatString(string v)
        {
            using (LogManager.GetTracer(Logger))
            {
                string s = v.Replace("#", Environment.NewLine);
                s = s.Trim();
                s = s.Replace("  ", " "); // doppelte Blanks überflüssig
                return s;
            }
        }

        /// <summary>
        /// Reads line pqlIndex (1-based, default 1) of the PQL file; fields on a line are separated
        /// by ';' and the second field is the query, e.g. 'x;select a#from b' yields 'select a' and
        /// 'from b' on two lines.
        /// </summary>
        bool ReadSql(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                // 1 = Default wenn Index nicht anbeben wurde
                int pqlIndex = 1;
                // An index of zero or below never matches a line and is not caught by the size
                // check below, so ReadSql then returns false without a message.
                if (_options.PqlIndex != null)
                    pqlIndex = _options.PqlIndex.Value;
                int currentLine = 0;
                if (File.Exists(name))
                {
                    using (var fs = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var reader = new StreamReader(fs))
                    {
                        string zeile;

                        while ((zeile = reader.ReadLine()) != null)
                        {
                            currentLine++;
                            if (pqlIndex == currentLine)
                            {
                                zeile = zeile.Trim();
                                // Only the second field becomes the query; the other fields on the
                                // line are ignored.
                                string[] querydefinitiontoken = zeile.Split(';');

                                _geleseneSqlAbfrageInRohformat = UnFlatString(querydefinitiontoken[1]);
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    ShowError("Die angegebene PQL-Datei " + name + " existiert nicht.");
                }
                // Also reached when the file is missing: currentLine stays 0, so any positive
                // index adds this second message.
                if (pqlIndex > currentLine)
                    ShowError("Angegebener Index im PQL File zu groß. Es wurden  " + currentLine + " Queries gelesen.");

                return false;
            }
        }

        /// <summary>
        /// True when GenerateSql found no BildID and the query runs as a report via ExecuteReport.
        /// </summary>
        bool _isSqlReport;
        /// <summary>
        /// Set only under CrossCall; routes every Show message into queryResult.txt as well.
        /// </summary>
        bool _outputToFile;
        /// <summary>
        /// Open only inside Run's using block; null before Run.
        /// </summary>
        StreamWriter _streamWriter;

        /// <summary>
        /// Query text from the PQL file after UnFlatString; input to GenerateSql.
        /// </summary>
        string _geleseneSqlAbfrageInRohformat;
        /// <summary>
        /// Working SQL, rewritten in turn by GenerateSql, ParmeterEinsetzen and CheckParameter; the
        /// last version is what gets executed.
        /// </summary>
        string _sqlAbfrage;

        /// <summary>
        /// Checks the stored query and builds the SQL to run. Without the exact text BildID it is
        /// taken as a report as is; otherwise it must start 'select BildID from', name a table, and
        /// have a WHERE part that mentions BildID, which is then wrapped into an INSERT that fills
        /// a marking table with user and picture ids. The BildID test is case-sensitive, while the
        /// prefix and WHERE searches are not.
        /// </summary>
        bool GenerateSql(string sql)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(sql))
                {
                    ShowWarning("Es wurde noch keine Abfrage eingegeben!");
                    return false;
                }

                // Semicolons become blanks so only one statement remains, and insert, update or
                // delete standing as a word (after start, a blank or '(' and before a blank, ')'
                // or end) becomes '???', in any letter case; the text is then normalised and
                // flattened to one line.
                string abfrage = Regex.Replace(sql.Replace(';', ' '), @"(?<=^|[\s(])(insert|update|delete)(?=[\s)]|$)", "???", RegexOptions.IgnoreCase);
                string converted = ConvertSql(abfrage);
                abfrage = converted.Replace(Environment.NewLine, " ");

                if (!abfrage.Contains("BildID"))
                {
                    _isSqlReport = true;
                    // Report SQL is normalised once more by ConvertSql and used without further
                    // checks.
                    _sqlAbfrage = ConvertSql(abfrage);
                    return true;
                }

                // IndexOf finds the first 'where' in any case, which splits the query into table
                // part and condition.
                int posWhereClause = abfrage.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);
                if (posWhereClause == -1)
                {
                    ShowWarning("Es wurde keine WHERE Bedingung angegeben!");
                    return false;
                }

                string prefix = "select BildID from";
                if (!abfrage.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    ShowWarning("Jede Anfrage muss beginnen mit: select BildID from!");
                    return false;
                }
                // For 'select BildID from LOGBOOK log where BildID = log.bild' this gives 'SELECT
                // BILDID FROM LOGBOOK LOG'; the prefix is 18 characters, so 19 or fewer means no
                // table name.
                string tabName = abfrage.Substring(0, posWhereClause).ToUpper().Trim();
                if (tabName.Length <= prefix.Length + 1)
                {
                    ShowWarning("Es wurde keine Tabelle im FROM-Teil angegeben.");
                    return false;
                }
                // Skipping prefix plus one blank leaves 'LOGBOOK LOG' in the example; the table
                // part is kept upper-cased.
                tabName = tabName.Substring(prefix.Length + 1); // select BildId from LOGBOOK log where 

                // Starts one character after 'where' to skip the blank; Math.Min keeps Substring
                // in range when 'where' ends the text, giving an empty condition that fails the
                // BildID test.
                string bedingung = abfrage.Substring(Math.Min(posWhereClause + "where".Length + 1, abfrage.Length));
                if (!bedingung.Contains("BildID"))
                {
                    ShowWarning("In jeder WHERE Bedingung muss nach BildID gesucht werden!");
                    return false;
                }
                // BildID in the condition now refers to the picture table joined below as xbild;
                // the example condition becomes 'xbild.id = log.bild'.
                bedingung = bedingung.Replace("BildID", "xbild.id");

                // Target table of the marking insert: MARKIERUNG normally, T_MARKIERUNG under
                // CrossCall, matching the temporary markings ExecuteQuery clears.
                string insert = "INSERT INTO MARKIERUNG SELECT ";
                if (_options.CrossCall)
                {
                    insert = "INSERT INTO T_MARKIERUNG SELECT ";
                }
                // Last blank-separated token including its leading blank, used as the row limit;
                // for '... XLOGDESC 10' it is ' 10'. It is empty only when the condition has no
                // blank at all.
                string anzahlBilder = bedingung.LastIndexOf(' ') >= 0 ? bedingung.Substring(bedingung.LastIndexOf(' ')) : "";
                // XLOGASC and XLOGDESC followed by a blank ask for the first N rows ordered by
                // log.date; they need the row count and the LOGBOOK table under the alias log,
                // whose date column the wrapped query sorts on.
                if (bedingung.ToUpper().Contains("XLOGASC ") ||
                    bedingung.ToUpper().Contains("XLOGDESC "))
                {
                    if (String.IsNullOrEmpty(anzahlBilder))
                    {
                        ShowWarning("Problem mit XLOGASC/XLOGDESC: Es fehlt die Angabe der zu berücksichtigenden Zeilen");
                        return false;
                    }
                    if (!tabName.ToUpper().Contains("LOGBOOK LOG"))
                    {
                        ShowWarning("Problem mit XLOGASC/XLOGDESC: Es fehlt die Angabe von Tabelle LOGBOOK log");
                        return false;
                    }
                }
                if (bedingung.ToUpper().Contains("XLOGASC "))
                {
                    // LastIndexOf cuts the condition before the last XLOGASC, so marker and count
                    // are dropped from the WHERE part. Example: 'xbild.id = log.bild XLOGASC 5'
                    // keeps 'xbild.id = log.bild ' and selects the 5 earliest distinct user,
                    // picture and date rows.
                    int pos = bedingung.ToUpper().LastIndexOf("XLOGASC ");
                    _sqlAbfrage = insert + "userid, bildid" + "  FROM ( " + "SELECT DISTINCT xuser.id as userid, xbild.id as bildid, log.date as xdate" + " FROM USER xuser, BILD xbild, " + tabName + " WHERE xuser.login=user AND " + bedingung.Substring(0, pos) + ") AS xxx ORDER BY xdate ASC FETCH FIRST " + anzahlBilder + " ROWS ONLY";
                }
                else if (bedingung.ToUpper().Contains("XLOGDESC "))
                {
                    // Same rewrite as XLOGASC, but sorted by log.date descending, so the newest
                    // rows are kept.
                    int pos = bedingung.ToUpper().LastIndexOf("XLOGDESC ");
                    _sqlAbfrage = insert + "userid, bildid" + "  FROM ( " + "SELECT DISTINCT xuser.id as userid, xbild.id as bildid, log.date as xdate" + " FROM USER xuser, BILD xbild, " + tabName + " WHERE xuser.login=user AND " + bedingung.Substring(0, pos) + ") AS xxx ORDER BY xdate desc FETCH FIRST " + anzahlBilder + " ROWS ONLY";
                }
                else
                {
                    // Plain case: DISTINCT avoids inserting the same user and picture pair twice
                    // when the table part yields several matching rows.
                    insert += " DISTINCT ";
                    _sqlAbfrage = insert + "xuser.id, xbild.id from USER xuser, BILD xbild, " + tabName + " WHERE xuser.login=user AND " + bedingung;
                    // A marker still present here lacked the trailing blank, e.g. 'XLOGASC5', and
                    // is rejected rather than passed to the database.
                    if (_sqlAbfrage.ToUpper().Contains("XLOGASC") ||
                        _sqlAbfrage.ToUpper().Contains("XLOGDESC"))
                    {
                        ShowWarning("Problem mit XLOGASC/XLOGFIRST: Es fehlt ein Leerzeichen zwischen der Angabe der zu berücksichtigenden Zeilen");
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Normalises SQL text: pads parentheses, upper-cases a fixed set of lower-case keywords
        /// and blanks out insert, update and delete, then collapses runs of whitespace. Keywords
        /// only match when written in lower case with blanks on both sides; the leading blank added
        /// first lets a keyword at the very start match too.
        /// </summary>
        static string ConvertSql(string query)
        {
            using (LogManager.GetTracer(Logger))
            {
                string convertedQuery = " " + query;
                convertedQuery = convertedQuery.Replace("\t", " ");
                convertedQuery = convertedQuery.Replace("(", " ( ");
                convertedQuery = convertedQuery.Replace(")", " ) ");
                // CR LF pairs are parked as <X> so the whitespace collapse below cannot remove
                // them, and are restored after trimming.
                convertedQuery = convertedQuery.Replace("\r\n", " <X> ");
                convertedQuery = convertedQuery.Replace(" select ", " SELECT ");
                convertedQuery = convertedQuery.Replace(" from ", " FROM ");
                convertedQuery = convertedQuery.Replace(" where ", " WHERE ");
                convertedQuery = convertedQuery.Replace(" and ", " AND ");
                convertedQuery = convertedQuery.Replace(" distinct ", " DISTINCT ");
                convertedQuery = convertedQuery.Replace(" or ", " OR ");
                convertedQuery = convertedQuery.Replace(" in ", " IN ");
                convertedQuery = convertedQuery.Replace(" is ", " IS ");
                convertedQuery = convertedQuery.Replace(" as ", " AS ");
                convertedQuery = convertedQuery.Replace(" by ", " BY ");
                convertedQuery = convertedQuery.Replace(" null ", " NULL ");
                convertedQuery = convertedQuery.Replace(" case ", " CASE ");
                convertedQuery = convertedQuery.Replace(" when ", " WHEN ");
                convertedQuery = convertedQuery.Replace(" else ", " ELSE ");
                convertedQuery = convertedQuery.Replace(" count ", " COUNT ");
                convertedQuery = convertedQuery.Replace(" order ", " ORDER ");
                convertedQuery = convertedQuery.Replace(" group ", " GROUP ");
                convertedQuery = convertedQuery.Replace(" having ", " HAVING ");
                convertedQuery = convertedQuery.Replace(" concat ", " CONCAT ");
                convertedQuery = convertedQuery.Replace(" year ", " YEAR ");
                convertedQuery = convertedQuery.Replace(" month ", " MONTH ");
                convertedQuery = convertedQuery.Replace(" day ", " DAY ");
                convertedQuery = convertedQuery.Replace(" char ", " CHAR ");
                convertedQuery = convertedQuery.Replace(" insert ", " ??? ");
                convertedQuery = convertedQuery.Replace(" update ", " ??? ");
                convertedQuery = convertedQuery.Replace(" delete ", " ??? ");

                // Any run of two or more whitespace characters, including the blanks added above,
                // shrinks to one blank.
                convertedQuery = Regex.Replace(convertedQuery, @"\s\s+", " ");
                convertedQuery = convertedQuery.Trim();
                convertedQuery = convertedQuery.Replace("<X>", "\r\n");
                Logger.Debug("Convert SQL: " + convertedQuery);
                return convertedQuery;
            }
        }

        /// <summary>
        /// Counts how many of $1 to $9 occur at least once; repeats do not add, and a gap is
        /// allowed, so '$1 ... $3' needs 2.
        /// </summary>
        static int GetCountNeededParameters(string miveniaAnfrage)
        {
            int neededParametersCount = 0;
            using (LogManager.GetTracer(Logger))
            {
                if (miveniaAnfrage.Contains("$1"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$2"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$3"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$4"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$5"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$6"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$7"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$8"))
                    neededParametersCount++;
                if (miveniaAnfrage.Contains("$9"))
                    neededParametersCount++;
            }
            return neededParametersCount;
        }

        /// <summary>
        /// Counts non-empty Parameter1 to Parameter9 options wherever they sit; it does not check
        /// that they are consecutive.
        /// </summary>
        int GetGivenParameters()
        {
            using (LogManager.GetTracer(Logger))
            {
                int givenParametersCount = 0;
                if (!string.IsNullOrEmpty(_options.Parameter1))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter2))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter3))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter4))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter5))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter6))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter7))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter8))
                    givenParametersCount++;
                if (!string.IsNullOrEmpty(_options.Parameter9))
                    givenParametersCount++;

                return givenParametersCount;
            }
        }


        /// <summary>
        /// Returns false while any placeholder $1 to $9 remains in the text; otherwise stores the
        /// ConvertSql form of the text in _sqlAbfrage and returns true.
        /// </summary>
        bool CheckParameter(string miveniaAnfrage)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool foundParameter = miveniaAnfrage.Contains("$1");
                if (miveniaAnfrage.Contains("$2"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$3"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$4"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$5"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$6"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$7"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$8"))
                    foundParameter = true;
                if (miveniaAnfrage.Contains("$9"))
                    foundParameter = true;

                if (foundParameter)
                {
                    return false;
                }
                // unterscheidung für xxxLog und xxxMitPPQual
                _sqlAbfrage = ConvertSql(miveniaAnfrage);
                return true;
            }
        }

        /// <summary>
        /// Replaces placeholders in ascending order and stops at the first empty option: with
        /// Parameter1 'a', Parameter2 empty and Parameter3 'c', only $1 is filled, $3 stays and
        /// CheckParameter then fails. Double blanks are halved once in the result.
        /// </summary>
        void ParmeterEinsetzen(string miveniaAnfrage)
        {
            using (LogManager.GetTracer(Logger))
            {
                string anfrageMitParameterAustausch = miveniaAnfrage;

                Logger.Info("Parameter werden ersetzt in " + anfrageMitParameterAustausch);
                if (!string.IsNullOrEmpty(_options.Parameter1))
                {
                    anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 1, _options.Parameter1);
                    if (!string.IsNullOrEmpty(_options.Parameter2))
                    {
                        anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 2, _options.Parameter2);
                        if (!string.IsNullOrEmpty(_options.Parameter3))
                        {
                            anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 3, _options.Parameter3);
                            if (!string.IsNullOrEmpty(_options.Parameter4))
                            {
                                anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 4, _options.Parameter4);
                                if (!string.IsNullOrEmpty(_options.Parameter5))
                                {
                                    anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 5, _options.Parameter5);
                                    if (!string.IsNullOrEmpty(_options.Parameter6))
                                    {
                                        anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 6, _options.Parameter6);
                                        if (!string.IsNullOrEmpty(_options.Parameter7))
                                        {
                                            anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 7, _options.Parameter7);
                                            if (!string.IsNullOrEmpty(_options.Parameter8))
                                            {
                                                anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 8, _options.Parameter8);
                                                if (!string.IsNullOrEmpty(_options.Parameter9))
                                                {
                                                    anfrageMitParameterAustausch = ReplaceParameterValue(anfrageMitParameterAustausch, 9, _options.Parameter9);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                _sqlAbfrage = anfrageMitParameterAustausch.Replace("  ", " ");
            }
        }

        /// <summary>
        /// Replaces every occurrence of $n by the value. An option written as $n&lt;text&gt; is
        /// read first and each '&lt;text&gt;' is removed, so 'x = $1&lt;zahl&gt;' with value 42
        /// becomes 'x = 42'. The greedy '^.*' makes the match take the last $n&lt;...&gt; in the
        /// text.
        /// </summary>
        static string ReplaceParameterValue(String anfrageString, int parameterNumber, string parameterValue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string parameteroption = "";
                // ermittel von Parameteroptionen
                if (Regex.IsMatch(anfrageString, "^.*\\$" + parameterNumber + "<.*?>"))
                {
                    Match match = Regex.Match(anfrageString, "^.*\\$" + parameterNumber + "<(.*?)>");
                    parameteroption = match.Groups[1].Value;
                }
                // entferne die Option von der Anfrage
                if (!string.IsNullOrEmpty(parameteroption))
                {
                    anfrageString = anfrageString.Replace("<" + parameteroption + ">", "");
                }
                string queryString = anfrageString.Replace("$" + parameterNumber, parameterValue);
                Logger.Info("Austausch von Parameter mit Wert " + parameterNumber + " --> " + queryString);

                return queryString;
            }
        }

        /// <summary>
        /// Runs a marking query built by GenerateSql and, if pictures were marked, labels them with
        /// the option values. Labels are only written when every given list passes its length and
        /// format checks; one bad entry stops all labelling.
        /// </summary>
        void ExecuteQuery()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(_sqlAbfrage))
                {
                    ShowError("Es muss erst eine Anfrage generiert werden!");
                    return;
                }
                // Queries of 4000 characters or more are refused before reaching the database.
                if (_sqlAbfrage.Length >= 4000)
                {
                    ShowError("Die Anfrage ist zu lang!");
                    return;
                }

                long trefferAnzahl = 0;
                // Without CrossCall, existing markings are cleared unless KeepBefore is set; under
                // CrossCall the temporary markings are always cleared and KeepBefore is only
                // reported as having no effect.
                if (!_options.CrossCall)
                {
                    if (_options.KeepBefore)
                    {
                        ShowInfo("Behalte alle Markierungen vor Query");
                    }
                    else
                    {
                        ShowInfo("Entferne alle Markierungen vor Query");
                        Mivenia32.MarkierungenEntfernen();
                    }
                }
                else
                {
                    if (_options.KeepBefore)
                    {
                        ShowInfo("Das Behalten aller Markierungen vor Query hat bei Option X keinen Effekt");
                    }
                    Mivenia32.TempMarkierungenEntfernen();
                }

                // Query reports success and the hit count through trefferAnzahl; under CrossCall
                // the count is taken from AnzahlTMakiert instead. On failure the count stays 0, so
                // the method ends right after the error.
                if (Mivenia32.Query(_sqlAbfrage, ref trefferAnzahl))
                {
                    if (_options.CrossCall)
                        trefferAnzahl = Mivenia32.AnzahlTMakiert;
                    ShowInfo("Es wurden " + trefferAnzahl + " Bilder  gefunden.");
                }
                else
                {
                    ShowError("Die Anfrage ist fehlerhaft: " + _sqlAbfrage);
                }
                if (trefferAnzahl <= 0) // nix gefunden?
                    return;

                if (!String.IsNullOrEmpty(_options.Keywords))
                {
                    // Überprüfen der längen
                    string[] schlagworte = _options.Keywords.Split(',');
                    // Keywords are comma-separated, each at most 59 characters; every too-long
                    // entry is reported before returning.
                    bool fehler = false;
                    foreach (string keyword in schlagworte)
                    {
                        if (keyword.Length > 59)
                        {
                            ShowError("Das angegebene Schlagwort " + keyword + " ist zu lang. Es dfürfen maxumal 59 Zeichen verwendet werden.");
                            fehler = true;
                        }
                    }
                    if (fehler)
                        return;

                    ShowInfo("Beschrifte markierte Bilder mit den Schlagworten: " + _options.Keywords);
                }

                if (!String.IsNullOrEmpty(_options.Persons))
                {
                    // Überprüfen der längen
                    string[] persons = _options.Persons.Split(';');
                    // Persons are separated by ';', each as 'first,last' with exactly one comma,
                    // e.g. 'A,B;C,D'; first names up to 24 and last names up to 34 characters. A
                    // format error stops the loop at once, a length error still checks the rest.
                    bool fehler = false;
                    foreach (string person in persons)
                    {
                        string[] vornachname = person.Split(',');
                        if (vornachname.Length != 2)
                        {
                            ShowError("Der angegebene Name " + person + " entspricht nicht dem geforderten Format Vorname,Nachname.");
                            fehler = true;
                            break;
                        }
                        if (vornachname[0].Length > 24 || vornachname[1].Length > 34)
                        {
                            ShowError("Der angegebene Name " + person + " ist zu lang. Vorname max 24 Zeichen, Nachname max 34 Zeichen.");
                            fehler = true;
                        }
                    }
                    if (fehler)
                        return;
                    ShowInfo("Beschrifte markierte Bilder mit den Personen: " + _options.Persons);
                }

                if (!String.IsNullOrEmpty(_options.Categories))
                {
                    // Überprüfen der längen
                    string[] categories = _options.Categories.Split(',');
                    // Categories are comma-separated, each at most 29 characters.
                    bool fehler = false;
                    foreach (string category in categories)
                    {
                        if (category.Length > 29)
                        {
                            ShowError("Die angegebene Kategorie " + category + " ist zu lang. Es dfürfen maxumal 29 Zeichen verwendet werden.");
                            fehler = true;
                        }
                    }
                    if (fehler)
                        return;

                    ShowInfo("Beschrifte markierte Bilder mit den Kategorien: " + _options.Categories);
                }

                if (!String.IsNullOrEmpty(_options.Locations))
                {
                    // Überprüfen der längen
                    string[] locations = _options.Locations.Split(',');
                    // Locations are comma-separated and checked against a limit of 29 characters.
                    bool fehler = false;
                    foreach (string location in locations)
                    {
                        if (location.Length > 29)
                        {
                            ShowError("Der angegebene Ort " + location + " ist zu lang. Es dfürfen maxumal 64 Zeichen verwendet werden.");
                            fehler = true;
                        }
                    }
                    if (fehler)
                        return;

                    ShowInfo("Beschrifte markierte Bilder mit den Orten: " + _options.Locations);
                }

                if (!string.IsNullOrEmpty(_options.Persons) || !string.IsNullOrEmpty(_options.Keywords) ||
                    !string.IsNullOrEmpty(_options.Categories) || !string.IsNullOrEmpty(_options.Locations))
                {
                    // All four option strings are passed as given, empty ones included; the count
                    // shown on success is the hit count of the query.
                    if (Mivenia32.MarkierteBilderBeschriften(_options.Persons, _options.Keywords, _options.Categories, _options.Locations))
                    {
                        ShowInfo("Es wurden " + trefferAnzahl + " Bilder  erfolgreich beschriftet.");
                    }
                    else
                    {
                        ShowError("Fehler beim Beschriften.");
                    }
                }
            }
        }

        /// <summary>
        /// Runs a report query that writes its rows into a file path obtained from the logging
        /// framework, then passes the rows on: under CrossCall the raw file is copied into
        /// queryResult.txt, otherwise the count goes to the console and the trimmed rows go to
        /// ResultsFile or the console.
        /// </summary>
        void ExecuteReport()
        {
            using (LogManager.GetTracer(Logger))
            {
                string resultsFileName = LogManager.GetPrivateLogfile("lorneRaResult.txt");

                // An old result file is deleted first so rows from an earlier run are never
                // mistaken for this one; if that fails the report is not run.
                if (File.Exists(resultsFileName))
                {
                    try
                    {
                        File.Delete(resultsFileName);
                    }
                    catch (Exception e)
                    {
                        ShowError("Konnte Ergebnisdatei " + resultsFileName + " nicht löschen: " + e.Message);
                        return;
                    }
                }

                long trefferAnzahl = 0;
                // ArbitraryQuery writes the rows to the file and returns the row count through
                // trefferAnzahl; success without the file is treated as an error.
                if (Mivenia32.ArbitraryQuery(_sqlAbfrage, resultsFileName, ref trefferAnzahl))
                {
                    if (File.Exists(resultsFileName))
                    {
                        string anzahl = "Es wurden " + trefferAnzahl + " Sätze gefunden.";
                        Logger.Info(anzahl);
                        if (_options.CrossCall)
                        {
                            _streamWriter.Write(File.ReadAllText(resultsFileName, Encoding.Default));
                        }
                        else
                        {
                            Console.WriteLine(anzahl);

                            StringBuilder sb = new StringBuilder();

                            using (var fs = new FileStream(resultsFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            using (var reader = new StreamReader(fs, Encoding.Default))
                            {
                                string zeile;
                                while ((zeile = reader.ReadLine()) != null)
                                {
                                    // Rows are trimmed and joined with line breaks for the file or
                                    // console output below.
                                    zeile = zeile.Trim();
                                    sb.AppendLine(zeile);
                                }
                            }
                            //Ergebnisdatei
                            if (!String.IsNullOrEmpty(_options.ResultsFile) && trefferAnzahl > 0)
                            {
                                // ResultsFile is only written when there are rows; an existing
                                // file is kept unless OverwriteResults is set, and the error does
                                // not stop the run.
                                if (File.Exists(_options.ResultsFile) == true && _options.OverwriteResults == false)
                                {
                                    ShowError("Die Ergenisdatei exsistiert bereits und overwriteResults wurde nicht angebeben!");
                                }
                                else
                                {
                                    // Creates or truncates the file; WriteLine adds one more line
                                    // break after the final row.
                                    using (var writer = new StreamWriter(_options.ResultsFile, false, Encoding.Default))
                                        writer.WriteLine(sb.ToString());

                                    ShowInfo("Ergebnisdatei " + _options.ResultsFile + " gespeichert.");
                                }

                            }
                            else
                            {
                                // With no ResultsFile the rows go to console and log through
                                // ShowInfo; zero hits print nothing beyond the count.
                                if (trefferAnzahl > 0)
                                {
                                    ShowInfo(sb.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        ShowError("Keine Ergebnisse von der Datenbank erhalten!");
                    }
                }
                else
                {
                    ShowError("Datenbankabfrage nicht erfolgreich!");
                }
            }
        }
    }
}
