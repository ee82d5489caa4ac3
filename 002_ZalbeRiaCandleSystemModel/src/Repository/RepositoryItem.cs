using System;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// One version of a model in the repository, as read from its .cml file (root
    /// <c>componentModel</c>). Crosses SOAP, so it stays a plain XmlSerializer type.
    /// </summary>
    [Serializable]
    public class RepositoryItem
    {
        /// <summary>Id of the model (shared by its versions).</summary>
        public Guid ModelId { get; set; }

        /// <summary>Name of the model (the application name).</summary>
        public string Name { get; set; }

        /// <summary>Version of the model.</summary>
        public string Version { get; set; }

        /// <summary>Domain path of the model ("a/b"), used to build the domain tree.</summary>
        public string Path { get; set; }

        /// <summary>Path of the .cml file relative to the models folder.</summary>
        public string FileName { get; set; }
    }
}
