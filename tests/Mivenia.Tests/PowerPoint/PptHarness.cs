/*
 * Prepares the archive for the importer tests and starts the importer's main form already signed
 * in. Install adds a seed picture to the archive, whose keyword and category the tree test looks
 * for; a static flag limits the seeding to the first call in the process. StoredPictures and
 * PictureAttributes let tests compare the archive folder before and after an import and read each
 * new picture's stored attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.powerpoint.dialogs;
using com.mivenia.transfer.core;
using Timer = System.Windows.Forms.Timer;

namespace Mivenia.Tests.PowerPoint
{
    /// <summary>
    /// The test archive with one picture that brings a keyword and a category, and helpers to drive the
    /// importer's dialog.
    /// </summary>
    public static class PptHarness
    {
        public const string User = TestArchive.User;
        public const string Password = TestArchive.Password;
        public static readonly string Bin = TestArchive.Bin;
        /// <summary>
        /// Set once per process; TestArchive.Install still runs on every call.
        /// </summary>
        private static bool _seeded;

        public static void Install()
        {
            TestArchive.Install();
            if (_seeded)
                return;
            string jpg = Path.Combine(Bin, "temp", "seed.jpg");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(jpg, ImageFormat.Jpeg);
            // pixin adds the seed picture with "Baum" and "Reisen", which the tree test finds
            // among the keywords and the categories.
            TestArchive.Run(Path.Combine(Bin, "pixin.exe"), "-U " + User + " -P " + Password + " -s \"Baum\" -k \"Reisen\" -f \"" + jpg + "\"");
            _seeded = true;
        }

        /// <summary>The main form, signed in as by the command line and loaded.</summary>
        public static DlgPpt Start()
        {
            Install();
            var form = new DlgPpt();
            form.Authenticate(User, Password);
            form.Show();
            // Start hands out the form only after it reports Visible.
            Pump(() => form.Visible);
            return form;
        }

        public static void Pump(Func<bool> done)
        {
            Ui.Pump(done, 90);
        }


        /// <summary>The archived pictures' stored names (archiv/bilder/A&lt;id&gt;.ext).</summary>
        public static HashSet<string> StoredPictures()
        {
            return new HashSet<string>(Directory.GetFiles(Path.Combine(Bin, "archiv", "bilder")).Select(Path.GetFileName));
        }

        /// <summary>A picture's attributes from the archive library, by getPicAttr's parameter names.</summary>
        public static Dictionary<string, object> PictureAttributes(string storedName)
        {
            MethodInfo method = typeof (MiveniaAccessLayer).GetMethod("getPicAttr");
            ParameterInfo[] parameters = method.GetParameters();
            var args = new object[parameters.Length];
            args[0] = storedName;
            for (int i = 1; i < args.Length; i++)
                args[i] = parameters[i].ParameterType.GetElementType() == typeof (string) ? "" : Activator.CreateInstance(parameters[i].ParameterType.GetElementType());
            // Invoke writes the by-reference results back into args, and the call has to return 0.
            Xunit.Assert.Equal(0, (int) method.Invoke(null, args));
            // The keys are the parameter names, so tests read values such as "text" and "autor".
            return parameters.Skip(1).ToDictionary(p => p.Name, p => args[p.Position]);
        }
    }
}
