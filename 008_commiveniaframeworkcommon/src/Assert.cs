using System;
using System.IO;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Thrown when an assertion of <see cref="Assert"/> fails.
    /// </summary>
    public class FinalAssertionException : Exception
    {
        public FinalAssertionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Checks of arguments and states; a failed check throws <see cref="FinalAssertionException"/>.
    /// </summary>
    public static class Assert
    {
        public static void AssertNotNull(object value, string message)
        {
            if (value == null)
                throw new FinalAssertionException("Wert ist null: " + message);
        }

        public static void AssertTrue(bool condition, string message)
        {
            if (!condition)
                throw new FinalAssertionException(message);
        }

        public static void AssertFileExists(string path)
        {
            if (!File.Exists(path))
                throw new FinalAssertionException("Datei nicht gefunden: " + path);
        }
    }
}
