using ZalbeRia.VSDM.Repository;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Validation;
using ZalbeRia.VSDM.VisualStudio;


namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Base for a diagram element that stands for a component from another dependency model. Its
    /// ports mirror that model's public elements, keyed by each element's id in PortMoniker.
    /// </summary>
    [CLSCompliant(true)]
    [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [DomainObjectId("823acc47-2431-4d17-b154-8e95aa36e48b")]
    public abstract class ExternalComponentBase : ExternalElement
    {
        #region Constructor, domain properties

        /// <summary>
        /// DomainClass Id for ExternalComponent.
        /// </summary>
        public static readonly new Guid DomainClassId = new Guid(0x823acc47, 0x2431, 0x4d17, 0xb1, 0x54, 0x8e, 0x95, 0xaa, 0x36, 0xe4, 0x8b);

        /// <summary>
        /// Constructor required for deserialization.
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        protected ExternalComponentBase(Partition partition, PropertyAssignment[] propertyAssignments) :
                base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// Set when the referenced model could not be loaded.
        /// </summary>
        private bool _invalidModel;

        /// <summary>
        /// ModelMoniker: ZalbeRia.VSDM.DependenciesModel.ExternalComponent.ModelMoniker
        /// </summary>
        public static readonly Guid ModelMonikerDomainPropertyId = new Guid(0x0e81b4b2, 0xb39d, 0x40a2, 0x8e, 0x57, 0xc4, 0xd3, 0xa7, 0x67, 0xac, 0x2d);

        /// <summary>
        /// Storage for ModelMoniker
        /// </summary>
        private Guid modelMonikerPropertyStorage;

        /// <summary>
        /// Gets or sets the value of ModelMoniker domain property.
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/ModelMoniker.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/ModelMoniker.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [ReadOnly(true)]
        [DomainObjectId("0e81b4b2-b39d-40a2-8e57-c4d3a767ac2d")]
        public Guid ModelMoniker
        {
            [DebuggerStepThrough]
            get
            {
                return modelMonikerPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                ModelMonikerPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// Property handler class definition for ExternalComponent_ModelMoniker domain property.
        /// </summary>
        internal sealed class ModelMonikerPropertyHandler : DomainPropertyValueHandler<ExternalComponentBase, Guid>
        {
            private ModelMonikerPropertyHandler()
            {
            }

            /// <summary>
            /// Gets the Id of the domain property for which this is a handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return ModelMonikerDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of the domain property for the specified element.
            /// </summary>
            /// <param name="element">Element for which to fetch the value.</param>
            /// <returns>Value of the domain property for the specified element.</returns>
            public sealed override Guid GetValue(ExternalComponentBase element)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                return element.modelMonikerPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the domain property on the specified element.
            /// </summary>
            /// <remarks>Fires ValueChanging and ValueChanged events and extension methods, and performs property validation.</remarks>
            /// <param name="element">Element for which to set the value.</param>
            /// <param name="newValue">New value for domain property.</param>
            public sealed override void SetValue(ExternalComponentBase element, Guid newValue)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                Guid oldValue = GetValue(element);
                // Assigning an equal value raises no change events and records nothing in the
                // transaction.
                if (newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.modelMonikerPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Singleton instance of this domain property handler.
            /// </summary>
            public static readonly ModelMonikerPropertyHandler Instance = new ModelMonikerPropertyHandler();
        }
        /// <summary>
        /// IsLastVersion: ZalbeRia.VSDM.DependenciesModel.ExternalComponent.IsLastVersion
        /// </summary>
        public static readonly Guid IsLastVersionDomainPropertyId = new Guid(0xff3dfc41, 0x2124, 0x4330, 0x82, 0x81, 0x31, 0xf0, 0xd5, 0x22, 0x29, 0xba);

        /// <summary>
        /// Gets the value of the calculated IsLastVersion domain property.
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/IsLastVersion.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/IsLastVersion.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DomainProperty(Kind = DomainPropertyKind.Calculated)]
        [DomainObjectId("ff3dfc41-2124-4330-8281-31f0d52229ba")]
        public bool IsLastVersion
        {
            [DebuggerStepThrough]
            get
            {
                // Calculated property, recomputed on every read through GetIsLastVersionValue.
                return IsLastVersionPropertyHandler.Instance.GetValue(this);
            }
        }

        /// <summary>
        /// Property handler class definition for ExternalComponent_IsLastVersion domain property.
        /// </summary>
        internal sealed class IsLastVersionPropertyHandler : CalculatedPropertyValueHandler<ExternalComponentBase, bool>
        {
            private IsLastVersionPropertyHandler()
            {
            }

            /// <summary>
            /// Gets the Id of the domain property for which this is a handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return IsLastVersionDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of the domain property for the specified element.
            /// </summary>
            /// <param name="element">Element for which to fetch the value.</param>
            /// <returns>Value of the domain property for the specified element.</returns>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
            public sealed override bool GetValue(ExternalComponentBase element)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                return element.GetIsLastVersionValue();
            }

            /// <summary>
            /// Singleton instance of this domain property handler.
            /// </summary>
            public static readonly IsLastVersionPropertyHandler Instance = new IsLastVersionPropertyHandler();
        }
        /// <summary>
        /// Location: ZalbeRia.VSDM.DependenciesModel.ExternalComponent.Location
        /// </summary>
        public static readonly Guid LocationDomainPropertyId = new Guid(0x138e2748, 0x30c4, 0x4ccc, 0xba, 0x04, 0xce, 0x47, 0x2e, 0x11, 0xc7, 0xec);

        /// <summary>
        /// Storage for Location
        /// </summary>
        private string locationPropertyStorage = string.Empty;

        /// <summary>
        /// Gets or sets the value of Location domain property.
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/Location.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/Location.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DomainObjectId("138e2748-30c4-4ccc-ba04-ce472e11c7ec")]
        public string Location
        {
            [DebuggerStepThrough]
            get
            {
                return locationPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                LocationPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// Property handler class definition for ExternalComponent_Location domain property.
        /// </summary>
        internal sealed class LocationPropertyHandler : DomainPropertyValueHandler<ExternalComponentBase, string>
        {
            private LocationPropertyHandler()
            {
            }

            /// <summary>
            /// Gets the Id of the domain property for which this is a handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return LocationDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of the domain property for the specified element.
            /// </summary>
            /// <param name="element">Element for which to fetch the value.</param>
            /// <returns>Value of the domain property for the specified element.</returns>
            public sealed override string GetValue(ExternalComponentBase element)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                return element.locationPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the domain property on the specified element.
            /// </summary>
            /// <remarks>Fires ValueChanging and ValueChanged events and extension methods, and performs property validation.</remarks>
            /// <param name="element">Element for which to set the value.</param>
            /// <param name="newValue">New value for domain property.</param>
            public sealed override void SetValue(ExternalComponentBase element, string newValue)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                string oldValue = GetValue(element);
                // != on strings is an ordinal, case-sensitive comparison, so a change of case
                // alone counts as a change.
                if (newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.locationPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Singleton instance of this domain property handler.
            /// </summary>
            public static readonly LocationPropertyHandler Instance = new LocationPropertyHandler();
        }
        /// <summary>
        /// Version: ZalbeRia.VSDM.DependenciesModel.ExternalComponent.Version
        /// </summary>
        public static readonly Guid VersionDomainPropertyId = new Guid(0x3c961cbc, 0x76f2, 0x4070, 0xa0, 0x62, 0xd8, 0x5c, 0xbc, 0x15, 0xff, 0xbf);

        /// <summary>
        /// Storage for Version
        /// </summary>
        private string versionPropertyStorage = string.Empty;

        /// <summary>
        /// Gets or sets the value of Version domain property.
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/Version.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/Version.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [Editor(typeof(VersionTypeEditor), typeof(UITypeEditor))]
        [DomainObjectId("3c961cbc-76f2-4070-a062-d85cbc15ffbf")]
        public string Version
        {
            [DebuggerStepThrough]
            get
            {
                return versionPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                VersionPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// Property handler class definition for ExternalComponent_Version domain property.
        /// </summary>
        internal sealed class VersionPropertyHandler : DomainPropertyValueHandler<ExternalComponentBase, string>
        {
            private VersionPropertyHandler()
            {
            }

            /// <summary>
            /// Gets the Id of the domain property for which this is a handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return VersionDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of the domain property for the specified element.
            /// </summary>
            /// <param name="element">Element for which to fetch the value.</param>
            /// <returns>Value of the domain property for the specified element.</returns>
            public sealed override string GetValue(ExternalComponentBase element)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                return element.versionPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the domain property on the specified element.
            /// </summary>
            /// <remarks>Fires ValueChanging and ValueChanged events and extension methods, and performs property validation.</remarks>
            /// <param name="element">Element for which to set the value.</param>
            /// <param name="newValue">New value for domain property.</param>
            public sealed override void SetValue(ExternalComponentBase element, string newValue)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                string oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.versionPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Singleton instance of this domain property handler.
            /// </summary>
            public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();
        }
        /// <summary>
        /// IsSubComponent: ZalbeRia.VSDM.DependenciesModel.ExternalComponent.IsSubComponent
        /// </summary>
        public static readonly Guid IsSubComponentDomainPropertyId = new Guid(0x0b02c2fa, 0x54a1, 0x45b5, 0xb3, 0x0a, 0x66, 0xb0, 0x61, 0x17, 0x98, 0xcd);

        /// <summary>
        /// Storage for IsSubComponent
        /// </summary>
        private bool isSubComponentPropertyStorage;

        /// <summary>
        /// Gets or sets the value of IsSubComponent domain property.
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/IsSubComponent.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponent/IsSubComponent.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DomainObjectId("0b02c2fa-54a1-45b5-b30a-66b0611798cd")]
        public bool IsSubComponent
        {
            [DebuggerStepThrough]
            get
            {
                return isSubComponentPropertyStorage;
            }
            [DebuggerStepThrough]
            set
            {
                IsSubComponentPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// Property handler class definition for ExternalComponent_IsSubComponent domain property.
        /// </summary>
        internal sealed class IsSubComponentPropertyHandler : DomainPropertyValueHandler<ExternalComponentBase, bool>
        {
            private IsSubComponentPropertyHandler()
            {
            }

            /// <summary>
            /// Gets the Id of the domain property for which this is a handler.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get
                {
                    return IsSubComponentDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of the domain property for the specified element.
            /// </summary>
            /// <param name="element">Element for which to fetch the value.</param>
            /// <returns>Value of the domain property for the specified element.</returns>
            public sealed override bool GetValue(ExternalComponentBase element)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                return element.isSubComponentPropertyStorage;
            }
            /// <summary>
            /// Sets the value of the domain property on the specified element.
            /// </summary>
            /// <remarks>Fires ValueChanging and ValueChanged events and extension methods, and performs property validation.</remarks>
            /// <param name="element">Element for which to set the value.</param>
            /// <param name="newValue">New value for domain property.</param>
            public sealed override void SetValue(ExternalComponentBase element, bool newValue)
            {
                if (element == null)
                    throw new ArgumentNullException("element");
                bool oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    base.ValueChanging(element, oldValue, newValue);
                    element.isSubComponentPropertyStorage = newValue;
                    base.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Singleton instance of this domain property handler.
            /// </summary>
            public static readonly IsSubComponentPropertyHandler Instance = new IsSubComponentPropertyHandler();
        }

        #endregion

        #region Traversal code
        /// <summary>
        /// Each get wraps the current ExternalComponentHasPorts links of this component.
        /// </summary>
        public virtual LinkedElementCollection<ExternalComponentPort> Ports
        {
            [DebuggerStepThrough]
            get
            {
                return new LinkedElementCollection<ExternalComponentPort>(this, ExternalComponentHasPorts.ExternalComponentDomainRoleId);
            }
        }
        #endregion

        #region OnMergeRelate etc

        /// <summary>
        /// Only accept ExternalComponentPort when merging a prototype into ExternalComponent.
        /// </summary>
        protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null)
            {
                throw new System.ArgumentNullException("elementGroupPrototype");
            }
            if (rootElement != null)
            {
                DomainClassInfo classinfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
                // Any port subclass is accepted, and other prototypes fall through to the base
                // rule.
                if (classinfo.IsDerivedFrom(ExternalComponentPort.DomainClassId))
                {
                    // accept
                    return true;
                }
            }
            return base.CanMerge(rootElement, elementGroupPrototype);
        }

        /// <summary>
        /// Create new relationships between ExternalComponent and new elements copied from prototype.
        /// </summary>
        protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
        {
            if (sourceElement == null)
            {
                throw new System.ArgumentNullException("sourceElement");
            }
            ExternalComponentPort port = sourceElement as ExternalComponentPort;
            if (port != null)
            {
                // Adding to Ports creates the embedding link that makes the port a child of this
                // component.
                Ports.Add(port);
                return;
            }
            base.MergeRelate(sourceElement, elementGroup);
        }

        /// <summary>
        /// Delete all relationships between ExternalComponent and old elements replaced by copied elements.
        /// Called on old elements (replaced by copied elements) when merging a prototype into ExternalComponent.
        /// </summary>
        protected override void MergeDisconnect(ModelElement sourceElement)
        {
            if (sourceElement == null)
            {
                throw new System.ArgumentNullException("sourceElement");
            }
            ExternalComponentPort port = sourceElement as ExternalComponentPort;
            if (port != null)
            {
                // Passing both role ids to Delete keeps the deletion from propagating to either
                // end. Only the link goes, and the component and the old port stay.
                foreach (ElementLink link in ExternalComponentHasPorts.GetLinks((ExternalComponent)this, port))
                {
                    link.Delete(
                                ExternalComponentHasPorts.ExternalComponentDomainRoleId,
                                ExternalComponentHasPorts.PortDomainRoleId);
                }

                return;
            }
            base.MergeDisconnect(sourceElement);
        }
        #endregion

        #region Models
        /// <summary>
        /// Once a load has failed, _invalidModel makes every later call return null without trying
        /// again, until GetModelIfChanged clears the flag for a written (or forced) file.
        /// </summary>
        public DependencyModel ReferencedModel
        {
            get
            {
                if (_invalidModel)
                    return null;
                // An empty moniker or version returns null without setting _invalidModel, so
                // filling them in later still allows a load.
                if (ModelMoniker == Guid.Empty || string.IsNullOrEmpty(Version))
                    return null;
                DependencyModel model = LoadReferencedModelFromLocation();
                // A null result marks the component invalid, which also makes IsLastVersion report
                // false without further work.
                if (model == null)
                    _invalidModel = true;
                return model;
            }
        }

        /// <summary>
        /// Null when there is no path, when there is no repository service, or when the loaded
        /// model is not a DependencyModel.
        /// </summary>
        internal DependencyModel LoadReferencedModelFromLocation()
        {
            IRepositoryService service = Store.GetService<IRepositoryService>();
            string path = PhysicalPath;
            if (!string.IsNullOrEmpty(path))
            {
                if (service == null)
                    return null;
                return service.LoadModel(path, ModelMoniker, Version, true, false) as DependencyModel;
            }
            return null;
        }
        #endregion

        #region Tranfert ports from one model to another
        /// <summary>
        /// An empty map returns before any transaction is opened. Only this component's ports are
        /// looked up, so map entries for other ports are ignored. A transaction without changes is
        /// disposed uncommitted.
        /// </summary>
        internal void TranfertRelations(Dictionary<ExternalComponentPort, Element> elementsToReplace)
        {
            if (elementsToReplace.Count == 0)
            {
                return;
            }

            using (Transaction t = Store.TransactionManager.BeginTransaction("Merge ports"))
            {
                Element element;
                foreach (ExternalComponentPort port in this.Ports)
                {
                    if (elementsToReplace.TryGetValue(port, out element))
                    {
                        ReaffectRelation(port, element);
                    }
                }

                if (t.HasPendingChanges)
                {
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Redirects every reference that targets oldReferenceSource onto port, and leaves
        /// oldReferenceSource deleted. Link ids are collected first because deleting the element
        /// also deletes its links, and the ids are what is used afterwards to reach them. It must
        /// run inside an open transaction, which TranfertRelations provides.
        /// </summary>
        protected static void ReaffectRelation(ExternalComponentPort port, Element oldReferenceSource)
        {
            // We retain the id for all the links that will be removed.
            List<Guid> ids = new List<Guid>();
            foreach (Reference link in Reference.GetLinksToReferencedBy(oldReferenceSource))
            {
                ids.Add(link.Id);
            }
            // Removed elements are still accessible through the ElementDirectory.
            oldReferenceSource.Delete();

            // Re-create deleted links to the new component port.
            Reference deletedReference;
            Reference newReference;
            foreach (Guid id in ids)
            {
                // This works only because the deletion happened in the same transaction. Each
                // recreated link keeps the deleted link's source, points at the port and receives
                // the deleted link's property values.
                deletedReference = (Reference)port.Partition.ElementDirectory.FindDeletedElement(id);
                newReference = new Reference(deletedReference.ReferenceSource, port);

                // Store the properties somewhere and apply after creation.
                deletedReference.CopyPropertiesTo(newReference);
            }
        }
        #endregion

        #region Retrieve metadata
        /// <summary>
        /// Location is taken relative to the current solution's ProjectDir, and Path.Combine
        /// returns a rooted Location unchanged. Without a Location the repository resolves the file
        /// from moniker and version. Returns null when Location and Version are both empty or when
        /// no repository service is available.
        /// </summary>
        internal string PhysicalPath
        {
            get
            {
                if (!string.IsNullOrEmpty(Location))
                {
                    ISolutionManagerService solutionManager = Store.GetService<ISolutionManagerService>();

                    string path = Path.Combine(solutionManager.CurrentSolution.ProjectDir, Location);
                    return path;
                }
                else
                {
                    // Model may be part of the same solution, but not of the current element host solution.
                    if (!string.IsNullOrEmpty(Version))
                    {
                        IRepositoryService service = Store.GetService<IRepositoryService>();
                        if (service != null)
                        {
                            return service.GetPhysicalFileName(this.ModelMoniker, Version);
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Write time of the model file as last seen by GetModelIfChanged. Because it starts at
        /// MinValue, the first call always loads an existing file.
        /// </summary>
        private DateTime _lastModelFileWriteTime = DateTime.MinValue;

        /// <summary>
        /// Retrieve the model referenced, if the file was modified since last call to this methode.
        /// </summary>
        public DependencyModel GetModelIfChanged(bool force)
        {
            String fileName = PhysicalPath;
            if (fileName == null || !File.Exists(fileName))
            {
                return null;
            }
            DateTime currentModificationTime = File.GetLastWriteTime(fileName);
            if (!force && currentModificationTime <= _lastModelFileWriteTime)
            {
                return null;
            }
            // The stamp is stored before loading. If the load fails, a non-forced call does not
            // retry that file until it is written again.
            _lastModelFileWriteTime = currentModificationTime;
            _invalidModel = false;
            return ReferencedModel;
        }
        #endregion

        #region Internal Operation

        /// <summary>
        /// Deletes ports whose elements the model no longer publishes. When another port has the
        /// same name, ignoring case, references to the deleted port are recreated on that port. An
        /// element re-published under a new id therefore keeps its incoming references.
        /// </summary>
        private void RemoveUnusedPorts(List<Guid> portsToDelete)
        {
            Queue<Guid> queuePortsToDelete = new Queue<Guid>(portsToDelete);
            while (queuePortsToDelete.Count > 0)
            {
                var portToDeleteGuid = queuePortsToDelete.Dequeue();

                // The lookup by moniker happens at dequeue time, so ports deleted earlier in the
                // loop are no longer candidates.
                var portToDelete = Ports.Find(p => p.PortMoniker == portToDeleteGuid);

                // Excludes the port being deleted, and the first other port with the same name,
                // ignoring case, is used.
                var otherPort = Ports.Find(p => !object.ReferenceEquals(p, portToDelete) &&
                                   StringExtension.CompareEqualsIgnoreCase(p.Name, portToDelete.Name));

                if (otherPort != null)
                {
                    // The links are fetched before the port is deleted and are read afterwards
                    // for their sources and their properties.
                    var enumerable = Reference.GetLinksToReferencedBy(portToDelete);
                    portToDelete.Delete();
                    foreach (var link in enumerable)
                    {
                        link.CopyPropertiesTo(new Reference(link.ReferenceSource, otherPort));
                    }
                }
                else
                {
                    portToDelete.Delete();
                }
            }
        }
        #endregion

        /// <summary>
        /// Retourne les metadata du model référencé
        /// </summary>
        public ZalbeRia.VSDM.Repository.ModelInfo Metadata
        {
            // When the referenced model cannot be loaded, logs an error and returns a ModelInfo
            // built from this component's own properties. That ModelInfo has both versions set to
            // -1 and no repository location.
            get
            {
                IVSDMModel model = ReferencedModel;
                if (model != null)
                    return model.Metadata;
                var logger = Store.GetService<ILogger>();
                if (logger != null)
                    logger.LogEvent(string.Format("The model for {0} ({1}) doesn't exist", Name, Version), EventLogEntryType.Error);

                ModelInfo info = new ModelInfo();
                info.Name = Name;
                info.Version = Version;
                info.ServerVersion = info.LocalVersion = -1;
                info.Id = ModelMoniker;
                // Location defaults to an empty string, for which GetFileName returns an empty
                // name.
                if (Location != null)
                    info.ModelFileName = Path.GetFileName(Location);
                info.Location = RepositoryLocation.None;
                return info;
            }
        }

        /// <summary>
        /// Returns true only when something changed and was committed. Does nothing during undo,
        /// redo or rollback, so it never adds changes while the store replays or discards history.
        /// </summary>
        internal bool UpdateFromModel(bool force)
        {
            if (Store.InUndoRedoOrRollback)
                return false;

            // Null when the file is missing, when it is unchanged since the last sync and force is
            // false, or when the model cannot be loaded.
            DependencyModel model = GetModelIfChanged(force);
            if (model == null)
                return false;

            // A model was obtained, so an earlier load failure no longer applies.
            _invalidModel = false;
            try
            {
                using (Transaction trans = Store.TransactionManager.BeginTransaction("Synchronize display with model"))
                {
                    // Do the update the of the element
                    if (Version != model.Version)
                    {
                        this.Version = model.Version;
                    }
                    if (ModelMoniker != model.Id)
                    {
                        ModelMoniker = model.Id;
                    }
                    if (Name != model.Name)
                    {
                        Name = model.Name;
                    }

                    // Starts from every current port moniker and strikes off each one the model
                    // still publishes, and what is left is removed. Example: ports A, B and C with
                    // published elements B, C and D give a new port D, refreshed B and C, and A
                    // removed.
                    List<Guid> portsToDelete = new List<Guid>();
                    foreach (ExternalComponentPort port in this.Ports)
                    {
                        portsToDelete.Add(port.PortMoniker);
                    }
                    foreach (InternalElement elem in model.GetPublicElements())
                    {
                        // Elements returned by GetPublicElements are filtered again. An element
                        // not marked Public neither gets a port nor keeps its existing one.
                        if (elem.Visibility == Visibility.Public)
                        {
                            ExternalComponentPort port = this.Ports.Find(p => p.PortMoniker == elem.Id);

                            if (port == null)
                            {
                                port = new ExternalComponentPort(Store);
                                port.PortMoniker = elem.Id;
                                Ports.Add(port);
                            }

                            // The name is rewritten on every sync. Ports are matched by moniker,
                            // not by name, so a renamed public element renames its port and the
                            // port keeps its references.
                            port.Name = elem.Name;
                            // Tant que le resolver ne supporte qu'un seul niveau de
                            // version, on gère le cas particulier suivant:
                            if (elem is VSProjectElement)
                            {
                                port.Version = model.Version;
                            }
                            else if (elem is AssemblyElement)
                            {
                                port.Version = ((AssemblyElement)elem).Version;
                            }

                            portsToDelete.Remove(elem.Id);
                        }
                    }

                    RemoveUnusedPorts(portsToDelete);

                    // Commit the transaction.
                    if (trans.HasPendingChanges)
                    {
                        NormalizeModel();
                        trans.Commit();
                        return true;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // The user kept the model's own assemblies: the sync is rolled back and the
                // component keeps its model.
            }
            catch (Exception ex)
            {
                // model is non-null here, because the try block is only entered after the null
                // check.
                var logger = (ILogger)this.Store.GetService(typeof(ILogger));
                if (logger != null)
                    logger.LogEventException(string.Format("Error in UpdateFromModel for {0}", model.Name), ex);

                _invalidModel = true;
            }
            return false;
        }

        /// <summary>
        /// Backs the calculated IsLastVersion property. Merely reading that property can therefore
        /// run a full sync, with its transaction, its port changes and possibly the confirmation
        /// dialog. Any exception yields false instead of propagating.
        /// </summary>
        internal bool GetIsLastVersionValue()
        {
            if (_invalidModel)
                return false;

            try
            {
                UpdateFromModel(false);

                ModelInfo info = Metadata;
                return info != null ? info.IsLastVersion : false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for a local element matching each port: first an assembly by name and version,
        /// then a project by name. Only assembly matches are counted. If every match is a project,
        /// all of them are transferred without asking the user. When at least one assembly matches,
        /// the dialog's selection replaces the whole map, project matches included.
        /// </summary>
        internal void NormalizeModel()
        {
            if (DependencyModel == null)
                return;

            Dictionary<ExternalComponentPort, Element> elementsToReplace = new Dictionary<ExternalComponentPort, Element>();
            int count = 0;

            Element newtarget;
            foreach (ExternalComponentPort port in this.Ports)
            {
                //assembly
                newtarget = DependencyModel.FindAssembly(port.Name, port.Version, false);
                if (newtarget == null)
                {
                    //VSProject
                    newtarget = (Element)DependencyModel.FindVSProject(port.Name);
                }
                else
                {
                    count++;
                }

                if (newtarget != null)
                {
                    elementsToReplace.Add(port, newtarget);
                }
            }

            if (count > 0)
            {
                // With no ISolutionManagerService the map comes back empty, so nothing is
                // transferred, not even project matches.
                elementsToReplace = ConfirmForAssemblies(elementsToReplace);
                if (elementsToReplace == null)
                {
                    // Propagates out to UpdateFromModel's transaction, where it is caught and the
                    // sync rolled back.
                    throw new OperationCanceledException();
                }
            }

            TranfertRelations(elementsToReplace);
        }

        /// <summary>
        /// The service is only checked for presence. Returns null on Cancel, which the caller
        /// treats as an abort. Any other dialog result returns the user's selection.
        /// </summary>
        private Dictionary<ExternalComponentPort, Element> ConfirmForAssemblies(Dictionary<ExternalComponentPort, Element> elementsToReplace)
        {
            ISolutionManagerService service = Store.GetService<ISolutionManagerService>();
            if (service == null)
                return new Dictionary<ExternalComponentPort, Element>();

            ValidateReverseAssemblies dialog = new ValidateReverseAssemblies(elementsToReplace);
            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                return null;
            }
            else
            {
                return dialog.SelectedElements;
            }
        }
    }
}
