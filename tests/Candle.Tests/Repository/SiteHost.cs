/*
 * Hosts the repository site inside the test process through ASP.NET's ApplicationHost, which
 * creates a separate application domain. The constructor copies the site's top-level files into a
 * fresh temporary folder, puts the needed assemblies in its bin folder, and creates the domain
 * there. Get, Post and Upload all go through Host.Process, which runs in that domain. There it
 * builds a worker request, waits for the pipeline to end it, and returns the status and bytes the
 * request captured. Response is copied back across the domain boundary; Host is reached through a
 * proxy.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Candle.Tests.Repository
{
    /// <summary>
    /// The repository site (001_CandleRepository/site) hosted in-process by ASP.NET's own
    /// ApplicationHost, on a copy of the site in a temporary folder: requests go through the
    /// real pipeline (web.config, handler mappings, .asmx services).
    /// </summary>
    public sealed class SiteHost : IDisposable
    {
        public string SitePath { get; }
        readonly Host _host;

        public SiteHost()
        {
            string site = FindSite();
            SitePath = Path.Combine(Path.GetTempPath(), "candle-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(SitePath, "bin"));
            // Directory.GetFiles is not recursive, so only the site's top-level files are copied;
            // subfolders are not.
            foreach (string file in Directory.GetFiles(site))
                File.Copy(file, Path.Combine(SitePath, Path.GetFileName(file)));
            string here = AppDomain.CurrentDomain.BaseDirectory;
            // Candle.Tests.dll is among these because Host is defined in it, and the new
            // application domain loads Host from the site's bin folder.
            foreach (string dll in new[] { "Candle.Repository.dll", "ZalbeRia.Candle.SystemModel.dll", "Microsoft.VisualStudio.Modeling.dll", "Candle.Tests.dll" })
                File.Copy(Path.Combine(here, dll), Path.Combine(SitePath, "bin", dll));
            // The returned object is a proxy to a Host created inside the site's application
            // domain.
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", SitePath);
        }

        /// <summary>
        /// For example, category "X" maps to &lt;copy&gt;/App_Data/Repository/X.
        /// </summary>
        public string Folder(string category) => Path.Combine(SitePath, "App_Data", "Repository", category);

        public Response Get(string page, string query) => _host.Process(page, query, "GET", null, null);

        /// <summary>
        /// The body is sent as UTF-8. soapAction, when given, is returned as the SOAPAction header,
        /// which .asmx services use to pick an operation.
        /// </summary>
        public Response Post(string page, string body, string contentType, string soapAction = null)
            => _host.Process(page, null, "POST", Encoding.UTF8.GetBytes(body), contentType, soapAction);

        /// <summary>A multipart/form-data POST carrying one file.</summary>
        public Response Upload(string page, string query, string fileName, byte[] content)
        {
            // The body is laid out as follows: the boundary line, the part headers for a field
            // named "file" with its file name, a blank line, the raw bytes, then the boundary
            // followed by "--" to close. The boundary must match the one named in the content
            // type.
            const string boundary = "----candle-test";
            var body = new MemoryStream();
            var head = Encoding.ASCII.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName
                + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            var tail = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            body.Write(head, 0, head.Length);
            body.Write(content, 0, content.Length);
            body.Write(tail, 0, tail.Length);
            return _host.Process(page, query, "POST", body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        public void Dispose()
        {
            // An IOException while deleting is swallowed, which can leave the folder behind.
            try { Directory.Delete(SitePath, true); } catch (IOException) { }
        }

        static string FindSite()
        {
            // Walks from the test's base directory up to the root, and the nearest ancestor that
            // holds the site folder wins. If none does, the method throws.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string site = Path.Combine(dir.FullName, "001_CandleRepository", "site");
                if (Directory.Exists(site))
                    return site;
            }
            throw new DirectoryNotFoundException("001_CandleRepository/site");
        }

        /// <summary>
        /// Serializable so it is copied by value out of the site's application domain.
        /// </summary>
        [Serializable]
        public sealed class Response
        {
            public int Status;
            public byte[] Body;
            public string Text => Encoding.UTF8.GetString(Body);
        }

        /// <summary>Lives in the site's application domain.</summary>
        public sealed class Host : MarshalByRefObject
        {
            /// <summary>
            /// A null lease keeps the proxy alive for the whole run; otherwise an idle remoting
            /// lease could expire and later calls would fail.
            /// </summary>
            public override object InitializeLifetimeService() => null;

            public Response Process(string page, string query, string verb, byte[] body, string contentType, string soapAction = null)
            {
                var request = new Request(page, query, verb, body, contentType, soapAction);
                // The pipeline may finish the request after ProcessRequest returns. The wait ends
                // when EndOfRequest sets Done, or after 60 seconds with a TimeoutException naming
                // the page.
                HttpRuntime.ProcessRequest(request);
                if (!request.Done.WaitOne(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException(page);
                return new Response { Status = request.Status, Body = request.Output.ToArray() };
            }
        }

        sealed class Request : SimpleWorkerRequest
        {
            readonly string _verb, _contentType, _soapAction;
            readonly byte[] _body;
            public readonly MemoryStream Output = new MemoryStream();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            /// <summary>
            /// The status stays 200 unless the pipeline calls SendStatus.
            /// </summary>
            public int Status = 200;

            public Request(string page, string query, string verb, byte[] body, string contentType, string soapAction)
                : base(page, query, TextWriter.Null)
            {
                _verb = verb;
                // A null body becomes an empty array, so the length checks and the preloaded body
                // never see null.
                _body = body ?? new byte[0];
                _contentType = contentType;
                _soapAction = soapAction;
            }

            public override string GetHttpVerbName() => _verb;
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType) return _contentType;
                // Content-Length is reported only for a non-empty body, so a GET carries none.
                if (index == HeaderContentLength) return _body.Length > 0 ? _body.Length.ToString() : null;
                return null;
            }
            public override string GetUnknownRequestHeader(string name)
                => string.Equals(name, "SOAPAction", StringComparison.OrdinalIgnoreCase) ? _soapAction : null;
            public override byte[] GetPreloadedEntityBody() => _body;
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            /// <summary>
            /// The whole body is already handed over as preloaded, so nothing is left to read here.
            /// </summary>
            public override int ReadEntityBody(byte[] buffer, int size) => 0;
            public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
            public override void SendResponseFromMemory(byte[] data, int length) => Output.Write(data, 0, length);
            public override void EndOfRequest() => Done.Set();
        }
    }
}
