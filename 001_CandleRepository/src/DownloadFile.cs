/*
 * Serves a repository file as a raw byte download. The query string gives a category name in "c"
 * and a relative path in "p". The category is parsed into RepositoryCategory and the path is
 * resolved through RepositoryManager. The result must lie under that category's folder and exist
 * on disk. A failed check is logged and answered with a 404 HttpException before any bytes are
 * written, and the file is then copied to the response in 1024-byte chunks.
 */
using System;
using System.Web;
using System.IO;
using ZalbeRia.Candle.SystemModel.Repository;

namespace Candle.Repository
{
    public class DownloadFile : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Clear();

            Logger.LogMessage(context,"download ");


            RepositoryCategory category;
            try
            {
                // Enum.Parse throws on a null, empty or unknown name, so any bad "c" value ends in
                // the catch as a 404.
                category =
                    (RepositoryCategory)
                    Enum.Parse(typeof (RepositoryCategory), context.Request.QueryString["c"]);
            }
            catch (Exception)
            {
                Logger.LogMessage(context, string.Format("download error category {0} ", context.Request.QueryString["c"] ?? "<null>"));
                throw new HttpException(404, "invalid category");
            }

            string path = context.Request.QueryString["p"];
            if (string.IsNullOrEmpty(path))
            {
                Logger.LogMessage(context, string.Format("download error path {0} ", path ?? "<null>"));
                throw new HttpException(404, "invalid path");
            }
            string fileName = RepositoryManager.ResolvePath(category, path);
            // This check keeps a "p" containing ".." or a rooted path from reaching files outside
            // the category folder.
            if (!IsInsideFolder(fileName, RepositoryManager.GetFolderPath(category)))
            {
                Logger.LogMessage(context, string.Format("download error path {0} ", path));
                throw new HttpException(404, "invalid path");
            }
            if (!File.Exists(fileName))
            {
                Logger.LogMessage(context, string.Format("download error not exists {0} ", fileName ?? "<null>"));
                throw new HttpException(404, string.Format("File '{0}' not found in category '{1}'",path,category));
            }

            Logger.LogMessage(context, string.Format("download : {0}", fileName));            
            context.Response.ContentType = "application/octet-stream"; 
            using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                var buffer = new byte[1024];
                using (var outputStream = context.Response.OutputStream)
                {
                    // length starts at 1 only to enter the loop. Read returns 0 at end of file,
                    // which stops it.
                    int length = 1;
                    while (length > 0)
                    {
                        length = reader.Read(buffer, 0, 1024);
                        outputStream.Write(buffer, 0, length);
                    }
                    outputStream.Flush();
                }
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// The folder gets exactly one trailing separator, so a root of "models" does not match a
        /// sibling "models2". An empty folder means the current directory, and case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string fileName, string folder)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fileName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
