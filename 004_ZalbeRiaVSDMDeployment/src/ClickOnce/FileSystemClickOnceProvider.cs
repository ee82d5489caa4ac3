/*
 * Stores ClickOnce application files on disk under localPath/applicationName/version and keeps an
 * in-memory index of each version's manifest data. The constructor scans every folder below the
 * root for files named .metadata. It deserializes each one as ClickOnceManifestData and fills
 * Applications, keyed by lower-cased application name and then by Version. Save copies uploaded
 * files into a version folder, SaveApplicationInfo registers a version in the index, and
 * UpdateManifestInfo writes its .metadata file. GetAppropriateVersion and GetStream serve
 * downloads, and RemoveOldVersions prunes the lowest version folders beyond the configured count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ZalbeRia.VSDM.Deployment;
using System.Xml.Serialization;
using System.Web.Security;
using System.Security.Principal;
using System.Linq;

namespace ZalbeRia.VSDM.Deployment.ClickOnce
{
    public class FileSystemClickOnceProvider : IClickOnceProvider
    {
        private string _localPath;

        /// <summary>
        /// How many version folders RemoveOldVersions keeps per application; the constructor makes
        /// it at least 1.
        /// </summary>
        private short _maxVersionOccurence;

        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Maps lower-cased application name to its versions; every lookup in this class
        /// lower-cases the name first, while manifest.Name keeps its original case.
        /// </summary>
        public Dictionary<string, Dictionary<Version, ClickOnceManifestData>> Applications { get; private set; }

        public FileSystemClickOnceProvider(IServiceProvider serviceProvider, string localPath, short maxVersionOccurence)
        {
            Guard.ArgumentNotNull(localPath, "localpath");
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");

            // Zero or negative values become 1, so pruning always keeps at least one folder; both
            // 0 and -5 give 1.
            if (maxVersionOccurence <= 0)
            {
                maxVersionOccurence = 1;
            }

            _serviceProvider = serviceProvider;
            _localPath = localPath;
            _maxVersionOccurence = maxVersionOccurence;
            var localDirectory = new DirectoryInfo(localPath);

            Applications = new Dictionary<string, Dictionary<Version, ClickOnceManifestData>>();
            // The tree is scanned only here; files added on disk afterwards are not picked up by
            // this scan.
            FindManifestRecursive(localDirectory);
        }

        private void FindManifestRecursive(DirectoryInfo di)
        {
            XmlSerializer s = new XmlSerializer(typeof(ClickOnceManifestData));
            
            Dictionary<Version, ClickOnceManifestData> ApplicationVersions;
            foreach (FileInfo manifestFile in di.GetFiles(".metadata"))
            {
                try
                {
                    using (FileStream fs = new FileStream(manifestFile.FullName, FileMode.Open, FileAccess.Read))
                    {
                        ClickOnceManifestData manifest = (ClickOnceManifestData)s.Deserialize(fs);
                        string name = manifest.Name.ToLower();

                        // The name's entry is created before the version string is parsed, so a
                        // file with an unparsable version can leave an application with no
                        // versions.
                        if (!Applications.TryGetValue(name, out ApplicationVersions))
                        {
                            ApplicationVersions = new Dictionary<Version, ClickOnceManifestData>();
                            Applications.Add(name, ApplicationVersions);
                        }
                        // A second .metadata file with the same name and version makes Add throw;
                        // like an unreadable or malformed file, it is logged when an ILogger is
                        // available and then skipped.
                        ApplicationVersions.Add(new Version(manifest.Version), manifest);
                    }
                }
                catch (Exception ex)
                {
                    ILogger service = _serviceProvider.GetService<ILogger>();
                    if (service != null)
                    {
                        service.LogEventException("Error when reading the .metadata file " + manifestFile.FullName, ex);
                    }    
                    
                }

            }
            // Recurses into every subfolder, so metadata at any depth is indexed, not only at
            // name/version.
            foreach (DirectoryInfo dChild in di.GetDirectories())
            {
                this.FindManifestRecursive(dChild);
            }
        }

        /// <summary>
        /// Gets the appropriate version.
        /// </summary>
        /// <param name="principal">The principal.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="scope">The scope.</param>
        /// <returns></returns>
        public string GetAppropriateVersion(IPrincipal principal, string applicationName, string scope)
        {
            Dictionary<Version, ClickOnceManifestData> ApplicationVersions;
            // Unknown applications return null, as does a known one where no version passes every
            // test below.
            if (!Applications.TryGetValue(applicationName.ToLower(), out ApplicationVersions))
            {
                return null;
            }

            foreach (KeyValuePair<Version, ClickOnceManifestData> v in ApplicationVersions.OrderByDescending(v => v.Key))
            {
                // An empty Status offers the version in every scope; otherwise Status must equal
                // the requested scope, ignoring case.
                ClickOnceManifestData manifest = v.Value;

                //Test first the scope
                if (string.IsNullOrEmpty(manifest.Status) || manifest.Status.CompareEqualsIgnoreCase(scope))
                {

                    //Then test the date
                    if (manifest.MinDate != null && manifest.MinDate > DateTime.Now)
                    {
                        // A version whose MinDate lies in the future is skipped and the next lower
                        // version is tried.
                        continue;
                    }

                    bool enabled = true;

                    // With no authorizations anyone may get the version; otherwise the principal's
                    // identity name must equal a listed entry, ignoring case, or the principal
                    // must be in a role with that name.
                    if (manifest.Authorizations != null && manifest.Authorizations.Count > 0)
                    {
                        //Then test authorizations
                        enabled = false;
                        foreach (string authorize in manifest.Authorizations)
                        {
                            if (principal.Identity.Name.CompareEqualsIgnoreCase(authorize) || principal.IsInRole(authorize))
                            {
                                enabled = true;
                                break;
                            }
                        }
                    }

                    if (enabled)
                    {
                        // Version.ToString() keeps only the components that were given, so a
                        // manifest version of 1.2 is returned as 1.2.
                        return v.Key.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the model.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The model version.</param>
        /// <param name="temporaryLocalFileName">full Name of the temporary file.</param>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string applicationName, string applicationVersion, string temporaryLocalFileName, string fileName)
        {
            // The containment check covers the whole target, including the application name and
            // version segments; Path.GetFileName keeps only the last segment of fileName.
            string dataPath = Path.Combine(_localPath, Path.Combine(applicationName, applicationVersion));
            if (!IsInsideLocalPath(Path.Combine(dataPath, Path.GetFileName(fileName))))
            {
                throw new ArgumentException("The file location is outside of the repository folder.", "fileName");
            }
            // The version folder is created on demand, and an existing file with the same name is
            // overwritten.
            Directory.CreateDirectory(dataPath);
            dataPath = Path.Combine(dataPath, Path.GetFileName(fileName));
            File.Copy(temporaryLocalFileName, dataPath, true);
        }

        /// <summary>
        /// Saves the application info.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="status">The status.</param>
        public void SaveApplicationInfo(string applicationName, string applicationVersion, string status)
        {
            Dictionary<Version, ClickOnceManifestData> versions;
            if (!Applications.TryGetValue(applicationName.ToLower(), out versions))
            {
                versions = new Dictionary<Version, ClickOnceManifestData>();
                Applications.Add(applicationName.ToLower(), versions);
            }
            // An unparsable version string throws here, after the application entry may already
            // have been added.
            Version appVersion = new Version(applicationVersion);

            ClickOnceManifestData manifest = null;
            // Only a new version gets a fresh manifest with the given status and an empty
            // authorization list; an existing version keeps its manifest, and the status argument
            // is not applied to it.
            if (!versions.TryGetValue(appVersion, out manifest))
            {
                manifest = new ClickOnceManifestData();
                versions.Add(appVersion, manifest);
                manifest.Name = applicationName;
                manifest.Authorizations = new List<string>();

                manifest.Version = applicationVersion;
                manifest.Status = status;
            }
            // Writes the .metadata file and stamps PublishDate for both new and existing versions.
            UpdateManifestInfo(manifest);
        }

        /// <summary>
        /// Updates the manifest info.
        /// </summary>
        /// <param name="manifest">The manifest.</param>
        public void UpdateManifestInfo(ClickOnceManifestData manifest)
        {
            Dictionary<Version, ClickOnceManifestData> versions;
            // Both the application and the version must already be in the index, so
            // SaveApplicationInfo has to run first for a new version.
            if (!Applications.TryGetValue(manifest.Name.ToLower(), out versions))
            {
                throw new Exception(string.Format("The application {0} doesn't exist on the current repository", manifest.Name));
            }
            Version appVersion = new Version(manifest.Version);
            if (!versions.ContainsKey(appVersion))
            {
                throw new Exception(string.Format("The application {0} version {1} doesn't exist on the current repository", manifest.Name, manifest.Version));
            }

            //Saves the last datetime.
            manifest.PublishDate = DateTime.Now;

            // The file goes to localPath/Name/Version/.metadata with FileMode.Create, replacing
            // any existing file; the version folder must already exist, as Save creates it.
            string dataPath = Path.Combine(_localPath, manifest.Name);
            string metadataFile = Path.Combine(Path.Combine(dataPath, manifest.Version), ".metadata");
            using (var fs = new FileStream(metadataFile, FileMode.Create))
            {
                XmlSerializer s = new XmlSerializer(typeof (ClickOnceManifestData));
                s.Serialize(fs, manifest);
            }
            // The index entry is replaced by the passed instance, so a manifest sent by a caller
            // supersedes the cached object.
            versions[appVersion] = manifest;
        }

        /// <summary>
        /// Removes old versionning
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        public void RemoveOldVersions(string applicationName)
        {
            string appPath = Path.Combine(_localPath, applicationName);
            // VersionComparer sorts folder names in ascending version order and places names that
            // are not versions before all versions.
            SortedDictionary<string, string> sortedDirectories = new SortedDictionary<string, string>(new VersionComparer());
            var dinfo = new DirectoryInfo(appPath);
            foreach (DirectoryInfo ch in dinfo.GetDirectories())
            {
                sortedDirectories.Add(ch.Name, ch.FullName);
            }
            Dictionary<Version, ClickOnceManifestData> versions;
            Applications.TryGetValue(applicationName.ToLower(), out versions);
            // Number of folders to delete; 5 folders with a maximum of 3 gives 2, so the two
            // lowest are removed and the three highest stay.
            int deleteVersion = sortedDirectories.Count - _maxVersionOccurence;
            if (deleteVersion > 0)
            {
                // Any exception ends pruning without being reported, such as a folder name that is
                // not a version while the application is indexed, or a failed delete; folders
                // already deleted stay deleted.
                try
                {
                    // Each folder is also removed from the index when its version is present
                    // there, before the folder is deleted.
                    foreach (string version in sortedDirectories.Keys)
                    {
                        string pathName = sortedDirectories[version];
                        if (versions != null)
                        {
                            var v = new Version(version);
                            if(versions.ContainsKey(v))
                            {
                                versions.Remove(v);
                            }
                        }
                        Directory.Delete(pathName, true);
                        deleteVersion--;
                        if (deleteVersion == 0)
                        {
                            break;
                        }
                    }
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Gets the model folder.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <returns></returns>
        public string GetApplicationFolder(string applicationName, string applicationVersion)
        {
            return Path.Combine(_localPath, Path.Combine(applicationName, applicationVersion));
        }

        /// <summary>
        /// Gets the model versions, latest version first.
        /// </summary>
        /// <returns></returns>
        public List<ClickOnceManifestData> GetVersions(string applicationName)
        {
            // Returns a new list, highest version first, and an empty list rather than null for an
            // unknown application.
            List<ClickOnceManifestData> versions = new List<ClickOnceManifestData>();
            Dictionary<Version, ClickOnceManifestData> Applicationversions;
            if (Applications.TryGetValue(applicationName.ToLower(), out Applicationversions))
            {
                foreach (KeyValuePair<Version, ClickOnceManifestData> v in Applicationversions.OrderByDescending(v => v.Key))
                {
                    ClickOnceManifestData m = v.Value;
                    versions.Add(m);
                }
            }
            return versions;
        }

        /// <summary>
        /// Gets a stream linked to a specified file name.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The version.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public Stream GetStream(string applicationName, string applicationVersion, string fileName)
        {
            string dataPath = Path.Combine(_localPath, Path.Combine(applicationName, applicationVersion));
            // Unlike in Save, fileName is used as given, so the containment check also covers any
            // folder parts in it; a file outside the root or a missing file yields null.
            dataPath = Path.Combine(dataPath, fileName);
            if (IsInsideLocalPath(dataPath) && File.Exists(dataPath))
            {
                // The caller owns the returned stream and must dispose it.
                return new FileStream(dataPath, FileMode.Open, FileAccess.Read);
            }
            return null;
        }

        private bool IsInsideLocalPath(string path)
        {
            // An empty local path resolves to the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(_localPath) ? "." : _localPath);
            // The trailing separator prevents a sibling folder that shares the prefix from
            // matching; with root /data/repo, the path /data/repo2/file is rejected.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // The prefix comparison ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private class VersionComparer : IComparer<string>
        {
            /// <summary>
            /// A name that is not a version sorts before a version, and a version sorts after such
            /// a name; two versions compare numerically, so 1.10 follows 1.9.
            /// </summary>
            public int Compare(string x, string y)
            {
                Version xversion;
                try
                {
                    xversion = new Version(x);
                }
                catch
                {
                    return -1;
                }

                Version yversion;
                try
                {
                    yversion = new Version(y);
                }
                catch
                {
                    return 1;
                }
                return xversion.CompareTo(yversion);
            }
        }
    }
}
