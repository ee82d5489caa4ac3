/*
 * Stores an uploaded model package in the repository's Models category. The "n" query value is
 * resolved through RepositoryManager and must fall inside the Models folder. Each posted file is
 * saved to that one path, opened as a RepositoryZipFile, and its ".cml" entries are extracted
 * beside it. A missing name yields a 404. Later failures, including a path outside the folder, are
 * caught and written back as text.
 */
using System;
using System.Web;
using System.IO;
using ZalbeRia.Candle.SystemModel.Repository;

namespace Candle.Repository
{
    public class UploadModel : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Clear();
            string name = context.Request.QueryString["n"];
            if (string.IsNullOrEmpty(name))
            {
                Logger.LogMessage(context, string.Format("upload error name {0} ", name ?? "<null>"));
                throw new HttpException(404, "invalid name");
            }

            try
            {
                string path = RepositoryManager.ResolvePath(RepositoryCategory.Models, name);
                if (!IsInsideFolder(path, RepositoryManager.GetFolderPath(RepositoryCategory.Models)))
                {
                    throw new HttpException(404, "invalid name");
                }
                foreach (string file in context.Request.Files.AllKeys)
                {
                    HttpPostedFile uploadedFile = context.Request.Files[file];
                    // SaveAs needs the target directory to exist, and CreateDirectory does nothing
                    // when it already does.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    uploadedFile.SaveAs(path);
                    Logger.LogMessage(context, string.Format("upload : {0}", path));
                    
                    RepositoryZipFile zipFile = new RepositoryZipFile(path, true, false);
                    zipFile.ExtractFileWithExtension(Path.GetDirectoryName(path), ".cml");
                }
                // This is also written when no files were posted, because the loop then never
                // runs.
                context.Response.Write(string.Format("Repository update successfull with file {0}", HttpUtility.HtmlEncode(name)));
            }
            catch(Exception ex)
            {
                Logger.LogMessage(context, string.Format("upload error exception {0} ", ex.Message));
                context.Response.Write(string.Format("Error upload model {0} - {1}",HttpUtility.HtmlEncode(name),HttpUtility.HtmlEncode(ex.Message)));
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// This is the same check as the download handler: full paths are compared, ignoring case,
        /// against the folder plus one trailing separator.
        /// </summary>
        private static bool IsInsideFolder(string fileName, string folder)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fileName).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
