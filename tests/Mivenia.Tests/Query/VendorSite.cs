using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using WebService;

namespace Mivenia.Tests.Query
{
    /// <summary>
    /// The vendor's web server stand-in on a free port of this machine, over a folder of its own.
    /// The programs' web-service URL setting is pointed at it; the fixed download addresses reach it
    /// as the process's web proxy.
    /// </summary>
    public sealed class VendorSite : IDisposable
    {
        public static readonly XNamespace Ns = "http://mivenia.com/";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "vendor-site-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly VendorServer _server;
        private readonly IWebProxy _proxy = WebRequest.DefaultWebProxy;

        public VendorSite()
        {
            _server = new VendorServer(Folder);
            int port = FreePort();
            _server.Start("http://*:" + port + "/");
            Url = "http://127.0.0.1:" + port + "/";
            WebRequest.DefaultWebProxy = new WebProxy(Url);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Sets a web-service URL setting of the program (its Properties.Settings) for this process.</summary>
        public static void PointSetting(Assembly program, string setting, string url)
        {
            Type settings = program.GetTypes().Single(t => t.Name == "Settings" && t.Namespace.EndsWith(".Properties"));
            ((SettingsBase) settings.GetProperty("Default").GetValue(null, null))[setting] = url;
        }

        /// <summary>Puts a zip holding SD.csv with the lines into the service's folder, listed with the fields given.</summary>
        public void Put(string service, string fileName, string csv, string item, params XElement[] fields)
        {
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(Folder, service, fileName))))
            {
                zip.PutNextEntry(new ZipEntry("SD.csv"));
                byte[] data = Encoding.UTF8.GetBytes(csv);
                zip.Write(data, 0, data.Length);
            }
            XDocument index = Index(service);
            index.Root.Add(new XElement(Ns + item, new XElement(Ns + "DateiName", fileName),
                new XElement(Ns + "DatePublished", "2020-05-01T10:00:00"), fields));
            index.Save(Path.Combine(Folder, service, "index.xml"));
        }

        public XDocument Index(string service)
        {
            string file = Path.Combine(Folder, service, "index.xml");
            return File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(Ns + "Files"));
        }

        /// <summary>The text of SD.csv in a zip of the service's folder.</summary>
        public string Csv(string service, string fileName)
        {
            using (var zip = new ZipInputStream(File.OpenRead(Path.Combine(Folder, service, fileName))))
            {
                ZipEntry entry = zip.GetNextEntry();
                Xunit.Assert.Equal("SD.csv", entry.Name);
                return new StreamReader(zip, Encoding.UTF8).ReadToEnd();
            }
        }

        public void Dispose()
        {
            _server.Dispose();
            WebRequest.DefaultWebProxy = _proxy;
            Directory.Delete(Folder, true);
        }
    }
}
