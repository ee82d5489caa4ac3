using System;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel.Rules {
    /// <summary>
    /// ChangeRule on changing the version of the component
    /// </summary>
    [RuleOn(typeof(ExternalComponent), FireTime = TimeToFire.Inline, InitiallyDisabled = false)]
    internal class ExternalComponentVersionChangeRule : ChangeRule {

        /// <summary>
        /// Called when [element property changed].
        /// </summary>
        /// <param name="e">The <see cref="ElementPropertyChangedEventArgs"/> instance containing the event data.</param>
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e) {

            ExternalComponent eComponent = e.ModelElement as ExternalComponent;

            if (eComponent == null) {
                return;
            }

            // if serializing then we can dosregard this change rule computations. The change rule will be allways called again after the serialization is done.
            if (eComponent.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.IsSerializing || eComponent.Store.InUndoRedoOrRollback) {
                return;
            }

            // Location of the external component has changed
            if (e.DomainProperty.Id == ExternalComponentBase.LocationDomainPropertyId) {
                string oldLocation = (string)e.OldValue;
                string newLocation = (string)e.NewValue;
                // if old location was not empty and now is empty then we are in new version (before location and operator where determine the ports) 
                if (!String.IsNullOrEmpty(oldLocation) && String.IsNullOrEmpty(newLocation)) {
                    // delete all the ports from the diagram
                    using (var transaction = eComponent.Store.TransactionManager.BeginTransaction("Synchronize display with model")) {
                        // Index 0 is deleted each time because Delete removes the port from Ports
                        // and shifts the rest down.
                        while (eComponent.Ports.Count > 0) {
                            eComponent.Ports[0].Delete();
                        }
                        transaction.Commit();
                    }
                }
                else {
                    // Any other change, including a first-time location, rebuilds the ports from
                    // the model.
                    eComponent.UpdateFromModel(force: true);
                }
            }

            // Version of the external component
            if (e.DomainProperty.Id == ExternalComponentBase.VersionDomainPropertyId) {
                // Both a location change and a version change rebuild the ports with
                // updateVersions set.
                eComponent.UpdateFromModel(force: true);
            }
        }
    }
}
