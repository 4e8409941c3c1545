/*
 * Holds the options of a batch query. The CommandLine library fills them from the arguments
 * through the Option attributes, using the short and long names given. User, password and PQL file
 * are required, so parsing fails without them; every other option stays null or false when it is
 * absent. PqlIndex is nullable, so the consumer can tell an omitted index from a given one.
 */
using CommandLine;

namespace com.mivenia.query.main
{
    /// <summary>
    /// Options of a batch query (QueryConsole): login, the query file and line, its parameters,
    /// the marks and the terms written onto the found pictures, and the report file.
    /// </summary>
    public class QueryCmdLineOptions
    {
        /// <summary>
        /// The short name p belongs to the password, while p1 to p9 are long names only, so -p and
        /// --p1 do not collide.
        /// </summary>
        [Option('u', "user", Required = true, HelpText = "Kennung")]
        public string User { get; set; }

        [Option('p', "password", Required = true, HelpText = "Passwort")]
        public string Password { get; set; }

        [Option('f', "pqlFile", Required = true, HelpText = "PQL-Datei")]
        public string PqlFile { get; set; }

        [Option('i', "pqlIndex", HelpText = "Nummer der Abfrage (Zeile) in der PQL-Datei, Vorgabe 1")]
        public int? PqlIndex { get; set; }

        /// <summary>
        /// The nine query parameters have no short names and are passed as --p1 up to --p9; a
        /// parameter that is not given stays null.
        /// </summary>
        [Option("p1")] public string Parameter1 { get; set; }
        [Option("p2")] public string Parameter2 { get; set; }
        [Option("p3")] public string Parameter3 { get; set; }
        [Option("p4")] public string Parameter4 { get; set; }
        [Option("p5")] public string Parameter5 { get; set; }
        [Option("p6")] public string Parameter6 { get; set; }
        [Option("p7")] public string Parameter7 { get; set; }
        [Option("p8")] public string Parameter8 { get; set; }
        [Option("p9")] public string Parameter9 { get; set; }

        /// <summary>
        /// Boolean options are switches: present on the command line means true, absent means
        /// false.
        /// </summary>
        [Option('X', HelpText = "Markierungen in T_MARKIERUNG, Ausgabe in queryResult.txt")]
        public bool CrossCall { get; set; }

        [Option("keepBefore", HelpText = "Markierungen vor der Abfrage behalten")]
        public bool KeepBefore { get; set; }

        [Option("keepAfter", HelpText = "Markierungen nach der Abfrage behalten")]
        public bool KeepAfter { get; set; }

        /// <summary>
        /// The library does not split these lists; each one arrives as one raw string, with commas
        /// or, for persons, semicolons inside it.
        /// </summary>
        [Option("keywords", HelpText = "Schlagworte, durch Komma getrennt")]
        public string Keywords { get; set; }

        [Option("categories", HelpText = "Kategorien, durch Komma getrennt")]
        public string Categories { get; set; }

        [Option("locations", HelpText = "Orte, durch Komma getrennt")]
        public string Locations { get; set; }

        [Option("persons", HelpText = "Personen als Vorname,Nachname, durch Semikolon getrennt")]
        public string Persons { get; set; }

        [Option("resultsFile", HelpText = "Ergebnisdatei eines Reports")]
        public string ResultsFile { get; set; }

        [Option("overwriteResults", HelpText = "Ergebnisdatei überschreiben")]
        public bool OverwriteResults { get; set; }
    }
}
