using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.Candle.SystemModel
{
    #region ServiceContract class
    /// <summary>
    /// A .NET class used for defining operations that can be invoked by other components (for instance, interfaces, modules, web services, etc.)
    /// </summary>
    [DomainObjectId("26edb2d3-d12e-4eda-95de-d462f73756a5")]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.ServiceContract.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.ServiceContract.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class ServiceContract : TypeWithOperations, ISupportDetailView,
        IHasChildren
    {
        #region Domain class Id
        /// <summary>
        /// ServiceContract domain class Id.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x26edb2d3, 0xd12e, 0x4eda, 0x95, 0xde, 0xd4, 0x62, 0xf7, 0x37, 0x56, 0xa5);
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of ServiceContract
        /// </summary>
        /// <param name="store">The Store where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public ServiceContract(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Initializes a new instance of ServiceContract
        /// </summary>
        /// <param name="partition">The partition where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public ServiceContract(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion

        #region Domain properties

        #region LayerDomainRole domain role

        /// <summary>
        /// InterfaceLayer play the role of Layer in InterfaceLayerHasContracts relationship.
        /// </summary>
        public virtual global::ZalbeRia.Candle.SystemModel.InterfaceLayer Layer
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Null when no InterfaceLayerHasContracts link exists for this contract.
                return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, InterfaceLayerHasContracts.ServiceContractDomainRoleId) as global::ZalbeRia.Candle.SystemModel.InterfaceLayer;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                // The contract plays a single-valued role here, so setting a layer replaces the
                // contract's current layer link and does not add a second one.
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, InterfaceLayerHasContracts.ServiceContractDomainRoleId, value);
            }
        }
        #endregion

        #region ContractDomainRole domain role

        /// <summary>
        /// ClassImplementation elements linked to this contract through the Implementation relationship.
        /// </summary>
        public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation> Implementations
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // A new collection object is built on each get. It reads the current
                // Implementation links, so it always reflects the store at the time it is read.
                return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation>(this, global::ZalbeRia.Candle.SystemModel.Implementation.ContractDomainRoleId);
            }
        }
        #endregion
        #endregion

        #region Merging
        #region CanMerge
        /// <summary>
        /// Can be overriden to specify must-have conditions for a merge.
        /// This enables optional checks for "container" styled domain classes.
        /// </summary>
        protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            // A missing prototype is refused before anything else is checked. A null root element
            // is allowed and is left to the base class.
            if (elementGroupPrototype == null)
                throw new ArgumentNullException("elementGroupPrototype");

            if (rootElement != null)
            {
                // The root element's class is looked up by id so that subclasses of Operation are
                // accepted too, and not only Operation itself.
                Microsoft.VisualStudio.Modeling.DomainClassInfo drivingDomainClass = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

                // Operations can be merged into the contract
                if (drivingDomainClass.IsDerivedFrom(Operation.DomainClassId))
                    return true;
            }
            // Any other root class, or no root element, is decided by the base rules.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }
        #endregion

        #region MergeRelate
        /// <summary>
        /// Creates an instance of the domain class TypeWithOperationsHasOperations when the source element's class is Operation.
        /// </summary>
        protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            if (sourceElement == null)
                throw new ArgumentNullException("sourceElement");

            Operation asOperation = sourceElement as Operation;
            if (asOperation != null)
            {
                // Adding to Operations creates the TypeWithOperationsHasOperations link that makes
                // this contract the parent of the pasted operation.
                Operations.Add(asOperation);
            }
            else
            {
                // Elements that are not operations are related by the base class.
                base.MergeRelate(sourceElement, elementGroup);
            }
        }
        #endregion

        #region MergeDisconnect
        /// <summary>
        /// Deletes an instance of the domain class TypeWithOperationsHasOperations when the source element's class is Operation.
        /// </summary>
        protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
        {
            if (sourceElement == null)
                throw new ArgumentNullException("sourceElement");

            Operation asOperation = sourceElement as Operation;

            // Disconnect based on source's class
            if (asOperation != null)
            {
                // Delete element link instance
                foreach (Microsoft.VisualStudio.Modeling.ElementLink link in TypeWithOperationsHasOperations.GetLinks(this, asOperation))
                {
                    // Both role ids are passed so that deleting the link does not spread to either
                    // end: the contract and the operation stay in the store, and only the link
                    // between them is removed.
                    link.Delete(TypeWithOperationsHasOperations.ParentDomainRoleId, TypeWithOperationsHasOperations.OperationDomainRoleId);
                }
                return;
            }
            else
            {
                // Elements that are not operations are disconnected by the base class.
                base.MergeDisconnect(sourceElement);
            }
        }
        #endregion
        #endregion

        #region Overridden members

        /// <summary>
        /// Strategies Owner is owner of Interface layer
        /// </summary>
        public override CandleElement StrategiesOwner
        {
            // Needs the contract to be linked to a layer. With no InterfaceLayerHasContracts link,
            // Layer is null and this dereference throws.
            get { return this.Layer.StrategiesOwner; }
        }

        /// <summary>
        /// Used by name providers as owner for child element.
        /// </summary>
        public override global::ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
        {
            get
            {
                // Null when the contract is not linked to a layer.
                return Layer;
            }
        }
        #endregion

        #region AssemblyQualifiedName property

        /// <summary>
        /// Gets the assembly-qualified name made of the full name of the contract and the assembly name of its layer.
        /// </summary>
        public string AssemblyQualifiedName
        {
            get
            {
                // Also needs a linked layer. For example, a contract with full name A.B.IOrders in
                // a layer whose assembly name is A.Services gives "A.B.IOrders, A.Services".
                return string.Format("{0}, {1}", FullName, this.Layer.AssemblyName);
            }
        }
        #endregion
        #region Merging
        #region MergeConfigure
        /// <summary>
        /// Configures merged instance of the contract.
        /// Resets the name of the merged contract to "?".
        /// </summary>
        protected override void MergeConfigure(Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            // The base configuration runs first, so "?" is the name the pasted contract ends up
            // with.
            base.MergeConfigure(elementGroup);
            // Every contract created by a merge starts out named "?", whatever name it had in the
            // copied group.
            this.Name = "?";
        }
        #endregion
        #endregion

        #region IHasChildren Members
        /// <summary>
        /// Explicit implementations that hand IHasChildren callers the store and id this element
        /// already has as a model element.
        /// </summary>
        Microsoft.VisualStudio.Modeling.Store IHasChildren.Store
        {
            get { return this.Store; }
        }

        Guid IHasChildren.Id
        {
            get { return this.Id; }
        }
        #endregion
    }
    #endregion

    #region InterfaceLayer class
    /// <summary>
    /// A logical layer that represents the top-most layer in the system that directly exposes any functionality to external clients for consumption. Typically, clients invoke services against the system by using this layer, whether the clients use some traditional presentation layer or use automated services. This layer doesn't have any implementation.
    /// </summary>
    [DomainObjectId("99fabf5f-7e7f-46d1-ac38-32b4f2c7623d")]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
    [CLSCompliant(true)]
    public class InterfaceLayer : SoftwareLayer, ISortedLayer
    {
        #region Domain class Id
        /// <summary>
        /// InterfaceLayer domain class Id.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x99fabf5f, 0x7e7f, 0x46d1, 0xac, 0x38, 0x32, 0xb4, 0xf2, 0xc7, 0x62, 0x3d);
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of InterfaceLayer
        /// </summary>
        /// <param name="store">The Store where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public InterfaceLayer(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Initializes a new instance of InterfaceLayer
        /// </summary>
        /// <param name="partition">The partition where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public InterfaceLayer(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion

        #region Domain properties
        #region Level domain property

        /// <summary>
        /// Level domain property Id.
        /// </summary>
        public static readonly global::System.Guid LevelDomainPropertyId = new global::System.Guid(0xc92ea98d, 0xdf92, 0x411e, 0x8d, 0xa6, 0xae, 0x19, 0xcd, 0x81, 0x62, 0xd6);

        /// <summary>
        /// Specifies "virtual level" of the layer, it is used to sort layers.
        /// </summary>
        [DomainObjectId("c92ea98d-df92-411e-8da6-ae19cd8162d6")]
        [System.ComponentModel.Browsable(false)]
        [DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayer/Level.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayer/Level.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [System.ComponentModel.ReadOnly(true)]
        public global::System.Int16 Level
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Reads the backing field directly. No handler and no event is involved on reads.
                return this.levelPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                // Writes go through the handler so that the change raises the store's changing and
                // changed events. Assigning levelPropertyStorage directly would skip them.
                InterfaceLayer.LevelPropertyHandler.Instance.SetValue(this, value);
            }
        }
        /// <summary>
        /// Defaults to 0 until a value is set through the handler.
        /// </summary>
        private global::System.Int16 levelPropertyStorage;
        #endregion
        #endregion

        #region Domain roles
        #region ServiceContractDomainRole domain role
        /// <summary>
        /// ServiceContract plays the role of ServiceContract in InterfaceLayerHasContracts.
        /// </summary>
        public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract> ServiceContracts
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract>(this, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId);
            }
        }
        #endregion

        #region LayerPackageDomainRole domain role
        /// <summary>
        /// LayerPackage plays the role of LayerPackage in LayerPackageReferencesInterfaceLayer.
        /// </summary>
        public virtual global::ZalbeRia.Candle.SystemModel.LayerPackage LayerPackage
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Null when no LayerPackageReferencesInterfaceLayer link exists.
                // ValidateMultiplicity reports that case as an error.
                return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId) as global::ZalbeRia.Candle.SystemModel.LayerPackage;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, value);
            }
        }
        #endregion
        #endregion

        #region Merging

        #region CanMerge
        /// <summary>
        /// Can be overriden to specify must-have conditions for a merge.
        /// This enables optional checks for "container" styled domain classes.
        /// </summary>
        protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
        {
            if (elementGroupPrototype == null)
                throw new ArgumentNullException("elementGroupPrototype");

            if (rootElement != null)
            {
                // As in ServiceContract, the lookup by id accepts subclasses of ServiceContract as
                // well.
                Microsoft.VisualStudio.Modeling.DomainClassInfo drivingDomainClass = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

                // Service contracts can be merged into the layer
                if (drivingDomainClass.IsDerivedFrom(ServiceContract.DomainClassId))
                    return true;
            }
            // Roots of any other class, and a missing root, are decided by the base rules.
            return base.CanMerge(rootElement, elementGroupPrototype);
        }
        #endregion

        #region MergeRelate
        /// <summary>
        /// Establishes connections using  domain role 'ServiceContracts'.
        /// </summary>
        protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            if (sourceElement == null)
                throw new ArgumentNullException("sourceElement");

            ServiceContract asServiceContract = sourceElement as ServiceContract;
            if (asServiceContract != null)
            {
                // Adding to ServiceContracts creates the InterfaceLayerHasContracts link that
                // makes this layer the owner of the pasted contract.
                ServiceContracts.Add(asServiceContract);
            }
            else
            {
                // Elements that are not contracts are related by the base class.
                base.MergeRelate(sourceElement, elementGroup);
            }
        }
        #endregion

        #region MergeDisconnect
        /// <summary>
        /// Removes connections using  domain role 'ServiceContracts'.
        /// </summary>
        protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
        {
            if (sourceElement == null)
                throw new ArgumentNullException("sourceElement");

            ServiceContract asServiceContract = sourceElement as ServiceContract;

            // Disconnect based on source's class
            if (asServiceContract != null)
            {
                // Delete element link instance
                foreach (Microsoft.VisualStudio.Modeling.ElementLink link in InterfaceLayerHasContracts.GetLinks(this, asServiceContract))
                {
                    // As in ServiceContract, both role ids are passed so that only the link is
                    // deleted and neither the layer nor the contract is deleted with it.
                    link.Delete(InterfaceLayerHasContracts.InterfaceLayerDomainRoleId, InterfaceLayerHasContracts.ServiceContractDomainRoleId);
                }
            }
            else
            {
                // Elements that are not contracts are disconnected by the base class.
                base.MergeDisconnect(sourceElement);
            }
        }
        #endregion
        #endregion

        #region GetReferences
        /// <summary>
        /// Yields second-level references that are used to handle layers sorting.
        /// </summary>
        /// <param name="context">Current context.</param>
        /// <returns><see cref="IEnumerable"/>On all references used within the element.</returns>
        public override System.Collections.Generic.IEnumerable<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceItem> GetReferences(global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceContext context)
        {
            // The && binds tighter than the ||, so second-level references are yielded for runtime
            // scope only when the context is not external, but for All scope whether external or
            // not.
            if (context.Scope == global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope.Runtime && !context.IsExternal
                || context.Scope == global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope.All)
            {
                // Holds the ids of layers already yielded, so that several contracts implemented
                // in the same layer give one reference to that layer instead of one per
                // implementation.
                List<Guid> usedLayers = new List<Guid>();
                foreach (ServiceContract contract in this.ServiceContracts)
                {
                    // Second-level dependency is within the implementation of any used contract.
                    foreach (Implementation implementation in Implementation.GetLinksToImplementations(contract))
                    {
                        // Implementations whose configuration mode does not match the context mode
                        // are skipped, as are layers already yielded. Every implementation reached
                        // here must have a class implementation with a layer, or this line throws.
                        if (!context.Mode.CheckConfigurationMode(implementation.ConfigurationMode) || usedLayers.Contains(implementation.ClassImplementation.Layer.Id))
                            continue;

                        Layer usedLayer = implementation.ClassImplementation.Layer;
                        usedLayers.Add(usedLayer.Id);

                        // Each item is marked with the external flag of the current context.
                        yield return new global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceItem(this, usedLayer, context.IsExternal);
                    }
                }
            }

            // Reference to the data layer of the same software component, when it exists.
            if (this.SoftwareComponent.IsDataLayerExists)
            {
                // This reference is yielded whatever the scope and external flag are, and it is
                // not checked against the layers already yielded, so the data layer can appear
                // here as well as in the second-level references.
                yield return new global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceItem(this, this.SoftwareComponent.DataLayer, context.IsExternal);
            }
            // The base references come last, after the second-level references and the data layer
            // reference.
            foreach (global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceItem item in base.GetReferences(context))
            {
                yield return item;
            }
        }
        #endregion

        #region GetProjectFolderName
        /// <summary>
        /// The layer package name is passed when a package is linked, and null otherwise, so the
        /// naming strategy has to cope with a layer that has no package.
        /// </summary>
        public override string GetProjectFolderName()
        {
            return ZalbeRia.Candle.SystemModel.Strategies.StrategyManager.GetInstance(Store).NamingStrategy.CreateProjectFolderName(
                this, this.LayerPackage == null ? null : this.LayerPackage.Name);
        }
        #endregion

        #region Child code generation
        /// <summary>
        /// Stops at the first contract whose GenerateCode returns true, so the contracts after it
        /// are not generated in this call.
        /// </summary>
        protected override bool GenerateChildsCode(global::ZalbeRia.Candle.SystemModel.GenerationContext context)
        {
            foreach (ServiceContract serviceContract in this.ServiceContracts)
            {
                if (serviceContract.GenerateCode(context)) return true;
            }

            // Reached when the layer has no contracts or when no contract returned true.
            return false;
        }
        #endregion

        #region ValidateMultiplicity
        /// <summary>
        /// Runs when the model is saved, when it is opened, and when validation is started from the
        /// menu.
        /// </summary>
        [Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
        private void ValidateMultiplicity(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Every interface layer must be referenced by a layer package. A layer without one is
            // reported but not changed.
            if (this.LayerPackage == null)
            {
                // The resource string is filled with the class name, the layer name and the
                // missing role name, and the violation is reported under code DSL0001 against this
                // layer.
                context.LogViolation(Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error, string.Format(System.Globalization.CultureInfo.CurrentCulture, global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"), "InterfaceLayer", this.Name, "LayerPackage"), "DSL0001", this);
            }
        }
        #endregion

        #region LevelPropertyHandler class

        /// <summary>
        /// DomainPropertyValueHandler for the Level domain property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by ClassInfo class")]
        internal sealed class LevelPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.InterfaceLayer, global::System.Int16>
        {
            /// <summary>
            /// Private constructor for LevelPropertyHandler; prevents direct instantiation - use the singleton Instance property instead.
            /// </summary>
            private LevelPropertyHandler()
            {
            }

            /// <summary>
            /// For the Level domain property.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough()]
                get
                {
                    // Ties this handler to the Level property id, so that the events it raises are
                    // reported for Level.
                    return InterfaceLayer.LevelDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets the value of Level domain property for instance of InterfaceLayer.
            /// </summary>
            /// <param name="element">The instance of global::ZalbeRia.Candle.SystemModel.InterfaceLayer which holds the current value of Level property.</param>
            /// <returns>The current value of Level property for instance of InterfaceLayer.</returns>
            public sealed override global::System.Int16 GetValue(global::ZalbeRia.Candle.SystemModel.InterfaceLayer element)
            {
                // A null element throws, so GetValue is never called on a layer that is not there.
                if (element == null)
                    throw new ArgumentNullException("element");

                return element.levelPropertyStorage;
            }

            /// <summary>
            /// Sets the value of Level domain property for instance of InterfaceLayer.
            /// </summary>
            /// <param name="element">The instance of global::ZalbeRia.Candle.SystemModel.InterfaceLayer which holds the current value of Level property..</param>
            /// <param name="newValue">The current value of Level property of InterfaceLayer.</param>
            public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.InterfaceLayer element, global::System.Int16 newValue)
            {
                if (element == null)
                    throw new ArgumentNullException("element");

                global::System.Int16 oldValue = this.GetValue(element); // This will raise Rule if any is associated with Level domain property.
                // An equal value raises no events and leaves the field untouched.
                if (newValue != oldValue)
                {
                    // ValueChanging must run before the field is written and ValueChanged after
                    // it, so that listeners see the old value first and then the new one.
                    this.ValueChanging(element, oldValue, newValue);
                    // The field is written between the two events, and nowhere else in this
                    // handler.
                    element.levelPropertyStorage = newValue;
                    this.ValueChanged(element, oldValue, newValue);
                }
            }

            /// <summary>
            /// Holds an instance of the class LevelPropertyHandler.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the static constructor.")]
            public static readonly InterfaceLayer.LevelPropertyHandler Instance = new InterfaceLayer.LevelPropertyHandler();
        }
        #endregion
    }
    #endregion

    #region Process class
    /// <summary>
    /// A .NET class that could play a role of Service that is called to be invoked.
    /// </summary>
    [DomainObjectId("092e4ff2-02fb-4f74-a445-18c72bed78fc")]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.Process.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.Process.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class Process : ClassImplementation
    {
        #region Domain class Id
        /// <summary>
        /// Process domain class Id.
        /// </summary>
        public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x092e4ff2, 0x02fb, 0x4f74, 0xa4, 0x45, 0x18, 0xc7, 0x2b, 0xed, 0x78, 0xfc);
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of Process
        /// </summary>
        /// <param name="store">The Store where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public Process(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Initializes a new instance of Process
        /// </summary>
        /// <param name="partition">The partition where the element is to be created.</param>
        /// <param name="propertyAssignments">Initial values for properties.If the property is not specified, the domain specific default value is used.</param>
        public Process(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
    }
    #endregion
}
