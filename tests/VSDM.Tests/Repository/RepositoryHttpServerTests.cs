using System;
using System.IO;
using Xunit;
using ZalbeRia.VSDM.DependenciesModel;
using ModelsRepositoryServer;

namespace VSDM.Tests.Repository
{
    /// <summary>
    /// The remote store as the http models server (stubs/ModelsRepositoryServer), hosted in this process.
    /// </summary>
    public partial class RepositoryModelsServiceTests
    {
        [Fact]
        public void PublishRemotely_ToTheHttpServer()
        {
            var url = FreeLocalUrl();
            var package = new Package();
            _hosts.Add(ModelsRepositoryService.Open(url, Path.Combine(_root, "remote"), new ComponentLoader(package), package));
            PublishRemotely_GetsRemoteOnlyModelBack(url);
            Assert.True(File.Exists(Path.Combine(_root, "remote", _idB.ToString(), "1.0.0", "B.cdm")));
        }
    }
}
