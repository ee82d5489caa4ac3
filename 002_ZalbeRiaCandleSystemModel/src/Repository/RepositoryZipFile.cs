using System;
using System.IO;
using System.IO.Compression;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// A zip of the repository (a strategy package or an uploaded model).
    /// </summary>
    public class RepositoryZipFile
    {
        private readonly string _fileName;
        private readonly bool _overwrite;
        private readonly bool _keepFolders;

        /// <summary>
        /// Opens a zip; extracted files go flat into the target folder and existing files are kept.
        /// </summary>
        public RepositoryZipFile(string fileName)
            : this(fileName, false, false)
        {
        }

        /// <summary>
        /// Opens a zip.
        /// </summary>
        /// <param name="fileName">Path of the zip.</param>
        /// <param name="overwrite">Existing files of the target folder are replaced.</param>
        /// <param name="keepFolders">Entries keep their folders below the target folder, else they go flat into it.</param>
        public RepositoryZipFile(string fileName, bool overwrite, bool keepFolders)
        {
            _fileName = fileName;
            _overwrite = overwrite;
            _keepFolders = keepFolders;
        }

        /// <summary>
        /// Extracts the entries whose name ends with the extension (e.g. ".cml") into a folder.
        /// Entry names may use '\'; an entry that would land outside the folder is refused.
        /// </summary>
        public void ExtractFileWithExtension(string folder, string extension)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (ZipArchive archive = ZipFile.OpenRead(_fileName))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    if (name.EndsWith("/") || !name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string relative = _keepFolders ? name.Replace('/', Path.DirectorySeparatorChar) : name.Substring(name.LastIndexOf('/') + 1);
                    string target = Path.GetFullPath(Path.Combine(root, relative));
                    if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        throw new IOException(string.Format("Zip entry '{0}' is outside of the folder", entry.FullName));
                    if (File.Exists(target) && !_overwrite)
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = entry.Open())
                    using (Stream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }
    }
}
