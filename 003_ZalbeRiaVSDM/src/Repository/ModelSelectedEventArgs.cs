using System;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Model Selected Events args used within the repository
    /// </summary>
    public class ModelSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so the selection cannot change after the event is raised.
        /// </summary>
        private readonly ModelInfo _item;

        /// <summary>
        /// Constructor for ModelSelectedEventArgs
        /// </summary>
        /// <param name="repositoryItem"></param>
        public ModelSelectedEventArgs(ModelInfo repositoryItem)
        {
            _item = repositoryItem;
        }

        /// <summary>
        /// Get/Set Property
        /// </summary>
        public ModelInfo Item
        {
            get { return _item; }
        }

    }
}
