/*
 * Tests of the repository web site run end to end through one shared SiteHost. Each test first
 * wipes and recreates a category folder with ResetFolder, then fills it with strategy zips,
 * manifests or model files. It then calls the .asmx services by GET or hand-built SOAP POST, or
 * calls the .ashx handlers, and parses the XML replies with Items and Strategies. Because every
 * test shares the same site and folders, ResetFolder has to run before anything is written. Model
 * produces real serialized Candle models through the modeling store, so the server reads genuine
 * .cml content rather than stubs.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ZalbeRia.Candle.SystemModel;
using Xunit;

namespace Candle.Tests.Repository
{
    /// <summary>
    /// xunit creates one SiteHost for all classes tagged with this collection name, and tests in
    /// one collection never run in parallel with each other, so they can share the site's folders
    /// in turn.
    /// </summary>
    [CollectionDefinition("CandleRepositorySite")]
    public class CandleRepositorySiteCollection : ICollectionFixture<SiteHost> { }

    /// <summary>
    /// The Candle repository server (001) run through its site: the .asmx services and the
    /// handlers mapped in web.config, over the repository classes of 002.
    /// </summary>
    [Collection("CandleRepositorySite")]
    public class RepositoryServerTests
    {
        /// <summary>
        /// Every SOAP body, SOAPAction header and element lookup in the replies is qualified with
        /// this namespace; with a different value, Descendants finds nothing and Element returns
        /// null.
        /// </summary>
        const string Ns = "http://www.modeling-tools.example/Candle";
        readonly SiteHost _site;

        /// <summary>
        /// xunit injects the single SiteHost instance of the collection here.
        /// </summary>
        public RepositoryServerTests(SiteHost site)
        {
            _site = site;
        }

        // C1: server strategies come from the zips (manifest read inside) and loose manifests.
        [Fact]
        public void GetStrategies_ListsZipsAndLooseManifests()
        {
            // Deleting and recreating the folder keeps files from earlier tests out of the
            // listing.
            string folder = ResetFolder("Strategies");
            // Four inputs: a zip holding a manifest, a zip without one, a loose manifest and a
            // loose file that is not XML. The expected listing drops the broken manifest and names
            // the manifest-less zip after its file name without extension.
            WriteZip(Path.Combine(folder, "DataAccess.zip"), ("strategy.manifest", Manifest("Data access layer")), ("lib/a.dll", "x"));
            WriteZip(Path.Combine(folder, "NoManifest.zip"), ("readme.txt", "x"));
            File.WriteAllText(Path.Combine(folder, "Loose.manifest"), Manifest("Loose strategy"));
            File.WriteAllText(Path.Combine(folder, "Broken.manifest"), "not xml");

            var result = _site.Get("RepositoryStrategiesService.asmx/GetStrategies", "");

            Assert.Equal(200, result.Status);
            var strategies = Strategies(result.Text);
            // Sorting the "file=name" pairs makes the check independent of the order in which the
            // server lists them.
            Assert.Equal(new[] { "DataAccess.zip=Data access layer", "Loose.manifest=Loose strategy", "NoManifest.zip=NoManifest" },
                strategies.Select(s => s.Key + "=" + s.Value.Name).OrderBy(s => s));
            Assert.All(strategies.Values, s => Assert.Equal("ServerOnly", s.Status));
            // The service may unpack zips to read them, but it must leave no folder behind.
            Assert.Empty(Directory.GetDirectories(folder));
        }

        // C1: listings asked at the same time each unpack the manifests apart.
        [Fact]
        public void GetStrategies_ListingsAtOnceEachReadEveryManifest()
        {
            string folder = ResetFolder("Strategies");
            // Each zip carries a 100000-character entry besides its manifest, so every listing has
            // real unpacking work to do.
            for (int i = 0; i < 20; i++)
                WriteZip(Path.Combine(folder, "S" + i + ".zip"), ("strategy.manifest", Manifest("Strategy " + i)), ("lib/a.dll", new string('x', 100000)));

            // PLINQ with degree 4 sends the four GET requests at the same time; ToList waits for
            // all of them before any assert runs.
            var results = Enumerable.Range(0, 4).AsParallel().WithDegreeOfParallelism(4)
                .Select(_ => _site.Get("RepositoryStrategiesService.asmx/GetStrategies", "")).ToList();

            Assert.All(results, result =>
            {
                Assert.Equal(200, result.Status);
                var strategies = Strategies(result.Text);
                Assert.Equal(20, strategies.Count);
                // The expected name is rebuilt from the key. For "S7.zip" (length 6), Substring(1,
                // 1) gives "7", so the name must be "Strategy 7". For "S12.zip", Substring(1, 2)
                // gives "12".
                Assert.All(strategies, s => Assert.Equal("Strategy " + s.Key.Substring(1, s.Key.Length - 5), s.Value.Name));
            });
            Assert.Empty(Directory.GetDirectories(folder));
        }

        // C1: the client's strategies get Sync, Updatable (server file written after the client's copy) or LocalOnly;
        // the others come as ServerOnly. A server file only read (downloaded) since the client's copy stays Sync.
        [Fact]
        public void GetUpdatableStrategies_GivesStatusOfClientStrategies()
        {
            string folder = ResetFolder("Strategies");
            WriteZip(Path.Combine(folder, "Old.zip"), ("strategy.manifest", Manifest("Old")));
            WriteZip(Path.Combine(folder, "Same.zip"), ("strategy.manifest", Manifest("Same")));
            WriteZip(Path.Combine(folder, "Server.zip"), ("strategy.manifest", Manifest("Server")));
            // Old.zip and Same.zip are dated 2020. The client claims Old at 2010, so the server
            // copy is newer and becomes Updatable. It claims Same at 2021, so that one stays Sync.
            File.SetLastWriteTime(Path.Combine(folder, "Old.zip"), new DateTime(2020, 1, 1));
            File.SetLastWriteTime(Path.Combine(folder, "Same.zip"), new DateTime(2020, 1, 1));
            // Only the access time of Same.zip moves to now, so this checks that reading a file
            // does not count as a newer server copy.
            File.SetLastAccessTime(Path.Combine(folder, "Same.zip"), DateTime.Now);

            // A SOAP 1.1 envelope built by hand. localStrategies holds three client manifests, and
            // Mine.zip exists only on the client.
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<GetUpdatableStrategies xmlns=\"" + Ns + "\"><localStrategies>"
                + Client("Old", "Old.zip", "2010-01-01T00:00:00") + Client("Same", "Same.zip", "2021-01-01T00:00:00") + Client("Mine", "Mine.zip", "2010-01-01T00:00:00")
                + "</localStrategies></GetUpdatableStrategies></soap:Body></soap:Envelope>";
            // The SOAPAction header must be the quoted namespace plus "/" plus the method name for
            // the .asmx service to pick GetUpdatableStrategies.
            var result = _site.Post("RepositoryStrategiesService.asmx", body, "text/xml; charset=utf-8", "\"" + Ns + "/GetUpdatableStrategies\"");

            Assert.Equal(200, result.Status);
            var strategies = Strategies(result.Text);
            Assert.Equal("Updatable", strategies["Old.zip"].Status);
            Assert.Equal("Sync", strategies["Same.zip"].Status);
            Assert.Equal("LocalOnly", strategies["Mine.zip"].Status);
            Assert.Equal("ServerOnly", strategies["Server.zip"].Status);
            // Four entries: the three server files plus the client-only Mine.zip.
            Assert.Equal(4, strategies.Count);
        }

        // C2: the models are the .cml files of the models folder; names are matched case ignored.
        [Fact]
        public void ModelServices_ReadTheCmlFilesOfTheModelsFolder()
        {
            string folder = ResetFolder("Models");
            // Two versions of Sales sit in version folders, Hr sits one level down, and Other.cml
            // is a .cml file that is not a Candle model.
            WriteModel(Path.Combine(folder, "Company", "Sales", "1.0.0.0", "Sales.cml"), "Sales", "1.0.0.0", "Company/Sales");
            WriteModel(Path.Combine(folder, "Company", "Sales", "1.1.0.0", "Sales.cml"), "Sales", "1.1.0.0", "Company/Sales");
            WriteModel(Path.Combine(folder, "Hr", "Hr.cml"), "Hr", "2.0.0.0", "Hr");
            File.WriteAllText(Path.Combine(folder, "Other.cml"), "<other/>");

            // GetModelList is called with Guid.Empty as the domain id.
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<GetModelList xmlns=\"" + Ns + "\"><domainId>" + Guid.Empty + "</domainId></GetModelList></soap:Body></soap:Envelope>";
            var list = _site.Post("RepositoryFileService.asmx", body, "text/xml; charset=utf-8", "\"" + Ns + "/GetModelList\"");
            Assert.Equal(200, list.Status);
            // Paths come back relative to the models folder with '/' separators, and Other.cml is
            // absent.
            Assert.Equal(new[] { "Company/Sales/1.0.0.0/Sales.cml", "Company/Sales/1.1.0.0/Sales.cml", "Hr/Hr.cml" },
                Items(list.Text).Select(i => i.Element(XName.Get("FileName", Ns)).Value).OrderBy(s => s));

            // The name is sent as SALES here and as sales below, to show that matching ignores
            // case. The boolean reply is checked by searching the raw text for ">true<".
            Assert.Contains(">true<", _site.Get("RepositoryFileService.asmx/CheckApplicationName", "appName=SALES").Text);
            Assert.Contains(">false<", _site.Get("RepositoryFileService.asmx/CheckApplicationName", "appName=Billing").Text);
            var versions = Items(_site.Get("RepositoryFileService.asmx/GetAllVersionsForApplication", "appName=sales").Text);
            Assert.Equal(new[] { "1.0.0.0", "1.1.0.0" }, versions.Select(i => i.Element(XName.Get("Version", Ns)).Value).OrderBy(s => s));
            // GetVersion is only checked to answer with status 200.
            Assert.Equal(200, _site.Get("RepositoryFileService.asmx/GetVersion", "").Status);
        }

        // C3: files of a category, relative to it, sorted; recursion on demand.
        [Fact]
        public void EnumerateCategory_ListsFilesSortedByName()
        {
            string folder = ResetFolder("Models");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "b");
            File.WriteAllText(Path.Combine(folder, "A.txt"), "a");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "c.txt"), "c");
            // d.cml sits in the same folder but is excluded by the *.txt filter.
            File.WriteAllText(Path.Combine(folder, "d.cml"), "d");

            // Joins the FileName values in the order the server returns them, so the asserts check
            // the server's sorting, not a local one.
            string Names(string recursive) => string.Join(",", XDocument.Parse(_site.Get("RepositoryFileService.asmx/EnumerateCategory",
                "category=Models&filter=*.txt&recursive=" + recursive).Text).Descendants(XName.Get("FileName", Ns)).Select(e => e.Value));

            Assert.Equal("A.txt,b.txt", Names("false"));
            // In recursive mode, files in subfolders are named relative to the category with the
            // platform separator.
            Assert.Equal("A.txt,b.txt,sub" + Path.DirectorySeparatorChar + "c.txt", Names("true"));
        }

        // C3: a model file is younger when written after the date; paths outside the folder are not looked at.
        // (The site's own files are left alone: ASP.NET restarts the application when they change.)
        [Fact]
        public void IsServerModelYounger_ComparesTheFileDateInsideTheFolder()
        {
            string folder = ResetFolder("Models");
            Directory.CreateDirectory(Path.Combine(folder, "Sales"));
            File.WriteAllText(Path.Combine(folder, "Sales", "Sales.cml"), "x");
            File.SetLastWriteTime(Path.Combine(folder, "Sales", "Sales.cml"), new DateTime(2020, 1, 1));
            // Outside.cml is written one level above the Models folder. Its write time is now, so
            // it would count as younger than 2019 if the service looked at it.
            File.WriteAllText(Path.Combine(folder, "..", "Outside.cml"), "x");

            // The file argument is escaped because it may contain '\' and "..".
            string Younger(string file, string date) => _site.Get("RepositoryFileService.asmx/IsServerModelYounger", "file=" + Uri.EscapeDataString(file) + "&date=" + date).Text;

            Assert.Contains(">true<", Younger(@"Sales\Sales.cml", "2019-01-01"));
            Assert.Contains(">false<", Younger(@"Sales\Sales.cml", "2021-01-01"));
            // A file that does not exist answers false, not an error.
            Assert.Contains(">false<", Younger("Sales/None.cml", "2019-01-01"));
            // Reaching outside the folder answers false even though that file exists and is newer
            // than the date.
            Assert.Contains(">false<", Younger(@"..\Outside.cml", "2019-01-01"));
        }

        // C4: a file of a category, its path given with '\'.
        [Fact]
        public void DownloadFile_SendsTheFile()
        {
            string folder = ResetFolder("Strategies");
            Directory.CreateDirectory(Path.Combine(folder, "pack"));
            File.WriteAllBytes(Path.Combine(folder, "pack", "Data.zip"), new byte[] { 1, 2, 3, 0, 255 });

            // The category is given in c and the path in p, with a '\' separator escaped for the
            // query.
            var result = _site.Get("DownloadFile.ashx", "c=Strategies&p=" + Uri.EscapeDataString(@"pack\Data.zip"));

            Assert.Equal(200, result.Status);
            // The bytes include 0 and 255, so any text conversion of the body would make this
            // fail.
            Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, result.Body);
        }

        // C4: a file that another download holds open is still sent.
        [Fact]
        public void DownloadFile_SendsAFileAnotherDownloadHoldsOpen()
        {
            string file = Path.Combine(ResetFolder("Strategies"), "Data.zip");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });

            // The test keeps its own read handle open during the request, so the handler has to
            // open the file in a way that allows other readers.
            using (File.OpenRead(file))
            {
                var result = _site.Get("DownloadFile.ashx", "c=Strategies&p=Data.zip");

                Assert.Equal(200, result.Status);
                Assert.Equal(new byte[] { 1, 2, 3 }, result.Body);
            }
        }

        // C4: a bad category, a path outside the category folder, a missing file or path is a 404.
        [Theory]
        [InlineData("c=Unknown&p=Data.zip")]
        [InlineData("p=Data.zip")]
        [InlineData("c=Models&p=..%5C..%5C..%5Cweb.config")]
        [InlineData("c=Models&p=..%2FStrategies%2FData.zip")]
        [InlineData("c=Models&p=None.zip")]
        [InlineData("c=Models")]
        public void DownloadFile_RefusesWithNotFound(string query)
        {
            // Data.zip really exists in Strategies, so the case "..%2FStrategies%2FData.zip" would
            // find a file if the path were not refused. Models is left empty for the missing-file
            // cases.
            File.WriteAllText(Path.Combine(ResetFolder("Strategies"), "Data.zip"), "x");
            ResetFolder("Models");

            var result = _site.Get("DownloadFile.ashx", query);

            Assert.Equal(404, result.Status);
        }

        // C5: the uploaded zip is saved under Models and its .cml extracted beside it, then listed.
        [Fact]
        public void UploadModel_SavesTheZipAndExtractsItsModel()
        {
            string folder = ResetFolder("Models");
            // The model entry sits under a Model\ folder inside the zip, and a .diagram entry
            // comes with it.
            byte[] zip = Zip((@"Model\Sales.cml", Model("Sales", "1.0.0.0", "Company")), ("Sales.cml.diagram", "<diagram/>"));

            // n gives the target path of the zip relative to the models folder, with '\'
            // separators.
            var result = _site.Upload("UploadModel.ashx", "n=" + Uri.EscapeDataString(@"Company\Sales\1.0.0.0\Sales.zip"), "Sales.zip", zip);

            Assert.Equal(200, result.Status);
            Assert.Contains("successfull", result.Text);
            string target = Path.Combine(folder, "Company", "Sales", "1.0.0.0");
            Assert.Equal(zip, File.ReadAllBytes(Path.Combine(target, "Sales.zip")));
            // Only the zip and the .cml end up in the version folder: the .cml lands flat, without
            // its Model\ folder, and the .diagram entry is not extracted.
            Assert.Equal(new[] { "Sales.cml", "Sales.zip" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(s => s));
            // Once saved, the uploaded model is at once found by the model services.
            Assert.Contains(">true<", _site.Get("RepositoryFileService.asmx/CheckApplicationName", "appName=Sales").Text);
        }

        // C5: entries naming parent folders ('\' or '/') still land in the model's folder.
        [Fact]
        public void UploadModel_KeepsEscapingEntriesInsideTheFolder()
        {
            string folder = ResetFolder("Models");
            // One entry climbs with '\' and the other with '/', both through parent-folder
            // segments.
            byte[] zip = Zip((@"..\..\..\Evil.cml", Model("Evil", "1.0.0.0", "")), ("../../Up.cml", Model("Up", "1.0.0.0", "")));

            var result = _site.Upload("UploadModel.ashx", "n=M/1/M.zip", "M.zip", zip);

            Assert.Contains("successfull", result.Text);
            // Both entries land flat in M/1, beside the uploaded zip.
            Assert.Equal(new[] { "Evil.cml", "M.zip", "Up.cml" }, Directory.GetFiles(Path.Combine(folder, "M", "1")).Select(Path.GetFileName).OrderBy(s => s));
            // Exactly two such files exist anywhere under the site, so no copy was written outside
            // the model's folder.
            Assert.Equal(2, Directory.GetFiles(_site.SitePath, "*.cml", SearchOption.AllDirectories).Count(f => f.EndsWith("Evil.cml") || f.EndsWith("Up.cml")));
        }

        // C5: a name outside the models folder is refused and nothing is written; no name is a 404.
        [Fact]
        public void UploadModel_RefusesNamesOutsideTheModelsFolder()
        {
            ResetFolder("Models");
            byte[] zip = Zip(("Sales.cml", Model("Sales", "1.0.0.0", "")));

            // The name climbs two folders up from the models folder.
            var outside = _site.Upload("UploadModel.ashx", "n=" + Uri.EscapeDataString(@"..\..\Sales.zip"), "Sales.zip", zip);
            // No n parameter is given at all.
            var noName = _site.Upload("UploadModel.ashx", "", "Sales.zip", zip);

            Assert.Contains("Error upload model", outside.Text);
            // The escaping name must not have written the zip into App_Data.
            Assert.False(File.Exists(Path.Combine(_site.SitePath, "App_Data", "Sales.zip")));
            Assert.Equal(404, noName.Status);
        }

        /// <summary>
        /// Deletes the category folder recursively, recreates it empty and returns its path.
        /// </summary>
        string ResetFolder(string category)
        {
            string folder = _site.Folder(category);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A minimal manifest as the server stores it; only the name varies, while FileName and
        /// DateFile are fixed.
        /// </summary>
        static string Manifest(string name) =>
            "<?xml version=\"1.0\"?><StrategyManifest><Name>" + name + "</Name><FileName>x</FileName><DateFile>2024-01-01T00:00:00</DateFile></StrategyManifest>";

        /// <summary>
        /// A manifest as the client sends it, with the name, file and date that
        /// GetUpdatableStrategies compares, and status Sync.
        /// </summary>
        static string Client(string name, string file, string date) =>
            "<StrategyManifest><Name>" + name + "</Name><FileName>" + file + "</FileName><DateFile>" + date + "</DateFile><Status>Sync</Status></StrategyManifest>";

        // A Candle model written by 002's serializer: a component whose business class uses a contract (a moniker).
        static string Model(string name, string version, string path)
        {
            // SaveModel writes to a path, so the model goes through a temporary file that is read
            // back and deleted.
            string file = Path.GetTempFileName();
            // The store needs the diagram domain model alongside the Candle one for serialization.
            using (var store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel)))
            {
                CandleModel model;
                // Elements can only be created inside a transaction, and it must be committed
                // before the model is saved.
                using (Transaction t = store.TransactionManager.BeginTransaction("model"))
                {
                    model = new CandleModel(store) { Name = name, Version = new VersionInfo(version), Path = path };
                    var component = new SoftwareComponent(store) { Name = name };
                    model.Component = component;
                    var contracts = new InterfaceLayer(store) { Name = "Contracts" };
                    var business = new BusinessLayer(store) { Name = "Business" };
                    component.Layers.Add(contracts);
                    component.Layers.Add(business);
                    var service = new ServiceContract(store) { Name = "IService" };
                    contracts.ServiceContracts.Add(service);
                    var impl = new ClassImplementation(store) { Name = "Service" };
                    business.Classes.Add(impl);
                    // The constructor adds the link to the store, so the object itself is not
                    // kept.
                    new ClassUsesOperations(impl, service) { Name = "service" };
                    t.Commit();
                }
                var result = new SerializationResult();
                CandleSerializationHelper.Instance.SaveModel(result, model, file);
                // Any serialization error fails the test here, before the text is used.
                Assert.False(result.Failed);
            }
            string text = File.ReadAllText(file);
            File.Delete(file);
            return text;
        }

        static void WriteModel(string file, string name, string version, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, Model(name, version, path));
        }

        static byte[] Zip(params (string name, string content)[] entries)
        {
            // leaveOpen is true so the MemoryStream outlives the archive. The archive has to be
            // disposed before ToArray, because the zip's central directory is written on dispose.
            var stream = new MemoryStream();
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                foreach (var (name, content) in entries)
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open(), new UTF8Encoding(false)))
                        writer.Write(content);
            return stream.ToArray();
        }

        static void WriteZip(string file, params (string name, string content)[] entries) => File.WriteAllBytes(file, Zip(entries));

        /// <summary>
        /// Returns every RepositoryItem element in the reply, at any depth.
        /// </summary>
        static XElement[] Items(string xml) => XDocument.Parse(xml).Descendants(XName.Get("RepositoryItem", Ns)).ToArray();

        /// <summary>
        /// Keys the manifests by FileName. A repeated file name would make ToDictionary throw, and
        /// a missing Name or Status element would make .Value throw.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, (string Name, string Status)> Strategies(string xml) =>
            XDocument.Parse(xml).Descendants(XName.Get("StrategyManifest", Ns)).ToDictionary(
                e => e.Element(XName.Get("FileName", Ns)).Value,
                e => (e.Element(XName.Get("Name", Ns)).Value, e.Element(XName.Get("Status", Ns)).Value));
    }
}
