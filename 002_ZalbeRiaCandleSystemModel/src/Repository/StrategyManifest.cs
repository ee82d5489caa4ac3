using System;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// Describes a strategy package (a zip of the strategies folder, or a loose .manifest file).
    /// It is both the SOAP type of the strategies service and the XmlSerializer form of a
    /// .manifest file.
    /// </summary>
    [Serializable]
    public class StrategyManifest
    {
        /// <summary>
        /// State of a strategy between the client and the server.
        /// </summary>
        public enum StrategySyncStatus
        {
            Sync,
            Updatable,
            LocalOnly,
            ServerOnly
        }

        /// <summary>Name of the strategy.</summary>
        public string Name { get; set; }

        /// <summary>File name of the strategy in the strategies folder.</summary>
        public string FileName { get; set; }

        /// <summary>Date of the client's copy of the file.</summary>
        public DateTime DateFile { get; set; }

        /// <summary>Sync status computed by the server.</summary>
        public StrategySyncStatus Status { get; set; }
    }
}
