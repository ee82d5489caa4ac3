/*
 * Packs files into a System.IO.Packaging (OPC zip) package and unpacks such packages into a flat
 * folder. Creation runs in a separate AppDomain: the nested MarshalByRefObject creator is
 * instantiated there and driven through a proxy, while a temporary AssemblyResolve handler on the
 * calling domain answers every failed resolve with this assembly. File names are URL-encoded into
 * part URIs under "/artifacts/" when packing and URL-decoded back when unpacking.
 * GetTemporaryFolder picks the scratch root that extraction and the repository service build on.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Web;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM.Repository
{
    public class PackageHelper
    {
        public static void CreatePackage(string localFolder, string[] fileNames, string tempFile)
        {
            // Starts as null so the finally block unloads a domain only if one was actually
            // created.
            AppDomain newDomain = null;
            // Attached before the domain is created and detached in finally, so the handler is
            // active only while the cross-domain instance is created, unwrapped and used.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            try
            {
                newDomain = Utils.CreateAppDomain(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), typeof(PackageCreator).Assembly);
                // PackageCreator is nested in this assembly, so PackageHelper's assembly name
                // locates it; the result is a proxy, and the call below runs inside newDomain.
                var helper = (PackageCreator)newDomain.CreateInstanceAndUnwrap(typeof(PackageHelper).Assembly.FullName, typeof(PackageCreator).FullName);
                helper.CreatePackage(localFolder, fileNames, tempFile);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                if (newDomain != null)
                    AppDomain.Unload(newDomain);
            }
        }

        /// <summary>
        /// Ignores the requested name in args and returns this assembly whatever was asked for.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Unpacks into a fresh GUID-named subfolder of the temporary folder and copies the first
        /// model file found next to the package file, returning that copy's path. The subfolder is
        /// removed whether or not a model was found; null means the package held no file with the
        /// extension.
        /// </summary>
        public static string ExtractModelFileFromPackage(IServiceProvider serviceProvider, string packageFileName, string modelExtension)
        {
            var folder = GetTemporaryFolder(serviceProvider);
            folder = Path.Combine(folder, Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                ExtractPackage(folder, packageFileName);
                var modelFile = Utils.GetFilesWithExactExtension(folder, "*" + modelExtension, false).FirstOrDefault();
                if (modelFile != null)
                {
                    var folder2 = Path.GetDirectoryName(packageFileName);
                    var localFile = Path.Combine(folder2, Path.GetFileName(modelFile));
                    Utils.CopyFile(modelFile, localFile);
                    return localFile;
                }
            }
            finally
            {
                Utils.RemoveDirectory(folder);
            }
            return null;
        }

        public static void ExtractPackage(string folder, string fullPath)
        {
            using (var package = Package.Open(fullPath, FileMode.Open, FileAccess.Read))
            {
                foreach (var part in package.GetParts())
                {
                    // Path.GetFileName drops the "/artifacts/" prefix, so every part lands
                    // directly in folder, and FileMode.Create overwrites a same-named file.
                    // UrlDecode undoes the UrlEncode in CreatePackage, e.g. "My+Model.dsl" becomes
                    // "My Model.dsl".
                    var name = Path.Combine(folder, Path.GetFileName(HttpUtility.UrlDecode(part.Uri.OriginalString)));
                    using (var target = new FileStream(name, FileMode.Create, FileAccess.Write))
                    {
                        CopyStream(part.GetStream(FileMode.Open, FileAccess.Read), target);
                    }
                }
            }
        }

        static void CopyStream(Stream source, Stream target)
        {
            // Copies in 4096-byte chunks until Read returns 0 at end of stream.
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
                target.Write(buf, 0, bytesRead);
        }


        /// <summary>
        /// Yields "&lt;settings.TempFolder&gt;\Temp" when the settings service exists, otherwise
        /// "&lt;system temp&gt;\VSDM". The folder is created if absent and left as is if present.
        /// </summary>
        public static string GetTemporaryFolder(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            var settings = serviceProvider.GetService<IVSDMRepositorySettings>();
            string tempPath = null;
            if (settings != null)
            {
                tempPath = Path.Combine(settings.TempFolder, "Temp");
            }
            else
            {
                tempPath = Path.Combine(Path.GetTempPath(), "VSDM");
            }
            Directory.CreateDirectory(tempPath);
            return tempPath;
        }

        #region Nested type: PackageCreator

        /// <summary>
        /// Derives from MarshalByRefObject so an instance created in another AppDomain is called
        /// through a proxy, keeping the packaging work inside that domain.
        /// </summary>
        public class PackageCreator : MarshalByRefObject
        {
            public void CreatePackage(string localFolder, string[] fileNames, string tempFile)
            {
                // FileMode.Create overwrites tempFile, which may already exist as an empty file,
                // e.g. one made by Path.GetTempFileName.
                using (var package = Package.Open(tempFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    foreach (string file in fileNames)
                    {
                        // Only the file name survives, so files from subfolders are flattened; two
                        // files with the same name give the same part URI, and CreatePart throws
                        // on the second.
                        var name = Path.GetFileName(Utils.PathRelativePathToFolder(localFolder, file));
                        // Encoding makes spaces and reserved characters valid in the part URI;
                        // ExtractPackage decodes them again.
                        name = HttpUtility.UrlEncode(name);
                        var partUriModel = new Uri(String.Format("/artifacts/{0}", name), UriKind.Relative);
                        var part = package.CreatePart(partUriModel, "application/octet-stream", CompressionOption.Maximum);
                        using (var processInputFileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            CopyStream(processInputFileStream, part.GetStream());
                        }
                    }
                }
            }
        }

        #endregion
    }
}
