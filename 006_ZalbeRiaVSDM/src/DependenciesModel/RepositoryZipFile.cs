using System.IO;
using System.IO.Compression;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// A zip of the repository (a published template).
    /// </summary>
    public class RepositoryZipFile
    {
        private readonly string _fileName;

        /// <summary>
        /// Opens a zip.
        /// </summary>
        /// <param name="fileName">Path of the zip.</param>
        public RepositoryZipFile(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Writes the zip (replacing it) with the files of a folder; the entries keep their path relative to the folder.
        /// </summary>
        /// <param name="folder">Folder of the files.</param>
        /// <param name="files">Paths of the files, relative to the folder.</param>
        public void ArchiveFiles(string folder, string[] files)
        {
            using (FileStream stream = File.Create(_fileName))
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    archive.CreateEntryFromFile(Path.Combine(folder, file), file.Replace('\\', '/'));
                }
            }
        }
    }
}
