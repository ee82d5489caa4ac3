using System;
using System.Web;
using System.IO;
using ZalbeRia.VSDM.Deployment.ClickOnce;
using System.Security.Principal;

namespace ZalbeRia.VSDM.Deployment
{
    /// <summary>
    /// Serves ClickOnce files requested as /application/file under the web application path. The
    /// version comes from the version query value or is chosen by the provider.
    /// </summary>
    class VSDMDeploymentHandler : IHttpHandler
    {
        #region IHttpHandler Members

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"></see> instance.
        /// </summary>
        /// <value></value>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"></see> instance is reusable; otherwise, false.</returns>
        public bool IsReusable
        {
            // Reusable because the handler keeps no state between requests.
            get { return true; }
        }

        /// <summary>
        /// Enables processing of HTTP Web requests by a custom HttpHandler that implements the <see cref="T:System.Web.IHttpHandler"></see> interface.
        /// </summary>
        /// <param name="context">An <see cref="T:System.Web.HttpContext"></see> object that provides references to intrinsic server objects (for example, Request, Response, Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            string url = context.Request.Url.AbsolutePath;

            string applicationPath = context.Request.ApplicationPath;
            // Example: with ApplicationPath /deploy, the path /deploy/MyApp/MyApp.application
            // becomes MyApp/MyApp.application. For the root path /, the trimmed length is 0, so
            // only the leading slash is removed.
            url = url.Substring(applicationPath.TrimEnd('/').Length + 1);

            string[] paths = url.Split('/');
            string applicationName = paths[0];

            IClickOnceProvider provider = ServiceLocator.Instance.GetClickOnceProvider();
            if (provider == null)
            {
                throw new Exception("Unable to instanciate clickonce provider");
            }

            // Only the second segment is used, and any deeper segments are ignored.
            string requestedFile = paths[1];
            // The comparison is case-sensitive. Deployment and application manifests get the
            // ClickOnce content type, and every other file is sent as binary.
            if (Path.GetExtension(requestedFile) == ".application" || Path.GetExtension(requestedFile) == ".manifest")
            {
                context.Response.ContentType = "application/x-ms-application";
            }
            else
            {
                context.Response.ContentType = "application/octet-stream";
            }
           
            IPrincipal identity = context.User;

            string scope = context.Request.QueryString["scope"];
            if ((scope == null) || (scope.Length == 0))
            {
                // An empty or missing scope falls back to the DefaultScope setting.
                scope = System.Configuration.ConfigurationManager.AppSettings["DefaultScope"];
            }

            string applicationVersion = context.Request.QueryString["version"];
            if ((applicationVersion == null) || (applicationVersion.Length == 0))
            {
                // An explicit version is used as given. The scope, date and authorization filters
                // apply only when no version is supplied.
                applicationVersion = provider.GetAppropriateVersion(identity, applicationName, scope);
            }

            // When no version qualifies, nothing is written to the response.
            if (applicationVersion != null)
            {
                using (Stream inputStream = provider.GetStream(applicationName, applicationVersion, requestedFile))
                {
                    if (inputStream != null)
                    {
                        // The file is copied in 2048-byte chunks, so it is never held whole in
                        // memory.
                        byte[] data = new byte[2048];
                        int readStream = 0;
                        readStream = inputStream.Read(data, 0, 2048);

                        // write the required bytes
                        while (readStream > 0)
                        {
                            context.Response.OutputStream.Write(data, 0, readStream);
                            readStream = inputStream.Read(data, 0, 2048);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
