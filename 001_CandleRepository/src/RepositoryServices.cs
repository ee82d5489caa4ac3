/*
 * Two web services over a file-based repository. The strategies service compares a client's
 * strategy list with the zip and manifest files in the strategies folder and marks each entry
 * Sync, Updatable, LocalOnly or ServerOnly. The file service lists models, application versions
 * and category files through FileRepositoryProvider, and says whether a server model is newer than
 * a given date. Both get their folders from RepositoryManager. Each call writes a trace line
 * through Logger.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Collections.Generic;
using System.Diagnostics;
using ZalbeRia.Candle.SystemModel.Repository;
using ZalbeRia.Candle.SystemModel;
using ZalbeRia.Candle.SystemModel.Repository.Providers;
using System.Xml.Serialization;

namespace Candle.Repository
{
    /// <summary>
    /// Keeps no fields and reads the state of the strategies folder again on every call.
    /// </summary>
    [WebService(Namespace = "http://www.modeling-tools.example/Candle")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]    
    public class RepositoryStrategiesService : System.Web.Services.WebService
    {

        [WebMethod]  
        public StrategyManifest[] GetStrategies()
        {
            // Null skips the client comparison, so every zip and readable manifest in the folder
            // comes back marked ServerOnly.
            return GetUpdatableStrategies(null);
        }

        [WebMethod]  
        public StrategyManifest[] GetUpdatableStrategies(StrategyManifest[] localStrategies)
        {
            // Logging reads this.Context, so the method needs a live HTTP request.
            Logger.LogMessage(this.Context, "GetUpdatableStrategies");
            
            string folderPath = RepositoryManager.GetFolderPath(RepositoryCategory.Strategies);
            List<StrategyManifest> result = new List<StrategyManifest>();
            
            // 1. Update the manifest in the client with the status from the server
            if (localStrategies != null)
            {
                foreach (StrategyManifest client in localStrategies)
                {
                    string fileName = Path.Combine(folderPath, client.FileName);
                    // Example: a server file written at 10:05 against a client DateFile of 10:00
                    // gives Updatable, and an equal or earlier time gives Sync.
                    if (File.Exists(fileName))
                    {
                        // Update the status of the strategy in the manifest 
                        // depending on the sync status in the repository
                        client.Status = File.GetLastWriteTime(fileName) > client.DateFile? 
                                StrategyManifest.StrategySyncStatus.Updatable:
                                StrategyManifest.StrategySyncStatus.Sync;
                    }
                    else
                        client.Status =  StrategyManifest.StrategySyncStatus.LocalOnly;

                    // Client entries are changed in place and returned, so every client item
                    // appears in the result whatever its status.
                    result.Add(client);
                }

            }
            
            // 2. Add strategies not contained in the client
            DirectoryInfo repositoryDir = new DirectoryInfo(folderPath);
            // GetFiles with a pattern searches only the top level, so zips in subfolders are never
            // listed.
            foreach (FileInfo file in repositoryDir.GetFiles("*.zip"))
            {
                // 2.1 Check if this file is already in the array
                bool found = false;
                // The match ignores case under the current culture and is a linear scan, so the
                // cost grows with the number of files times the number of client entries.
                if (localStrategies != null)
                    foreach (StrategyManifest strategy in localStrategies)
                        if (string.Compare(strategy.FileName, file.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            found = true;
                            break;
                        }

                // 2.2 Add the strategy if it wasn't found
                if (!found)
                {
                    // A zip without a readable manifest still gets an entry named after the file,
                    // so "Layers.zip" gives the Name "Layers".
                    var strategyManifest = GetStrategyManifestFromZip(file.FullName);
                    if (strategyManifest == null)
                    {
                        strategyManifest = new StrategyManifest();
                        strategyManifest.Name = Path.GetFileNameWithoutExtension(file.Name);
                    }

                    // Set after both branches, so these values overwrite whatever the manifest
                    // inside the zip held.
                    strategyManifest.Status = StrategyManifest.StrategySyncStatus.ServerOnly;
                    strategyManifest.FileName = file.Name;
                    result.Add(strategyManifest);
                }
            }

            // 2.3. Add independent manifests not contained in the client 
            foreach (FileInfo file in repositoryDir.GetFiles("*.manifest"))
            {
                // 2.3.1 Check if this file is already in the array
                bool found = false;
                if (localStrategies != null)
                    foreach (StrategyManifest strategy in localStrategies)
                        if (string.Compare(strategy.FileName, file.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            found = true;
                            break;
                        }

                // 2.3.2 Add the strategy if it wasn't found
                if (!found)
                {
                    // A manifest that fails to load is skipped silently, whereas a bad zip above
                    // still yields a placeholder entry.
                    try
                    {
                        StrategyManifest strategy = DeserializeManifest(file.FullName);
                        strategy.Status = StrategyManifest.StrategySyncStatus.ServerOnly;
                        strategy.FileName = file.Name;
                        result.Add(strategy);
                    }
                    catch
                    {
                        // ignore 
                    }
                }
            }

            // 3.Return the collection
            return result.ToArray();
        }

        /// <summary>
        /// Extracts the zip's .manifest entries into a fresh folder next to the zip, reads
        /// strategy.manifest, and then deletes the folder. Returns null when that file is absent or
        /// cannot be parsed.
        /// </summary>
        private StrategyManifest GetStrategyManifestFromZip(string zipPath)
        {
            // Look for the manifest inside of the zip
            string directory = Path.GetDirectoryName(zipPath);
            // The "N" format gives 32 hex digits with no hyphens, so the folder name differs on
            // each call.
            directory = Path.Combine(directory, "$$Temp" + Guid.NewGuid().ToString("N"));

            // Check if the directory exists, delete it if is the case
            if (Directory.Exists(directory)) 
            {
                ZalbeRia.Candle.SystemModel.Utils.RemoveDirectory(directory);
            }

            Directory.CreateDirectory(directory);
            // Only an entry extracted under exactly this name is read, and manifests with other
            // names are ignored.
            string manifestFileName = Path.Combine(directory, "strategy.manifest");
            
            var zipFile = new RepositoryZipFile(zipPath);
            try
            {
                zipFile.ExtractFileWithExtension(directory, ".manifest");
                if (File.Exists(manifestFileName))
                {
                    try
                    {
                        return DeserializeManifest(manifestFileName);
                    }
                    catch
                    {
                        // After logging, control leaves through finally and reaches the null
                        // return.
                        Logger.LogMessage(Context, string.Format("Error when reading the manifest file {0}", manifestFileName));
                    }
                }
            }
            finally
            {
                // Remove the temporary directory
                if (Directory.Exists(directory))
                {
                    // The finally block also runs after the return inside try and when extraction
                    // throws, so the folder is removed on every path.
                    ZalbeRia.Candle.SystemModel.Utils.RemoveDirectory(directory);
                }
            }

            return null;
        }

        /// <summary>
        /// Exceptions from opening or parsing the file propagate, and each caller catches them in
        /// its own way; the using block closes the reader either way.
        /// </summary>
        private static StrategyManifest DeserializeManifest(string manifestFileName)
        {
            using (StreamReader reader = new StreamReader(manifestFileName))
            {
                var serializer = new XmlSerializer(typeof(StrategyManifest));
                return ((StrategyManifest)serializer.Deserialize(reader));
            }
        }
    }


    public class Logger
    {
        public static void LogMessage(HttpContext context,string msg)
        {
            // Params merges the query string, form, cookies and server variables; when there is no
            // "id", the caller's host name identifies the client instead.
            string clientId = context.Request.Params["id"];
            if (clientId == null)
                clientId = context.Request.UserHostName;
            LogRequestResult(clientId, msg);
        }

        public static void LogRequestResult(string clientId,string message)
        {
            // The timestamp is the server's local time.
            string fill = string.Format(">> {0} (Id={1}) - {2}", DateTime.Now, clientId, message);
            System.Diagnostics.Trace.WriteLine(fill);
        }
    }

    [WebService(Namespace = "http://www.modeling-tools.example/Candle")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class RepositoryFileService : System.Web.Services.WebService
    {
        [WebMethod]
        public Version GetVersion()
        {
            // Fixed at 1.0 regardless of repository contents.
            return new Version(1, 0);
        }

        [WebMethod]
        public List<RepositoryItem> GetModelList(Guid domainId)
        {
            Logger.LogMessage(Context, "GetModelList");
            // A new provider over the models folder is built on every call.
            FileRepositoryProvider provider = new FileRepositoryProvider(RepositoryManager.GetFolderPath(RepositoryCategory.Models));
            RepositoryCollection collection = provider.GetModelList(domainId);
            List<RepositoryItem> result = new List<RepositoryItem>();
            // The collection's values are lists, and they are joined into one flat list, so their
            // grouping keys are not returned.
            foreach (IList<RepositoryItem> rCollection in collection.Values)
            {
                result.AddRange(rCollection);
            }
            return result;
        }

        [WebMethod]
        public bool CheckApplicationName(string appName)
        {
            Logger.LogMessage(Context, "CheckApplicationName");
            FileRepositoryProvider provider = new FileRepositoryProvider(RepositoryManager.GetFolderPath(RepositoryCategory.Models));
            return provider.CheckApplicationName(appName);
        }

        [WebMethod]
        public List<RepositoryItem> GetAllVersionsForApplication(string appName)
        {
            Logger.LogMessage(Context, "GetAllVersionsForApplication");

            FileRepositoryProvider provider = new FileRepositoryProvider(RepositoryManager.GetFolderPath(RepositoryCategory.Models));
            return provider.GetAllVersionsForApplication(appName);
        }

        [WebMethod]
        public List<RepositoryFileInfo> EnumerateCategory(RepositoryCategory category, string filter, bool recursive)
        {
            Logger.LogMessage(Context, "EnumerateCategory");

            DirectoryInfo di = new DirectoryInfo(RepositoryManager.GetFolderPath(category));
            // The length passed is the folder's full path plus one separator character.
            List<RepositoryFileInfo> result = FileRepositoryProvider.EnumerateRecursive(di.FullName.Length +1, di, category, filter, recursive);
            // Sorts with the default comparer for RepositoryFileInfo.
            result.Sort();
            return result;
        }

        [WebMethod]
        public bool IsServerModelYounger(string file, DateTime date)
        {
            Logger.LogMessage(Context, "IsServerModelYounger");
            // The resolved path has to lie under the models folder; otherwise the method answers
            // false without touching the file.
            string path = RepositoryManager.ResolvePath(RepositoryCategory.Models, file);
            if (!IsInsideFolder(path, RepositoryManager.GetFolderPath(RepositoryCategory.Models)))
                return false;
            // A missing file gives false, and the comparison is strict, so an equal timestamp also
            // gives false.
            return File.Exists(path) && File.GetLastWriteTime(path) > date;
        }        

        private static bool IsInsideFolder(string fileName, string folder)
        {
            // The trailing separator stops a sibling from matching by prefix: "C:\Models2\a" does
            // not start with "C:\Models\". An empty folder means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Both paths are normalized first, so ".." segments are resolved before the
            // case-insensitive prefix test.
            return Path.GetFullPath(fileName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
