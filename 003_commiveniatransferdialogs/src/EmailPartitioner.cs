/*
 * Splits a set of image files into a series of email parts, each with its own attachment list,
 * subject and body text, and reports progress while it runs under a BackgroundWorker. Split walks
 * the image list's files and asks a caller-supplied callback for each image's properties. It hands
 * each file to the current EmailProperties, and when that part refuses the file it ends the part's
 * text and opens a new part. Each EmailProperties enforces a size limit and either collects plain
 * file paths, also capped by a count, or packs the files into one zip archive. ImageList and
 * MethodGetImageProerties must be set before Split, and Portions reads the parts that Split
 * produced.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.transfer.dialogs
{
    public class EmailPartitioner
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(EmailPartitioner));

        public delegate void ProgressPercentageEvent(int percent, string message);
        public delegate void GetImageProperties(string path, List<IImageProperty> lstProperties);

        private ProgressPercentageEvent _progressChanged;
        /// <summary>
        /// Adding removes the handler first and then adds it, so subscribing the same handler twice
        /// still calls it only once per progress report.
        /// </summary>
        public event ProgressPercentageEvent ProgressChanged
        {
            add
            {
                if (_progressChanged != null)
                    _progressChanged -= value;

                _progressChanged += value;

            }
            remove
            {
                if (_progressChanged != null)
                    _progressChanged -= value;
            }
        }



        private void OnProgressChanged(int percentage, string message)
        {
            if (_progressChanged != null)
                _progressChanged(percentage, message);
        }

        /// <summary>
        /// Returns true and sets e.Cancel only when the sender is a BackgroundWorker with a pending
        /// cancellation. Any other sender never cancels.
        /// </summary>
        private static bool CheckUserCancelation(object sender, CancelEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;
            if (backgroundWorker != null && (backgroundWorker.CancellationPending))
            {
                e.Cancel = true;
                return true;
            }
            return false;
        }

        private GetImageProperties _methodGetImageProerties;
        private MiveniaImageList _imageList;
        private bool _useEncryption;

        private long _maxSizeAttachment;
        private int _maxCountImagesInAttachment;
        private bool _zipAttachment;

        private bool _detailsAnzeigen;

        /// <summary>
        /// This stays null until Split runs. Each Split call replaces the list from the previous
        /// run.
        /// </summary>
        private List<EmailProperties> _lstParts;
        private int _countMailsSplitted;

        /// <summary>
        /// Returns false if some file was too large to fit even in an empty part, or if the user
        /// cancelled. Otherwise it returns true. Runs as a DoWork handler, so sender and e come
        /// from the BackgroundWorker.
        /// </summary>
        public bool Split(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var returnValue = true;

                //1. erstelle neue Mail
                _lstParts = new List<EmailProperties>();
                // Each part copies the limits as they are at creation time, plus the image list's
                // formatted path, which is where zip archives are written.
                var currentMail = new EmailProperties(_maxSizeAttachment, _maxCountImagesInAttachment, _zipAttachment, _imageList.ImagesFormattedPath);

                _lstParts.Add(currentMail);
                // Only the first part gets the opening text. Later parts start with null and build
                // their body from the image details onward.
                currentMail.Message = BuildMessageAnfang();

                var lstProperties = new List<IImageProperty>();
                var countLoop = 0;
                foreach (var attachment in _imageList.FilesForTransfer)
                {


                    var fileName = Path.GetFileName(attachment);
                    // One list is reused for every file, so the callback must fill the list it
                    // receives rather than replace it.
                    lstProperties.Clear();
                    _methodGetImageProerties(attachment, lstProperties);

                    var imageMessage = BuildMessage(fileName, lstProperties);

                    // The image's details go into the body of the mail that takes the file.
                    if (!currentMail.AddAttachment(attachment))  //schon zu viele Bilder in der aktuellen Mail
                    {
                        // The full part is not passed to CloseAttachment, because a failed
                        // AddAttachment in zip mode has already closed and listed its archive.
                        currentMail.Message += BuildMessageEnde();

                        //2. neue Mail + Zeuch
                        currentMail = new EmailProperties(_maxSizeAttachment, _maxCountImagesInAttachment, _zipAttachment, _imageList.ImagesFormattedPath);
                        _lstParts.Add(currentMail);
                        // This second attempt is on an empty part, so it fails only when the file
                        // alone breaks the limits. The part then stays in the list with no
                        // attachment and no details for that file.
                        if (!currentMail.AddAttachment(attachment))
                        {
                            Logger.Warn("Bild " + attachment + " konnte nicht verschickt werden, da die Datei zu groß ist.");
                            returnValue = false;
                        }
                        else
                            currentMail.Message += imageMessage;
                    }
                    else
                        currentMail.Message += imageMessage;

                    ++countLoop;

                    // Truncates toward zero. For example, after 1 of 3 files, 1/3*100 = 33.3 gives
                    // 33, and after the third file it gives 100.
                    var percentage =(int) ((float)countLoop / (float)_imageList.CountFilesForTransfer * 100);
                    OnProgressChanged(percentage, "verarbeite Bild " + fileName);

                    // Cancellation is checked after each file. Returning here skips the closing
                    // text, the archive close and the part count, leaving _lstParts partly built.
                    if (CheckUserCancelation(sender, e))
                    {
                        return false;
                    }
                    
                }

                currentMail.Message += BuildMessageEnde();
                // Closing the last part is needed for zip mode to finish its archive and add it to
                // Attachments. In plain mode there is no compressor, so nothing happens.
                currentMail.CloseAttachment();

                _countMailsSplitted = _lstParts.Count;

                var countMail = 1;
                // Subjects are numbered only when there are several parts, for example "(2 / 3)".
                // A single part keeps a null subject.
                if (_lstParts.Count > 1)
                {
                    foreach (var emailProperty in _lstParts)
                    {
                        emailProperty.Subject = "(" + countMail +" / " + _countMailsSplitted + ")";
                        countMail++;
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Builds the Emailanrede setting, a blank line and a fixed intro line.
        /// </summary>
        private static string BuildMessageAnfang()
        {
            var message = new StringBuilder();
            message.AppendLine(MelviLiaSettings.Instance.Emailanrede);
            message.AppendLine("");
            message.AppendLine("anbei Details zu den angehängten Bildern: ");

            return message.ToString();
        }

        /// <summary>
        /// Adds a blank line and then the EmailGrussFloskel and EmailAbsender settings, each on its
        /// own line.
        /// </summary>
        private static string BuildMessageEnde()
        {
            var message = new StringBuilder();
            message.AppendLine("");
            message.AppendLine(MelviLiaSettings.Instance.EmailGrussFloskel);
            message.AppendLine(MelviLiaSettings.Instance.EmailAbsender);
            return message.ToString();
        }

        /// <summary>
        /// Builds a blank line, a header with the file name, one line per property formatted as
        /// "Section - Name : Content " and a trailing blank line. An empty property list leaves
        /// only the header and the blank lines.
        /// </summary>
        private static string BuildMessage(string fileName, IEnumerable<IImageProperty> lst)
        {
            var message = new StringBuilder();
            message.AppendLine("");
            message.AppendLine("Informationen zu " + fileName +":");
            foreach (var imageProperty in lst)
            {
                message.Append(imageProperty.Section + " - " + imageProperty.Name + " : " + imageProperty.Content + " ");
                message.AppendLine("");
                
            }

            message.AppendLine("");
            return message.ToString();
        }


        /// <summary>
        /// Lazily enumerates the parts from the last Split. Before any Split, _lstParts is null and
        /// enumerating throws.
        /// </summary>
        public IEnumerable<EmailProperties> Portions
        {
            get
            {
                foreach (var emailProperties in _lstParts)
                {
                    yield return emailProperties;
                }
            }
        }

        public class EmailProperties
        {
            /// <summary>
            /// Static and shared by all instances, so the numbers keep rising across Split runs for
            /// the life of the process.
            /// </summary>
            private static int _instanceCounter;

            private readonly List<string> _lstAttachments = new List<string>();
            /// <summary>
            /// Only plain mode updates this value, so in zip mode ToString reports 0 bytes.
            /// </summary>
            private long _sizeBytes;
            private int _countAttachments;

            private readonly long _maxSizeAttachment;
            private readonly int _maxCountImagesInAttachment;
            private readonly bool _zipAttachment;

            private string _subject;
            private string _message;

            private readonly string _attachmentpath;

            private Compressor _compressor;

            public EmailProperties(long maxSizeAttachment, int maxCountImagesInAttachment, 
                                    bool zipAttachment, string attachmentPath)
            {
                _instanceCounter++;
                _attachmentpath = attachmentPath;
                _maxSizeAttachment = maxSizeAttachment;
                _maxCountImagesInAttachment = maxCountImagesInAttachment;
                _zipAttachment = zipAttachment;
            }

            /// <summary>
            /// Only zip mode has a compressor to close. Its archive path becomes the part's single
            /// attachment.
            /// </summary>
            public void CloseAttachment()
            {
                if (_compressor != null)
                {
                    _compressor.Close();
                    Attachments.Add(_compressor.DestinationPath);
                }
            }

            /// <summary>
            /// Returns false when the file does not fit. With zip on, a false result has already
            /// closed the archive and, if it holds files, listed it as an attachment, so the caller
            /// must not call CloseAttachment on such an instance afterwards.
            /// </summary>
            public bool AddAttachment(string attachment)
            {
                var fileInfo = new FileInfo(attachment);

                // The archive is opened on the first file, and its name uses the counter's value
                // at that moment. Split calls this right after constructing a part, so that value
                // is the new part's own number.
                if (CountAttachments == 0 && _zipAttachment)
                    _compressor = new Compressor(Path.Combine(_attachmentpath,"Bilder_" + _instanceCounter + ".zip"));

                if (_zipAttachment)
                {
                    // Zip mode checks only size, using decimal megabytes and a strict less-than.
                    // With a limit of 10, the compressor's Size plus the file length must stay
                    // below 10,000,000. The image count limit does not apply here.
                    if (_compressor.Size + fileInfo.Length < _maxSizeAttachment * 1000 * 1000)
                    {
                        CountAttachments++;
                        _compressor.AddFile(attachment);
                        return true;
                    }
                    // An archive that never took a file is dropped rather than listed. A non-empty
                    // archive is listed as this part's attachment, and the part then takes no more
                    // files.
                    _compressor.Close();
                    if (CountAttachments == 0)
                        _compressor = null;
                    else
                        Attachments.Add(_compressor.DestinationPath);
                }
                else
                {
                    // Plain mode uses binary megabytes and also caps the count. With a limit of 10
                    // and a count of 5, a file is accepted while the total stays under 10,485,760
                    // bytes and the part holds fewer than 5 files.
                    if ((_sizeBytes + fileInfo.Length < _maxSizeAttachment * 1024 * 1024) && (CountAttachments + 1 <= _maxCountImagesInAttachment))
                    {
                        CountAttachments++;
                        _sizeBytes += fileInfo.Length;
                        Attachments.Add(attachment);
                        return true;
                    }
                }

                return false;
            }


            public string Subject
            {
                get { return _subject; }
                set { _subject = value; }
            }

            public string Message
            {
                get { return _message; }
                set { _message = value; }
            }

            public List<string> Attachments
            {
                get { return _lstAttachments; }
            }

            public int CountAttachments
            {
                get { return _countAttachments; }
                set { _countAttachments = value; }
            }



            public override string ToString()
            {
                return CountAttachments + " Attachments, " + _sizeBytes + " Bytes";
            }
        }


        #region wraper

        public long MaxSizeAttachment
        {
            get { return _maxSizeAttachment; }
            set { _maxSizeAttachment = value; }
        }

        public int MaxCountImagesInAttachment
        {
            get { return _maxCountImagesInAttachment; }
            set { _maxCountImagesInAttachment = value; }
        }

        public bool ZIPAttachment
        {
            get { return _zipAttachment; }
            set { _zipAttachment = value; }
        }

        public bool DetailsAnzeigen
        {
            get { return _detailsAnzeigen; }
            set { _detailsAnzeigen = value; }
        }


        /// <summary>
        /// Split overwrites this with the number of parts it built, so a value set from outside
        /// lasts only until the next full run.
        /// </summary>
        public int CountMailsSplitted
        {
            get { return _countMailsSplitted; }
            set { _countMailsSplitted = value; }
        }

        public MiveniaImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        public GetImageProperties MethodGetImageProerties
        {
            get { return _methodGetImageProerties; }
            set { _methodGetImageProerties = value; }
        }

        public bool UseEncryption
        {
            get { return _useEncryption; }
            set { _useEncryption = value; }
        }

        #endregion

    }


}
