using System;
using System.IO;
using System.Runtime.Serialization;
using ZalbeRia.VSDM;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Metadata associated with a VSDM model.
    /// It matters mainly for core resources stored in "Repository" concept
    /// CoreModels are serializable since they are cached within local repository cache in a local file
    /// </summary>
    [Serializable]
    [DataContract]
    public class ModelInfo
    {
        /// <summary>
        /// Model repository constructor
        /// </summary>
        public ModelInfo()
        {
            // Clear version
            Version = null;

            // Set current version to be invalid
            ServerVersion = this.LocalVersion = -1;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a valid id and version number.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool CheckValidity()
        {
            // Valid requires a version, a file name, a parsable version string and a non-empty Id.
            if (string.IsNullOrEmpty(Version) || string.IsNullOrEmpty(ModelFileName))
            {
                return false;
            }
            try
            {
                // The Version constructor throws on malformed input, which the catch turns into
                // false. The null check after it always passes.
                Version ver = new Version(Version);
                return Id != Guid.Empty && ver != null;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The server version is used to know if the current version is the latest
        /// If this version is -1 it means that it doesn't exists on the server. The current version
        /// is then the last and the only version that exists
        /// See <see cref="IsLastVersion">is last version</see>
        /// </summary>
        public int ServerVersion { get; set; }
        
        /// <summary>
        /// For specyfing that a model wass read from the disk at a certain speficied version number
        /// </summary>
        [DataMember]
        public int LocalVersion { get; set; }

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        /// <value>The visibility.</value>
        [DataMember]
        public Visibility Visibility { get; set; }

        /// <summary>
        /// Gets or sets the server URL.
        /// </summary>
        /// <value>The server URL.</value>
        [DataMember]
        public string ServerUrl { get; set; }

        /// <summary>
        /// Gets or sets the documentation URL.
        /// </summary>
        /// <value>The doc URL.</value>
        [DataMember]
        public string DocUrl { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        [DataMember]
        public RepositoryLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the name of the model file.
        /// </summary>
        /// <value>The name of the model file.</value>
        [DataMember]
        public string ModelFileName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the path which the item lives at.
        /// </summary>
        /// <value>The path.</value>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataMember]
        public string Version { get; set; }
        /// <summary>
        /// Get the 3 part of the version of the model. Return ?.?.? if version is not understood
        /// </summary>
        public string IdentifierVersionNumber
        {
            get
            {
                return CalculateIdentifierVersionNumber(this.Version);
            }
        }
        /// <summary>
        /// Gets the 3 part of the version number
        /// </summary>
        /// <param name="version"></param>
        /// <returns>A string representing the 3 part of the version number</returns>
        public static string CalculateIdentifierVersionNumber(string version)
        {
            try
            {
                System.Version v = new System.Version(version);
                // ToString(3) throws for a two-part version such as "1.2", which also falls back
                // to "?.?.?".
                return v.ToString(3);
            }
            catch
            {
            }

            return "?.?.?";
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance exists on server.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance exists on server; otherwise, <c>false</c>.
        /// </value>
        public bool ExistsOnServer
        {
            get
            {
                // -1 from the constructor means not on the server. Zero or more means present.
                return this.ServerVersion >= 0;
            }
        }

        /// <summary>
        /// Gets the repository relative path.
        /// </summary>
        /// <value>The repo relative path.</value>
        public string RepositoryRelativePath
        {
            get
            {
                // Check has valid repository relative path
                try
                {
                    // Two-part or invalid versions throw and yield an empty path.
                    Version ver = new Version(this.Version);
                    // The path is "<id>/<major.minor.build>", so revisions of the same three-part
                    // version share a folder.
                    return CalculateRepositoryRelativePath(this.Id, ver);
                }
                catch
                {
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the repository relative filename.
        /// </summary>
        /// <value>The repository relative filename.</value>
        public string RepositoryRelativeFileName
        {
            get
            {
                // With an invalid version this combines an empty path, leaving just the file name.
                // A null ModelFileName gives null.
                return System.IO.Path.Combine(RepositoryRelativePath, ModelFileName);
            }
        }

        /// <summary>
        /// Calculates the repository relative path.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public static string CalculateRepositoryRelativePath(Guid modelId, Version version)
        {
            return System.IO.Path.Combine(modelId.ToString(), version.ToString(3));
        }

        /// <summary>
        /// Compare two models based on id and version number
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>True if equal, false if not</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ModelInfo))
            {
                return false;
            }

            ModelInfo p = obj as ModelInfo;

            // Version is compared as a raw string, so "1.0" and "1.0.0" differ. A null Version
            // here throws.
            return this.Id == p.Id && this.Version.Equals(p.Version);
        }

        /// <summary>
        /// Return a hashcode based on Id and VersionNumber
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses the same Id and Version pair as Equals. A null Version throws.
            return (this.Id + this.Version.ToString()).GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null Version shows as an empty version.
            return this.Name + " V:" + this.Version;
        }

        /// <summary>
        /// Indiqueque la version courante est la dernière version disponible
        /// If the current version is greater or equals than the last server model information or if the server version is -1
        /// it means that at the moment when the metadata was read, the last version doesn't exist
        /// </summary>
        public bool IsLastVersion
        {
            // Both values start at -1, so new metadata counts as the last version.
            get { return this.LocalVersion >= ServerVersion || ServerVersion == -1; }
        }
    }
}
