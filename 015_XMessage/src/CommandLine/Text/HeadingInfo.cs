using System;
using System.IO;
using System.Text;
using XMessage.CommandLine.Utility;

namespace XMessage.CommandLine.Text
{
    /// <summary>
    /// Stores information to show at the top when showing the help text.
    /// The class also provides utility methods to write error messages.
    /// </summary>
    public class HeadingInfo
    {
        private readonly string _programName;
        private readonly string _version;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeadingInfo"/> class.
        /// </summary>
        public HeadingInfo(string programName)
            : this(programName, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeadingInfo"/> class.
        /// </summary>
        public HeadingInfo(string programName, string version)
        {
            // The program name is required. The version may be null or empty, in which case only
            // the name is printed.
            Assumes.NotNullOrEmpty(programName, nameof(programName));
            _programName = programName;
            _version = version;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // A null or empty version yields just the name, e.g. "myProg". Otherwise a space
            // separates the two, e.g. "myProg 1.2".
            var noVersion = string.IsNullOrEmpty(_version);
            // The capacity is exact: for "myProg" and "1.2" it is 6 + 3 + 1 for the space = 10.
            var sb = new StringBuilder(_programName.Length + (noVersion ? 0 : _version.Length + 1));
            sb.Append(_programName);
            if (!noVersion)
            {
                sb.Append(' ');
                sb.Append(_version);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        public static implicit operator string(HeadingInfo info)
        {
            // Calling this on a null instance throws NullReferenceException, because ToString is
            // invoked on it.
            return info.ToString();
        }

        /// <summary>
        /// Writes the given message to a <see cref="TextWriter"/> with the program name as the prefix.
        /// For example, if the program's name is myProg and the message is 'this is a message', then
        /// 'myProg: this is a message' is written out to the given writer.
        /// </summary>
        public void WriteMessage(string message, TextWriter writer)
        {
            Assumes.NotNullOrEmpty(message, nameof(message));
            Assumes.NotNull(writer, nameof(writer));
            // The + 2 covers ": ". For "myProg" and "this is a message" the capacity is 6 + 17 + 2
            // = 25, the full line length.
            var output = new StringBuilder(_programName.Length + message.Length + 2);
            output.Append(_programName);
            output.Append(": ");
            output.Append(message);
            writer.WriteLine(output.ToString());
        }

        /// <summary>
        /// Writes the given message to the console output stream.
        /// For example, if the program's name is myProg and the message is 'this is a message', then
        /// 'myProg: this is a message' is written out to the console.
        /// </summary>
        public void WriteMessage(string message)
        {
            WriteMessage(message, Console.Out);
        }

        /// <summary>
        /// Writes the given error message to the console error stream with the program name as the prefix
        /// for example, if the program's name is myProg and the message is 'this is a message', then
        /// 'myProg: this is a message' is written out to the console error stream.
        /// </summary>
        /// <param name="message">message to write to the error console</param>
        public void WriteError(string message)
        {
            // Same prefix format as WriteMessage, but the output goes to the error stream.
            WriteMessage(message, Console.Error);
        }
    }
}
