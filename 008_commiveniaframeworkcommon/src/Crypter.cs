/*
 * Encrypts and decrypts strings with TripleDES, turning UTF-8 text into Base64 ciphertext and
 * back. Both directions build the key the same way from a password and set the same IV. A string
 * encrypted here therefore round-trips only through DecryptString with the same password. The
 * instance methods read the shared static Password at call time, while the static overloads take
 * the password as an argument.
 */
namespace com.mivenia.framework.common
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using com.mivenia.framework.common.logging;

    public class Crypter
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Crypter));
        private static Crypter _instance = null;
        private Crypter()
        {            
        }

        private static string _password = null;

        /// <summary>
        /// The instance is created on first access and reused afterwards; the private constructor
        /// makes this the only way to get one.
        /// </summary>
        public static Crypter Instance
        {
            get { return _instance ?? (_instance = new Crypter()); }
        }

        /// <summary>
        /// One value for the whole process, read by both instance methods; it must hold a non-empty
        /// string before they are called, or they throw ArgumentException.
        /// </summary>
        public static string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string EncryptString(string plainMessage)
        {
            string ret;
            using (LogManager.GetTracer(Logger))
            {
                ret = EncryptString(plainMessage, Password);
            }
            return ret;
        }

        public string DecryptString(string encryptedBase64)
        {
            string ret;
            using (LogManager.GetTracer(Logger))
            {
                ret = DecryptString(encryptedBase64, Password);
            }
            return ret;
        }

        public static string EncryptString(string plainMessage, string password)
        {
            string ret;
            using (LogManager.GetTracer(Logger))
            {
                // Null and empty passwords are rejected before any crypto object is built.
                if (string.IsNullOrEmpty(password))
                {
                    Logger.Error("Invalid empty password used for encryption");
                    throw new ArgumentException("Invalid empty password used for encryption");
                }

                TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
                // Must match the IV set in DecryptString, otherwise decryption yields different
                // bytes.
                des.IV = new byte[8];

                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[0]);

                // MD5 yields 16 bytes, a length TripleDES accepts as a key.
                des.Key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password)); // the key CryptDeriveKey("RC2", "MD5", 128) derives; Mono lacks CryptDeriveKey

                // A null plainMessage throws here; the capacity is only a starting size for the
                // stream.
                MemoryStream ms = new MemoryStream(plainMessage.Length * 2);
                CryptoStream encStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

                byte[] cipBuf = Encoding.UTF8.GetBytes(plainMessage);

                encStream.Write(cipBuf, 0, cipBuf.Length);
                // Writes the final padded block; with the default PKCS7 padding, 5 UTF-8 bytes
                // become 8 cipher bytes (12 Base64 characters), and exactly 8 bytes become 16.
                encStream.FlushFinalBlock();

                // The buffer is read before Close, because closing the CryptoStream also closes
                // the MemoryStream under it.
                byte[] outArray = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(outArray, 0, (int)ms.Length);                
                encStream.Close();

                ret = Convert.ToBase64String(outArray);
            }
            return ret;
        }

        public static string DecryptString(string encryptedBase64, string password)
        {
            string ret;
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(password))
                {
                    Logger.Error("Invalid empty password used for decryption");
                    throw new ArgumentException("Invalid empty password used for decryption");
                }

                TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
                des.IV = new byte[8];

                PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, new byte[0]);

                // Same derivation as in EncryptString; any change here must be made in both
                // methods or old ciphertexts no longer decrypt.
                des.Key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password)); // the key CryptDeriveKey("RC2", "MD5", 128) derives; Mono lacks CryptDeriveKey

                // Malformed Base64 throws FormatException here, before any decryption starts.
                byte[] cipBuf = Convert.FromBase64String(encryptedBase64);

                MemoryStream ms = new MemoryStream(encryptedBase64.Length);
                CryptoStream decStream = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
                decStream.Write(cipBuf, 0, cipBuf.Length);
                // A wrong password or altered ciphertext normally fails the padding check here
                // with a CryptographicException.
                decStream.FlushFinalBlock();

                byte[] outArray = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(outArray, 0, (int)ms.Length);
                // As in EncryptString, the plaintext bytes are copied out before Close disposes
                // the underlying stream.
                decStream.Close();
                ret = Encoding.UTF8.GetString(outArray);
            }
            return ret;
        }
    }
}
