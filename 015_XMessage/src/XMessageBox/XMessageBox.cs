/*
 * Replaces the WinForms MessageBox and keeps a registry of suppressed messages whose stored answer
 * can be returned instead of showing a dialog. Keys built in code join the base64 gzip form of the
 * caption, MapSeparator, and the base64 gzip form of the trimmed first message line. Four
 * dictionaries share that key and hold the stored result, the buttons, the icon name and the
 * compressed full text. SuppressMessage, LoadSuppressedMessages and ReSuppressMessage fill or
 * update the maps; the Get* lookups read them; StoreSuppressedMessages writes them in the line
 * format Load parses, and CountChanged reports the result map's size after changes. The Show and
 * Create overloads only supply defaults and forward to XMessageBoxForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace com.mivenia.framework.common.ui.XMessageBox
{
    /// <summary>
    ///   Represents a replacement for the standard MessageBox recognizing similar calls with parameters
    /// </summary>
    public class XMessageBox
    {
        /// <summary>
        /// A MessageTopic consists out of a Caption and a message first line and can identify suppressed messages
        /// </summary>
        public struct MessageTopic
        {
            /// <summary>
            /// Stores a caption and first message line as given; SuppressedMessages fills the same
            /// two fields through an object initializer instead.
            /// </summary>
            public MessageTopic(string topic, string message)
            {
                Topic = topic;
                Message = message;
            }

            /// <summary>
            /// Caption half of a suppression key, in readable form when the instance comes from
            /// SuppressedMessages.
            /// </summary>
            public string Topic;

            /// <summary>
            /// First-message-line half of the key, also readable when built by SuppressedMessages.
            /// </summary>
            public string Message;
        }

        /// <summary>
        /// called when the number of suppressed messages changes
        /// </summary>
        public delegate void CountSuppressedMessagesChangedEvent(int count);

        /// <summary>
        /// Backing delegate for CountChanged; null means no handler is subscribed, which
        /// OnCountChanged checks before invoking.
        /// </summary>
        private static CountSuppressedMessagesChangedEvent _countChanged;

        /// <summary>
        /// if a message delegate is set this method can be used to
        /// show a manage messages context menu item
        /// </summary>
        public static event CountSuppressedMessagesChangedEvent CountChanged
        {
            // Removing the handler before adding it keeps one registration per handler, so
            // subscribing handler h twice still leaves an invocation list of just h and each count
            // change calls h once.
            add
            {
                if (_countChanged != null)
                {
                    _countChanged -= value;
                }

                // Combining with a null delegate gives the handler alone, so the first
                // subscription needs no special case.
                _countChanged += value;
            }
            // Unsubscribing a handler that was never added leaves the invocation list unchanged.
            remove
            {
                if (_countChanged != null)
                {
                    _countChanged -= value;
                }
            }
        }

        /// <summary>
        /// Called after Load, SuppressMessage, ReSuppressMessage, UnSuppressMessage and
        /// UnSuppressAllMessages; handlers run synchronously on the calling thread before those
        /// methods return.
        /// </summary>
        private static void OnCountChanged(int count)
        {
            if (_countChanged != null)
            {
                // The count passed is the number of keys in the result map, the one map that
                // defines which messages are suppressed.
                _countChanged(count);
            }
        }

        /// <summary>
        /// char to separate caption from message first line
        /// </summary>
        public static readonly char MapSeparator = '|';

        /// <summary>
        /// char to separate key from values in storage file
        /// </summary>
        public static readonly char FileSeparator = '~';


        /// <summary>
        /// Picks German or English captions in TranslateButtonText; set once per process in the
        /// static constructor, so a later culture change is not seen.
        /// </summary>
        private static readonly bool IsGermanSystem;

        static XMessageBox()
        {
            // The two-letter name for German is "de", so a German installation yields true, while
            // "en" or "fr" yields false.
            IsGermanSystem = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.Contains("de");
        }

        /// <summary>
        /// takes a string and returns a base64 compressed string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CompressString(string text)
        {
            // The UTF-8 byte count, not the character count, is what sizes the decompression
            // buffer later; for example "Größe" is 5 characters but 7 bytes.
            var bytes = System.Text.Encoding.UTF8.GetBytes(text);
            // The memory stream collects the gzip output and is read back after the gzip stream is
            // disposed.
            var mso = new MemoryStream();
            // leaveOpen is true so disposing the GZipStream flushes its final block without
            // closing mso, which is still read below.
            using (var gs = new GZipStream(mso, CompressionMode.Compress, true))
            {
                gs.Write(bytes, 0, bytes.Length);
            }
            // Rewind so the read below starts at the first compressed byte.
            mso.Position = 0;
            // The buffer is sized to exactly the compressed length written above.
            var result = new byte[mso.Length];
            mso.Read(result, 0, result.Length);
            // Output layout is 4 header bytes holding the uncompressed length, then the gzip data.
            var output = new byte[result.Length + 4];
            Buffer.BlockCopy(result, 0, output, 4, result.Length);
            // BitConverter uses the machine's byte order; on a little-endian machine a 3-byte
            // input gives the header 03 00 00 00, and DecompressString reads it back with the same
            // order.
            Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, output, 0, 4);

            // Base64 uses only letters, digits, '+', '/' and '=', so the result never contains
            // MapSeparator or FileSeparator; that is what lets keys be split on '|' and file lines
            // on '~' without escaping.
            return Convert.ToBase64String(output);
        }


        /// <summary>
        /// takes a base64 string and returns the uncompressed string
        /// </summary>
        /// <param name="compressedText"></param>
        /// <returns></returns>
        public static string DecompressString(string compressedText)
        {
            // Expects the format CompressString produces; text that is not valid base64 makes
            // FromBase64String throw a FormatException.
            byte[] compressdata = Convert.FromBase64String(compressedText);

            using (var ms = new MemoryStream())
            {
                // The first 4 bytes give the uncompressed byte count, read in the same byte order
                // CompressString wrote it.
                int size = BitConverter.ToInt32(compressdata, 0);
                // Copies only the gzip payload, skipping the 4-byte header, into a stream the
                // decompressor can read from its start.
                ms.Write(compressdata, 4, compressdata.Length - 4);
                // Sized from the header so the buffer matches the original UTF-8 byte length.
                var result = new byte[size];
                // Writing left the position at the end; without rewinding the decompressor would
                // find no data.
                ms.Position = 0;
                // The gzip stream owns ms here and closes it on dispose, before the outer using
                // disposes it again.
                using (var gs = new GZipStream(ms, CompressionMode.Decompress))
                {
                    gs.Read(result, 0, result.Length);
                }
                // Decodes with UTF-8 to match the encoding CompressString used.
                return System.Text.Encoding.UTF8.GetString(result);
            }
        }

        /// <summary>
        /// Width limit stored as a fraction of the screen and exposed as a percentage by MaxWidth.
        /// </summary>
        private static double _maxWidthFactor = 0.6; // 60%

        /// <summary>
        /// Height limit as a fraction, exposed as a percentage by MaxHeight.
        /// </summary>
        private static double _maxHeightFactor = 0.8; // 80%

        /// <summary>
        /// Default font for message text; replaceable through the Font property for all later
        /// boxes.
        /// </summary>
        private static Font _font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Empty until set through HelpUrl.
        /// </summary>
        private static string _helpUrl = string.Empty;

        /// <summary>
        /// Null until set through the ShowHelpDelegate property.
        /// </summary>
        private static ShowHelpDelegate _showHelpDelegate;

        #region Suppressed messages

        /// <summary>
        /// Master map of the registry: its keys decide what counts as suppressed, what
        /// StoreSuppressedMessages writes and what SuppressedMessages lists, and its Count is what
        /// CountChanged reports.
        /// </summary>
        private static readonly Dictionary<string, MessageResult> SuppressedMessageBoxesToReturnValue = new Dictionary<string, MessageResult>();

        /// <summary>
        /// Parallel map with the same keys, holding the buttons the suppressed box had.
        /// </summary>
        private static readonly Dictionary<string, MessageBoxButtons> SuppressedMessageBoxesToMessageBoxButtons = new Dictionary<string, MessageBoxButtons>();

        /// <summary>
        /// Parallel map holding the full message compressed with CompressString; GetMessageText
        /// decompresses it.
        /// </summary>
        private static readonly Dictionary<string, string> SuppressedMessageBoxesToMessage = new Dictionary<string, string>();

        /// <summary>
        /// Parallel map holding the icon as a name string such as "Warning", which GetMessageIcon
        /// turns back into a MessageBoxIcon.
        /// </summary>
        private static readonly Dictionary<string, string> SuppressedMessageBoxesToIcon = new Dictionary<string, string>();

        /// <summary>
        /// Loads a list of suppressed message boxes with the specified icon, buttons and default values
        /// </summary>
        /// <param name="filename">File containing the data, separated with a ~ character. Each entry is on a seperate line.</param>
        /// <remarks>
        /// <para>
        /// Each line in the file must be of the following structure:
        /// [Key]~[Message result]~[Message Box Buttons]~[Icon]~[Compressed message]
        /// where the key is the compressed caption and the compressed first message line separated by a | character
        /// </para>
        /// <para>
        /// Icon List Values: Asterisk, Error, Exclamation, Hand, Information, None, Question, Stop, Warning
        /// </para>
        /// <para>
        /// Message Box Button List Values: AbortRetryIgnore, OK, OKCancel, RetryCancel, YesNo, YesNoCancel
        /// </para>
        /// </remarks>
        public static void LoadSuppressedMessages(string filename)
        {
            // A missing file leaves the maps as they are, but the current count is still reported
            // at the end.
            if (File.Exists(filename))
            {
                // Entries already in memory are not cleared, so loading merges the file into them.
                using (TextReader reader = new StreamReader(filename))
                {
                    while (true)
                    {
                        var line = reader.ReadLine();
                        // ReadLine returns null only at end of file; an empty line is not null and
                        // goes on to be split.
                        if (line == null) break;

                        // A line with fewer than five '~'-separated fields, an empty line
                        // included, makes the parts indexing below throw IndexOutOfRangeException;
                        // fields after the fifth are ignored.
                        var parts = line.Split(FileSeparator);
                        // Assigning by indexer lets a later line with the same key overwrite an
                        // earlier one instead of throwing as Add would.
                        SuppressedMessageBoxesToReturnValue[parts[0]] = Converter.ConvertFrom<MessageResult>(parts[1]);
                        SuppressedMessageBoxesToMessageBoxButtons[parts[0]] = Converter.ConvertFrom<MessageBoxButtons>(parts[2]);
                        // The icon stays a name string and the message stays compressed, exactly
                        // as SuppressMessage keeps them.
                        SuppressedMessageBoxesToIcon[parts[0]] = (parts[3]);
                        // All four maps get the key from the same line, which
                        // StoreSuppressedMessages relies on when it indexes them.
                        SuppressedMessageBoxesToMessage[parts[0]] = (parts[4]);
                    }
                }
            }

            // Reported once, after the whole file has been read.
            OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
        }

        /// <summary>
        /// Saves all suppressed messages with MessageResult, buttons and message to the given filename for later retrieval via LoadSuppressedMessages
        /// </summary>
        /// <param name="filename"></param>
        public static void StoreSuppressedMessages(string filename)
        {
            // Open the file and replace any existing settings
            using (TextWriter writer = new StreamWriter(filename))
            {
                // read all messages wich have corresponding icons, buttons and
                // caption body and store to disk
                foreach (var key in SuppressedMessageBoxesToReturnValue.Keys)
                {
                    // Fields are written in the order LoadSuppressedMessages reads them: key,
                    // result, buttons, icon, compressed message. Values are turned into text by
                    // string concatenation, so MessageBoxButtons is written as its name. Every key
                    // of the result map must also be in the other three maps, or their indexers
                    // throw KeyNotFoundException.
                    writer.WriteLine(key + FileSeparator +
                              SuppressedMessageBoxesToReturnValue[key] + FileSeparator +
                              SuppressedMessageBoxesToMessageBoxButtons[key] + FileSeparator +
                              SuppressedMessageBoxesToIcon[key] + FileSeparator +
                              SuppressedMessageBoxesToMessage[key]);
                }
            }
        }

        /// <summary>
        /// add caption and first message line to suppressed message manager - will
        /// return <paramref name="storedResult"/> result next time
        /// </summary>
        public static void SuppressMessage(string caption, string message, MessageResult storedResult, MessageBoxButtons availableButtons, string msgBoxIcon)
        {
            // split message and get first line
            var lines = message.Split('\n');

            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(lines[0].Trim());

            // compress message
            var comMessage = CompressString(message);

            // create key
            var key = comCaption + MapSeparator + comMessageFirstLine;

            // store key, message result, buttons and message
            SuppressedMessageBoxesToReturnValue[key] = storedResult;
            // All four maps get the same key, keeping them in step for StoreSuppressedMessages and
            // the Get* lookups. The key uses the trimmed first line: "Disk full\r\nRetry?" splits
            // to "Disk full\r", which trims to "Disk full". GetMessageResult and the other Get*
            // methods must be passed that trimmed line, while GetDialogResultOfSuppressedMessage
            // and UnSuppressMessage derive it from the full message the same way.
            SuppressedMessageBoxesToMessageBoxButtons[key] = availableButtons;
            // The full text, not only the first line, is stored compressed so GetMessageText can
            // return it.
            SuppressedMessageBoxesToMessage[key] = comMessage;
            // The icon is kept as the caller's string; GetMessageIcon maps it back and treats
            // unknown names as None.
            SuppressedMessageBoxesToIcon[key] = msgBoxIcon;

            // Suppressing the same caption and first line again overwrites the entry, so the count
            // only rises for a new key.
            OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
        }

        /// <summary>
        /// add caption and first message line to suppressed message manager - this method
        /// only updates the result value
        /// </summary>
        public static void ReSuppressMessage(string caption, string messageFirstLine, MessageResult storedResult)
        {
            // compress caption and messageFirstLine
            var comCaption = CompressString(caption);
            // No split or trim happens here: the caller passes the first line itself, and it must
            // equal the trimmed line the key was built from, or nothing is updated.
            var comMessageFirstLine = CompressString(messageFirstLine);

            // create key
            var key = comCaption + MapSeparator + comMessageFirstLine;

            // override message result
            if (SuppressedMessageBoxesToReturnValue.ContainsKey(key))
            {
                // Only the result changes; buttons, icon and text stay as stored, and an unknown
                // key is ignored rather than added.
                SuppressedMessageBoxesToReturnValue[key] = storedResult;
            }

            // Raised even though this method never changes the count.
            OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
        }

        /// <summary>
        /// Searches the dictionary for the given message, and when it was
        /// 'Never show this message' -ed it sets this message result
        /// (without the user having to see the message dialog)
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="message"></param>
        /// <param name="result"></param>
        public static bool GetDialogResultOfSuppressedMessage(string caption, string message, out DialogResult result)
        {
            // split message and get first line
            var lines = message.Split('\n');

            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(lines[0].Trim());

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // Same key rule as SuppressMessage, so a full message whose later lines differ still
            // matches as long as caption and trimmed first line are unchanged.
            if (SuppressedMessageBoxesToReturnValue.ContainsKey(key))
            {
                // Converter.ConvertTo turns the stored MessageResult into the DialogResult the
                // caller returns in place of showing the box.
                result = Converter.ConvertTo<DialogResult>(SuppressedMessageBoxesToReturnValue[key]);
                return true;
            }

            // On a miss the out value must still be set, so it is OK, and false tells the caller
            // to show the dialog.
            result = DialogResult.OK;
            return false;
        }

        /// <summary>
        /// retrieves the message result of the given message
        /// </summary>
        public static MessageResult GetMessageResult(string caption, string messageFirstLine)
        {
            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(messageFirstLine);

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // Throws KeyNotFoundException if the message is not suppressed; check with
            // GetDialogResultOfSuppressedMessage or SuppressedMessages first.
            return SuppressedMessageBoxesToReturnValue[key];
        }

        /// <summary>
        /// retrieves the message buttons of the given message
        /// </summary>
        public static MessageBoxButtons GetMessageButtons(string caption, string messageFirstLine)
        {
            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(messageFirstLine);

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // Same key rule, and the same exception for an unknown key, as GetMessageResult.
            return SuppressedMessageBoxesToMessageBoxButtons[key];
        }

        /// <summary>
        /// retrieves the message text of the given message
        /// </summary>
        public static string GetMessageText(string caption, string messageFirstLine)
        {
            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(messageFirstLine);

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // The indexer throws KeyNotFoundException for an unknown key.
            string message = SuppressedMessageBoxesToMessage[key];
            // Null or empty stored values are returned unchanged instead of being passed to
            // DecompressString.
            if (!string.IsNullOrEmpty(message))
            {
                message = DecompressString(message);
            }
            return message;
        }

        /// <summary>
        /// retrieves the message icon of the given message
        /// </summary>
        public static MessageBoxIcon GetMessageIcon(string caption, string messageFirstLine)
        {
            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(messageFirstLine);

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // get suppressed message box
            string icon = SuppressedMessageBoxesToIcon[key];

            // Several names give one value: Error, Hand and Stop give Hand; Information and
            // Asterisk give Asterisk; Warning and Exclamation give Exclamation. In the
            // MessageBoxIcon enum these names share values, so the choice changes nothing visible.
            switch (icon)
            {
                case "Asterisk":
                    return MessageBoxIcon.Asterisk;
                case "Error":
                    return MessageBoxIcon.Hand;
                case "Exclamation":
                    return MessageBoxIcon.Exclamation;
                case "Hand":
                    return MessageBoxIcon.Hand;
                case "Information":
                    return MessageBoxIcon.Asterisk;
                case "None":
                    return MessageBoxIcon.None;
                case "Question":
                    return MessageBoxIcon.Question;
                case "Stop":
                    return MessageBoxIcon.Hand;
                case "Warning":
                    return MessageBoxIcon.Exclamation;
                // Any other string gives no icon; in C# a null string in a switch also lands here.
                default:
                    return MessageBoxIcon.None;
            }
        }

        /// <summary>
        /// removes all suppressed messages
        /// </summary>
        public static void UnSuppressAllMessages()
        {
            // Only the result map is cleared; since the count, StoreSuppressedMessages and
            // SuppressedMessages all enumerate its keys, all three see an empty registry
            // afterwards.
            SuppressedMessageBoxesToReturnValue.Clear();
            // Zero is passed directly because the result map was just emptied.
            OnCountChanged(0);
        }

        /// <summary>
        /// removes the suppressed message with given caption and first message line
        /// </summary>
        public static void UnSuppressMessage(string caption, string message)
        {
            // split message and get first line
            var lines = message.Split('\n');

            // compress caption
            var comCaption = CompressString(caption);

            // compress first message line
            var comMessageFirstLine = CompressString(lines[0].Trim());

            // create key
            string key = comCaption + MapSeparator + comMessageFirstLine;

            // Removing the key from all four maps keeps them in step; an unknown key changes
            // nothing.
            if (SuppressedMessageBoxesToReturnValue.ContainsKey(key))
            {
                SuppressedMessageBoxesToReturnValue.Remove(key);
                SuppressedMessageBoxesToIcon.Remove(key);
                SuppressedMessageBoxesToMessage.Remove(key);
                SuppressedMessageBoxesToMessageBoxButtons.Remove(key);
            }
            // Reported even when no entry was removed.
            OnCountChanged(SuppressedMessageBoxesToReturnValue.Count);
        }

        /// <summary>
        /// Returns the decompressed caption and first message line of all suppressed messages
        /// </summary>
        public static List<MessageTopic> SuppressedMessages
        {
            get
            {
                // A new list is built on every read, so changing it does not touch the registry.
                var result = new List<MessageTopic>();
                foreach (string key in SuppressedMessageBoxesToReturnValue.Keys)
                {
                    // Base64 never contains '|', so each key built in code splits into exactly the
                    // caption part and the first-line part, both decompressed below.
                    var messageTopic = key.Split(MapSeparator);
                    var message = new MessageTopic
                    {
                        Topic = DecompressString(messageTopic[0]),
                        Message = DecompressString(messageTopic[1])
                    };

                    result.Add(message);

                }
                return result;
            }
        }
        #endregion

        #region Translation of buttons

        /// <summary>
        /// returns the translated button captions
        /// </summary>
        public static string TranslateButtonText(ButtonText buttonTextIndex)
        {
            // The enum value is used as an array index: value N picks caption N, so the ButtonText
            // order must match the order of both caption arrays.
            if (IsGermanSystem)
            {
                return XMessageBoxForm.DeButtonCaptions[Convert.ToInt32(buttonTextIndex)];
            }
            
            return XMessageBoxForm.EnButtonCaptions[Convert.ToInt32(buttonTextIndex)];
        }
 
        #endregion

        #region propeties
        /// <summary>
        /// the max width of the box with regards to the screen resolution (20-100)
        /// </summary>
        public static int MaxWidth
        {
            // Rounding matters: setting 29 stores 0.29, and 0.29 * 100 is 28.999999999999996 in
            // double, which a plain cast would turn into 28.
            get { return (int)Math.Round(_maxWidthFactor * 100); }
            set
            {
                // Values outside 20 to 100 are ignored, leaving the previous limit; dividing by
                // 100.0 avoids integer division, which would turn every value below 100 into 0.
                if ((value >= 20) && (value <= 100))
                {
                    _maxWidthFactor = value / 100.0;
                }
            }
        }
        /// <summary>
        /// the max height of the box with regards to the screen resolution (20-100)
        /// </summary>
        public static int MaxHeight
        {
            // Same percentage conversion as MaxWidth; the default 0.8 reads as 80.
            get { return (int)Math.Round(_maxHeightFactor * 100); }
            set
            {
                // Same 20 to 100 check as MaxWidth; out-of-range values are ignored.
                if ((value >= 20) && (value <= 100))
                {
                    _maxHeightFactor = value / 100.0;
                }
            }
        }
        /// <summary>
        /// font used for message text
        /// </summary>
        public static Font Font
        {
            get { return _font; }
            // Static, so the new font applies to every box created afterwards, not just one.
            set { _font = value; }
        }

        /// <summary>
        /// URL used for Help button
        /// </summary>
        public static string HelpUrl
        {
            get { return _helpUrl; }
            // Stored as given, with no format check.
            set { _helpUrl = value; }
        }

        /// <summary>
        /// delegate used to show help
        /// </summary>
        public static ShowHelpDelegate ShowHelpDelegate
        {
            get { return _showHelpDelegate; }
            // Static like the other settings, so one delegate serves every box.
            set { _showHelpDelegate = value; }
        }

        #endregion

        #region static method show overloads

        /// <summary>
        /// Unlike the other overloads without showMessageManager, this one passes true and an empty
        /// help link to the eight-argument ShowForm.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, true, string.Empty);
        }

        /// <summary>
        /// A null owner is forwarded unchanged; the caller decides whether the message manager is
        /// offered.
        /// </summary>
        public static DialogResult Show(string text, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        /// <summary>
        /// The help link is forwarded as given; buttons stay OK and there is no icon.
        /// </summary>
        public static DialogResult Show(string text, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        /// <summary>
        /// Create overloads mirror Show but return the form from XMessageBoxForm.Create instead of
        /// a DialogResult, and take no showMessageManager or help link.
        /// </summary>
        public static XMessageBoxForm Create(string text)
        {
            return XMessageBoxForm.Create(null, text, string.Empty,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Owner overloads without showMessageManager call the six-argument ShowForm, leaving those
        /// two options to it.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// An empty help link is passed when the caller gives none.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, string.Empty,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text)
        {
            return XMessageBoxForm.Create(owner, text, string.Empty,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }



        /// <summary>
        /// Caption overloads keep OK buttons, no icon and Button1 as the default button.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption)
        {
            return XMessageBoxForm.Create(null, text, caption,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Same defaults as the caption-only overload, now with an owner window.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption)
        {
            return XMessageBoxForm.Create(owner, text, caption,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }



        /// <summary>
        /// From here the buttons argument is forwarded; the icon stays None and Button1 stays the
        /// default.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.Create(null, text, caption,
                                   buttons,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Owner variant of the buttons overload with the same defaults.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return XMessageBoxForm.Create(owner, text, caption,
                                   buttons,
                                   MessageBoxIcon.None,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// The icon argument is now forwarded as given; Button1 stays the default.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.Create(null, text, caption,
                                   buttons,
                                   icon,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Owner variant of the icon overload with the same default button.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1, showMessageManager, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     MessageBoxDefaultButton.Button1, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return XMessageBoxForm.Create(owner, text, caption,
                                   buttons,
                                   icon,
                                   MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Every argument is forwarded unchanged; nothing is defaulted except the owner, which is
        /// null.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton, showMessageManager, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(null, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton, showMessageManager, helpLink);
        }

        public static XMessageBoxForm Create(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.Create(null, text, caption,
                                   buttons,
                                   icon,
                                   defaultButton);
        }

        /// <summary>
        /// Fully specified overload with owner, using the six-argument ShowForm.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton, showMessageManager, string.Empty);
        }

        /// <summary>
        /// Most complete overload: owner, manager flag and help link all come from the caller.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool showMessageManager, string helpLink)
        {
            return XMessageBoxForm.ShowForm(owner, text, caption,
                                     buttons,
                                     icon,
                                     defaultButton, showMessageManager, helpLink);
        }

        /// <summary>
        /// Create counterpart of the full overload, without the manager flag and help link.
        /// </summary>
        public static XMessageBoxForm Create(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return XMessageBoxForm.Create(owner, text, caption,
                                   buttons,
                                   icon,
                                   defaultButton);
        }
        #endregion
    }
}
