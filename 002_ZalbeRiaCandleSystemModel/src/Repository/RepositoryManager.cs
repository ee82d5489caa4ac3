using System;
using System.Configuration;
using System.IO;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// Locates the category folders of the repository. The root is the appSettings key
    /// <c>repositoryStorage</c> (absolute, or relative to the application folder), by default
    /// App_Data/Repository of the application (the site).
    /// </summary>
    public static class RepositoryManager
    {
        /// <summary>
        /// Full path of the folder of a category, without trailing separator; created when missing.
        /// </summary>
        public static string GetFolderPath(RepositoryCategory category)
        {
            string root = ConfigurationManager.AppSettings["repositoryStorage"];
            if (string.IsNullOrEmpty(root))
                root = Path.Combine("App_Data", "Repository");
            string folder = Path.GetFullPath(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root), category.ToString()))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Full path of a file of a category given by its path relative to the category folder
        /// (a client may send it with '\').
        /// </summary>
        public static string ResolvePath(RepositoryCategory category, string relativePath)
        {
            return Path.Combine(GetFolderPath(category), relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
