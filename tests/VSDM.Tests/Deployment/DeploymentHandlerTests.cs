/*
 * Tests an HTTP handler that picks which published version of an application to serve. The
 * constructor writes four versions of one application into a ClickOnce storage folder. Each
 * version gets a serialized metadata file giving its scope, an optional earliest date and optional
 * authorized names or roles. Get builds a System.Web request and context by reflection, sets the
 * user and runs the handler's ProcessRequest. It then returns what the response wrote, together
 * with its content type. Each test compares that body, which names the version, with the version
 * expected for its query and user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Xml.Serialization;
using Xunit;
using ZalbeRia.VSDM.Deployment;

namespace VSDM.Tests.Deployment
{
    /// <summary>
    /// D1: VSDMDeploymentHandler serves /&lt;app&gt;/&lt;file&gt; from the newest version allowed for scope, date and user.
    /// </summary>
    [Collection("ClickOnce storage")]
    public class DeploymentHandlerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test publishes into its
        /// own storage, and Dispose releases it.
        /// </summary>
        private readonly ClickOnceStorage _storage = new ClickOnceStorage();

        public DeploymentHandlerTests()
        {
            // What a publication leaves on the server: the files and the .metadata of each version.
            Publish("1.0.0.0", "RELEASE", null);
            Publish("1.1.0.0", "TEST", null);
            // DateTime.Now plus one day keeps this version out of every request made during the
            // test unless the query asks for it by version.
            Publish("1.2.0.0", "RELEASE", null, DateTime.Now.AddDays(1));
            // The authorization list mixes a user name and a role name; the theory rows show that
            // a match on either one admits the user.
            Publish("1.3.0.0", "RELEASE", new List<string> { "alice", "Testers" });
            _storage.Use();
        }

        /// <summary>
        /// Lays out Demo/&lt;version&gt;/ under the storage folder with a Demo.application whose
        /// whole content is "Demo &lt;version&gt;", so a response body names the version served.
        /// Next to it goes a .metadata file holding the XML-serialized ClickOnceManifestData.
        /// </summary>
        private void Publish(string version, string scope, List<string> authorizations, DateTime? minDate = null)
        {
            Directory.CreateDirectory(Path.Combine(_storage.Folder, "Demo", version));
            File.WriteAllText(_storage.FileOf("Demo", version, "Demo.application"), "Demo " + version);
            var manifest = new ClickOnceManifestData { Name = "Demo", Version = version, Status = scope, Authorizations = authorizations, MinDate = minDate };
            using (var fs = new FileStream(_storage.FileOf("Demo", version, ".metadata"), FileMode.Create))
            {
                // The using block closes the stream, so the metadata is complete on disk before
                // any request reads it.
                new XmlSerializer(typeof(ClickOnceManifestData)).Serialize(fs, manifest);
            }
        }

        // The test project does not reference System.Web: the request is built and handled through reflection.
        private static readonly Assembly SystemWeb = Assembly.Load("System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");

        /// <summary>
        /// Returns the response body captured in a StringWriter. path is relative to
        /// applicationPath, and query is given without a leading '?', as in "scope=RELEASE".
        /// </summary>
        private static string Get(string path, string query, IPrincipal user, out string contentType, string applicationPath = "/clickonce")
        {
            var output = new StringWriter();
            // SimpleWorkerRequest writes the response into output, which is the only place the
            // body can be read back from.
            object request = Activator.CreateInstance(SystemWeb.GetType("System.Web.Hosting.SimpleWorkerRequest"), applicationPath, Path.GetTempPath(), path, query, output);
            object context = Activator.CreateInstance(SystemWeb.GetType("System.Web.HttpContext"), request);
            context.GetType().GetProperty("User").SetValue(context, user);
            // The handler type is looked up by name in the assembly that holds ServiceLocator, and
            // the true argument allows a non-public parameterless constructor.
            object handler = Activator.CreateInstance(typeof(ServiceLocator).Assembly.GetType("ZalbeRia.VSDM.Deployment.VSDMDeploymentHandler"), true);
            handler.GetType().GetMethod("ProcessRequest").Invoke(handler, new[] { context });
            object response = context.GetType().GetProperty("Response").GetValue(context);
            // The content type is read from the response object before the flush sends the
            // buffered body to the worker request.
            contentType = (string)response.GetType().GetProperty("ContentType").GetValue(response);
            // Flush pushes the buffered body to the worker request and so into output; without it
            // the body may still sit in the response buffer.
            response.GetType().GetMethod("Flush", Type.EmptyTypes).Invoke(response, null);
            return output.ToString();
        }

        /// <summary>
        /// GenericIdentity counts as authenticated only when the name is not empty, so User("")
        /// gives an anonymous user.
        /// </summary>
        private static IPrincipal User(string name, params string[] roles)
        {
            return new GenericPrincipal(new GenericIdentity(name), roles);
        }

        [Theory]
        [InlineData("scope=RELEASE", "", "Demo 1.0.0.0")]           // 1.3 needs a user, 1.2 not before tomorrow, 1.1 is TEST
        [InlineData("scope=release", "alice", "Demo 1.3.0.0")]      // the scope is matched ignoring case, the user by name
        [InlineData("scope=RELEASE", "bob:Testers", "Demo 1.3.0.0")] // or by role
        [InlineData("scope=TEST", "alice", "Demo 1.1.0.0")]
        [InlineData("scope=TEST&version=1.2.0.0", "", "Demo 1.2.0.0")] // an asked version is served as is
        public void Serves_the_newest_version_allowed_for_scope_date_and_user(string query, string user, string expected)
        {
            // "name:role" splits into a name and a single role, and a plain name gives no roles.
            // The empty string gives a user with an empty name, which is anonymous.
            string[] nameAndRoles = user.Split(':');
            string contentType;
            string body = Get("Demo/Demo.application", query, User(nameAndRoles[0], nameAndRoles.Length > 1 ? new[] { nameAndRoles[1] } : new string[0]), out contentType);
            Assert.Equal(expected, body);
            Assert.Equal("application/x-ms-application", contentType);
        }

        [Fact]
        public void Unknown_application_or_file_gives_an_empty_answer()
        {
            string contentType;
            // An application that was never published and a file that no version holds both give
            // an empty body.
            Assert.Equal("", Get("Other/Other.application", "scope=RELEASE", User("alice"), out contentType));
            Assert.Equal("", Get("Demo/Missing.dll.deploy", "scope=RELEASE", User("alice"), out contentType));
            // The content type is checked after the .deploy request, which is answered as a binary
            // stream even though nothing is found.
            Assert.Equal("application/octet-stream", contentType);
            // No version has the PROD scope, so nothing is served even to an authorized user.
            Assert.Equal("", Get("Demo/Demo.application", "scope=PROD", User("alice"), out contentType));
        }

        [Fact]
        public void Serves_the_file_when_the_site_is_at_the_root()
        {
            string contentType;
            // With "/" as the application path the site sits at the root; the anonymous RELEASE
            // request still gets 1.0.0.0.
            Assert.Equal("Demo 1.0.0.0", Get("Demo/Demo.application", "scope=RELEASE", User(""), out contentType, "/"));
        }

        public void Dispose()
        {
            _storage.Dispose();
        }
    }
}
