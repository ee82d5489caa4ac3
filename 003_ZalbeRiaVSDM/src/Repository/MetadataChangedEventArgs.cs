using System;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Metadata change event information for attaching to the MetadataChanged event.
    /// </summary>
    public class MetadataChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Represents the different types of actions that can occur
        /// </summary>
        public enum MetadataAction
        {
            /// <summary>
            /// Add a new metadata
            /// </summary>
            Add = 0,
            /// <summary>
            /// Remove a metadata
            /// </summary>
            Remove = 1,
            /// <summary>
            /// Update a metadata
            /// </summary>
            Update = 2,
            /// <summary>
            /// Refresh the whole cache
            /// </summary>
            RefreshAll = 3,
            /// <summary>
            /// Same as <see cref="Add"/>
            /// </summary>
            Added = Add,
            /// <summary>
            /// Same as <see cref="Remove"/>
            /// </summary>
            Removed = Remove,
            /// <summary>
            /// Same as <see cref="Remove"/>: the local copy was removed (the server one may remain)
            /// </summary>
            Local = Remove,
            /// <summary>
            /// Same as <see cref="RefreshAll"/>
            /// </summary>
            Refresh = RefreshAll,
            /// <summary>
            /// Same as <see cref="RefreshAll"/>: the whole list was reloaded
            /// </summary>
            Reload = RefreshAll
        }

        /// <summary>
        /// Gets or sets the metadata action.
        /// </summary>
        /// <value>The metadata action.</value>
        public MetadataChangedEventArgs.MetadataAction Action { get; set; }

        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        /// <value>The metadata.</value>
        public ModelInfo Metadata { get; set; }
    }
}
