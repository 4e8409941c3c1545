using System;
using System.Collections.Generic;
using com.mivenia.framework.common.logging;
using Microsoft.Win32;

namespace com.mivenia.framework.common
{
    public class StringManipulation
    {
        private static readonly ILog Logger = LogManager.GetLogger( typeof( StringManipulation ) );

        /// <summary>
        /// check email address neither for len nor special chars
        /// </summary>
        /// <remarks>
        /// Tested against:
        ///		email@address.com
        ///		5email@address.com
        ///		email@5address.com
        ///		email5@address.com
        ///		email@address.de
        ///		email@address.ru
        ///		email@address.co.uk
        ///		email@address.info
        ///		email@address.museum
        ///		#email@address.com
        ///		!email@address.com
        ///		'email@address.com
        ///		email@5address.de
        ///		5email@address.de
        ///		email5@address.de
        /// </remarks>
        /// <param name="address">email address to check</param>
        /// <returns>true if valid address</returns>
        /// 
        public static bool CheckEmailAddress(string address)
        {
            return CheckEmailAddress(address, true);
        }
        /// <summary>
        /// Runs the same checks as the one-argument overload; logErrors only controls whether the
        /// failing step is logged as a warning.
        /// </summary>
        public static bool CheckEmailAddress(string address, bool logErrors)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Stays false on null or empty input, and on any failed step; nothing is logged
                // for null or empty.
                bool retValue = false;

                if (!string.IsNullOrEmpty(address))
                {
                    if (address.Contains("@"))
                    {
                        string[] address1 = address.Split('@');
                        // Split on a string that contains '@' always gives at least two elements,
                        // so index 1 is safe here; an empty part means '@' was first or last.
                        if ((address1[0].Length > 0) && (address1[1].Length > 0))
                        {
                            string domainPart = address1[1];
                            if (domainPart.Contains("."))
                            {
                                // The first and the last dot-separated label decide: for
                                // "mail.example.co.uk" the labels "mail" and "uk".
                                string[] domainPart1 = domainPart.Split('.');
                                string topLevelDomain = domainPart1[domainPart1.Length - 1];
                                // Both the first domain label and the top level domain must have at
                                // least two characters, so "a.com" and "address.c" fail.
                                if (domainPart1[0].Length > 1 && topLevelDomain.Length > 1)
                                {
                                    // The top level domain may have up to 4 characters ("info" passes,
                                    // "museum" fails), although the warning text says 3.
                                    if (topLevelDomain.Length <= 4)
                                    {
                                        retValue = true;
                                    }
                                    else if (logErrors)
                                        Logger.Warn("Emailaddress check failed: top level domain length needs to be <=3");
                                }
                                else if (logErrors)
                                    Logger.Warn("Emailaddress check failed: domain is wrong");
                            }
                            else if (logErrors)
                                Logger.Warn("Emailaddress check failed: address does not conatain '.'");
                        }
                        else if (logErrors)
                            Logger.Warn("Emailaddress check failed: '@' at wrong position");
                    }
                    else if (logErrors)
                        Logger.Warn("Emailaddress check failed: address does not contain '@'");
                }
                return retValue;
            }
        }

        /// <summary>
        /// Builds the date plus hour and minute, without seconds, for use in filters.
        /// </summary>
        public static string ToFilterDateTimeString(DateTime dt)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The result depends on the current culture's short date format, and hour and
                // minute are not zero-padded, so 9:05 becomes "9:5".
                string retValue = dt.ToShortDateString() + " " + dt.Hour + ":" + dt.Minute;

                return retValue;
            }
        }

        /// <summary>
        /// Expects a non-null name; null throws at the first Replace. Logs the input and the result
        /// at Info level.
        /// </summary>
        static public string UmwandlungFuerDateisystem( string filename )
        {
            using ( LogManager.GetTracer( Logger ) ) 
            {
                // Each listed character becomes '_'; the dot is replaced as well, so an extension
                // passed in is merged into the name ("a.txt" becomes "a_txt").
                string dateiname = filename.Replace( ' '  , '_' );
                dateiname = dateiname.Replace( '!'  , '_' );
                dateiname = dateiname.Replace( ':'  , '_' );
                dateiname = dateiname.Replace( '\\' , '_' );
                dateiname = dateiname.Replace( '/'  , '_' );
                dateiname = dateiname.Replace( '?'  , '_' );
                dateiname = dateiname.Replace( '~'  , '_' );
                dateiname = dateiname.Replace( '+'  , '_' );
                dateiname = dateiname.Replace( '>'  , '_' );
                dateiname = dateiname.Replace( '<'  , '_' );
                dateiname = dateiname.Replace( '|'  , '_' );
                dateiname = dateiname.Replace( '.'  , '_' );
                dateiname = dateiname.Replace( '-'  , '_' );
                // Quote, CR and LF go through the string overload of Replace; the result is the
                // same as with the char overload.
                dateiname = dateiname.Replace( "\"" , "_" );
                dateiname = dateiname.Replace( "\r" , "_" );
                dateiname = dateiname.Replace( "\n" , "_" );
                dateiname = dateiname.Replace( '´'  , '_' );
                dateiname = dateiname.Replace( '`'  , '_' );
                dateiname = dateiname.Replace( '\'' , '_' );

                // One pass only: "__" is replaced left to right without rescanning, so three
                // underscores in a row become "__", not "_".
                dateiname = dateiname.Replace( "__" , "_" );

                Logger.InfoFormat( "Filename {0} was converted to {1}", filename, dateiname );

                return dateiname; 
            }
        }

        /// <summary>
        /// Returns "" for null. Input and output are logged at Info level, so the full text ends up
        /// in the log.
        /// </summary>
        static public string EntferneUmlauteUndSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string tmp = "";
                if (msg != null)
                {
                    // The newline is swapped first for the two-character text backslash-n, so the
                    // later steps never see a line break; a lone "\r" or "\n" that does not match
                    // Environment.NewLine stays.
                    tmp = msg.Replace(Environment.NewLine, "\\n");
                    // Umlauts are replaced before ß; the two steps touch different characters, so
                    // the order does not change the result.
                    tmp = EntferneUmlaute(tmp);
                    tmp = EntferneSonderzeichen(tmp);
                }


                Logger.InfoFormat("String {0} was converted to {1}", msg, tmp);

                return tmp;
            }
        }

        /// <summary>
        /// Like the method above but keeps umlauts; only the newline and the steps in
        /// EntferneSonderzeichen are applied.
        /// </summary>
        static public string EntferneSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string tmp = "";
                if (msg != null)
                {
                    tmp = msg.Replace(Environment.NewLine, "\\n");
                    tmp = EntferneSonderzeichen(tmp);
                }

                Logger.InfoFormat("String {0} was converted to {1}", msg, tmp);

                return tmp;
            }
        }
        /// <summary>
        /// Returns "" for null.
        /// </summary>
        static public string EntferneUmlaute(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string tmp = "";
                if (msg != null)
                {
                    // Non-breaking spaces are removed, not turned into normal spaces; the second
                    // identical call finds nothing left to replace.
                    tmp = msg.Replace("\u00A0", "");
                    tmp = tmp.Replace("\u00A0", "");
                    tmp = tmp.Replace("ä", "ae");
                    tmp = tmp.Replace("Ä", "Ae");
                    tmp = tmp.Replace("ö", "oe");
                    tmp = tmp.Replace("Ö", "Oe");
                    // Only ä, ö, ü and their capitals are mapped; ß is handled in
                    // EntferneSonderzeichen, so callers wanting both must call both.
                    tmp = tmp.Replace("Ü", "Ue");
                    tmp = tmp.Replace("ü", "ue");
                }

                Logger.InfoFormat("String {0} was converted to {1}", msg, tmp);

                return tmp;
            }
        }

        /// <summary>
        /// Removes non-breaking spaces and turns ß into "ss"; there is no capital ß mapping.
        /// Returns "" for null.
        /// </summary>
        static public string EntferneSonderzeichen(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string tmp = "";
                if (msg != null)
                {
                    tmp = msg.Replace("\u00A0", "");
                    tmp = tmp.Replace("\u00A0", "");
                    tmp = tmp.Replace("ß", "ss");
                }

                Logger.InfoFormat("String {0} was converted to {1}", msg, tmp);

                return tmp;
            }
        }
    }

    /// <summary>
    /// Helper class for querying and storing the client specific configurations from/to the windows registry
    /// Makes strings encryption and reading/writing of other primitive values easier.
    /// </summary>
    public class RegistryAccessor
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryAccessor));

        /// <summary>
        /// reads a string from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns></returns>
        public static string HKLMReadString(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKLMReadString(section, key, "", false);
            }
        }
        /// <summary>
        /// reads a string from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="encrypted">if set decrypts the string</param>
        /// <returns>string read from registry key or if not exists empty string</returns>
        public static string HKLMReadString(string section, string key, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKLMReadString(section, key, "", encrypted);
            }
        }

        /// <summary>
        /// reads a string from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>string read from registry or default value</returns>
        public static string HKLMReadString(string section, string key, string defaultvalue, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retValue = ReadString(Registry.LocalMachine, section, key, encrypted);
                // An empty stored string is replaced by the default just like a missing one, so ""
                // cannot be stored and read back as a distinct value.
                return (string.IsNullOrEmpty(retValue)) ? defaultvalue : retValue;
            }
        }

        /// <summary>
        /// reads a string from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>string read from registry or default value</returns>
        public static string HKLMReadString(string section, string key, string defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retValue = ReadString(Registry.LocalMachine, section, key, false);
                return (string.IsNullOrEmpty(retValue)) ? defaultvalue : retValue;
            }
        }

        /// <summary>
        /// reads a integer value from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns>integer read from registry key or if not exists 0</returns>
        public static int HKLMReadInt(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKLMReadInt(section, key, 0);
            }
        }

        /// <summary>
        /// Reads a uint with 0 as the default.
        /// </summary>
        public static uint HKLMReadUInt(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKLMReadUint(section, key, 0);
            }
        }

        /// <summary>
        /// reads a integer value from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>integer read from registry key or if not exists default value</returns>
        public static int HKLMReadInt(string section, string key, int defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string readstring = ReadString(Registry.LocalMachine, section, key, false);
                // A stored text that is not a number is passed to Converter; only a missing or
                // empty value falls back to the default.
                return (string.IsNullOrEmpty(readstring)) ? defaultvalue : Converter.ConvertFrom<int>(readstring);
            }
        }

        public static uint HKLMReadUint(string section, string key, uint defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string readstring = ReadString(Registry.LocalMachine, section, key, false);
                return (string.IsNullOrEmpty(readstring)) ? defaultvalue : Converter.ConvertFrom<uint>(readstring);
            }
        }

        /// <summary>
        /// reads a bool value from registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns>bool read from registry key or if not exists false</returns>
        public static bool HKLMReadBool(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKLMReadBool(section, key, false);
            }
        }

        /// <summary>
        /// Reads a bool from the stored text, giving defaultvalue when the value is missing or
        /// empty.
        /// </summary>
        public static bool HKLMReadBool(string section, string key, bool defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string readstring = ReadString(Registry.LocalMachine, section, key, false);
                return (string.IsNullOrEmpty(readstring)) ? defaultvalue : Converter.ConvertFrom<bool>(readstring);
            }
        }

        /// <summary>
        /// reads a integer value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns>integer read from registry key or if not exists 0</returns>
        public static int HKCUReadInt(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKCUReadInt(section, key, 0);
            }
        }

        /// <summary>
        /// reads a integer value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>integer read from registry key or if not exists default value</returns>
        public static int HKCUReadInt(string section, string key, int defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string readstring = ReadString(Registry.CurrentUser, section, key, false);
                return (string.IsNullOrEmpty(readstring)) ? defaultvalue : Converter.ConvertFrom<int>(readstring);
            }
        }

        /// <summary>
        /// reads a bool value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns>bool read from registry key or if not exists false</returns>
        public static bool HKCUReadBool(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKCUReadBool(section, key, false);
            }
        }

        /// <summary>
        /// reads a bool value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>bool read from registry key or if not exists default value</returns>
        public static bool HKCUReadBool(string section, string key, bool defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string readstring = ReadString(Registry.CurrentUser, section, key, false);
                return (string.IsNullOrEmpty(readstring)) ? defaultvalue : Converter.ConvertFrom<bool>(readstring);
            }
        }

        /// <summary>
        /// reads a string value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="encrypted">if set decrypts the string</param>
        /// <returns>string read from registry key or if not exists empty string</returns>
        public static string HKCUReadString(string section, string key, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKCUReadString(section, key, "", encrypted);
            }
        }

        /// <summary>
        /// reads a string value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>string read from registry or default value</returns>
        public static string HKCUReadString(string section, string key, string defaultvalue, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retValue = ReadString(Registry.CurrentUser, section, key, encrypted);
                return (string.IsNullOrEmpty(retValue)) ? defaultvalue : retValue;
            }
        }

        /// <summary>
        /// reads a string value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <param name="defaultvalue">value that should be returned if key not found</param>
        /// <returns>string read from registry or default value</returns>
        public static string HKCUReadString(string section, string key, string defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retValue = ReadString(Registry.CurrentUser, section, key, false);
                return (string.IsNullOrEmpty(retValue)) ? defaultvalue : retValue;
            }
        }

        /// <summary>
        /// reads a string value from registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="key">registry key value to read</param>
        /// <returns>string read from registry or empty string</returns>
        public static string HKCUReadString(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retValue = ReadString(Registry.CurrentUser, section, key, false);
                // Always gives "" rather than null when the value is missing, empty or not a
                // string.
                return (string.IsNullOrEmpty(retValue)) ? "" : retValue;
            }
        }

        /// <summary>
        /// Dictionary aller key-value Paare
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <returns>Dictionary alle Keys und Values in der Klasse</returns>
        public static IEnumerable<KeyValuePair<string, string>> HKCUReadValues(string section)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Because this is an iterator, nothing runs and no tracer starts until the caller
                // begins enumerating.
                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, false))
                {
                    if (masterKey != null)
                    {
                        foreach (string value in masterKey.GetValueNames())
                        {
                            yield return new KeyValuePair<string, string>(value, masterKey.GetValue(value) as string);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// returns a list with all exisitng numbered values, e.g. Last_1 to Last_20, until one is missing 
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="prefix">prefix for registry key value to read, e.g. "Last_" for "Last_1"</param>
        /// <returns></returns>
        public static IEnumerable<string> HKCUReadNumberedValues(string section, string prefix)
        {
            using (LogManager.GetTracer(Logger))
            {
                return HKCUReadNumberedValues(section, prefix, 0);
            }
        }

        /// <summary>
        /// returns a list with numbered values, e.g. Last_1 to Last_20, until one is missing or maxCount is reached
        /// </summary>
        /// <param name="section">registry section(folder) to read</param>
        /// <param name="prefix">prefix for registry key value to read, e.g. "Last_" for "Last_1"</param>
        /// <param name="maxCount">maximum count of key value pairs to be read; if 0, all consecutive values are read</param>
        /// <returns></returns>
        public static IEnumerable<string> HKCUReadNumberedValues(string section, string prefix, int maxCount)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Returns an empty list, never null, when the section does not exist.
                List<string> values = new List<string>();

                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, false))
                {
                    if (masterKey != null)
                    {
                        // With maxCount set, numbers are read from maxCount down to 1 and gaps are
                        // skipped, so the list is in reverse order, e.g. Last_3, Last_1 when
                        // Last_2 is missing.
                        if (maxCount > 0)
                        {
                            for (int valueCount = maxCount; valueCount > 0; valueCount--)
                            {
                                string value = masterKey.GetValue(prefix + valueCount) as string;
                                if (value != null)
                                {
                                    values.Add(value);
                                }
                            }
                        }
                        else
                        {
                            // With maxCount 0 or less, reading starts at prefix+1 and stops at the
                            // first missing number, so a gap hides every later value.
                            int valueCount = 0;
                            while (true)
                            {
                                valueCount++;
                                string value = masterKey.GetValue(prefix + valueCount) as string;
                                if (value == null) break;
                                values.Add(value);
                            }
                        }
                    }
                }

                return values;
            }
        }

        /// <summary>
        /// writes bool to registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">bool that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKLMWrite(string section, string key, bool value)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The written text comes from Converter; the read side parses it back with
                // ConvertFrom<bool>, so both must agree on the format.
                string writestring = Converter.ConvertToString<string>(value);
                return WriteString(Registry.LocalMachine, section, key, writestring, false);
            }
        }

        /// <summary>
        /// writes integer to registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">integer that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKLMWrite(string section, string key, int value)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The int is written as text and read back by HKLMReadInt through
                // ConvertFrom<int>.
                string writestring = Converter.ConvertToString<string>(value);
                return WriteString(Registry.LocalMachine, section, key, writestring, false);
            }
        }

        /// <summary>
        /// writes string to registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">string that should be written to key</param>
        /// <param name="encrypted">if set the string will be encrypted before storing it</param>
        /// <returns>true if success</returns>
        public static bool HKLMWrite(string section, string key, string value, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WriteString(Registry.LocalMachine, section, key, value, encrypted);
            }
        }

        /// <summary>
        /// writes string to registry key at HKLM
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">string that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKLMWrite(string section, string key, string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WriteString(Registry.LocalMachine, section, key, value, false);
            }
        }

        /// <summary>
        /// writes bool to registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">bool that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKCUWrite(string section, string key, bool value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string writestring = Converter.ConvertToString<bool>(value);
                return WriteString(Registry.CurrentUser, section, key, writestring, false);
            }
        }

        /// <summary>
        /// writes integer to registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">integer that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKCUWrite(string section, string key, int value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string writestring = Converter.ConvertToString<string>(value);
                return WriteString(Registry.CurrentUser, section, key, writestring, false);
            }
        }

        /// <summary>
        /// writes string to registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">string that should be written to key</param>
        /// <param name="encrypted">if set the string will be encrypted before storing it</param>
        /// <returns>true if success</returns>
        public static bool HKCUWrite(string section, string key, string value, bool encrypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WriteString(Registry.CurrentUser, section, key, value, encrypted);
            }
        }

        /// <summary>
        /// writes string to registry key at HKCU
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="key">registry key value to write</param>
        /// <param name="value">string that should be written to key</param>
        /// <returns>true if success</returns>
        public static bool HKCUWrite(string section, string key, string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WriteString(Registry.CurrentUser, section, key, value, false);
            }
        }

        /// <summary>
        /// Creates the section under HKCU, or opens it if it already exists; the returned key is
        /// not kept.
        /// </summary>
        public static void HKCUCreateKey(string section)
        {
            using (LogManager.GetTracer(Logger))
            {
                Registry.CurrentUser.CreateSubKey(section);
            }
        }

        /// <summary>
        /// deletes numbered key value pairs from the registry
        /// </summary>
        /// <param name="section">registry section(folder) to write</param>
        /// <param name="prefix">prefix for registry key values to delete</param>
        /// <param name="maxCount">maximum count of key value pairs to be deleted</param>
        public static void HKCUDeleteNumberedValues(string section, string prefix, int maxCount)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, true))
                {
                    if (masterKey != null)
                    {
                        // Deletes prefix+1 up to prefix+maxCount; missing values are ignored
                        // because of the false flag. Nothing is deleted when maxCount is 0 or
                        // less, or when the section is missing.
                        for (int valueCount = 1; valueCount <= maxCount; valueCount++)
                        {
                            masterKey.DeleteValue(prefix + valueCount, false);
                        }
                    }
                }
            }
        }

        #region Worker functions

        /// <summary>
        /// Returns null when the value exists but is not a string (e.g. a DWORD), the stored string
        /// otherwise, and "" when the key is missing or reading fails; callers treat null and ""
        /// alike as not found.
        /// </summary>
        static private string ReadString(RegistryKey machineOrUser, string section, string key, bool crypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    using (RegistryKey masterKey = machineOrUser.OpenSubKey(section, false))
                    {
                        if (masterKey != null)
                        {
                            string retString = masterKey.GetValue(key) as string;
                            // Empty values are returned as they are, without decryption.
                            if (!string.IsNullOrEmpty(retString))
                            {
                                if (crypted)
                                {
                                    // A decryption failure is caught below and gives "", so a
                                    // wrongly flagged or damaged value looks like a missing one.
                                    retString = Crypter.Instance.DecryptString(retString);
                                }
                            }
                            return retString;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Failed to read registry key " + key + " from " + section + ": " + e.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Opens the section for writing but never creates it; a missing section logs an error and
        /// returns false. HKCUCreateKey can create it beforehand.
        /// </summary>
        static private bool WriteString(RegistryKey machineOrUser, string section, string key, string value, bool crypted)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    using (RegistryKey masterKey = machineOrUser.OpenSubKey(section, true))
                    {
                        if (masterKey != null)
                        {
                            string towrite = value;
                            if (crypted)
                            {
                                towrite = Crypter.Instance.EncryptString(towrite);
                            }
                            // SetValue with a string writes a REG_SZ value, so ints and bools are
                            // stored as text and read back by parsing.
                            masterKey.SetValue(key, towrite);
                            return true;
                        }
                        else
                        {
                            Logger.Error("Failed to write registry key " + key + " from " + section + ": masterKey = null");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors such as missing write rights on HKLM are logged and turned into false
                    // instead of thrown.
                    Logger.Error("Failed to write registry key " + key + " from " + section + ": " + e.Message);
                }
                return false;
            }
        }

        #endregion
    }
}
