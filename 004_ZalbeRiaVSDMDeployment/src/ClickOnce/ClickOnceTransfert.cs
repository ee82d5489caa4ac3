using System;
using System.IO;
using System.Collections.Generic;
using System.ServiceModel;

namespace ZalbeRia.VSDM.Deployment.ClickOnce {
    /// <summary>
    /// The message + stream used to transfert a ready to click once application to 
    /// the server hosting the repository.
    /// </summary>
    [MessageContract]
    public class TranfertClickOnceArtefactMessage {
        /// <summary>
        /// Name of the modelin repository.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Target file name that will have on repository.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string TargetFileName { get; set; }

        /// <summary>
        /// The name, file name and version travel as headers because a streamed body can hold only
        /// the Stream. MustUnderstand forces the receiver to process each of them. The version
        /// picks the folder the file is stored under.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the data of the file to transfert.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream Data { get; set; }
    }

    /// <summary>
    /// The implementation of the tranfert click once service.
    /// </summary>
    public class ClickOnceService : IClickOnceService {
        /// <summary>
        /// The service provider associated to our service.
        /// </summary>
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Built in the constructor from the repository settings. Every operation of this service
        /// goes through it.
        /// </summary>
        private IClickOnceRepositoryProvider _clickOnceProvider;

        /// <summary>
        /// modelExtension is compared with Path.GetExtension, so it must include the leading dot.
        /// </summary>
        public ClickOnceService(IServiceProvider serviceProvider, string modelExtension) {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            Guard.ArgumentNotNullOrEmptyString(modelExtension, "modelExtension");

            _serviceProvider = serviceProvider;

            // A null ClickOnceRepositoryUrl leaves the provider without a channel. Uploads and
            // commits then do nothing, commit returns false, and GetClickOnceVersions returns
            // null.
            IVSDMRepositorySettings settings = serviceProvider.GetService<IVSDMRepositorySettings>();
            _clickOnceProvider = new ClickOnceRepositoryProvider(settings.ClickOnceRepositoryUrl, modelExtension);
        }

        /// <summary>
        /// Publishes the click once artefacts of the updater.
        /// </summary>
        /// <param name="updater">The updater.</param>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="applicationVersion">The application version.</param>
        public void PublishClickOnceArtefacts(IManifestUpdater updater, string configurationName, string applicationVersion) {
            Guard.ArgumentNotNull(updater, "updater");
            // An invalid updater publishes nothing and keeps its local folder.
            if (updater.IsValid) {
                ClickOnceHelper helper = new ClickOnceHelper(this._serviceProvider, this._clickOnceProvider, configurationName);
                // Local files are removed only after the commit was sent. A missing model or
                // project keeps them in place.
                if (helper.PublishManifest(applicationVersion, updater)) {
                    updater.ClearLocalFolder();
                }
            }
        }

        /// <summary>
        /// Gets the click once versions.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public List<ClickOnceManifestData> GetClickOnceVersions(string applicationName) {
            // Returns null, not an empty list, when no repository URL is configured.
            return _clickOnceProvider.GetClickOnceVersions(applicationName);
        }

        /// <summary>
        /// Commits the click once publication.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        public void CommitClickOncePublication(string configurationName, string applicationName, string applicationVersion) {

            Guard.ArgumentNotNullOrEmptyString(applicationName, "applicationName");
            Guard.ArgumentNotNullOrEmptyString(applicationVersion, "applicationVersion");
            Guard.ArgumentNotNullOrEmptyString(configurationName, "configurationName");

            // The boolean result of the commit is not passed on to the caller.
            _clickOnceProvider.CommitClickOncePublication(configurationName, applicationName, applicationVersion);
        }
    }

    /// <summary>
    /// Client side of the repository. It holds one lazily created channel, and a null server
    /// address turns every remote operation into a no-op.
    /// </summary>
    internal class ClickOnceRepositoryProvider : IClickOnceRepositoryProvider {
        /// <summary>
        /// The server address.
        /// </summary>
        private Uri _serverAddress;


        /// <summary>
        /// Transfert service for sending click once artefacts to the server.
        /// </summary>
        private IClickOnceRepositoryService _transfertClickOnceService;

        /// <summary>
        /// Extension of the model files.
        /// </summary>
        private string _modelExtension;



        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public ClickOnceRepositoryProvider(Uri repositoryUrl, string modelExtension) {
            // A null URL leaves _serverAddress null, which disables every call that needs the
            // channel.
            if (repositoryUrl != null) {
                _serverAddress = repositoryUrl;
            }
            _modelExtension = modelExtension;
        }

        /// <summary>
        /// Determines whether the specified FULL path is a model path.
        /// </summary>
        /// <param name="fullPath">The FULL path.</param>
        /// <returns>
        /// 	<c>true</c> if the specified FULL path is model; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModel(string fullPath) {
            // Only the extension is checked, ignoring case. The rest of the path does not matter.
            return Path.GetExtension(fullPath).CompareEqualsIgnoreCase(_modelExtension);
        }

        /// <summary>
        /// Gets the model transfert service.
        /// </summary>
        /// <returns></returns>
        private IClickOnceRepositoryService GetClickOnceTransfertService() {
            // The channel is created on first use and reused for every later call.
            if (_transfertClickOnceService == null) {
                if (_serverAddress != null) {
                    BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
                    // MTOM with a streamed request sends the file body as it is read, without
                    // buffering the whole file. Responses are still buffered.
                    basicHttpBinding.MessageEncoding = WSMessageEncoding.Mtom;
                    basicHttpBinding.TransferMode = TransferMode.StreamedRequest;
                    // These limits apply to messages this client receives: 64 * 1024 * 1024 =
                    // 67,108,864 bytes overall and 64 * 1024 = 65,536 bytes of buffer. WCF accepts
                    // a buffer smaller than the message size only in a streamed transfer mode.
                    basicHttpBinding.MaxReceivedMessageSize = 1024 * 1024 * 64;
                    basicHttpBinding.MaxBufferSize = 64 * 1024;
                    // Relative URIs replace the last segment of the base. A base ending in /repo/
                    // gives /repo/ClickOnceService.svc, while /repo without the slash gives
                    // /ClickOnceService.svc.
                    Uri transfertServiceAddress = new Uri(_serverAddress, "ClickOnceService.svc");
                    EndpointAddress endPoint = new EndpointAddress(transfertServiceAddress);
                    ChannelFactory<IClickOnceRepositoryService> factory = new ChannelFactory<IClickOnceRepositoryService>(basicHttpBinding, endPoint);
                    _transfertClickOnceService = factory.CreateChannel();
                }
            }
            return _transfertClickOnceService;
        }

        /// <summary>
        /// Publishes the click once artefact.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="fileName">Name of the file.</param>
        public void PublishClickOnceArtefact(string configurationName, string applicationName, string applicationVersion, string fileName) {
            Guard.ArgumentNotNullOrEmptyString(applicationName, "applicationName");
            Guard.ArgumentNotNullOrEmptyString(applicationVersion, "applicationVersion");
            Guard.ArgumentNotNullOrEmptyString(fileName, "fileName");
            Guard.ArgumentNotNullOrEmptyString(configurationName, "configurationName");

            // A file that does not exist, or a missing channel, is skipped without any error.
            if (File.Exists(fileName)) {
                IClickOnceRepositoryService svc = this.GetClickOnceTransfertService();
                if (svc != null) {
                    // The stream must stay open until Upload returns, because the body is read
                    // from it while sending.
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                        TranfertClickOnceArtefactMessage message = new TranfertClickOnceArtefactMessage();
                        message.ApplicationName = applicationName;
                        // Only the file name is sent. The server rebuilds the location from the
                        // application name and version.
                        message.TargetFileName = Path.GetFileName(fileName);
                        message.ApplicationVersion = applicationVersion;
                        message.Data = stream;
                        svc.Upload(message);
                    }
                }
            }
        }

        /// <summary>
        /// Commits the click once publication.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        public bool CommitClickOncePublication(string configurationName, string applicationName, string applicationVersion) {

            Guard.ArgumentNotNullOrEmptyString(applicationName, "applicationName");
            Guard.ArgumentNotNullOrEmptyString(applicationVersion, "applicationVersion");
            Guard.ArgumentNotNullOrEmptyString(configurationName, "configurationName");

            IClickOnceRepositoryService svc = this.GetClickOnceTransfertService();
            if (svc != null) {
                // True means the call returned without throwing. A failure on the server reaches
                // the caller as an exception.
                svc.Commit(applicationName, applicationVersion);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the click once versions.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <returns></returns>
        public List<ClickOnceManifestData> GetClickOnceVersions(string applicationName) {

            Guard.ArgumentNotNullOrEmptyString(applicationName, "applicationName");

            IClickOnceRepositoryService svc = this.GetClickOnceTransfertService();
            if (svc != null) {
                return svc.GetVersions(applicationName);
            }
            return null;
        }
    }
}
