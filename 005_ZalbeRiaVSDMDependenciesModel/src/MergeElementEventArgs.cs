namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using Microsoft.VisualStudio.Modeling;

    /// <summary>
    /// Carries the model element involved in a merge to event handlers; the element may be replaced
    /// after construction.
    /// </summary>
    public class MergeElementEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MergeElementEventArgs"/> class.
        /// </summary>
        /// <param name="elem">The elem.</param>
        public MergeElementEventArgs(ModelElement elem)
        {
            this.Element = elem;
        }

        /// <summary>
        /// Gets or sets the elem.
        /// </summary>
        /// <value>The elem.</value>
        public ModelElement Element { get; set; }
    }
}
