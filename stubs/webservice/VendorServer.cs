// Stand-in for the vendor's web server (www.mivenia.example, www.vendor.example), run on this machine.
// Serves over one folder:
//   POST /lorneRa/LorneRa.asmx        query library (SOAP 1.1): GetVersions, GetVersionsForKeyword,
//                                      CountDownload, UploadFile; files in <folder>/Query
//   POST /miveniaThesaurus.asmx       thesaurus structure files (SOAP 1.1): GetVersions,
//                                      GetVersionsForKeyword, CountDownload, UploadStructureFile;
//                                      files in <folder>/Thesaurus
//   GET  /downloads/Query/<file>, /downloads/Thesaurus/<file>   the zipped files
// Each service folder keeps its list in index.xml: one element per file (StructureQueryFileInfo or
// StructureFileInfo, namespace http://mivenia.com/) with the fields the clients read. Uploads are kept
// with Approved false; the vendor approves a file by setting Approved to true in index.xml.
// Any host name is served, so requests sent through it as a proxy are answered too.
//   mono WebService.exe <folder> [prefix]     (prefix default http://*:80/; runs until stopped)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebService
{
    public class VendorServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://mivenia.com/";
        private static readonly string[] SearchFields = { "Description", "Author", "Kategorie", "Attribut", "DateiName" };

        private readonly string _folder;
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();

        public VendorServer(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(Path.Combine(folder, "Query"));
            Directory.CreateDirectory(Path.Combine(folder, "Thesaurus"));
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("WebService.exe <folder> [prefix, e.g. http://*:80/]");
                Environment.Exit(2);
            }
            new VendorServer(args[0]).Start(args.Length > 1 ? args[1] : "http://*:80/");
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " (Ctrl+C ends)");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    try { Send(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path.StartsWith("/downloads/", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "GET")
            {
                string[] parts = path.Split('/');
                string file = parts.Length == 4 ? Path.Combine(_folder, ServiceFolder(parts[2]), Uri.UnescapeDataString(parts[3])) : null;
                if (file == null || ServiceFolder(parts[2]) == null || Path.GetFileName(file) != Uri.UnescapeDataString(parts[3]) || !File.Exists(file))
                    Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                else
                    Send(context.Response, 200, "application/zip", File.ReadAllBytes(file));
                return;
            }
            string service = path.Equals("/lorneRa/LorneRa.asmx", StringComparison.OrdinalIgnoreCase) ? "Query"
                : path.Equals("/miveniaThesaurus.asmx", StringComparison.OrdinalIgnoreCase) ? "Thesaurus" : null;
            if (service == null || context.Request.HttpMethod != "POST")
            {
                Send(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                return;
            }
            XElement call;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                call = XDocument.Load(reader).Root.Element(Soap + "Body").Elements().First();
            XElement result;
            lock (_lock)
                result = Call(service, call);
            int status = result.Name == Soap + "Fault" ? 500 : 200;
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", result)));
            var output = new MemoryStream();
            using (var writer = new StreamWriter(output, new UTF8Encoding(false)))
                envelope.Save(writer);
            Send(context.Response, status, "text/xml; charset=utf-8", output.ToArray());
        }

        private static string ServiceFolder(string name)
        {
            return name == "Query" || name == "Thesaurus" ? name : null;
        }

        private XElement Call(string service, XElement call)
        {
            string operation = call.Name.LocalName;
            string itemName = service == "Query" ? "StructureQueryFileInfo" : "StructureFileInfo";
            XDocument index = LoadIndex(service);
            List<XElement> items = index.Root.Elements(Ns + itemName).ToList();
            switch (operation)
            {
                case "GetVersions":
                    return Response(operation, items);
                case "GetVersionsForKeyword":
                    string keyword = Value(call, "keyword");
                    return Response(operation, items.Where(i => SearchFields.Any(f =>
                        Value(i, f).IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase) >= 0)));
                case "CountDownload":
                    XElement item = items.FirstOrDefault(i => Value(i, "DateiName") == Value(call, "dateiName"));
                    if (item != null)
                    {
                        int count;
                        int.TryParse(Value(item, "CountDownloads"), out count);
                        item.SetElementValue(Ns + "CountDownloads", count + 1);
                        SaveIndex(service, index);
                    }
                    return Response(operation, item != null);
                case "UploadFile":
                    if (service != "Query")
                        break;
                    return Response(operation, Upload(service, index, Value(call, "dateiName"), Value(call, "daten"),
                        new XElement(Ns + itemName,
                            new XElement(Ns + "Description", Value(call, "description")),
                            new XElement(Ns + "Author", Value(call, "author")),
                            new XElement(Ns + "Attribut", Value(call, "attribut")),
                            new XElement(Ns + "CountItems", Value(call, "countItems")))));
                case "UploadStructureFile":
                    if (service != "Thesaurus")
                        break;
                    var info = new XElement(Ns + itemName, call.Element(Ns + "info").Elements());
                    int number = items.Count + 1;
                    while (File.Exists(Path.Combine(_folder, service, "SD" + number + ".zip")))
                        number++;
                    return Response(operation, Upload(service, index, "SD" + number + ".zip", Value(call, "data"), info));
            }
            return new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"),
                new XElement("faultstring", "Unknown operation " + operation));
        }

        /// <summary>
        /// Stores the zip and lists it, not yet approved; an earlier file of the same name is replaced.
        /// </summary>
        private bool Upload(string service, XDocument index, string fileName, string base64, XElement info)
        {
            fileName = Path.GetFileName(fileName);
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(base64))
                return false;
            File.WriteAllBytes(Path.Combine(_folder, service, fileName), Convert.FromBase64String(base64));
            index.Root.Elements(info.Name).Where(i => Value(i, "DateiName") == fileName).Remove();
            string now = XmlNow();
            foreach (string field in new[] { "DateiName", "DatePublished", "DateLastUpdate", "Approved", "CountDownloads" })
                info.Elements(Ns + field).Remove();
            info.Add(new XElement(Ns + "DateiName", fileName), new XElement(Ns + "DatePublished", now),
                new XElement(Ns + "Approved", "false"), new XElement(Ns + "CountDownloads", 0));
            if (service == "Thesaurus")
                info.Add(new XElement(Ns + "DateLastUpdate", now));
            index.Root.Add(info);
            SaveIndex(service, index);
            return true;
        }

        private static string XmlNow()
        {
            return System.Xml.XmlConvert.ToString(DateTime.Now, System.Xml.XmlDateTimeSerializationMode.Local);
        }

        private static XElement Response(string operation, IEnumerable<XElement> items)
        {
            return new XElement(Ns + (operation + "Response"), new XElement(Ns + (operation + "Result"), items));
        }

        private static XElement Response(string operation, bool result)
        {
            return new XElement(Ns + (operation + "Response"), new XElement(Ns + (operation + "Result"), result ? "true" : "false"));
        }

        private static string Value(XElement parent, string name)
        {
            XElement element = parent.Element(Ns + name);
            return element == null ? "" : element.Value;
        }

        private XDocument LoadIndex(string service)
        {
            string file = Path.Combine(_folder, service, "index.xml");
            return File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(Ns + "Files"));
        }

        private void SaveIndex(string service, XDocument index)
        {
            index.Save(Path.Combine(_folder, service, "index.xml"));
        }

        private static void Send(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
