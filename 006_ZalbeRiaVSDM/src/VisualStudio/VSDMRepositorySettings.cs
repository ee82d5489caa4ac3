using System;
using System.IO;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The repository settings of the package, kept in Visual Studio's user settings store
    /// (collection <see cref="CollectionPath"/>); each change raises <see cref="SettingsChanged"/>.
    /// </summary>
    public class VSDMRepositorySettings : IVSDMRepositorySettings
    {
        /// <summary>
        /// The settings collection of VSDM.
        /// </summary>
        public const string CollectionPath = @"ZalbeRia\VSDM";

        private readonly IVsWritableSettingsStore _store;

        /// <summary>
        /// Initializes a new instance of the <see cref="VSDMRepositorySettings"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider (SVsSettingsManager).</param>
        public VSDMRepositorySettings(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            var manager = (IVsSettingsManager)serviceProvider.GetService(typeof(SVsSettingsManager));
            manager.GetWritableSettingsStore((uint)__VsSettingsScope.SettingsScope_UserSettings, out _store);
            int exists;
            _store.CollectionExists(CollectionPath, out exists);
            if (exists == 0)
            {
                _store.CreateCollection(CollectionPath);
            }
        }

        public event EventHandler<EventArgs> SettingsChanged;

        public string LocalRepositoryBasePath
        {
            get { return Read("LocalRepositoryBasePath", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"VSDM\Repository")); }
            set { Write("LocalRepositoryBasePath", value); }
        }

        public Uri RemoteRepositoryUrl
        {
            get { return ReadUri("RemoteRepositoryUrl"); }
            set { Write("RemoteRepositoryUrl", value == null ? string.Empty : value.AbsoluteUri); }
        }

        public Uri ClickOnceRepositoryUrl
        {
            get { return ReadUri("ClickOnceRepositoryUrl"); }
            set { Write("ClickOnceRepositoryUrl", value == null ? string.Empty : value.AbsoluteUri); }
        }

        public string TempFolder
        {
            get { return Read("TempFolder", Path.Combine(Path.GetTempPath(), "VSDM")); }
        }

        private string Read(string name, string defaultValue)
        {
            string value;
            _store.GetStringOrDefault(CollectionPath, name, defaultValue, out value);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private Uri ReadUri(string name)
        {
            var value = Read(name, null);
            return string.IsNullOrEmpty(value) ? null : new Uri(value);
        }

        private void Write(string name, string value)
        {
            _store.SetString(CollectionPath, name, value ?? string.Empty);
            if (SettingsChanged != null)
            {
                SettingsChanged(this, EventArgs.Empty);
            }
        }
    }
}
