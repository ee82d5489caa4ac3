namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// AddRule is called whenever instances of the specified classes are added to their models
    /// </summary>
    [RuleOn(typeof(ReferenceLink), FireTime = TimeToFire.Inline)]
    internal class ReferenceLinkAddRule : AddRule
    {
        #region Methods (1) 

        // Public Methods (1) 

        /// <summary>
        /// Called when a new instance of the domain class is added to a model.
        /// </summary>
        /// <param name="e">Event args class for AddRules</param>
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            // Skip while the store is loading from file: links deserialized then need no work
            // here, and shapes may not exist yet.
            if (e.ModelElement.Store.TransactionManager.CurrentTransaction.IsSerializing)
            {
                return;
            }
            // The rule is registered only on ReferenceLink, so this cast cannot yield null here.
            var li = e.ModelElement as ReferenceLink;
            var rf  = li.Subject as Reference;
            if (rf != null && rf.ReferenceTarget is ExternalComponentPort)
            {
                var port = rf.ReferenceTarget as ExternalComponentPort;
                // The port's component can be shown on several diagrams; only shapes on the
                // diagram holding the new link get their references.
                foreach (ExternalComponentShape shape in PresentationViewsSubject.GetPresentation(port.ExternalComponent))
                {
                    if (shape.Diagram == li.Diagram)
                    {
                        shape.EnsureGlobalReferencesCreated();
                    }
                }
            }
        }
        #endregion Methods 
    }
}
