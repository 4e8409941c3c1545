/*
 * Spell checking and thesaurus for one locale, built from a Hunspell word list, a MyThes index and
 * data file, and a plain-text user word list. The constructor looks up each file in
 * DictionaryFolders and tolerates missing ones, which leaves the matching features empty. Setting
 * CurrentWord splits the term into words, checks them, derives a form with corrected case and
 * counts the outcome. The other queries (Corrections, WordStems, Meanings, AllSynonyms) all read
 * that current word. Synonyms are found by looking up the lower-cased term in the index and
 * reading its block from the data file at the stored byte offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using WeCantSpell.Hunspell;

namespace com.mivenia.miveniaThesaurus
{
    /// <summary>
    /// Rechtschreibpruefung und Thesaurus fuer eine Sprache (z.B. "de_DE"): das Hunspell-Woerterbuch
    /// (&lt;locale&gt;.aff/.dic), der MyThes-Thesaurus (th_&lt;locale&gt;_v2.idx/.dat) und das
    /// Benutzerwoerterbuch in den mivenia-Dokumenten. Alle Abfragen beziehen sich auf CurrentWord.
    /// </summary>
    public class MiveniaThesaurus : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MiveniaThesaurus));

        /// <summary>
        /// Hier wird nach den Woerterbuechern gesucht: neben dem Programm, dann in den
        /// Verzeichnissen von Hunspell und MyThes.
        /// </summary>
        public static readonly List<string> DictionaryFolders = new List<string>
            { AppDomain.CurrentDomain.BaseDirectory, "/usr/share/hunspell", "/usr/share/mythes" };

        /// <summary>
        /// Serialises the CurrentWord setter, which rewrites the word, the corrected form and the
        /// counters together.
        /// </summary>
        private readonly object _lock = new object();
        private readonly WordList _wordList;
        /// <summary>
        /// Maps each headword, as written in the idx file, to the byte offset of its block in the
        /// dat file.
        /// </summary>
        private readonly Dictionary<string, long> _thesaurusIndex = new Dictionary<string, long>();
        private readonly string _thesaurusFile;
        private readonly string _userDictionaryFile;
        /// <summary>
        /// Uses current-culture comparison, so the set also sorts that way, and the file is written
        /// back in that order.
        /// </summary>
        private readonly SortedSet<string> _userDictionary = new SortedSet<string>(StringComparer.CurrentCulture);

        private string _currentWord = "";
        private bool _isCorrect;
        private string _correctWord;
        private string _currentMeaning = "";
        private string _currentAnnotation = "";

        public MiveniaThesaurus(string locale)
            : this(locale, Io.GetFileNameInMiveniaDocuments("miveniaThesaurusUserDictionary.txt"))
        {
        }

        public MiveniaThesaurus(string locale, string userDictionaryFile)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dic = Find(locale + ".dic");
                // _wordList stays null when the .dic is missing; IsKnown, Corrections and
                // WordStems all check for that.
                if (dic != null)
                    _wordList = WordList.CreateFromFiles(dic);
                else
                    Logger.Error("Kein Wörterbuch gefunden: " + locale + ".dic");

                var idx = Find("th_" + locale + "_v2.idx");
                if (idx != null)
                {
                    // The data file is expected next to the index, with the same name and the .dat
                    // extension.
                    _thesaurusFile = Path.ChangeExtension(idx, ".dat");
                    // idx: Kodierung, Anzahl, dann "wort|byteposition in der .dat"
                    foreach (var line in File.ReadLines(idx, Encoding.UTF8).Skip(2))
                    {
                        // Splitting at the last bar keeps any bars inside the headword. Lines with
                        // no bar after the first character, or with a non-numeric offset, are
                        // skipped, and a repeated headword keeps its last offset.
                        int pos = line.LastIndexOf('|');
                        long offset;
                        if (pos > 0 && long.TryParse(line.Substring(pos + 1), out offset))
                            _thesaurusIndex[line.Substring(0, pos)] = offset;
                    }
                }
                else
                    Logger.Error("Kein Thesaurus gefunden: th_" + locale + "_v2.idx");

                _userDictionaryFile = userDictionaryFile;
                // A missing user file leaves the set empty. Blank lines are dropped, entries are
                // trimmed, and the set discards duplicates.
                if (File.Exists(_userDictionaryFile))
                    foreach (var word in File.ReadAllLines(_userDictionaryFile, Encoding.UTF8))
                        if (word.Trim().Length > 0)
                            _userDictionary.Add(word.Trim());
            }
        }

        private static string Find(string fileName)
        {
            foreach (var folder in DictionaryFolders)
            {
                var path = Path.Combine(folder, fileName);
                if (File.Exists(path))
                    return path;
            }
            return null;
        }

        #region statistics

        public int CountWrong { get; private set; }
        public int CountWrongCase { get; private set; }
        public int CountCorrect { get; private set; }

        public void ClearStatistics()
        {
            CountWrong = CountWrongCase = CountCorrect = 0;
        }

        #endregion

        /// <summary>
        /// Das Wort (oder der Begriff aus mehreren Worten), auf das sich alle Abfragen beziehen.
        /// </summary>
        public string CurrentWord
        {
            get { return _currentWord; }
            set
            {
                lock (_lock)
                {
                    // null becomes the empty string. Words of it yields nothing and All returns
                    // true, so an empty term counts as correct.
                    _currentWord = value ?? "";
                    _correctWord = null;
                    _isCorrect = Words(_currentWord).All(IsKnown);
                    if (!_isCorrect)
                    {
                        // Nur in anderer Gross-/Kleinschreibung bekannt?
                        var words = Words(_currentWord).Select(w => IsKnown(w) ? w : CaseCorrected(w)).ToList();
                        // A corrected form exists only when every unknown word has a known case
                        // variant. For example, "berlin" becomes "Berlin" if only that form is
                        // known.
                        if (words.All(w => w != null))
                        {
                            // Each word is replaced in place, searching case-insensitively from
                            // the end of the previous one, so separators keep their positions. For
                            // example, "haus berlin" with the words "Haus" and "Berlin" finds them
                            // at 0 and 5 and yields "Haus Berlin".
                            var sb = new StringBuilder(_currentWord);
                            int start = 0;
                            foreach (var w in words)
                            {
                                start = IndexOfWord(_currentWord, w, start);
                                sb.Remove(start, w.Length).Insert(start, w);
                                start += w.Length;
                            }
                            _correctWord = sb.ToString();
                        }
                    }
                    // Each assignment counts exactly once: as correct, as wrong only in case, or
                    // as wrong.
                    if (_isCorrect)
                        CountCorrect++;
                    else if (_correctWord != null)
                        CountWrongCase++;
                    else
                        CountWrong++;
                }
            }
        }

        private static int IndexOfWord(string text, string word, int start)
        {
            return text.IndexOf(word, start, StringComparison.CurrentCultureIgnoreCase);
        }

        private static IEnumerable<string> Words(string text)
        {
            // Spaces, tabs, commas, semicolons, slashes and parentheses separate words, and empty
            // pieces between adjacent separators are dropped.
            return text.Split(new[] { ' ', '\t', ',', ';', '/', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private bool IsKnown(string word)
        {
            // The user list is checked first; without a word list, only user entries are known.
            return _userDictionary.Contains(word) || (_wordList != null && _wordList.Check(word));
        }

        private string CaseCorrected(string word)
        {
            var lower = word.ToLower();
            // Tries all lower case, then a capital first letter, then all upper case, skipping the
            // word itself. For "HAUS" the first known of "haus" and "Haus" wins. Words never
            // passes an empty word, so lower[0] exists.
            foreach (var candidate in new[] { lower, char.ToUpper(lower[0]) + lower.Substring(1), word.ToUpper() })
            {
                if (candidate != word && IsKnown(candidate))
                    return candidate;
            }
            return null;
        }

        public bool IsCorrect
        {
            get { return _isCorrect; }
        }

        public bool HasCorrectWord
        {
            get { return _correctWord != null; }
        }

        public string CorrectWord
        {
            get { return _correctWord; }
        }

        /// <summary>
        /// Vorschlaege fuer das erste unbekannte Wort, jeweils in den ganzen Begriff eingesetzt.
        /// </summary>
        public IEnumerable<string> Corrections
        {
            get
            {
                // null means no dictionary is loaded, while an empty list means every word is
                // known.
                if (_wordList == null)
                    return null;
                var wrong = Words(_currentWord).FirstOrDefault(w => !IsKnown(w));
                if (wrong == null)
                    return new string[0];
                // Each suggestion replaces only the first occurrence of the wrong word, found
                // case-sensitively.
                int pos = _currentWord.IndexOf(wrong, StringComparison.Ordinal);
                return _wordList.Suggest(wrong)
                    .Select(s => _currentWord.Substring(0, pos) + s + _currentWord.Substring(pos + wrong.Length))
                    .ToList();
            }
        }

        /// <summary>
        /// Die Wortstaemme der Worte laut Woerterbuch.
        /// </summary>
        public IEnumerable<string> WordStems
        {
            get
            {
                if (_wordList == null)
                    return new string[0];
                // Roots come from CheckDetails; words without a root are left out and duplicates
                // are removed.
                return Words(_currentWord)
                    .Select(w => _wordList.CheckDetails(w).Root)
                    .Where(r => !string.IsNullOrEmpty(r))
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// Die Synonymgruppen des Thesaurus zum Wort: je Gruppe die Begriffe ohne Anmerkungen.
        /// </summary>
        private List<List<string>> Synsets
        {
            get
            {
                var result = new List<List<string>>();
                long offset;
                // The key is the whole trimmed, lower-cased term, so a multi-word term matches
                // only if the index lists it as a headword.
                if (_thesaurusFile == null || !_thesaurusIndex.TryGetValue(_currentWord.Trim().ToLower(), out offset))
                    return result;
                // The data file is opened and closed again for each query; nothing is cached
                // between calls.
                using (var stream = new FileStream(_thesaurusFile, FileMode.Open, FileAccess.Read))
                {
                    stream.Seek(offset, SeekOrigin.Begin);
                    using (var reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        // "wort|n", dann n Zeilen "-|Begriff|Begriff (ugs.)|..."
                        var head = reader.ReadLine() ?? "";
                        int count;
                        // A header without a parseable count leaves count at 0 and yields no
                        // groups, and a file that ends early stops the loop.
                        int.TryParse(head.Substring(head.LastIndexOf('|') + 1), out count);
                        for (int i = 0; i < count; i++)
                        {
                            var line = reader.ReadLine();
                            if (line == null)
                                break;
                            // Skip(1) drops the leading field of each line, so "-|Auto|Wagen
                            // (ugs.)" gives "Auto" and "Wagen (ugs.)".
                            result.Add(line.Split('|').Skip(1).ToList());
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Moves everything inside parentheses, nested ones included, into annotation and returns
        /// the rest trimmed. For example, "Wagen (ugs.)" gives "Wagen" with the annotation
        /// "(ugs.)", and adjacent groups ")(" get a space between them.
        /// </summary>
        private static string WithoutAnnotation(string entry, out string annotation)
        {
            var marks = new StringBuilder();
            var text = new StringBuilder();
            int depth = 0;
            foreach (char c in entry)
            {
                if (c == '(') depth++;
                if (depth > 0) marks.Append(c); else text.Append(c);
                // The depth check keeps a stray ')' outside any group from pushing depth below
                // zero.
                if (c == ')' && depth > 0) depth--;
            }
            annotation = marks.ToString().Replace(")(", ") (");
            return text.ToString().Trim();
        }

        /// <summary>
        /// Der Name einer Bedeutung: ihr erster Begriff, der nicht das Wort selbst ist.
        /// </summary>
        private string MeaningOf(List<string> synset)
        {
            string annotation;
            // Entries that are only an annotation become empty and are dropped; the annotation
            // itself is discarded here.
            var names = synset.Select(s => WithoutAnnotation(s, out annotation)).Where(s => s.Length > 0).ToList();
            // Falls back to the first name, or to the empty string for a group that has no names.
            return names.FirstOrDefault(s => !s.Equals(_currentWord.Trim(), StringComparison.CurrentCultureIgnoreCase))
                   ?? names.FirstOrDefault() ?? "";
        }

        public IEnumerable<string> Meanings
        {
            // Distinct merges groups that share the same name.
            get { return Synsets.Select(MeaningOf).Distinct().ToList(); }
        }

        public string CurrentMeaning
        {
            get { return _currentMeaning; }
        }

        public string CurrentAnnotation
        {
            get { return _currentAnnotation; }
        }

        /// <summary>
        /// Alle Synonyme aller Bedeutungen; waehrend der Aufzaehlung beschreiben CurrentMeaning und
        /// CurrentAnnotation das zuletzt gelieferte Synonym.
        /// </summary>
        public IEnumerable<string> AllSynonyms
        {
            get
            {
                // Lazy: the data file is read only when enumeration starts. CurrentMeaning and
                // CurrentAnnotation hold for the value just yielded, and the word itself is
                // skipped.
                foreach (var synset in Synsets)
                {
                    var meaning = MeaningOf(synset);
                    foreach (var entry in synset)
                    {
                        string annotation;
                        var synonym = WithoutAnnotation(entry, out annotation);
                        if (synonym.Equals(_currentWord.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            continue;
                        _currentMeaning = meaning;
                        _currentAnnotation = annotation;
                        yield return synonym;
                    }
                }
            }
        }

        #region user dictionary

        /// <summary>
        /// Nimmt CurrentWord ins Benutzerwoerterbuch auf und speichert es.
        /// </summary>
        public bool Add()
        {
            using (LogManager.GetTracer(Logger))
            {
                var word = _currentWord.Trim();
                // A blank term is refused without touching the file.
                if (word.Length == 0)
                    return false;
                _userDictionary.Add(word);
                // When saving fails, false is returned, but the word stays in the in-memory set.
                if (!StoreUserDictionary())
                    return false;
                // Reassigning the same word reruns the check, so IsCorrect reflects the new entry;
                // this also counts one more correct word.
                CurrentWord = _currentWord;
                return true;
            }
        }

        public IEnumerable<string> UserDictionaryEntries
        {
            // Returns a new list, so callers cannot change the set through it.
            get { return _userDictionary.ToList(); }
        }

        public void SaveUserDictionary(List<string> words)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Replaces the whole set with the given words, trimmed and without blanks, then
                // writes the set; the save result is not passed on.
                _userDictionary.Clear();
                foreach (var word in words)
                    if (word.Trim().Length > 0)
                        _userDictionary.Add(word.Trim());
                StoreUserDictionary();
            }
        }

        private bool StoreUserDictionary()
        {
            try
            {
                // Creates the folder if needed. A file name with no folder part is written
                // relative to the working directory.
                var folder = Path.GetDirectoryName(_userDictionaryFile);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.WriteAllLines(_userDictionaryFile, _userDictionary, Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Benutzerwörterbuch konnte nicht gespeichert werden: " + ex.Message);
                return false;
            }
        }

        #endregion

        public void Dispose()
        {
            // Only the in-memory index is cleared; the word list and the user set stay as they
            // are.
            _thesaurusIndex.Clear();
        }
    }
}
