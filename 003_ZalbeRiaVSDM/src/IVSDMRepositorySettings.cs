using System;

namespace ZalbeRia.VSDM
{

    /// <summary>
    /// Repository Settings Interface
    /// </summary>
    public interface IVSDMRepositorySettings
    {
        /// <summary>
        /// Summary for SettingsChanged
        /// </summary>
        event EventHandler<EventArgs> SettingsChanged;

        /// <summary>
        /// Microsoft Visual Studio Settings full path for storing local repository values
        /// </summary>
        string LocalRepositoryBasePath { get; set; }

        /// <summary>
        /// XML Web-service endpoint for the remote repository
        /// </summary>
        Uri RemoteRepositoryUrl { get; set; }

        /// <summary>
        /// Click Once location for ClickOnce models application distribution
        /// </summary>
        Uri ClickOnceRepositoryUrl { get; set; }

        /// <summary>
        /// Temp folder you can store things like logs plugin progress in.
        /// </summary>
        string TempFolder { get; }
    }
}
