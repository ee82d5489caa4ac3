using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Document view of the VisualStudioDependenciesManager designer: shows the diagram of its document.
    /// </summary>
    internal abstract partial class VisualStudioDependenciesManagerDocViewBase : DiagramDocView
    {
        /// <summary>
        /// Constructs a new VisualStudioDependenciesManagerDocView.
        /// </summary>
        protected VisualStudioDependenciesManagerDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
            : base(docData, serviceProvider)
        {
        }

        /// <summary>
        /// Called when the view is attached to its document: finds the diagram in the store.
        /// </summary>
        protected override bool LoadView()
        {
            bool returnValue = base.LoadView();
            if (returnValue)
            {
                IList<DependenciesModelDiagram> diagrams = this.DocData.Store.ElementDirectory.FindElements<DependenciesModelDiagram>();
                returnValue = diagrams.Count > 0;
                if (returnValue)
                {
                    this.Diagram = diagrams[0];
                }
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Document view of the VisualStudioDependenciesManager designer.
    /// </summary>
    internal partial class VisualStudioDependenciesManagerDocView : VisualStudioDependenciesManagerDocViewBase
    {
        /// <summary>
        /// Constructs a new VisualStudioDependenciesManagerDocView.
        /// </summary>
        public VisualStudioDependenciesManagerDocView(ModelingDocData docData, IServiceProvider serviceProvider)
            : base(docData, serviceProvider)
        {
        }
    }
}
