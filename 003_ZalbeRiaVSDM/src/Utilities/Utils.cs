using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace ZalbeRia.VSDM.Utilities
{
    /// <summary>
    /// File system helpers. Paths may use '\' or '/' whatever the platform.
    /// </summary>
    public static class Utils
    {
        private static readonly StringComparison PathComparison =
            Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        /// <summary>
        /// Full path with the platform separators and no trailing separator
        /// </summary>
        private static string Normalize(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            path = Path.GetFullPath(path);
            string root = Path.GetPathRoot(path);
            return path.Length > root.Length ? path.TrimEnd(Path.DirectorySeparatorChar) : path;
        }

        /// <summary>
        /// True when both paths designate the same file or folder (null only matches null)
        /// </summary>
        public static bool IsSamePath(string path1, string path2)
        {
            if (path1 == null || path2 == null)
                return path1 == path2;
            return string.Equals(Normalize(path1), Normalize(path2), PathComparison);
        }

        /// <summary>
        /// Path of <paramref name="path"/> relative to <paramref name="folder"/> (".." where needed);
        /// null when they have no common root
        /// </summary>
        public static string PathRelativePathToFolder(string folder, string path)
        {
            string[] from = Normalize(folder).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string[] to = Normalize(path).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            if (!string.Equals(Path.GetPathRoot(Normalize(folder)), Path.GetPathRoot(Normalize(path)), PathComparison))
                return null;
            int common = 0;
            while (common < from.Length && common < to.Length && string.Equals(from[common], to[common], PathComparison))
                common++;
            var parts = new List<string>();
            for (int i = common; i < from.Length; i++)
                parts.Add("..");
            for (int i = common; i < to.Length; i++)
                parts.Add(to[i]);
            return parts.Count == 0 ? "." : string.Join(Path.DirectorySeparatorChar.ToString(), parts.ToArray());
        }

        /// <summary>
        /// Name usable as a file name and identifier: every character other than a letter, a digit, '_' or '.' becomes '_'
        /// </summary>
        public static string NormalizeName(string name)
        {
            Guard.ArgumentNotNull(name, "name");
            var sb = new StringBuilder(name.Length);
            foreach (char c in name.Trim())
                sb.Append(char.IsLetterOrDigit(c) || c == '_' || c == '.' ? c : '_');
            return sb.ToString();
        }

        /// <summary>
        /// A new, not yet existing, folder path in the system temp folder
        /// </summary>
        public static string GetTemporaryFolder()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Clears the read-only attribute of an existing file
        /// </summary>
        public static void UnsetReadOnly(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileAttributes attributes = File.GetAttributes(fileName);
                if ((attributes & FileAttributes.ReadOnly) != 0)
                    File.SetAttributes(fileName, attributes & ~FileAttributes.ReadOnly);
            }
        }

        /// <summary>
        /// Deletes a file, even read-only; nothing when it does not exist
        /// </summary>
        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                UnsetReadOnly(fileName);
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Copies a file, creating the target folder and overwriting a (read-only) target
        /// </summary>
        public static void CopyFile(string sourceFile, string destinationFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(destinationFile));
            Directory.CreateDirectory(folder);
            UnsetReadOnly(destinationFile);
            File.Copy(sourceFile, destinationFile, true);
        }

        /// <summary>
        /// Copies a folder and its subfolders into <paramref name="destinationFolder"/> (created when missing)
        /// </summary>
        public static void CopyDirectory(string sourceFolder, string destinationFolder)
        {
            Directory.CreateDirectory(destinationFolder);
            foreach (string file in Directory.GetFiles(sourceFolder))
                CopyFile(file, Path.Combine(destinationFolder, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(sourceFolder))
                CopyDirectory(dir, Path.Combine(destinationFolder, Path.GetFileName(dir)));
        }

        /// <summary>
        /// Deletes a folder with its content, read-only files included; nothing when it does not exist
        /// </summary>
        public static void RemoveDirectory(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                UnsetReadOnly(file);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Files of <paramref name="folder"/> matching <paramref name="searchPattern"/> (such as "*.cdm") whose extension is
        /// exactly the pattern's one ("*.cdm" also matches "a.cdmx" for the file system)
        /// </summary>
        public static IEnumerable<string> GetFilesWithExactExtension(string folder, string searchPattern, bool recursive)
        {
            string extension = Path.GetExtension(searchPattern);
            foreach (string file in Directory.GetFiles(folder, searchPattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                if (string.Equals(Path.GetExtension(file), extension, StringComparison.OrdinalIgnoreCase))
                    yield return file;
            }
        }

        /// <summary>
        /// Creates an application domain based in <paramref name="baseDirectory"/>, named after <paramref name="assembly"/>
        /// </summary>
        public static AppDomain CreateAppDomain(string baseDirectory, Assembly assembly)
        {
            var setup = new AppDomainSetup { ApplicationBase = baseDirectory };
            return AppDomain.CreateDomain(assembly.GetName().Name + "-" + Guid.NewGuid().ToString("N"), AppDomain.CurrentDomain.Evidence, setup);
        }
    }
}
