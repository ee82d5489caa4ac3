using System;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// A file of a repository category. Crosses SOAP, so it stays a plain XmlSerializer type;
    /// sorted by file name.
    /// </summary>
    [Serializable]
    public class RepositoryFileInfo : IComparable<RepositoryFileInfo>
    {
        /// <summary>Category of the file.</summary>
        public RepositoryCategory Category { get; set; }

        /// <summary>Path of the file relative to the category folder.</summary>
        public string FileName { get; set; }

        /// <summary>Last write time of the file.</summary>
        public DateTime LastWriteTime { get; set; }

        public int CompareTo(RepositoryFileInfo other)
        {
            return string.Compare(FileName, other == null ? null : other.FileName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
