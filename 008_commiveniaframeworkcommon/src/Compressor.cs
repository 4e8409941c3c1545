using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using com.mivenia.framework.common.logging;
using ICSharpCode.SharpZipLib.Zip;

namespace com.mivenia.framework.common
{
    #region Event delegates

    public delegate void CompressionFileCompressedEvent(string path);

    public delegate void CompressionFileDeCompressedEvent(string path);

    #endregion

    /// <summary>
    ///   Provides the service for compressing and decompressing zip files.  Uses mostly the SharpZipLib to provide the Services.
    /// </summary>
    public class Compressor : IDisposable
    {
        #region Fields

        private readonly string _destinationPath;
        private int _countFiles;
        private ZipOutputStream _outputStream;

        #endregion

        #region Events

        /// <summary>
        /// This event is raised when a file is compressed successfully.
        /// </summary>
        public static event CompressionFileCompressedEvent CompressionFileCompressed;

        /// <summary>
        /// This event is raised when a file was succesfully decompressed.
        /// </summary>
        public static event CompressionFileDeCompressedEvent CompressionFileDeCompressed;

        /// <summary>
        /// This event is raised when a file is compressed successfully.
        /// </summary>
        /// <param name="filename">The filename.</param>
        private static void OnCompressionFileCompressed(string filename)
        {
            if (CompressionFileCompressed != null)
                CompressionFileCompressed(filename);
        }

        /// <summary>
        /// This event is raised when a file is decompressed successfully.
        /// </summary>
        /// <param name="filename">The filename.</param>
        private static void OnCompressionFileDeCompressed(string filename)
        {
            if (CompressionFileDeCompressed != null)
                CompressionFileDeCompressed(filename);
        }

        #endregion

        #region Utility


        /// <summary>
        /// Checkes whether the user has clicked the cancel button in the progress bar. (Only applies when the Compression/Decompression methods are used by the progress bar version).
        /// </summary>
        /// <param name="sender">The object which is the evaluble progress bar.</param>
        /// <param name="e">The event args including the cancelation property.</param>
        /// <returns>True, if the user has clicked the cancel button.</returns>
        private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
        {
            //Preconditions
            if (sender == null || e == null)
                return false;

            BackgroundWorker bgw = sender as BackgroundWorker;
            if (bgw != null && bgw.CancellationPending)
            {
                // Setting Cancel tells the BackgroundWorker that the work ended because of
                // cancellation.
                e.Cancel = true;
                return true;
            }
            return false;
        }

        #endregion

        #region Logging

        private static readonly ILog Logger = LogManager.GetLogger(typeof (Compressor));

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructs a new compressor.  The destination path is the file that will be used as a zip file for the compression.
        /// </summary>
        /// <param name="destinationPath">The destination path.</param>
        public Compressor(string destinationPath)
        {
            _destinationPath = destinationPath;
            _countFiles = 0;
        }


        /// <summary>
        /// Closes this zip file operations.
        /// </summary>
        public void Close()
        {
            // Nothing was added, so no archive file was ever created.
            if (_outputStream == null)
                return;

            //Finish the stream and close it.
            _outputStream.Finish();
            _outputStream.Close();
        }


        /// <summary>
        /// Adds the file in the Stream.
        /// </summary>
        /// <param name="filename">The file.</param>
        /// <returns>Size of Outputstream.</returns>
        public long AddFile(string filename)
        {
            //Logging
            using (LogManager.GetTracer(Logger))
            {
                //Preconditions
                Assert.AssertNotNull(Path.GetDirectoryName(DestinationPath), "_destinationPath");
                Assert.AssertTrue(Directory.Exists(Path.GetDirectoryName(DestinationPath)), "Directory of _destinationPath does not exist.");
                Assert.AssertNotNull(Path.GetExtension(DestinationPath), "Path.GetExtension(destinationPath)");
                Assert.AssertTrue(Path.GetExtension(DestinationPath).ToLower().Equals(".zip"), "Destinationfile needs zip Extension.");

                Logger.Info("Compressing " + filename + "  to archive: '" + DestinationPath + "'");

                // The first added file opens the archive; an existing file at the destination is
                // deleted without any overwrite check.
                if (_countFiles == 0)
                {
                    if (File.Exists(DestinationPath))
                    {
                        Logger.Info("Destinationpath exists, deleting...");
                        File.Delete(DestinationPath);
                    }

                    _outputStream = new ZipOutputStream(File.Create(DestinationPath));
                    // Level 9 is the strongest compression SharpZipLib offers.
                    _outputStream.SetLevel(9);
                }

                _countFiles++;

                byte[] buffer = new byte[4096];

                Assert.AssertFileExists(filename);

                // Only the file name is stored, so two files with the same name from different
                // folders produce duplicate entries.
                ZipEntry entry = new ZipEntry(Path.GetFileName(filename));
                entry.DateTime = DateTime.Now;
                _outputStream.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(filename))
                {
                    int sourceBytes;
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        // The final read returns 0 and writes nothing; the loop ends after that
                        // empty write.
                        _outputStream.Write(buffer, 0, sourceBytes);
                    } while (sourceBytes > 0);
                }
                // Length of the archive written so far, which can lag behind the added bytes while
                // the compressor still buffers data.
                return _outputStream.Length;
            }
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Returns the _outputStream length.
        /// </summary>
        public Int64 Size
        {
            // The output stream exists only after the first AddFile, so the count guards against a
            // null stream.
            get { return (_countFiles != 0) ? _outputStream.Length : 0; }
        }

        /// <summary>
        /// Gets the destination path.
        /// </summary>
        public string DestinationPath
        {
            get { return _destinationPath; }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Decompresses a base64 encoded gzip text.
        /// The decompressed data is u8 encoded data without the u8 signature due to space issues.
        /// </summary>
        /// <param name="compressedText">The compressed text.</param>
        /// <returns>Gets a string that has been decompressed.</returns>
        /// <exception cref="FinalAssertionException">The assertions that fail.</exception>
        public static string DecompressString(string compressedText)
        {
            //Logging
            using (LogManager.GetTracer(Logger))
            {
                byte[] gzBuffer = Convert.FromBase64String(compressedText);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The first four bytes hold the length of the uncompressed UTF-8 text as
                    // written by CompressString; the gzip data starts at offset 4.
                    int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                    // Only the gzip part is copied, so the stream passed to GZipStream starts with
                    // the gzip header rather than with the length prefix.
                    ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                    // The buffer is sized from the stored length, so a prefix larger than the real
                    // text leaves zero bytes at the end of the decoded string.
                    byte[] buffer = new byte[msgLength];

                    ms.Position = 0;
                    using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        int offset = 0;
                        int read;
                        // GZipStream may return fewer bytes than asked for, so reading goes on
                        // until the buffer is full or the stream ends.
                        while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
                            offset += read;
                    }

                    return Encoding.UTF8.GetString(buffer);
                }
            }
        }

        /// <summary>
        /// Decompresses the file.
        /// </summary>
        /// <param name="compressedFile">The compressed file.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="deleteOriginal">if set to <c>true</c> [delete original].</param>
        /// <param name="backgroundWorker">A backgroundworker to show the status.</param>
        /// <param name="doWorkEventArgs">Event arguments for the doworkeventhandler.</param>
        /// <returns>Returns all file names of the decompressed files.</returns>
        public static string[] DecompressFile(string compressedFile, string destinationPath, bool deleteOriginal, object backgroundWorker,
                                              DoWorkEventArgs doWorkEventArgs)
        {
            //Logging
            using (LogManager.GetTracer(Logger))
            {
                //Preconditions
                Assert.AssertTrue(Directory.Exists(destinationPath), "Directory.Exists(destinationPath)");
                Assert.AssertFileExists(compressedFile);

                Logger.Info("Uncompressing archive-file: '" + compressedFile + "' to directory: '" + destinationPath + "'");

                List<string> decompressedFiles = new List<string>();

                using (ZipInputStream inputStream = new ZipInputStream(File.OpenRead(compressedFile)))
                {
                    ZipEntry entry;
                    while ((entry = inputStream.GetNextEntry()) != null)
                    {
                        // Cancellation is checked once per entry, so a file already being
                        // extracted is completed and kept.
                        if (CheckUserCancelation(backgroundWorker, doWorkEventArgs))
                            break;

                        // Folder parts of entry names are dropped, so every file lands directly in
                        // the destination; entries with the same name overwrite each other and
                        // appear twice in the result.
                        string fileName = Path.GetFileName(entry.Name);
                        // Directory entries have an empty file name and are skipped.
                        if (fileName != string.Empty)
                        {
                            string targetPath = Path.Combine(destinationPath, fileName);
                            FileStream targetStream = File.Create(targetPath);
                            // The path is recorded before extraction, so a failed write still
                            // leaves it in the list.
                            decompressedFiles.Add(targetPath);
                            Logger.Info("Extracting '" + fileName + "' from archive.");

                            using (targetStream)
                            {
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    int size = inputStream.Read(data, 0, data.Length);
                                    if (size <= 0)
                                        break;
                                    targetStream.Write(data, 0, size);
                                }
                            }
                            OnCompressionFileDeCompressed(fileName);
                        }
                    }
                }
                // The archive is removed only when the extraction was not cancelled.
                if (deleteOriginal && (doWorkEventArgs == null || !doWorkEventArgs.Cancel))
                {
                    Logger.Info("Deleting archive-file: '" + compressedFile + "'.");
                    File.Delete(compressedFile);
                }
                return decompressedFiles.ToArray();
            }
        }

        /// <summary>
        /// Decompresses the content of all entries of the file into a stream.
        /// </summary>
        /// <param name="compressedFile">The compressed file.</param>
        /// <returns>A stream positioned at its start holding the decompressed content.</returns>
        public static Stream DecompressFile(string compressedFile)
        {
            //Logging
            using (LogManager.GetTracer(Logger))
            {
                Stream result = new MemoryStream();

                //Preconditions
                Assert.AssertFileExists(compressedFile);

                Logger.Info("Uncompressing archive-file: '" + compressedFile + "' to stream '");

                using (ZipInputStream inputStream = new ZipInputStream(File.OpenRead(compressedFile)))
                {
                    ZipEntry entry;
                    while ((entry = inputStream.GetNextEntry()) != null)
                    {
                        string fileName = Path.GetFileName(entry.Name);
                        // Every file entry is appended to the same stream with no separator
                        // between the contents.
                        if (fileName != string.Empty)
                        {
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                int size = inputStream.Read(data, 0, data.Length);
                                if (size <= 0)
                                    break;
                                result.Write(data, 0, size);
                            }
                        }
                    }
                }

                result.Flush();
                // The position is reset so callers read from the start without seeking.
                result.Position = 0;
                return result;
            }
        }

        /// <summary>
        /// Decompresses the file.
        /// </summary>
        /// <param name="compressedFile">The compressed file.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>All decompressed files.</returns>
        public static string[] DecompressFile(string compressedFile, string destinationPath)
        {
            // Without a BackgroundWorker, cancellation is never checked.
            return DecompressFile(compressedFile, destinationPath, false, null, null);
        }

        /// <summary>
        /// Decompresses the file.
        /// </summary>
        /// <param name="compressedFile">The compressed file.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="deleteOriginal">if set to <c>true</c> [delete original].</param>
        /// <returns>Returns all file names of the decompressed files.</returns>
        /// <exception cref="System.ArgumentNullException">When one of the parameters is null.</exception>
        /// <exception cref="FinalAssertionException">At input parameter validation.</exception>
        /// <exception cref="Exception">The exceptions that the ICSharpCode ZipFile throws.</exception>
        public static string[] DecompressFile(string compressedFile, string destinationPath, bool deleteOriginal)
        {
            return DecompressFile(compressedFile, destinationPath, deleteOriginal, null, null);
        }


        /// <summary>
        /// Compresses the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Gets a string that has been compressed.</returns>
        public static string CompressString(string text)
        {
            //Logging
            using (LogManager.GetTracer(Logger))
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);
                MemoryStream ms = new MemoryStream();
                // The last argument keeps the MemoryStream open after the GZipStream is disposed;
                // disposing is what writes the gzip trailer, so the bytes are read only after this
                // block.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }

                ms.Position = 0;

                byte[] compressed = new byte[ms.Length];
                ms.Read(compressed, 0, compressed.Length);

                // Layout: 4-byte length of the UTF-8 input, then the gzip data. For example, 100
                // bytes of text compressing to 60 bytes gives 64 bytes before Base64.
                byte[] gzBuffer = new byte[compressed.Length + 4];
                Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
                // BitConverter uses the machine's byte order, and DecompressString reads the
                // prefix with the same BitConverter.
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
                return Convert.ToBase64String(gzBuffer);
            }
        }

        /// <summary>
        /// Compresses the files to the given path.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="bOverwrite">if set to <c>true</c> [b overwrite].</param>
        /// <param name="bDeleteOriginals">if set to <c>true</c> [b delete originals].</param>
        /// <param name="backgroundWorker">A backgroundworker to show the showdown status.</param>
        /// <param name="doWorkEventArgs">Event arguments for the doworkeventhandler.</param>
        /// <returns>True if Operation was successful.</returns>
        public static bool CompressFiles(string[] filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals, object backgroundWorker,
                                         DoWorkEventArgs doWorkEventArgs)
        {

            //Logging
            using (LogManager.GetTracer(Logger))
            {
                //Preconditions
                Assert.AssertNotNull(Path.GetDirectoryName(destinationPath), "Path.GetDirectoryName(destinationPath)");
                Assert.AssertTrue(Directory.Exists(Path.GetDirectoryName(destinationPath)), "Directory of destinationpath does not exist.");
                Assert.AssertTrue(filenames.Length > 0, "lstFiles.Length > 0");
                Assert.AssertNotNull(Path.GetExtension(destinationPath), "Path.GetExtension(destinationPath)");
                Assert.AssertTrue(Path.GetExtension(destinationPath).ToLower().Equals(".zip"), "Destinationfile needs zip Extension.");

                Logger.Info("Compressing " + filenames.Length + " files to archive: '" + destinationPath + "'");

                if (File.Exists(destinationPath))
                {
                    //If Overwrite was not specified we assume the programmer doesn't want that the archive file gets overwritten.
                    Assert.AssertTrue(bOverwrite, "Destinationfile exists but overwrite is not set!");
                    Logger.Info("Destinationpath exists, deleting...");
                    File.Delete(destinationPath);
                }

                using (ZipOutputStream outputStream = new ZipOutputStream(File.Create(destinationPath)))
                {
                    outputStream.SetLevel(9);

                    byte[] buffer = new byte[4096];

                    foreach (string filename in filenames)
                    {
                        // When cancelled, the using block disposes the stream and a partial
                        // archive stays on disk; false is returned and no originals are deleted.
                        if (CheckUserCancelation(backgroundWorker, doWorkEventArgs))
                            return false;

                        Assert.AssertFileExists(filename);

                        ZipEntry entry = new ZipEntry(Path.GetFileName(filename));
                        entry.DateTime = DateTime.Now;
                        outputStream.PutNextEntry(entry);

                        using (FileStream fs = File.OpenRead(filename))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                outputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                        OnCompressionFileCompressed(filename);
                    }

                    //Finish the stream and close it.
                    outputStream.Finish();
                    outputStream.Close();
                }

                // Originals are deleted only after the archive has been finished and closed.
                if (bDeleteOriginals)
                {
                    Logger.Info("Deleting original files...");
                    foreach (string filename in filenames)
                    {
                        Assert.AssertFileExists(filename);

                        Logger.Debug("Deleting file: '" + filename + "'.");
                        File.Delete(filename);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="bOverwrite">if set to <c>true</c> [b overwrite].</param>
        /// <param name="bDeleteOriginals">if set to <c>true</c> [b delete originals].</param>
        /// <param name="backgroundWorker">A backgroundworker to show the showdown status.</param>
        /// <param name="doWorkEventArgs">Event arguments for the doworkeventhandler.</param>
        /// <returns>True if Operation was successful.</returns>
        /// <exception cref="System.ArgumentException">When one of the parameters is null.</exception>
        /// <exception cref="FinalAssertionException">When parameters are invalid.</exception>
        /// <exception cref="Exception">Ioexceptions or ArgumentExceptions, dependend on the .Net libraries.</exception>
        public static bool CompressFiles(List<string> filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals, object backgroundWorker,
                                         DoWorkEventArgs doWorkEventArgs)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, bOverwrite, bDeleteOriginals, backgroundWorker, doWorkEventArgs);
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="bOverwrite">if set to <c>true</c> [b overwrite].</param>
        /// <param name="bDeleteOriginals">if set to <c>true</c> [b delete originals].</param>
        /// <returns>True if Operation was successful.</returns>
        public static bool CompressFiles(string[] filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals)
        {
            return CompressFiles(filenames, destinationPath, bOverwrite, bDeleteOriginals, null, null);
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="bOverwrite">if set to <c>true</c> [b overwrite].</param>
        /// <param name="bDeleteOriginals">if set to <c>true</c> [b delete originals].</param>
        /// <returns>True if Operation was successful.</returns>
        public static bool CompressFiles(List<string> filenames, string destinationPath, bool bOverwrite, bool bDeleteOriginals)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, bOverwrite, bDeleteOriginals, null, null);
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>True if Operation was successful.</returns>
        public static bool CompressFiles(string[] filenames, string destinationPath)
        {
            return CompressFiles(filenames, destinationPath, true, false, null, null);
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>True if Operation was successful.</returns>
        public static bool CompressFiles(List<string> filenames, string destinationPath)
        {
            return CompressFiles(filenames.ToArray(), destinationPath, true, false, null, null);
        }

        /// <summary>
        /// Compresses a text and an optional additional file to a zip file.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="additionalFile">An optional file whose content is appended.</param>
        /// <param name="destinationFileName">Name of the destination file.</param>
        public static void CompressContentToFile(string content, string additionalFile, string destinationFileName)
        {
            using (ZipOutputStream outputStream = new ZipOutputStream(File.Create(destinationFileName)))
            {
                byte[] buffer = new byte[4096];
                outputStream.SetLevel(9);

                ZipEntry entry = new ZipEntry("diagnose.log");
                entry.DateTime = DateTime.Now;
                outputStream.PutNextEntry(entry);

                // The text is encoded with the system's default code page, not UTF-8, and the
                // optional file's bytes are appended raw to the same entry.
                byte[] contentData = Encoding.Default.GetBytes(content);
                outputStream.Write(contentData, 0, contentData.Length);

                if (!string.IsNullOrEmpty(additionalFile) && File.Exists(additionalFile))
                {
                    FileInfo fi = new FileInfo(additionalFile);
                    // Whole megabytes in decimal units, rounded down: a 5,999,999-byte file gives
                    // 5 and is still copied whole.
                    long MegaByte = fi.Length / 1000000;

                    // Larger files keep only their tail, so the archive stays bounded however
                    // large the file has grown.
                    if (MegaByte <= 5)
                    {
                        using (FileStream fs = File.OpenRead(additionalFile))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                outputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    else
                    {
                        // only use the last 3 MB of the file
                        using (FileStream fs = File.OpenRead(additionalFile))
                        {
                            // Seeks 3,000,000 bytes back from the end; this branch only runs when
                            // the file is at least 6,000,000 bytes, so the seek stays inside the
                            // file.
                            fs.Seek(-3000000, SeekOrigin.End);
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                outputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
