/*
 * Encrypts and decrypts strings and files with keys derived from a password. Strings go through
 * Triple DES and Base64, while files are streamed through Rijndael by the nested CryptMachine.
 * EncryptFile rewrites a file in place through a temporary copy and can add a hidden key file,
 * named after it, that holds the password encrypted with itself. SecureDecryptFile reverses this:
 * it decrypts that key file, compares the stored password with the given one, and only then
 * restores the data file and removes both encrypted files. Most methods log failures and return an
 * empty string or false instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    #region Crypt

    /// <summary>
    /// Ver- und Entschlüsselung von Strings und Dateien
    /// </summary>
    public class Encrypter
    {
        #region Locals

        private static readonly ILog Logger = LogManager.GetLogger(typeof (Encrypter));

        #endregion
        #region Properties

        /// <summary>
        /// Liefert den Dateierweiterung für Schlüsseldateien
        /// </summary>
        public static string KeyFileExtension
        {
            // SecureDecryptFile strips exactly this many characters from a key file name, so key
            // files written under an extension of another length would map to the wrong file
            // names.
            get { return ".pxk"; }
        }

        /// <summary>
        /// Liefert die Dateierweiterung für verschlüssele Dateien
        /// </summary>
        public static string CryptExtension
        {
            // No method here appends it, but SecureDecryptFile subtracts its length. A data file
            // passed to EncryptFile is therefore expected to end with it already.
            get { return ".pxz"; }
        }

        #endregion

        #region EncryptDecrypt String

        /// <summary>
        /// Verschlüsselt einen String
        /// </summary>
        /// <param name="plainMessage">der unverschlüsselte String</param>
        /// <param name="password">das zu verwendende Passwort zum Verschlüsseln</param>
        /// <returns>der verschlüsselte String in BASE64-Codierung oder leer, falls der String leer ist</returns>
        public static string EncryptString(string plainMessage, string password)
        {
            // Null or empty plainMessage skips encryption and returns an empty string. Any
            // non-empty input produces at least one 8-byte block, so the result is never empty in
            // that case.
            using (LogManager.GetTracer(Logger))
                try
                {
                    // Verschlüsseln
                    if (!string.IsNullOrEmpty(plainMessage))
                    {
                        var tdesProvider = new TripleDESCryptoServiceProvider();
                        // With an empty salt and the fixed derivation below, the key depends on
                        // the password alone, which is what lets DecryptString rebuild it. Both
                        // methods must derive the key identically.
                        var hash = new PasswordDeriveBytes(password, new byte[0]);
                        tdesProvider.IV = new byte[8];
                        // CryptDeriveKey yields 128 bits, a 16-byte key, which is one of the key
                        // sizes Triple DES accepts. The IV is fixed, so the same text and password
                        // always give the same Base64 string.
                        tdesProvider.Key = hash.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);

                        // The capacity is only an initial size hint, and the stream grows as
                        // needed.
                        var m = new MemoryStream(plainMessage.Length*2);
                        var encryptStream = new CryptoStream(m, tdesProvider.CreateEncryptor(), CryptoStreamMode.Write);
                        // UTF-8 here must match the UTF-8 decoding in DecryptString.
                        byte[] toEncryptByte = Encoding.UTF8.GetBytes(plainMessage);
                        encryptStream.Write(toEncryptByte, 0, toEncryptByte.Length);
                        // FlushFinalBlock writes the padded last block. Without it the memory
                        // stream would lack the final bytes of ciphertext.
                        encryptStream.FlushFinalBlock();

                        // The ciphertext is copied out before the crypto stream is closed, because
                        // closing it also closes the memory stream and its length could no longer
                        // be read.
                        var buffer = new Byte[m.Length];
                        m.Position = 0;
                        m.Read(buffer, 0, (int) m.Length);
                        encryptStream.Close();

                        // Example: a 5-byte message pads to one 8-byte block, which Base64 turns
                        // into 12 characters; an 8-byte message gains a whole padding block and
                        // becomes 16 bytes.
                        var message = Convert.ToBase64String(buffer);

                        Logger.Info("Plain inputstring successfully encrypted.");
                        return message;
                    }
                    return "";
                }
                finally
                {
                }
        }

        /// <summary>
        /// Entschlüsselt einen verschlüsselten String
        /// </summary>
        /// <param name="encryptedBase64">der verschlüsselte String in Base64-Notation </param>
        /// <param name="password">das zu verwendende Passwort</param>
        /// <returns>der unverschlüsselte String</returns>
        public static string DecryptString(string encryptedBase64, string password)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    // Null or empty input returns an empty string, the same value returned on any
                    // failure below. Callers cannot tell these cases apart.
                    if (!String.IsNullOrEmpty(encryptedBase64))
                    {
                        // Any exception, such as malformed Base64 or a wrong password that leaves
                        // invalid padding, is logged and turned into an empty result instead of
                        // being thrown.
                        try
                        {
                            // Entschlüsseln
                            var tdesProvider = new TripleDESCryptoServiceProvider();
                            // Key and IV are derived exactly as in EncryptString. A change there
                            // must be mirrored here, or strings encrypted earlier can no longer be
                            // read.
                            var hash = new PasswordDeriveBytes(password, new byte[0]);
                            tdesProvider.IV = new byte[8];
                            tdesProvider.Key = hash.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);

                            byte[] toDecryptByte = Convert.FromBase64String(encryptedBase64);

                            var m = new MemoryStream(encryptedBase64.Length);
                            var decryptStream = new CryptoStream(m, tdesProvider.CreateDecryptor(), CryptoStreamMode.Write);
                            decryptStream.Write(toDecryptByte, 0, toDecryptByte.Length);
                            // FlushFinalBlock checks and removes the padding, and this is where a
                            // wrong key usually surfaces as an exception.
                            decryptStream.FlushFinalBlock();

                            // The plaintext is read out before Close, since closing the crypto
                            // stream closes the memory stream as well.
                            var buffer = new Byte[m.Length];
                            m.Position = 0;
                            m.Read(buffer, 0, (int) m.Length);
                            decryptStream.Close();

                            var message = Encoding.UTF8.GetString(buffer);

                            Logger.Info("Encrypted String successfully decrypted.");
                            return message;
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Error decrypting: " + e.Message);
                        }
                    }
                    return "";
                }
                finally
                {
                }
        }

        #endregion

        #region Create Key File


        /// <summary>
        /// Erstellt eine verschlüsselte Schlüsseldatei zu der übergebenen Datei; der Dateiname wird aus dem Dateinamen mit angehängter Erweiterung gebildet
        /// </summary>
        /// <param name="encryptedFile">der Dateiname, dem die Erweiterung angehängt wird</param>
        /// <param name="password">das zu verwendende Passwort</param>
        /// <returns>den Pfad zur Schlüsseldatei, oder string.empty wenn ein Fehler auftrat</returns>
        private static string CreateKeyFile(string encryptedFile, string password)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    string keyFile;
                    // A missing file name or password is answered with an empty path rather than
                    // an exception, as in the other file methods.
                    if (string.IsNullOrEmpty(encryptedFile))
                    {
                        Logger.Error("Error encrypting file: empty filename");
                        return string.Empty;
                    }

                    if (string.IsNullOrEmpty(password))
                    {
                        Logger.Error("Error encrypting file: password filename");
                        return string.Empty;
                    }
                    // Example: for "report.pxz" the key file is "report.pxz.pxk", the name
                    // SecureDecryptFile expects to receive.
                    keyFile = encryptedFile + Encrypter.KeyFileExtension;

                    if (File.Exists(keyFile))
                    {
                        try
                        {
                            // Attributes are reset first because an earlier key file is left
                            // hidden, and a read-only attribute would make File.Delete fail.
                            File.SetAttributes(keyFile, FileAttributes.Normal);
                            File.Delete(keyFile);
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Konnte die Datei " + keyFile + " nicht überschreiben: " + e.Message);
                            return string.Empty;
                        }
                    }


                    // schreiben des Passworts in die Datei
                    using (FileStream fs = new FileStream(keyFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                        using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
                    {
                        // The password is written as plain text with the system default encoding.
                        // ReadTextFile reads it back with the same encoding, and
                        // SecureDecryptFile's comparison depends on that. The file is then
                        // encrypted in place with the same password and hidden, so only that
                        // password can recover it.
                        sw.Write(password);
                    }

                    // Verschlüsseln der Datei
                    EncryptFile(keyFile, password, false);

                    // machen der verschlüsselten Datei versteckt
                    File.SetAttributes(keyFile, FileAttributes.Hidden);

                    return keyFile;
                }
                finally
                {
                }
        }

        #endregion

        #region EncryptDecryptFromFile

        /// <summary>
        /// Verschlüsselt eine Datei und erstellt zusätzlich eine Schlüsseldatei
        /// </summary>
        /// <param name="file">die zu verschlüsselnde Datei</param>
        /// <param name="password">das Passwort</param>
        /// <returns>den Dateinamen der Schlüsseldatei</returns>
        public static string EncryptFile(string file, string password)
        {
            string keyFile;
            // Delegates with createKeyFile set, so the caller gets the key file path, or an empty
            // string on failure.
            using (LogManager.GetTracer(Logger))
                keyFile = EncryptFile(file, password, true);

            return keyFile;
        }

        /// <summary>
        /// Verschlüsselt eine Datei und erstellt eine Schlüsseldatei falls gewünscht
        /// </summary>
        /// <param name="file">der Dateiname</param>
        /// <param name="password">das Passwort</param>
        /// <param name="createKeyFile">Schlüsseldatei erstellen</param>
        /// <returns>den Dateinamen der Schlüsseldatei</returns>
        public static string EncryptFile(string file, string password, bool createKeyFile)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    // Each invalid argument is logged and answered with an empty string, so no
                    // exception reaches the caller.
                    if (string.IsNullOrEmpty(file))
                    {
                        Logger.Error("Error encrypting file: empty filename");
                        return string.Empty;
                    }
                    if (String.IsNullOrEmpty(password))
                    {
                        Logger.Error("Error encrypting file: password filename");
                        return string.Empty;
                    }
                    if (!File.Exists(file))
                    {
                        Logger.Error("Error encrypting file: file " + file + " does not exist.");
                        return string.Empty;
                    }

                    // keyFile stays empty when createKeyFile is false, so in that case the return
                    // value is empty even on success.
                    var keyFile = String.Empty;
                    // The plaintext is moved to a temporary name and the ciphertext is written
                    // back under the original name, so the encrypted file replaces the original in
                    // place. The attribute reset first lets a read-only file be moved.
                    try
                    {
                        // Attribute der Datei auf normal setzen
                        File.SetAttributes(file, FileAttributes.Normal);
                        // neuen Dateinamen generieren
                        var tmpInFile = Path.GetTempFileName();
                        // GetTempFileName creates an empty file, which is deleted so that
                        // File.Move, which refuses an existing destination, can use the name. The
                        // three-string call below resolves to the overload that runs CryptMachine,
                        // not to this one.
                        File.Delete(tmpInFile);

                        //umbennen der zu verschlüsselnden Datei
                        File.Move(file, tmpInFile);

                        //verschlüsseln
                        EncryptFile(tmpInFile, file, password);

                        //Schlüsseldatei erstellen
                        if (createKeyFile)
                            keyFile = CreateKeyFile(file, password);

                        // löschen der temporären Datei
                        File.Delete(tmpInFile);
                    }
                    catch (Exception e)
                    {
                        // A failure in moving, encrypting or writing the key file lands here, and
                        // the method returns whatever keyFile holds, normally empty.
                        Logger.Error("Error encrypting file: " + e.Message);
                    }
                    return keyFile;
                }
                finally
                {
                }
        }





        /// <summary>
        /// Verschlüsselt eine Datei mit der CryptMachine
        /// </summary>
        /// <param name="inputFile">die zu verschlüsselnde Datei</param>
        /// <param name="outputFile">die Ausgabedatei</param>
        /// <param name="password">das Passwort</param>
        public static void EncryptFile(string inputFile, string outputFile, string password)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    // Exceptions from CryptMachine are logged and swallowed, so callers of this
                    // overload receive no signal of failure.
                    CryptMachine.Encrypt(inputFile, outputFile, password);
                }
                catch (Exception e)
                {
                    Logger.Error("Error encrypting file: " + e.Message);
                }
        }

        /// <summary>
        /// Entschlüsselt eine Datei mit Hilfe ihrer Schlüsseldatei; das angegebene Passwort wird mit dem
        /// in der Schlüsseldatei gespeicherten verglichen und die Schlüsseldatei danach gelöscht
        /// </summary>
        /// <param name="cryptedKeyfileName">der Name der Schlüsseldatei</param>
        /// <param name="password">das Passwort</param>
        /// <returns>true wenn der Dateiname und das Passwort gültig sind ansonsten false </returns>
        public static bool SecureDecryptFile(string cryptedKeyfileName, string password)
        {
            using (LogManager.GetTracer(Logger))
                try

                {
                    string decryptedFile;
                    // A missing or nonexistent key file name returns false without touching any
                    // file.
                    if (string.IsNullOrEmpty(cryptedKeyfileName))
                    {
                        Logger.Error("Kein Dateiname angegeben");
                        return false;
                    }

                    if (!File.Exists(cryptedKeyfileName))
                    {
                        Logger.Error("Datei existiert nicht: " + cryptedKeyfileName);
                        return false;
                    }

                    // Both extensions are stripped: "report.pxz.pxk" (14 characters) loses 8 and
                    // gives "report", the plain output. The encrypted data file is the name minus
                    // only ".pxk", here "report.pxz". The name must end with both extensions.
                    decryptedFile = cryptedKeyfileName.Substring(0, cryptedKeyfileName.Length - KeyFileExtension.Length - CryptExtension.Length);

                    //entschlüsseln der Schlüsseldatei..
                    string pw = DecryptFile(cryptedKeyfileName, password);

                    //..und vergleichen des Passwords in der "pxk" mit  dem angegebenen 
                    if (pw == password)
                    {
                        // This branch is reached only when the key file decrypted to exactly the
                        // given password. The two-argument DecryptFile returns an empty string
                        // when decryption fails. An existing plain output file is removed first,
                        // because it is about to be recreated.
                        if (File.Exists(decryptedFile))
                        {
                            try
                            {
                                File.SetAttributes(decryptedFile, FileAttributes.Normal);
                                File.Delete(decryptedFile);
                            }
                            catch (Exception e)
                            {
                                Logger.Error("Konnte die Datei " + decryptedFile + " nicht überschreiben: " + e.Message);
                                return false;
                            }
                        }
                        //entschlüsseln der eigentlichen Datei mit dem Passwort
                        if (!DecryptFile(cryptedKeyfileName.Substring(0, cryptedKeyfileName.Length - KeyFileExtension.Length), decryptedFile, password, true))
                        {
                            // DecryptFile deletes the data file only after a successful
                            // decryption, so on this path the data file and the key file both
                            // remain.
                            Logger.Error("Error decrypting file: " + decryptedFile);
                            return false;
                        }
                        try
                        {
                            // löschen der Schlüsseldatei
                            File.SetAttributes(cryptedKeyfileName, FileAttributes.Normal);
                            File.Delete(cryptedKeyfileName);
                        }
                        catch (Exception e)
                        {
                            // A failed delete of the key file only produces a warning. Decryption
                            // has already succeeded, so true is still returned.
                            Logger.Warn("Konnte die Datei " + cryptedKeyfileName + " nicht löschen: " + e.Message);
                        }

                        return true;
                    }
                    // On a mismatch no data file is touched and false is returned.
                    Logger.Info("Der angegebene Schlüssel pass nicht zum Entschlüsseln von " + decryptedFile);

                    return false;
                }
                finally
                {
                }
        }

        /// <summary>
        /// Entschlüsselt eine Datei
        /// </summary>
        /// <param name="inputFile">die einzugebende Datei</param>
        /// <param name="outputFile">die Ausgabedatei</param>
        /// <param name="password">das zu verwendende Passwort</param>
        public static void DecryptFile(string inputFile, string outputFile, string password)
        {
            // The encrypted input is kept, and the boolean result of the call is discarded.
            DecryptFile(inputFile, outputFile, password, false);
        }

        /// <summary>
        /// Entschlüsselt eine Datei mit der CryptMachine
        /// </summary>
        /// <param name="inputFile">die einzugebende Datei</param>
        /// <param name="outputFile">die Ausgabedatei</param>
        /// <param name="deleteCryptfile">Soll bei erfolgreicher Entschlüsselung die Datei ggf. gelöscht werden?</param>
        /// <param name="password">das zu verwendende Passwort</param>
        /// <returns>true wenn die Datei entschlüsselt wurde</returns>
        public static bool DecryptFile(string inputFile, string outputFile, string password, bool deleteCryptfile)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    // Any exception from CryptMachine, typically a padding error caused by a wrong
                    // password, is caught below and returns false with inputFile left in place.
                    CryptMachine.Decrypt(inputFile, outputFile, password);
                    // The encrypted input is deleted only after Decrypt has returned, and a failed
                    // delete still counts as success.
                    if (deleteCryptfile)
                        try
                        {
                            // löschen der verschlüsselten Datei
                            File.SetAttributes(inputFile, FileAttributes.Normal);
                            File.Delete(inputFile);
                        }
                        catch (Exception e)
                        {
                            Logger.Warn("Konnte die Datei " + inputFile + " nicht löschen: " + e.Message);
                        }
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error("Error decrypting file: " + e.Message);
                    return false;
                }
                finally
                {
                }
        }


        /// <summary>
        /// Reads the whole file with the system default encoding, matching how CreateKeyFile writes
        /// passwords, and returns an empty string if the file doesn't exist. Disposing the reader
        /// also closes the file stream.
        /// </summary>
        private static string ReadTextFile(string pathFile)
        {
            if (File.Exists(pathFile))
            {
                var fs = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using (var sr = new StreamReader(fs, Encoding.Default))
                    return sr.ReadToEnd();
            }
            else
                return "";
        }

        /// <summary>
        /// Entschlüsselt eine Datei und liefert ihren Inhalt als Text
        /// </summary>
        /// <param name="inputFile">die einzugebende Datei</param>
        /// <param name="password">das zu verwendende Passwort</param>
        public static string DecryptFile(string inputFile, string password)
        {
            using (LogManager.GetTracer(Logger))
                try
                {
                    string result = "";
                    try
                    {
                        // The plaintext passes through a side file named inputFile plus ".clr",
                        // for example "report.pxz.pxk.clr". The finally block below removes it
                        // whether or not decryption succeeded.
                        CryptMachine.Decrypt(inputFile, inputFile + ".clr", password);
                        result = ReadTextFile(inputFile + ".clr");
                    }
                    catch (Exception e)
                    {
                        // Failures are logged at Info level only and leave result empty, which
                        // SecureDecryptFile treats as a password that does not match.
                        Logger.Info("Error decrypting file: " + e.Message);
                    }

                    finally
                    {
                        try
                        {
                            if (File.Exists(inputFile + ".clr"))
                                File.Delete(inputFile + ".clr");
                        }
                        catch (Exception e)
                        {
                            Logger.Info("Konnte temp Datei " + inputFile + ".clr nicht löschen: " + e.Message);
                        }
                    }

                    return result;
                }
                finally
                {
                }
        }

        #endregion

        #region CryptMachine

        /// <summary>
        /// Every overload derives a 32-byte key and then a 16-byte IV from the password and one
        /// shared fixed salt, so encryption and decryption rebuild the same pair.
        /// </summary>
        private static class CryptMachine
        {
            /// <summary>
            /// The crypto stream is disposed before ToArray so that the final padded block is
            /// written. ToArray still works after the memory stream is closed.
            /// </summary>
            private static byte[] Encrypt(byte[] clearData, byte[] key, byte[] initializeVektor)
            {
                using (var ms = new MemoryStream())
                {
                    Rijndael alg = Rijndael.Create();
                    alg.Key = key;
                    alg.IV = initializeVektor;
                    using (var cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
                        cs.Write(clearData, 0, clearData.Length);

                    return ms.ToArray();
                }
            }

            /// <summary>
            /// Encodes as UTF-16 (Encoding.Unicode), unlike EncryptString's UTF-8, so only
            /// Decrypt(string, string) reads its output back correctly.
            /// </summary>
            public static string Encrypt(string clearText, string password)
            {
                byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);

                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
                return Convert.ToBase64String(encryptedData);
            }

            public static byte[] Encrypt(byte[] clearData, string password)
            {
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
            }

            public static void Encrypt(string fileIn, string fileOut, string password)
            {
                using (FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read))
                using (FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write))
                {

                    PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                    Rijndael alg = Rijndael.Create();
                    // The key must be taken before the IV: successive GetBytes calls continue one
                    // derived byte stream, and the decrypt side reads it in the same order.
                    alg.Key = pdb.GetBytes(32);
                    alg.IV = pdb.GetBytes(16);

                    using (CryptoStream cout = new CryptoStream(fout, alg.CreateEncryptor(), CryptoStreamMode.Write))
                    {

                        int bufferLen = 4096;
                        var buffer = new Byte[bufferLen];
                        int bytesRead;


                        // The file is copied in 4096-byte chunks, and the last pass writes zero
                        // bytes. Disposing cout writes the padded final block and closes fout. A
                        // 4097-byte file takes two data reads and becomes 257 sixteen-byte blocks,
                        // 4112 bytes.
                        do
                        {
                            bytesRead = fin.Read(buffer, 0, bufferLen);
                            cout.Write(buffer, 0, bytesRead);
                        } while (bytesRead != 0);
                    }
                }
            }

            /// <summary>
            /// Mirrors the private Encrypt: disposing the stream before ToArray flushes and checks
            /// the last block.
            /// </summary>
            private static byte[] Decrypt(byte[] cipherData, byte[] key, byte[] initializingVector)
            {
                using (var ms = new MemoryStream())
                {
                    Rijndael alg = Rijndael.Create();
                    alg.Key = key;
                    alg.IV = initializingVector;
                    using (var cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write))
                        cs.Write(cipherData, 0, cipherData.Length);
                    return ms.ToArray();
                }
            }

            /// <summary>
            /// Expects Base64 from Encrypt(string, string) and decodes the result as UTF-16.
            /// </summary>
            public static string Decrypt(string cipherText, string password)
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                byte[] decryptedData = Decrypt(cipherBytes,
                                               pdb.GetBytes(32), pdb.GetBytes(16));

                return Encoding.Unicode.GetString(decryptedData);
            }

            public static byte[] Decrypt(byte[] cipherData, string password)
            {
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                return Decrypt(cipherData,
                               pdb.GetBytes(32), pdb.GetBytes(16));
            }

            public static void Decrypt(string fileIn, string fileOut, string password)
            {
                using (FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read))
                using (FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write))
                {

                    PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[] {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c});
                    Rijndael alg = Rijndael.Create();
                    alg.Key = pdb.GetBytes(32);
                    // Same derivation order as in Encrypt, so the key and IV match those used for
                    // the file.
                    alg.IV = pdb.GetBytes(16);

                    using (CryptoStream cout = new CryptoStream(fout, alg.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        int bufferLen = 4096;
                        var buffer = new Byte[bufferLen];
                        int bytesRead;

                        // Padding is checked when cout is disposed after this loop, so a wrong
                        // password normally throws there rather than inside the loop.
                        do
                        {
                            bytesRead = fin.Read(buffer, 0, bufferLen);
                            cout.Write(buffer, 0, bytesRead);
                        } while (bytesRead != 0);
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
