/*
 * Models a component referenced from another model, with menu validation of its version, merging
 * of a nested sub-component into this one, and installation of what its referenced model needs.
 * MergeSubComponent first confirms through CheckIfSubComponent that the other component is nested
 * in this component's referenced model. It then pairs ports and, inside one transaction with
 * project reference events switched off, moves references and deletes the sub-component.
 * EnsureInstallers walks every reference of the referenced model to collect installers, asks the
 * user once, and installs those not yet installed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
    [Guid("FCFDCAF5-7B32-4E1E-8F35-D7388E717D8B")]
    [CLSCompliant(true)]
    [ValidationState(ValidationState.Enabled)]
    public class ExternalComponent : ExternalComponentBase, IHasMetadata
    {

        #region Validation

        [ValidationMethod(ValidationCategories.Menu)]
        private void Validate(ValidationContext context)
        {
            bool isInvalid = false;
            try
            {
                // "1.0" parses but has Build -1 and is flagged, "1.0.0" passes, and null, empty or
                // non-numeric text throws and is flagged as well.
                Version v = new Version(this.Version);
                if (v.Build < 0)
                {
                    isInvalid = true;
                }
            }
            catch (Exception)
            {
                isInvalid = true;

            }

            if (isInvalid)
            {
                DslValidationUtility.ReportViolation(context, DslViolationId.E1001InvalidOrMissingVersionNumber, this);
            }
        }

        #endregion

        #region #region Constructor

        [ChildElementCreation]
        public ExternalComponent(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        [ChildElementCreation]
        public ExternalComponent(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {

        }

        #endregion

        public bool MergeSubComponent(ExternalComponent subComponent)
        {
            // A null component, this same instance, or a missing referenced model returns false
            // with nothing changed.
            if (subComponent == null ||
                this == subComponent || 
                this.ReferencedModel==null)
                return false;

            if (!CheckIfSubComponent(subComponent))
                return false;

            this.UpdateFromModel(true);

            // For each sub-component port, scans the exported public elements for a port of this
            // component whose PortMoniker equals the element Id and whose name matches; the first
            // match is kept. If two sub-component ports match the same port, Add throws
            // ArgumentException.
            Dictionary<ExternalComponentPort, Element> portMap = new Dictionary<ExternalComponentPort, Element>();
            foreach (ExternalComponentPort p in subComponent.Ports)
            {

                foreach (InternalElement elem in this.ReferencedModel.GetPublicElements())
                {
                    if (elem.Visibility== Visibility.Exported)
                    {
                        ExternalComponentPort currentPort = this.Ports.Find(pCur => pCur.PortMoniker == elem.Id);
                        if (currentPort != null && currentPort.Name == p.Name)
                        {
                            portMap.Add(currentPort, p);
                            break;
                        }
                    }
                }
            }

            // Reference events are turned off for all projects ("*") during the merge, and the
            // finally block turns them back on even if the transaction throws.
            ISolutionManagerService solutionManagerService = this.Store.GetService<ISolutionManagerService>();
            solutionManagerService.DisableReferenceEventsOnProject("*");
            
            try
            {
                using (Transaction transaction = Store.TransactionManager.BeginTransaction("Merge components"))
                {
                    // Tranfert all references from subcomponent ports to main component ports
                    TranfertRelations(portMap);

                    // delete sub component
                    subComponent.Delete();

                    // Without this commit, disposing the transaction rolls back the moved
                    // references and the deletion.
                    transaction.Commit();
                }
            }
            finally
            {
                solutionManagerService.EnableReferenceEventsOnProject();
            }
            return true;
        }

        /// <summary>
        /// Ensure installers used by model
        /// </summary>
        /// <returns></returns>
        public bool EnsureInstallers()
        {
            DependencyModel model = this.ReferencedModel;
            if (model == null)
            {
                ILogger logger = (ILogger)this.Store.GetService(typeof(ILogger));
                if (logger != null)
                    logger.LogEvent("Unable to load the model", System.Diagnostics.EventLogEntryType.Error);

                return false;
            }
            // Walking all references fills visitor.Models, which maps each ModelInfo to its list
            // of installers.
            LastVersionVisitor visitor = new LastVersionVisitor(model.Store, true);
            ReferenceWalker walker = new ReferenceWalker(visitor, ReferenceScope.AllReferences, "*");
            walker.Traverse(model);

            if (visitor.Models.Count > 0)
            {
		ILogger logger = (ILogger)this.Store.GetService(typeof(ILogger));
                IRepositoryService repositoryService = this.Store.GetService<IRepositoryService>();
                // Counts installers that are not yet installed across all models; installers
                // [installed, not installed] and [not installed] give 2. A count of 0 returns true
                // without asking the user.
                int count = visitor.Models.SelectMany(e => e.Value).Sum(i => i.IsInstalled ? 0 : 1);
                if (count == 0)
                    return true;

                if (MessageBox.Show("This component must be installed on your computer before using it. Do you want to continue ?", string.Empty, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return false;

                foreach (KeyValuePair<ModelInfo, IList<IInstaller>> pair in visitor.Models)
                {
                    // The try covers one model's installers, so a failure is logged and skips the
                    // rest of that model, then moves on to the next; the method still returns
                    // true.
                    try
                    {
                        foreach (IInstaller installer in pair.Value)
                        {
                            if (!installer.IsInstalled)
                                installer.Install();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (logger != null)
                            logger.LogEventException("Loading model error ",
                                ex);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Searches the referenced model's external components that are marked IsSubComponent and
        /// share the ModelMoniker. An equal version is a match; otherwise the search recurses into
        /// that component's own referenced model. It returns false when there is no referenced
        /// model or the Ids are equal.
        /// </summary>
        public bool CheckIfSubComponent(ExternalComponent subComponent)
        {
            if (ReferencedModel != null && this.Id != subComponent.Id)
            {
                foreach (ExternalElement ext in ReferencedModel.ExternalElements)
                {
                    ExternalComponent c = ext as ExternalComponent;
                    if (c != null && c.IsSubComponent && c.ModelMoniker == subComponent.ModelMoniker)
                    {
                        if (c.Version == subComponent.Version)
                            return true;
                        else if (c.CheckIfSubComponent(subComponent))
                            return true;
                    }
                }
            }
            return false;
        }

        #region IHasMetadata

        /// <summary>
        /// The explicit interface members forward to the element's own Store and Id.
        /// </summary>
        Store IHasMetadata.Store
        {
            get { return this.Store; }
        }

        Guid IHasMetadata.Id
        {
            get { return this.Id; }
        }

        #endregion
    }
}
