using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.transfer.core;
using com.mivenia.transfer.tools;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Die Klasse MiveniaImageList stellt die liste aller Bilder dar, welch transferiert werden sollen.
    /// Waehrend des Transfers wird die Klasse von verschiedenen Objekten benutzt. Im Wesentlichen sind dies:
    ///		- die ImageListe in der die Bilder angezeigt werden
    ///		- formatUndEmail zur Formatierung der Bilder in Groesse und Dateityp
    ///	Da es zu diversen informationen ueber die Bilder einem Mapping zwischen dem eigentlichen Bild und der Miniatur
    ///	bedarf gibt, ist Der Inhalt nicht ohne weiteres zugänglich. Vielmehr ist fuer die Kapselung das Objekt 
    ///	MiveniaAccessLayer vorgesehen, zu dem das Objekt das Abstraktionslayer darstellt.
    /// </summary>
    public class MiveniaImageList
    {
        public delegate void ProgressPercentageEvent(int percent, string message);

		// Wird aufgerufen, wenn sich die Anzahl der Bilder in der Liste ändert
		public delegate void CountChangedEvent(int count);

        public delegate bool FormatImage(string pathImage, ref string outPath, string size, string format);

        private static readonly ILog Logger = LogManager.GetLogger(typeof (MiveniaImageList));

        private EmailPartitioner.ProgressPercentageEvent _progressChanged = null;
        private CountChangedEvent _countChanged = null;

        //---------------------------------------
        // constants

        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string ArbeitsVerzeichnisKey = @"TempDir";
        private readonly FormatImage _formatImageMethod;

        private static readonly string[] StandardImageExtensions =
                                             {".jpeg", ".jpg", ".png", ".tif", ".pcx", ".bmp", ".psd", ".gif"};

        private static readonly string[] RawImageExtensions =
                                             {
                                                 ".crw", ".orf", ".nef", ".cr2", ".dng", ".dcr", ".dcs", ".mrw", ".mdc",
                                                 ".pef", ".x3f", ".raf", ".kdc", ".sr2", ".raw", ".srf", ".mef", ".arw",
                                                 ".3fr", ".nrw"
                                             };

        private const string TemporarySubfolderName = "temp";

        //---------------------------------------
        // member

        private readonly List<string> _lstStandardImagesForTransfer = new List<string>();
        private readonly List<string> _lstThumbnails = new List<string>();

        /// <summary>
        /// Liste der Raw-Dateien fuer den Transfer.
        /// </summary>
        private readonly List<string> _lstRawImagesForTransfer = new List<string>();


        /// <summary>
        /// Die formatierten Bilder
        /// </summary>
        private readonly LowerStringList _lstFormattedImages = new LowerStringList();

        private readonly Dictionary<string, string> _mapSurrogatToRaw = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _mapRawToSurrogat = new Dictionary<string, string>();


        /// <summary>
        /// Pfade und Dateinamen zusammen. Die Dateinamen der Thumbs werden hier auf den Original-
        /// dateinamen mit "t" pre gemappt
        /// </summary>
        private readonly Dictionary<string, string> _mapThumbToOriginal = new Dictionary<string, string>();


        /// <summary>
        /// Index des aktuell angezeigten Bildes
        /// </summary>
        private int _imageIndex;

        // Das Verzeichnis, in dem die Bilder abgelegt sind.
        private string _arbeitsVerzeichnis;

        /// <summary>
        /// Die Kommentartextboxen zu Dateinamen
        /// </summary>
        private readonly Dictionary<string, TextBox> _mapPathImage2TextBox = new Dictionary<string, TextBox>();

        private readonly Dictionary<TextBox, string> _mapTextBox2PathImage = new Dictionary<TextBox, string>();

        private long _maxSizeAttachment;

        private int _maxCountImagesInAttachment;

        private string _dateiformat;

        private string _dateigroesse;

        private bool _verschluesseln;
        private bool _signieren;

        private bool _iptcDaten;

        private DlgTransferMain.Farbraum _farbraum;

        // Wenn im Reiter die Originaldateinamen verwendet werden sollen.
        private bool _originalDateinamenVerwenden;

        //Gibt es einen Bilderexport im Mivenia Archiv Format
        private bool _paiExport;

        /// <summary>
        /// Eine Liste von den Dateinamen der Formatierten Bilder, die nicht versandt werden sollen
        /// Genutzt von TransferMain.
        /// </summary>
        private readonly LowerStringList _lstFilesExcludedFromTransfer = new LowerStringList();


        /// <summary>
        /// Zählt die Übertragungsfehler.
        /// </summary>
        private int _countTransmissionErrors;

        /// <summary>
        /// Die Liste aller Dateien, die transferiert werden sollen.
        /// </summary>
        private readonly LowerStringList _lstFilesForTransfer = new LowerStringList();


        //---------------------------------------
        // con- and destructors

        /// <summary>
        /// Der Konstruktor.
        /// </summary>
        /// <param name="delegateFormatImage"></param>
        public MiveniaImageList(FormatImage delegateFormatImage)
        {
            ArbeitsVerzeichnis = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, ArbeitsVerzeichnisKey);
            _formatImageMethod = delegateFormatImage;
            FindFiles();
        }

	    public MiveniaImageList(FormatImage delegateFormatImage, string singleFile)
	    {
			ArbeitsVerzeichnis = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, ArbeitsVerzeichnisKey);
			_formatImageMethod = delegateFormatImage;

		    TakeSingleFile(singleFile);
	    }
		
		public event EmailPartitioner.ProgressPercentageEvent ProgressChanged
        {
            add
            {
                // Removing the handler before adding it stops the same handler from being
                // registered twice.
                if (_progressChanged != null)
                {
                    _progressChanged -= value;
                }
                _progressChanged += value;
            }
            remove
            {
                if (_progressChanged != null)
                {
                    _progressChanged -= value;
                }
            }
        }

        private void OnProgressChanged(int percentage, string message)
        {
            if (_progressChanged != null)
            {
                _progressChanged(percentage, message);
            }
        }

		public event CountChangedEvent CountChanged
		{
			add
			{
				// Same rule as for ProgressChanged: a handler is registered at most once.
				if (_countChanged != null)
				{
					_countChanged -= value;
				}
				_countChanged += value;
			}
			remove
			{
				if (_countChanged != null)
				{
					_countChanged -= value;
				}
			}
		}

		private void OnCountChanged(int count)
		{
			if (_countChanged != null)
			{
				_countChanged(count);
			}
		}

        /// <summary>
        /// Stellt den formatierten arbeitsverzeichnis Ordner zur Verfügung.
        /// </summary>
        public static string TempSubfolderName
        {
            get { return TemporarySubfolderName; }
        }

        /// <summary>
        /// Ausgabe der Größe aller Bilder (ohne Thumbnails) in Humanreadable bytes
        /// </summary>
        public string SizeImagesHumanReadable
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return FileSize(SizeImagesBytes);
                }
            }
        }

        private static string FileSize(long len)
        {
            return string.Format(new FileSizeFormatProvider(), "{0:fs}", len) + " ( " + len + " Bytes )";
        }

        /// <summary>
        /// Ausgabe der Größe aller Bilder (ohne Thumbnails) in Byte
        /// </summary>
        public long SizeImagesBytes
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    long result = 0;
                    foreach (string sx in _lstStandardImagesForTransfer)
                    {
                        if (File.Exists(sx))
                        {
                            FileInfo fi = new FileInfo(sx);
                            result += fi.Length;
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Schließt den angegebenen Dateiname vom Export aus
        /// </summary>
        /// <param name="sx"></param>
        public void ExcludeFileFromTransfer(string sx)
        {
            using (LogManager.GetTracer(Logger))
            {
                string fileNameToExclude = Path.GetFileName(sx);
                if (!_lstFilesExcludedFromTransfer.Contains(fileNameToExclude))
                {
                    _lstFilesExcludedFromTransfer.Add(fileNameToExclude);
                }
            }
        }

        /// <summary>
        /// Löscht die Liste der dynamisch ausgeschlossenen Bilder
        /// </summary>
        public void ClearExcludedImages()
        {
            using (LogManager.GetTracer(Logger))
            {
                _lstFilesExcludedFromTransfer.Clear();
            }
        }

        /// <summary>
        /// Entfernt den angegebenen Dateiname von der Export-Ausschlussliste
        /// </summary>
        /// <param name="sx"></param>
        public void UndoExcludeFileFromTransfer(string sx)
        {
            using (LogManager.GetTracer(Logger))
            {
                string fileNameToExclude = Path.GetFileName(sx);
                if (String.IsNullOrEmpty(fileNameToExclude)) return;
                if (_lstFilesExcludedFromTransfer.Contains(fileNameToExclude))
                {
                    _lstFilesExcludedFromTransfer.Remove(fileNameToExclude);
                }
            }
        }

        /// <summary>
        /// Number of Images that are excluded from Divide (Mail-Export)
        /// </summary>
        public int CountExcluded
        {
            get { return _lstFilesExcludedFromTransfer.Count; }
        }

        /// <summary>
        /// Entfernt die in _lstFilesExcludedFromTransfer vorhandenen Dateien von _lstFilesForTransfer.
        /// Das ist noetig, da im Ausschluss aktuell nur die formatierten Bilder erfasst sind. Somit wird hier der
        /// Ausschluss von Raw- und Thumbnaildaten durchgefuehrt.
        /// </summary>
        public void ExcludeExclusions()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Liste der aus _lstFilesForTransfer zu entfernenden Dateien.
                List<string> fileNamesToRemove = new List<string>();

                // Suche im Exkludiert-Bestand nach Uebereinstimmungen und merke die auszuschliessenden Eintraege
                foreach (string siEx in _lstFilesExcludedFromTransfer)
                {
                    // Entries are stored as bare file names, so the comparison is done on names
                    // only. Only the first transfer file with a matching name is removed per
                    // entry.
                    string sxEx = Path.GetFileName(siEx);

                    if (String.IsNullOrEmpty(sxEx))
                        continue;
                    foreach (string siTr in _lstFilesForTransfer)
                    {
                        string sxTr = Path.GetFileName(siTr);
                        if (String.IsNullOrEmpty(sxTr))
                            continue;

                        if (sxEx == sxTr)
                        {
                            fileNamesToRemove.Add(siTr);
                            break;
                        }
                    }
                }

                // nun die Dateien aus der Export-Dateiliste entfernen
                foreach (string sx in fileNamesToRemove)
                {
                    _lstFilesForTransfer.Remove(sx);
                }
            }
        }

        /// <summary>
        /// Stellt die Anzahl der zu transferierenden Bilder zur Verfügung.
        /// </summary>
        public int Count
        {
            get { return _lstStandardImagesForTransfer.Count; }
        }

        /// <summary>
        /// Liefert die Anzahl der formatierten Bilder.
        /// </summary>
        public int CountFormatted
        {
            get { return _lstFormattedImages.Count; }
        }

        /// <summary>
        /// Liefert die Zahl der zu transferierenden Dateien.
        /// </summary>
        public int CountFilesForTransfer
        {
            get { return FilesForTransfer.Count; }
        }

        /// <summary>
        /// Liefert die Anzahl der Raw Bilder.
        /// </summary>
        public int CountRaw
        {
            get { return _lstRawImagesForTransfer.Count; }
        }

        /// <summary>
        /// Die maximale Packetgröße für die Mailstruktur.
        /// </summary>
        public long MaxSizeAttachment
        {
            get { return _maxSizeAttachment; }
            set { _maxSizeAttachment = value; }
        }

        /// <summary>
        /// Die maximale Bildanzahl pro Mail, die durch die Weboberfläche vorgegeben ist.
        /// </summary>
        public int MaxCountImagesInAttachment
        {
            get { return _maxCountImagesInAttachment; }
            set { _maxCountImagesInAttachment = value; }
        }

        public string Dateiformat
        {
            get { return _dateiformat; }
            set { _dateiformat = value; }
        }

        public string Dateigroesse
        {
            get { return _dateigroesse; }
            set { _dateigroesse = value; }
        }


        public string ArbeitsVerzeichnis
        {
            get { return _arbeitsVerzeichnis; }
            set { _arbeitsVerzeichnis = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public IEnumerable<string> ImagesOriginal
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (string s in _lstStandardImagesForTransfer)
                    {
                        yield return s;
                    }
                }
            }
        }

        public IEnumerable<string> Thumbnails
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (string s in _lstThumbnails)
                    {
                        yield return s;
                    }
                }
            }
        }


        public IEnumerable<string> ImagesFormated
        {
            get
            {
                // Since this is an iterator, the warning and the tracer only run once the caller
                // starts enumerating.
                using (LogManager.GetTracer(Logger))
                {
                    if (_lstFormattedImages.Count == 0)
                    {
                        Logger.Warn("Es gibt keine formatierten Bilder, bitte erst FormatImages aufrufen.");
                    }
                    
                    foreach (string s in _lstFormattedImages)
                    {
                        yield return s;
                        
                    }
                }
            }
        }

        public string ImagesFormattedPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (_lstFormattedImages.Count == 0)
                    {
                        Logger.Warn("Es gibt keine formatierten Bilder, bitte erst FormatImages aufrufen.");
                        return "";
                    }
                    
                    // This assumes all formatted images sit in the same folder, so the folder of
                    // the first one stands for all of them.
                    return System.IO.Path.GetDirectoryName(_lstFormattedImages[0]);
                }
            }
        }


        /// <summary>
        /// Stellt die Funktion Refresh zur Verfügung.
        /// </summary>
        public void Refresh()
        {
            FindFiles();
        }

        /// <summary>
        /// Registriert die zur Datei gehörende Control für den Namen
        /// </summary>
        /// <param name="imagefilename"></param>
        /// <param name="box"></param>
        public void RegisterTextBox(string imagefilename, TextBox box)
        {
            using (LogManager.GetTracer(Logger))
            {
                string filename = System.IO.Path.GetFileName(imagefilename);
                if (String.IsNullOrEmpty(filename))
                {
                    Logger.Warn("Unerwartet leerer Dateiname zu Pfad " + imagefilename);
                    return;
                }

                // Keys are lower-cased so that lookups by file name ignore case. The maps from box
                // to name and from name to box are kept in step.
                filename = filename.ToLower();
                Logger.Info("Registriere zu Datei " + filename + " die Textbox mit Kommentar: " + box.Text);


                _mapPathImage2TextBox[filename] = box;
                _mapTextBox2PathImage[box] = filename;
            }
        }

        public string PathForTextBox(TextBox box)
        {
            if (_mapTextBox2PathImage.ContainsKey(box))
            {
                return _mapTextBox2PathImage[box];    
            }
            return "";
        }

        /// <summary>
        /// Entfernt alle registrierten Mappings
        /// </summary>
        public void UnregisterAllTextBoxes()
        {
            _mapPathImage2TextBox.Clear();
            _mapTextBox2PathImage.Clear();
        }

        /// <summary>
        /// Ermittelt den Kommentar zum angegebenen Bild
        /// </summary>
        /// <param name="imagefilename"></param>
        /// <returns></returns>
        public string GetCommentForImagefilename(string imagefilename)
        {
            using (LogManager.GetTracer(Logger))
            {
                string filename = System.IO.Path.GetFileName(imagefilename);
                if (!string.IsNullOrEmpty(filename))
                {
                    filename = filename.ToLower();
                    if (_mapPathImage2TextBox.ContainsKey(filename))
                    {
                        // The comment is returned with quotes around it. If no box is registered,
                        // the result is an empty string with no quotes.
                        return "\"" + _mapPathImage2TextBox[filename].Text.Trim() + "\"";
                    }
                }
                Logger.Warn("Unerwartet fehlender Kommentar zu Bild " + imagefilename);
                return string.Empty;
            }
        }

        /// <summary>
        /// Löscht die Imagelist.
        /// </summary>
        private void Clear()
        {
            // FilesForTransfer and _lstFormattedImages are also emptied here, so a rescan discards
            // any earlier formatting result. _lstRawImagesForTransfer is cleared as well.
            _lstStandardImagesForTransfer.Clear();

            _lstRawImagesForTransfer.Clear();

            _lstThumbnails.Clear();

            _lstFormattedImages.Clear();

            FilesForTransfer.Clear();

            _mapSurrogatToRaw.Clear();
            _mapRawToSurrogat.Clear();

            _mapThumbToOriginal.Clear();

            _mapPathImage2TextBox.Clear();
            _mapTextBox2PathImage.Clear();
        }

        //----------------------
        // privates 
        //----------------------

        /// <summary>
        /// Die Methode sucht Das Arbeitsverzeichnis nach passenden Dateien ab und legt diese in ListBoxen ab.
        /// </summary>
        private void FindFiles()
        {
            using (LogManager.GetTracer(Logger))
            {
                Clear();
                // This throws if the working folder read from the registry is missing or empty.
                string[] files = System.IO.Directory.GetFiles(ArbeitsVerzeichnis);
                // Originals and thumbnails are paired by index: list them by name, as Windows does.
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                BuildUpList(files);
            }
        }


        private void BuildUpList(IEnumerable<string> files)
        {
            foreach (string sx in files)
            {
                string ext = Path.GetExtension(sx);
                string fileName = Path.GetFileName(sx);
                if (String.IsNullOrEmpty(ext))
                {
                    // Thumbnails have no extension, so they are recognised here by the "tx" prefix
                    // of the file name alone. Files without an extension that do not start this
                    // way are ignored.
                    if (fileName != null && fileName.StartsWith("tx"))
                    {
                        _lstThumbnails.Add(sx);
                    }
                    continue;
                }
                // Dateityp z.B. JPG
                ext = ext.ToLower();
                bool isStandardImage = false;
                foreach (string se in StandardImageExtensions)
                {
                    if (se == ext)
                    {
                        isStandardImage = true;
                        break;
                    }
                }

                if (isStandardImage)
                {
                    // This test is made on the file name, so it matches when the name itself
                    // begins with "tx".
                    if (fileName != null && fileName.StartsWith("tx"))
                    {
                        _lstThumbnails.Add(sx);
                    }
                    else
                    {
                        _lstStandardImagesForTransfer.Add(sx);
                    }
                    continue;
                }

                foreach (string se in RawImageExtensions)
                {
                    if (se == ext)
                    {
                        _lstRawImagesForTransfer.Add(sx);
                        break;
                    }
                }


            }




            // Herausfinden, welche Dateien als Raw zum Stadard einen Link darstellen
            if (_lstRawImagesForTransfer.Count > 0)
            {
                foreach (string img in _lstStandardImagesForTransfer)
                {
                    string rawFile;
                    // A standard image counts as the surrogate of a raw file only when the access
                    // layer names a raw file for it and a raw file of exactly that name, compared
                    // case-sensitively, was found. Both maps are filled so that lookups work in
                    // either direction.
                    if (MiveniaAccessLayer.IsRawImage(img, out rawFile))
                    {
                        foreach (string s in _lstRawImagesForTransfer)
                        {
                            if (Path.GetFileName(s) == rawFile)
                            {
                                _mapSurrogatToRaw[img] = s;
                                _mapRawToSurrogat[s] = img;
                            }
                        }
                    }
                }

            }

            // Thumbnaildateien auf die Originaldatei zurueckmappen
            foreach (string sx in _lstThumbnails)
            {
                string dir = Path.GetDirectoryName(sx);
                if (String.IsNullOrEmpty(dir))
                    continue;
                string tfilename = Path.GetFileName(sx);
                if (String.IsNullOrEmpty(tfilename))
                    continue;
                // A thumbnail name is "t" plus the original name without its extension. Dropping
                // the first character and adding "." gives a prefix that the original path must
                // start with. Example: "dir\tIMG01" yields "dir\IMG01.", which matches
                // "dir\IMG01.jpg". The trailing dot keeps "IMG01" from matching "IMG010.jpg".
                string originalfile = Path.Combine(dir, tfilename.Substring(1)) + ".";
                foreach (string sOrg in _lstStandardImagesForTransfer)
                {
                    if (sOrg.StartsWith(originalfile))
                    {
                        _mapThumbToOriginal[tfilename] = sOrg;
                        break;
                    }
                }
            }


            // Die Anzeige wird am Anfang gestartet
            ImageIndex = 0;

            Logger.Info("Es werden " + _lstStandardImagesForTransfer.Count + " Dateien im Verzeichnis " + ArbeitsVerzeichnis  + " zum Transfer bereitgestellt.");
			// The count reported is the number of thumbnails, not the number of originals.
			OnCountChanged(_lstThumbnails.Count);
    }


	    private void TakeSingleFile(string file)
	    {
			using (LogManager.GetTracer(Logger))
			{
				Clear();
				List<string> files = new List<string> { file };

				// Thumbpath dem Original zuordnen das von der DB verwendet wird
				string origname = Path.GetFileNameWithoutExtension(file);

				string directory = Path.GetDirectoryName(file);
				if (String.IsNullOrEmpty(directory))
					directory = @".\";

				// The thumbnail path is built whether or not the file exists. BuildUpList only
				// files it as a thumbnail when its name starts with "tx".
				string thumbpath = Path.Combine(directory, "t" + origname);
				files.Add(thumbpath);

				string rawFile;
				if ( MiveniaAccessLayer.IsRawImage(file, out rawFile))
				{
					// For a raw image, the ".jpg" surrogate and the raw file are added so that
					// BuildUpList can link them in the same way it does for a full folder scan.
					// The surrogate is not added again when it is the file itself.
					thumbpath = Path.Combine(directory, origname + ".jpg");
					if (!files.Contains(thumbpath, StringComparer.OrdinalIgnoreCase))
						files.Add(thumbpath);

					rawFile = Path.Combine(directory, rawFile);
					files.Add(rawFile);
				}

				BuildUpList(files);
			}
	    }

        public int RemoveAtCurrentPosition()
        {
            // This assumes _lstThumbnails and _lstStandardImagesForTransfer hold entries at the
            // same positions. ImageIndex must be a valid index in both lists, otherwise RemoveAt
            // throws.
            _lstThumbnails.RemoveAt(ImageIndex);
            _lstStandardImagesForTransfer.RemoveAt(ImageIndex);
            // Stepping back one place keeps the index valid when the last entry is removed. When
            // index 0 is removed, the index stays at 0 and now points to what was the next image.
            if (ImageIndex > 0)
            {
                ImageIndex -= 1;
            }
            OnCountChanged(_lstThumbnails.Count);
            return ImageIndex;
        }

        /// <summary>
        /// Ermittelt das Original-Image im Image-Container.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetImageOriginalAtIndex(int index)
        {
            return _lstStandardImagesForTransfer[index];
        }

        /// <summary>
        /// Ermittelt die Thumbnail-Datei im Image-Container.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetThumbnailAtIndex(int index)
        {
            return _lstThumbnails[index];
        }

        /// <summary>
        /// Get Image an der aktuellen Position.
        /// </summary>
        public string ImageOriginalAtCurrentPosition
        {
            get { return _lstStandardImagesForTransfer[ImageIndex]; }
        }

        public bool OriginalDateinamenVerwenden
        {
            get { return _originalDateinamenVerwenden; }
            set { _originalDateinamenVerwenden = value; }
        }
		
        public bool PaiExport
        {
			get { return _paiExport; }
            set { _paiExport = value; }
        }

        public DlgTransferMain.Farbraum Farbraum
        {
            get { return _farbraum; }
            set { _farbraum = value; }
        }

        /// <summary>
        /// Flag, ob Verschlüsselt werden soll
        /// </summary>
        public bool Verschluesseln
        {
            get { return _verschluesseln; }
            set { _verschluesseln = value; }
        }

        /// <summary>
        /// Flag, ob signiert werden soll
        /// </summary>
        public bool Signieren
        {
            get { return _signieren; }
            set { _signieren = value; }
        }

        /// <summary>
        /// Liefert die Liste der zu transferierenden Dateien
        /// </summary>
        public LowerStringList FilesForTransfer
        {
            get { return _lstFilesForTransfer; }
        }

        public bool IPTCDaten
        {
            get { return _iptcDaten; }
            set { _iptcDaten = value; }
        }

        public int CountTransmissionErrors
        {
            get { return _countTransmissionErrors; }
            set { _countTransmissionErrors = value; }
        }

        /// <summary>
        /// Liest das Dateiverzeichnis neu ein
        /// </summary>
        public void ReRead()
        {
            FindFiles();
        }

        /// <summary>
        /// Helpermethode die überprüft, ob das Background-Worker-System zum Abbruch aufgefordert wurde.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private static bool CheckUserCancelation(object sender, CancelEventArgs e)
        {
            // Returns false when the sender is not a BackgroundWorker, so calls from outside a
            // worker are never cancelled.
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }
            return false;
        }

        public string GetOrigFilename(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Falls back to the given name when the access layer has no original name for it.
                string sx = MiveniaAccessLayer.GetImageOrigfileName(name);
                if (String.IsNullOrEmpty(sx))
                    sx = name;
                return sx;
            }
        }

        /// <summary>
        /// Formatiert die Bilder anhand der Optionen.
        /// Wenn mindestens ein Bild verändert wird, dann müssen alle anderen auch gesichert werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void FormatImages(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Arbeitsverzeichnis mit temp am Ende
                string workDir = Path.Combine(_arbeitsVerzeichnis, TempSubfolderName);

                // The temp folder is deleted and recreated on every run. File.Copy is called
                // without overwrite, so any file left over from an earlier run would make it
                // throw.
                if (System.IO.Directory.Exists(workDir))
                {
                    System.IO.Directory.Delete(workDir, true);
				}

				System.IO.Directory.CreateDirectory(workDir);


                int i = 0;
                _lstFormattedImages.Clear();
                FilesForTransfer.Clear();
                foreach (string imagePath in _lstStandardImagesForTransfer)
                {
                    Logger.Info("Formatiere Bild : " + imagePath);
                    bool isRaw = _mapSurrogatToRaw.ContainsKey(imagePath);

                    string orgFileName = Path.GetFileName(imagePath);
                    string orgFileNameWithoutExtension = Path.GetFileNameWithoutExtension(imagePath);

                    if (String.IsNullOrEmpty(orgFileName))
                    {
                        Logger.Error("Problem mit Dateiname zu image: " + imagePath);
                        continue;
                    }

                    // For a pai export the stored names are kept, because the original-name option
                    // is only applied outside pai export.
                    if (_originalDateinamenVerwenden && !_paiExport)
                    {
                        orgFileName = MiveniaAccessLayer.GetImageOrigfileName(orgFileName);
                        orgFileNameWithoutExtension = Path.GetFileNameWithoutExtension(orgFileName);
                    }


                    string outName = Path.Combine(workDir, orgFileName);

                    // Ausgabe des Bildschirmortschrittes
                    i++;
                    // The percentage is computed in float so that integer division does not always
                    // give 0. Example: image 3 of 4 gives 3/4*100 = 75.
                    int progress = (int)((float)i / (float)_lstStandardImagesForTransfer.Count * 100f);
                    OnProgressChanged(progress, "verarbeite Bild " + orgFileName);


                    bool skipFormat = false;
                    if (isRaw)
                    {
                        string rawFileName = Path.GetFileName(_mapSurrogatToRaw[imagePath]);

                        // When a raw image is exported in "original" format, the raw file itself
                        // is sent and no formatting is applied. Size, colour space, signing and
                        // IPTC options only produce a warning.
                        if (_dateiformat.ToLower() == "original")
                        {
                            if (_dateigroesse.ToLower() != "original" || _farbraum != DlgTransferMain.Farbraum.Original || Signieren || IPTCDaten)
							{
                                // raw wird im Original behalten, egal ob formatsauswahl auf Original oder nicht!
	                            if (!_paiExport)
									Logger.Warn("RAW-Bild : " + rawFileName + " wird nicht formatiert / signiert / IPTC Daten geschrieben: Grafische Formatierungen können nicht durchgeführt werden, wenn das Originalformat beibehalten werden soll.");
                            }
                            skipFormat = true;
                        }
						else
						{
							// Surrogat aus dem Raw-Bild in Originalgroesse als JPG bereitstellen
							string surrogatPath = imagePath;
							string rawDir = Path.GetDirectoryName(imagePath);
							if (String.IsNullOrEmpty(rawDir))
							{
								Logger.Error("Rawdir ist leer.");
								// Returning here ends the whole formatting run, not just this
								// image, and the encryption step is skipped as well.
								return;
							}
							if (String.IsNullOrEmpty(rawFileName))
							{
								Logger.Error("rawFile ist leer.");
								return;
							}
							string rawPath = Path.Combine(rawDir, rawFileName);
							// The raw file is first turned into a full-size JPG at the surrogate
							// path, so that the later formatting works from up-to-date pixels.
							if (!_formatImageMethod(rawPath, ref surrogatPath, "Original", "JPG"))
							{
								Logger.Warn("Surrogat " + surrogatPath + " konnte nicht in Originalgröße bereitgestellt werden.");
							}
							else
							{
								Logger.Info("Surrogat " + surrogatPath + " wurde in Originalgröße bereitgestellt.");
							}
						}
					}

                    // Kopierloop: Kopiert aus dem Originalverzeichnis in das TemporaerVerzuecnis
                    if (!KopiereBild(workDir, orgFileName, orgFileNameWithoutExtension, imagePath))
                    {
                        Logger.Warn("Bild " + imagePath + " konnte nicht kopiert werden.");
                    }
                    else
                    {
                        if (!_paiExport && !skipFormat)
                        {
                            if (!_formatImageMethod(imagePath, ref outName, _dateigroesse, _dateiformat))
                            {
                                Logger.Warn("Bild " + imagePath + " konnte nicht formatiert werden.");
                                // A formatting failure skips the cancellation check for this
                                // image. The copied file stays in FilesForTransfer.
                                continue;
                            }
	                        string dir = Path.GetDirectoryName(imagePath);
	                        string newImagePath = orgFileName;
	                        if (!String.IsNullOrEmpty(dir))
	                        {
								newImagePath = Path.Combine(dir, orgFileName);
	                        }

	                        // The name of the copy is compared with the formatter's output name.
	                        // When formatting changed the name, for example the extension, both
	                        // lists are updated to point at the new file.
	                        UpdateImageFormat(newImagePath, outName);
                        }

                        // Cancellation is only checked after an image has been copied
                        // successfully. A failed copy moves on to the next image without checking.
                        if (CheckUserCancelation(sender, e)) return;
                    }

                }

                // Jetzt die Verschluesselung
                if (Verschluesseln)
                {
                    List<string> encryptedFiles = new List<string>();
                    List<string> unencryptedFiles = new List<string>();
                    // Die Verschluesselung stand in VB als ausloger kram in der
                    // Verarbeitungstime. Hier scheint eher die Zeit zu fehlen
                    foreach (string sx in FilesForTransfer)
                    {
                        // Each file is renamed in place to carry the crypt extension and then
                        // encrypted in place, so the unencrypted name no longer exists afterwards.
                        // The encrypted files and their key files are both put back into
                        // FilesForTransfer, with the encrypted files first and the key files
                        // after them.
                        string fileName = sx + Encrypter.CryptExtension;
                        File.Move(sx, fileName);
                        unencryptedFiles.Add(fileName);
                        // EncryptFile returns the path of the key file, which is added to the
                        // transfer list as it stands.
                        encryptedFiles.Add(Encrypter.EncryptFile(fileName, MelviLiaSettings.Instance.DatenPassPhase));
                     }
                    // FilesForTransfer cannot be changed while the foreach above is enumerating
                    // it, so the new names are gathered first and the list is rebuilt only after
                    // the loop has finished.
                    FilesForTransfer.Clear();
                    foreach (string sx in unencryptedFiles)
                    {
                        FilesForTransfer.Add(sx);
                    }
                    foreach (string sx in encryptedFiles)
                    {
                        FilesForTransfer.Add(sx);
                    }

                }
            }
        }

        /// <summary>
        /// Aktualisiert die Liste der formatierten Bilder um eine neue Datei,
        /// wenn das Bild dabei dabei in einen anderen Namen gespeichert wurde
        /// </summary>
        /// <param name="originalImagePath"></param>
        /// <param name="outName"></param>
        private void UpdateImageFormat(string originalImagePath, string outName)
        {
            using (LogManager.GetTracer(Logger))
            {
                string originalFilename = System.IO.Path.GetFileName(originalImagePath);
                if (String.IsNullOrEmpty(originalFilename))
                {
                    Logger.Error("originalImagePath enthält keinen Dateinamen");
                    return;
                }
                string formatedFilename = System.IO.Path.GetFileName(outName);
                if (String.IsNullOrEmpty(formatedFilename))
                {
                    Logger.Error("outName enthält keinen Dateinamen");
                    return;
                }
                if (originalFilename == formatedFilename)
                {
                    return;
                }
                string directory = System.IO.Path.GetDirectoryName(outName);
                if (String.IsNullOrEmpty(directory))
                {
                    Logger.Error("outName hat kein Verzeichnis");
                    return;
                }

                // LowerStringList compares ignoring case, so the paths keep their case.
                string originalFormatedPath = System.IO.Path.Combine(directory, originalFilename);
                string newFormatedPath = System.IO.Path.Combine(directory, formatedFilename);

                if (FilesForTransfer.Contains(originalFormatedPath))
                {
                    FilesForTransfer.Remove(originalFormatedPath);
                    FilesForTransfer.Add(newFormatedPath);
                }
                if (_lstFormattedImages.Contains(originalFormatedPath))
                {
                    _lstFormattedImages.Remove(originalFormatedPath);
                    _lstFormattedImages.Add(newFormatedPath);
                }
            }
        }

        /// <summary>
        /// Kopiert die angegebenen Dateien. Formatiert sie auf Wunsch.
        /// </summary>
        /// <param name="verzeichnisFormatted"></param>
        /// <param name="imageFileName"></param>
        /// <param name="imageFileNameWithoutExtension"></param>
        /// <param name="originalImagePath"></param>
        /// <returns></returns>
        private bool KopiereBild(
            string verzeichnisFormatted,
            string imageFileName,
            string imageFileNameWithoutExtension,
            string originalImagePath)
        {
            using (LogManager.GetTracer(Logger))
            {
                string dir = Path.GetDirectoryName(originalImagePath);
                if (String.IsNullOrEmpty(dir))
                {
                    Logger.Error("Kein Verzeichnis zu " + originalImagePath);
                    return false;
                }

                bool isRaw = _mapSurrogatToRaw.ContainsKey(originalImagePath);
                string thumbOrgPath = Path.Combine(dir, "t" + imageFileNameWithoutExtension);
                string thumbFormPath = Path.Combine(verzeichnisFormatted, "t" + imageFileNameWithoutExtension);
                string formatedFilepath = Path.Combine(verzeichnisFormatted, imageFileName);

                // In this case the raw file is copied in place of the surrogate and becomes the
                // formatted image. For a pai export the branch below copies the raw file instead.
                if (isRaw && _dateiformat.ToLower() == "original" && !_paiExport)
                {
                    // Bei raw im Original kein Image-Kopieren. Eigentlich egal, denn das Original wird eh geschrieben.
                    string rawFilePath =  _mapSurrogatToRaw[originalImagePath];
                    string rawFileName = Path.GetFileName(rawFilePath);
                    if (String.IsNullOrEmpty(rawFileName))
                    {
                        Logger.Error("Kein Verzeichnis zu " + rawFilePath);
                        return false;
                    }
                    string newRawFile = Path.Combine(verzeichnisFormatted, rawFileName);
                    File.Copy(rawFilePath, newRawFile);
                    File.SetAttributes(newRawFile, FileAttributes.Normal);
                    _lstFormattedImages.Add(newRawFile);
                    FilesForTransfer.Add(newRawFile);
                }
                else
                {
                    // Änderung zu 7.11 43647 Export-Format *.crw wird nach *.jpg exportiert falsche Erweiterung ausserdem wird die Format-Groesse nicht ausgewertet
                    // Hier Workaround: Wenn im formatierten Bild die Erweiterung anders ist, diese anpassen

                    string originalImagePathExtension = Path.GetExtension(originalImagePath);
                    string imageAtFormattedDirectoryExtension = Path.GetExtension(formatedFilepath);

                    // When the target name carries a different extension from the source, for
                    // example after the original name was looked up, the copy keeps the source
                    // extension so that the file content and its name agree.
                    if (originalImagePathExtension != imageAtFormattedDirectoryExtension)
                    {
						string fn = Path.GetFileNameWithoutExtension(formatedFilepath);
                        formatedFilepath = Path.Combine(verzeichnisFormatted, fn + originalImagePathExtension);
                    }

                    // ^^^ Ende // Änderung zu 7.11

                    File.Copy(originalImagePath, formatedFilepath);
                    // The attribute is reset so that a read-only source does not leave the copy
                    // read-only, since that would stop later deletion or formatting.
                    File.SetAttributes(formatedFilepath, FileAttributes.Normal);
                    _lstFormattedImages.Add(formatedFilepath);
                    FilesForTransfer.Add(formatedFilepath);
                }

                // A pai export also needs the thumbnail, the raw file if there is one, and the
                // generated pai file. All of these go into FilesForTransfer but not into the
                // formatted list.
                if (_paiExport)
                {
                    // das THumbnail Bild wird fuer die Version 1.0 der pai dateien benötigt
                    File.Copy(thumbOrgPath, thumbFormPath);
                    File.SetAttributes(thumbFormPath, FileAttributes.Normal);
                    FilesForTransfer.Add(thumbFormPath);

                    if (isRaw)
                    {
                        // und fuer die Pai-Datei auch der Raw-Dateipfad der formatierten Bilder
                        string rawFilePath = _mapSurrogatToRaw[originalImagePath];
                        string rawFileName = Path.GetFileName(rawFilePath);
                        if (String.IsNullOrEmpty(rawFileName))
                        {
                            Logger.Error("Kein Verzeichnis zu " + rawFilePath);
                            return false;
                        }
                        string outRawFile = Path.Combine(verzeichnisFormatted, rawFileName);
                        File.Copy(rawFilePath, outRawFile);
                        File.SetAttributes(outRawFile, FileAttributes.Normal);
                        FilesForTransfer.Add(outRawFile);
                    }
                    string file = MiveniaAccessLayer.WritePaiFile(imageFileName, verzeichnisFormatted);
                    FilesForTransfer.Add(file);
                }

                return true;
            }

        }

        /// <summary>
        /// Liefert den Surrogatpfad zum Rawdateinamen zurück, maßgeblich ist der vollständige Arbeitsverzeichnis-gebundene Name
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public string GetSurrogat(string imagePath)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _mapRawToSurrogat.ContainsKey(imagePath) ? _mapRawToSurrogat[imagePath] : String.Empty;
            }
        }


        /// <summary>
        /// Zurückmapping des als übergeben Pfades zum zugehörigen Dateinamen.
        /// </summary>
        /// <param name="normalImagePath"> Imagepfad mit drittem Level für Bildname.bild.xxx  </param>
        /// <returns></returns>
        public string GetRawImage(string normalImagePath)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_mapSurrogatToRaw.ContainsKey(normalImagePath))
                {
                    return _mapSurrogatToRaw[normalImagePath];
                }

                string filename = Path.GetFileName(normalImagePath);
                if (String.IsNullOrEmpty(filename))
                {
                    Logger.Warn("Dateiname zu Pfad ist leer: " + normalImagePath);
                    return String.Empty;
                }
                // The fallback compares the bare file name against the keys. Those keys are full
                // paths from the folder scan, so this only matches keys that have no directory
                // part.
                foreach (string s in _mapSurrogatToRaw.Keys)
                {
                    if (filename.Equals(s, StringComparison.OrdinalIgnoreCase))
                    {
                        return _mapSurrogatToRaw[s];
                    }
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Prueft, ob der angegebene Pfad ein Raw-Bild der Transferliste ist.
        /// </summary>
        /// <param name="imagePath"> Imagepfad mit Level für Bildname.jpg </param>
        /// <returns></returns>
        public bool IsRawImage(string imagePath)
        {
            using (LogManager.GetTracer(Logger))
            {
                // This is an exact, case-sensitive match against the paths found by the scan.
                return !String.IsNullOrEmpty(imagePath) && _lstRawImagesForTransfer.Contains(imagePath);
            }
        }

        public string GetOriginalImageForThumbnail(string thumb)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!String.IsNullOrEmpty(thumb))
                {
                    string fn = System.IO.Path.GetFileName(thumb);
                    if (!String.IsNullOrEmpty(fn) && _mapThumbToOriginal.ContainsKey(fn))
                    {
                        return _mapThumbToOriginal[fn];
                    }

                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Entfernt die Markierungen der Bilder und setzt sie neu
        /// </summary>
        public void MarkItems()
        {
            using (LogManager.GetTracer(Logger))
            {
                MiveniaAccessLayer.MarkierungenEntfernen();
                foreach (string s in _lstStandardImagesForTransfer)
                {
                    MiveniaAccessLayer.Bildmarkieren(s, true);
                }
            }
        }


        /// <summary>
        /// Get Full Original Filerspec to the display path with filename without extension
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public string GetOriginalImage(string imagePath)
        {
            using (LogManager.GetTracer(Logger))
            {
                string name = Path.GetFileNameWithoutExtension(imagePath);
                if (String.IsNullOrEmpty(name))
                {
                    Logger.Warn("Unerwartet leerer Dateiname zu: " + imagePath);
                    return string.Empty;
                }

                foreach (string s in _lstStandardImagesForTransfer)
                {
                    string sn = Path.GetFileNameWithoutExtension(s);
                    // Only the name without extension is compared, ignoring case. If several
                    // images share a name, the first in list order wins.
                    if (name.Equals(sn, StringComparison.OrdinalIgnoreCase))
                        return s;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Eigene Klasse um bequem Zugriff den internen Liste mit Namen in Lower-Schreibweise
        /// zu ermoeglichen
        /// </summary>
        public class LowerStringList : IEnumerable<string>
        {
            private readonly List<string> _lst = new List<string>();

            public void Add(string s)
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (String.IsNullOrEmpty(s))
                    {
                        Logger.Error("Kein string angegeben");
                        return;
                    }

                    // Every entry is stored as given and duplicates are rejected ignoring case, so
                    // the list behaves like a set that ignores case and names existing files.
                    if (Contains(s))
                    {
                        Logger.Warn("String schon in der Liste: " + s);
                        return;
                    }

                    _lst.Add(s);
                }
            }

            public void Remove(string s)
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (String.IsNullOrEmpty(s))
                    {
                        Logger.Error("Kein string angegeben");
                        return;
                    }

                    int index = IndexOf(s);

                    if (index < 0)
                    {
                        Logger.Warn("String nicht in der Liste: " + s);
                        return;
                    }

                    _lst.RemoveAt(index);
                }
            }

            public void Clear()
            {
                _lst.Clear();
            }

            public bool Contains(string s)
            {
                // Throws on null, unlike Add and Remove, which only log.
                return IndexOf(s.ToLower()) >= 0;
            }

            private int IndexOf(string s)
            {
                return _lst.FindIndex(x => String.Equals(x, s, StringComparison.OrdinalIgnoreCase));
            }

            public int Count
            {
                get { return _lst.Count; }
            }

            public string this[int i]
            {
                get { return _lst[i]; }
                // The setter stores the value unchanged, so it skips the lower-casing and the
                // duplicate check.
                set { _lst[i] = value; }
            }

            #region Implementation of IEnumerable

            public IEnumerator<string> GetEnumerator()
            {
                return _lst.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _lst.GetEnumerator();
            }

            #endregion
        }
    }
}
