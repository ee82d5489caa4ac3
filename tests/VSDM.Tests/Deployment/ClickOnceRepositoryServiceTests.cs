/*
 * Drives the ClickOnce repository service over a file-system provider that ClickOnceStorage
 * installs in the ServiceLocator. A test uploads files under an application and version, commits
 * them, then reads them back through GetVersions and GetApplications, or updates their metadata.
 * Each test calls Use first, because the service reaches its provider through the locator. The
 * "ClickOnce storage" collection keeps these tests from running alongside others that share that
 * locator field.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ZalbeRia.VSDM.Deployment;
using ZalbeRia.VSDM.Deployment.ClickOnce;

namespace VSDM.Tests.Deployment
{
    /// <summary>
    /// D2: the ClickOnceService.svc operations over FileSystemClickOnceProvider.
    /// </summary>
    [Collection("ClickOnce storage")]
    public class ClickOnceRepositoryServiceTests : IDisposable
    {
        private readonly ClickOnceStorage _storage = new ClickOnceStorage();
        private readonly IClickOnceRepositoryService _service = new ClickOnceRepositoryService();

        private void Upload(string application, string version, string file)
        {
            _service.Upload(new TranfertClickOnceArtefactMessage
            {
                ApplicationName = application,
                ApplicationVersion = version,
                TargetFileName = file,
                Data = new MemoryStream(Encoding.UTF8.GetBytes(file + " " + version))
            });
        }

        [Fact]
        public void Publication_is_uploaded_committed_listed_and_updated()
        {
            _storage.Use();
            Upload("Demo", "1.0.0.0", "Demo.application");
            Upload("Demo", "1.0.0.0", "Demo.exe.deploy");
            _service.Commit("Demo", "1.0.0.0");

            Assert.Equal("Demo.application 1.0.0.0", File.ReadAllText(_storage.FileOf("Demo", "1.0.0.0", "Demo.application")));
            // Asking for "demo" finds "Demo", so application names match regardless of case.
            var version = _service.GetVersions("demo").Single();
            Assert.Equal("1.0.0.0", version.Version);
            // A newly committed version gets the first status, "TEST".
            Assert.Equal(_service.GetStatusEnumeration()[0], version.Status);
            Assert.Equal(new[] { "TEST", "RELEASE" }, _service.GetStatusEnumeration());
            // GetApplications is keyed by lower-case name and then by Version, and returns the
            // same object that GetVersions listed.
            Assert.Same(version, _service.GetApplications()["demo"][new Version(1, 0, 0, 0)]);

            version.Status = "RELEASE";
            version.Authorizations.Add("alice");
            _service.UpdateManifestInfo(version);

            // A new provider (server restart) reads the .metadata back.
            var reread = _storage.Use().GetVersions("Demo").Single();
            Assert.Equal("RELEASE", reread.Status);
            Assert.Equal(new[] { "alice" }, reread.Authorizations);
        }

        [Fact]
        public void Commit_keeps_the_newest_versions_only()
        {
            // Keep at most two versions.
            _storage.Use(2);
            foreach (string v in new[] { "1.0.0.0", "1.10.0.0", "1.2.0.0" })
            {
                Upload("Demo", v, "Demo.application");
                _service.Commit("Demo", v);
            }
            Assert.Equal(new[] { "1.10.0.0", "1.2.0.0" }, _service.GetVersions("Demo").Select(m => m.Version));
            Assert.False(Directory.Exists(Path.Combine(_storage.Folder, "Demo", "1.0.0.0")));
        }

        [Fact]
        public void Bad_requests_are_refused()
        {
            _storage.Use();
            // The relative name is refused with an ArgumentException, and no folder is created
            // next to the storage folder.
            Assert.Throws<ArgumentException>(() => Upload(@"../outside", "1.0.0.0", "Demo.application"));
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(_storage.Folder), "outside")));
            // Updating an application that was never uploaded throws, while listing its versions
            // simply gives an empty result.
            Assert.ThrowsAny<Exception>(() => _service.UpdateManifestInfo(new ClickOnceManifestData { Name = "Unknown", Version = "1.0.0.0" }));
            Assert.Empty(_service.GetVersions("Unknown"));
        }

        public void Dispose()
        {
            _storage.Dispose();
        }
    }
}
