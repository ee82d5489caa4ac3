/*
 * Builds the toolbox for the Candle designer. The base class's CreateToolboxItems creates a
 * short-lived Store, loads the core design surface and Candle domain models into it, and opens a
 * transaction. It then produces twenty-two ModelingToolboxItem objects spread over four tabs, each
 * with text, bitmap, tab name and tooltip taken from CandleDomainModel.SingletonResourceManager in
 * the current UI culture. Element tools carry a prototype built by CreateElementToolPrototype,
 * while the reference, association, generalization and action tools carry none and get a second,
 * tool-specific filter attribute instead. The transaction is rolled back and the store disposed
 * once the items exist. The derived CandleToolboxHelper takes that finished list and rewrites the
 * leading filter of the Models and UILayer tab items so they point at separate diagram filter
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// This class provides a set-up, clean-tear down semantic for overriding a Domain Specific Language toolbox (helper class).
	/// Note: Only one such helper can be loaded per DSL Package, so take care when sharing DSL packages in Shell scenarios.
	/// </summary>
	public abstract class CandleToolboxHelperBase
	{
		#region Constructors
		/// <summary>
		/// Default constructor requiring a service provider
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider</param>
		protected CandleToolboxHelperBase(IServiceProvider serviceProvider)
		{
			// A null provider is rejected at construction because each call to CreateToolboxItems,
			// in this class and in the derived one, hands it straight to a new Store.
			if (serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}
			// Stored once and never reassigned, so after construction the provider is never null
			// for the rest of the object's life.
			this.sp = serviceProvider;
		}
		#endregion //Constructors

		#region Toolbox Constants
		/// <summary>
		/// Filter on this String to make a ToolboxItem specific to the Candle Designer filter.
		/// </summary>
        public const string ToolboxFilterString = "Candle.1.0";

        /// <summary>
        /// Indicates that this should be represented as a reference.
        /// </summary>
        public const string ReferenceFilterString = "Reference.1.0";

        /// <summary>
        /// Indicates that this should be represented as an association.
        /// </summary>
        public const string AssociationFilterString = "Association.1.0";

        /// <summary>
        /// Indicates that this should be represented as a generalization.
        /// </summary>
        public const string GeneralizationFilterString = "Generalization.1.0";

        /// <summary>
        /// Indicates that this should be represented as an action.
        /// </summary>
        public const string ActionFilterString = "Action.1.0";

        #endregion //Toolbox Constants

		#region Member variables
		/// <summary>
		/// Only read through the ServiceProvider property; no member of the shown classes writes it
		/// after the constructor.
		/// </summary>
		private IServiceProvider sp;
		#endregion //Member variables
        #region Accessors

        /// <summary>
        /// Gives subclasses read-only access to the provider; with no setter, a subclass cannot
        /// replace it after construction.
        /// </summary>
        protected IServiceProvider ServiceProvider
        {
            get 
            {
                return this.sp;
            }
        }

        /// <summary>
        /// The value of the default tab of the Toolbox on which the DSL's tools are placed
        /// </summary>
        public static string DefaultToolboxTabName
        {
            get
            {
                // The resource is looked up on every read, so the name follows
                // CultureInfo.CurrentUICulture at the time of the call. It is the same resource
                // string that CreateToolboxItems uses as the localized tab name for the
                // SystemModelToolboxTab items.
                return CandleDomainModel.SingletonResourceManager.GetString("SystemModelToolboxTab", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Agrees with the items CreateToolboxItems puts on SystemModelToolboxTab: Implementation,
        /// Reference, Contract and Process at positions 1 to 4. The value is fixed, so adding or
        /// removing an item on that tab means changing it by hand.
        /// </summary>
        public static int DefaultToolboxTabToolboxItemsCount
        {
            get
            {
                return 4;
            }
        }

        #endregion //Accessors

        #region Methods for Creating Toolbox Entries

        /// <summary>
        /// Create a list of toolbox items specific to this domain model. Each has a id unique within the
        /// context of ToolboxHelper.
        /// </summary>
        public virtual IList<ModelingToolboxItem> CreateToolboxItems()
        {
            // Items are appended in the order written below. Each tab numbers its own items from
            // 1, so order in this list and position within a tab are independent. For example,
            // PackageModelToolboxItem is fifth in the list but position 1 on its tab.
            List<ModelingToolboxItem> itemsPackage = new List<ModelingToolboxItem>();

            // The store is created with an empty domain model list and gets its models on the next
            // line. It exists only to create prototype elements, and the using block disposes it
            // once all items are built.
            using (Store myStore = new Store(ServiceProvider, new Type[0]))
            {
                // CreateElementToolPrototype looks up each DomainClassId below in this store, so
                // every domain class used for a prototype must come from one of these two loaded
                // models.
                myStore.LoadDomainModels(new Type[] { typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel) });
		        // Every label, tooltip, tab name and bitmap below comes from this one resource
		        // manager. ResourceManager.GetString returns null for a key it cannot find rather
		        // than throwing.
		        ResourceManager rm = CandleDomainModel.SingletonResourceManager;

                // Read once so every lookup in this call uses the same culture, even if the
                // thread's UI culture changes while the items are being built.
                CultureInfo ci = CultureInfo.CurrentUICulture;

                // Creating model elements in a Store requires an open transaction, which is why
                // every CreateElementToolPrototype call below runs inside this block.
                using (Transaction newProjectTransaction = myStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
                {
				#region Zone toolbox items creation snippets
		        #region Zone toolbox item creation snippet : Implementation
                // Create and add DomainClass toolbox item for ClassImplementation
                itemsPackage.Add(new ModelingToolboxItem("ImplementationToolboxItem",
                    1,
                    rm.GetString("ImplementationToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ImplementationToolboxBitmap", ci)),
                    "SystemModelToolboxTab",
                    rm.GetString("SystemModelToolboxTab", ci),
                    "ImplementationHelp", // Context-sensitive help keyword
                    rm.GetString("ImplementationToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, ClassImplementation.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Implementation
                #region Zone toolbox item creation snippet : ElementReference
                // Arguments run in this order: the item's resource key id, its position on the
                // tab, display text, bitmap, the tab's resource key, the localized tab name, help
                // keyword, tooltip, element prototype and filter attributes. This is the first of
                // four items with a null prototype. Besides the Require filter on
                // ToolboxFilterString, which limits the item to designers declaring that filter,
                // it carries a second filter on ReferenceFilterString.
                itemsPackage.Add(new ModelingToolboxItem("ReferenceToolboxItem",
                    2,
                    rm.GetString("ReferenceToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ReferenceToolboxBitmap", ci)),
                    "SystemModelToolboxTab",
                    rm.GetString("SystemModelToolboxTab", ci),
                    "ReferenceHelp",
                    rm.GetString("ReferenceToolboxTooltip", ci),
                    null, // We are using the drag-drop toolbox pattern
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
					new ToolboxItemFilterAttribute(ReferenceFilterString)}));
				#endregion //ElementReference
                #region Zone toolbox item creation snippet : Contract
                // Create and add DomainClass toolbox item for ServiceContract
                itemsPackage.Add(new ModelingToolboxItem("ContractToolboxItem",
                    3,
                    rm.GetString("ContractToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ContractToolboxBitmap", ci)),
                    "SystemModelToolboxTab",
                    rm.GetString("SystemModelToolboxTab", ci),
                    "Contract",
                    rm.GetString("ContractToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, ServiceContract.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Contract
                #region Zone toolbox item creation snippet : Process
                // Create and add DomainClass toolbox item for Process
                itemsPackage.Add(new ModelingToolboxItem("ProcessToolboxItem",
                    4,
                    rm.GetString("ProcessToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ProcessToolboxBitmap", ci)),
                    "SystemModelToolboxTab",
                    rm.GetString("SystemModelToolboxTab", ci),
                    "Process",
                    rm.GetString("ProcessToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, Process.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Process
                #region Zone toolbox item creation snippet : Package
                // Create and add DomainClass toolbox item for Package
                itemsPackage.Add(new ModelingToolboxItem("PackageModelToolboxItem",
                    1,
                    rm.GetString("PackageModelToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("PackageModelToolboxBitmap", ci)),
                    "ModelsToolboxTab",
                    rm.GetString("ModelsToolboxTab", ci),
                    "PackageModelHelp",
                    rm.GetString("PackageModelToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, Package.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Package
                #region Zone toolbox item creation snippet : Entity
                // Create and add DomainClass toolbox item for Entity
                itemsPackage.Add(new ModelingToolboxItem("EntityModelToolboxItem",
                    2,
                    rm.GetString("EntityModelToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("EntityModelToolboxBitmap", ci)),
                    "ModelsToolboxTab",
                    rm.GetString("ModelsToolboxTab", ci),
                    "DefinedTypeHelp",
                    rm.GetString("EntityModelToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, Entity.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Entity
                #region Zone toolbox item creation snippet : Enumeration
                // Create and add DomainClass toolbox item for Enumeration
                itemsPackage.Add(new ModelingToolboxItem("EnumModelToolboxItem",
                    3,
                    rm.GetString("EnumModelToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("EnumModelToolboxBitmap", ci)),
                    "ModelsToolboxTab",
                    rm.GetString("ModelsToolboxTab", ci),
                    "EnumModelHelp",
                    rm.GetString("EnumModelToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, Enumeration.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Enumeration
                #region Zone toolbox item creation snippet : Association
                // The association tool sits at position 4 on the Models tab. Like the reference
                // item, it has no prototype and is tagged with a second filter, here
                // AssociationFilterString.
                itemsPackage.Add(new ModelingToolboxItem("AssociationToolboxItem",
                    4,
                    rm.GetString("AssociationToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("AssociationToolboxBitmap", ci)),
                    "ModelsToolboxTab",
                    rm.GetString("ModelsToolboxTab", ci),
                    "AssociationHelp",
                    rm.GetString("AssociationToolboxTooltip", ci),
                    null, // We are using the drag-drop toolbox pattern
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
					new ToolboxItemFilterAttribute(AssociationFilterString)}));
				#endregion //Association
                #region Zone toolbox item creation snippet : Generalization
                // The generalization tool sits at position 5 on the Models tab, the last on that
                // tab. It has no prototype and is tagged with GeneralizationFilterString after the
                // Require filter.
                itemsPackage.Add(new ModelingToolboxItem("GeneralizationToolboxItem",
                    5,
                    rm.GetString("GeneralizationToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("GeneralizationToolboxBitmap", ci)),
                    "ModelsToolboxTab",
                    rm.GetString("ModelsToolboxTab", ci),
                    "Generalization",
                    rm.GetString("GeneralizationToolboxTooltip", ci),
                    null, // We are using the drag-drop toolbox pattern
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
					new ToolboxItemFilterAttribute(GeneralizationFilterString)}));
				#endregion //Generalization
                #region Zone toolbox item creation snippet : Scenario
                // Create and add DomainClass toolbox item for Scenario
                itemsPackage.Add(new ModelingToolboxItem("ScenarioToolboxItem",
                    1,
                    rm.GetString("ScenarioToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ScenarioToolboxBitmap", ci)),
                    "UILayerToolboxTab",
                    rm.GetString("UILayerToolboxTab", ci),
                    "ScenarioHelp",
                    rm.GetString("ScenarioToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, Scenario.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //Scenario
                #region Zone toolbox item creation snippet : UiView
                // Create and add DomainClass toolbox item for UIView
                itemsPackage.Add(new ModelingToolboxItem("UiViewToolboxItem",
                    2,
                    rm.GetString("UiViewToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("UiViewToolboxBitmap", ci)),
                    "UILayerToolboxTab",
                    rm.GetString("UILayerToolboxTab", ci),
                    "UIViewId",
                    rm.GetString("UiViewToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, UIView.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //UiView
                #region Zone toolbox item creation snippet : ActionMapping
                // The action tool sits at position 3 on the UILayer tab and is the last of the
                // four prototype-less items. It is tagged with ActionFilterString after the
                // Require filter.
                itemsPackage.Add(new ModelingToolboxItem("ActionToolboxItem",
                    3,
                    rm.GetString("ActionToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ActionToolboxBitmap", ci)),
                    "UILayerToolboxTab",
                    rm.GetString("UILayerToolboxTab", ci),
                    "ActionHelp",
                    rm.GetString("ActionToolboxTooltip", ci),
                    null, // We are using the drag-drop toolbox pattern
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
					new ToolboxItemFilterAttribute(ActionFilterString)}));
				#endregion //ActionMapping
                #region Zone toolbox item creation snippet : SoftwareComponent
                // Create and add DomainClass toolbox item for SoftwareComponent
                itemsPackage.Add(new ModelingToolboxItem("ComponentToolboxItem",
                    1,
                    rm.GetString("ComponentToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ComponentToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "ComponentHelpKeyword",
                    rm.GetString("ComponentToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, SoftwareComponent.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //SoftwareComponent
                #region Zone toolbox item creation snippet : ExternalComponent
                // Create and add DomainClass toolbox item for ExternalComponent
                itemsPackage.Add(new ModelingToolboxItem("ExternalSoftwareComponentToolboxItem",
                    2,
                    rm.GetString("ExternalSoftwareComponentToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ExternalSoftwareComponentToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "ExternalComponentHelp",
                    rm.GetString("ExternalSoftwareComponentToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, ExternalComponent.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //ExternalComponent
                #region Zone toolbox item creation snippet : ExternalDotNetAssembly
                // Create and add DomainClass toolbox item for ExternalDotNetAssembly
                itemsPackage.Add(new ModelingToolboxItem("ExternalAssemblyToolboxItem",
                    3,
                    rm.GetString("ExternalAssemblyToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("ExternalAssemblyToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "ExternalAssemblyHelp",
                    rm.GetString("ExternalAssemblyToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, DotNetAssembly.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //ExternalDotNetAssembly
                #region Zone toolbox item creation snippet : PresentationLayer
                // Create and add DomainClass toolbox item for PresentationLayer
                itemsPackage.Add(new ModelingToolboxItem("PresentationLayerToolboxItem",
                    4,
                    rm.GetString("PresentationLayerToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("PresentationLayerToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "PresentationLayerHelp",
                    rm.GetString("PresentationLayerToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, PresentationLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //PresentationLayer
                #region Zone toolbox item creation snippet : UIWorkflowLayer
                // Create and add DomainClass toolbox item for UIWorkflowLayer
                itemsPackage.Add(new ModelingToolboxItem("UIWorkflowLayerToolboxItem",
                    5,
                    rm.GetString("UIWorkflowLayerToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("UIWorkflowLayerToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "UIWorkflowLayer",
                    rm.GetString("UIWorkflowLayerToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, UIWorkflowLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //UIWorkflowLayer
                #region Zone toolbox item creation snippet : BusinessLayer
                // Create and add DomainClass toolbox item for BusinessLayer
                itemsPackage.Add(new ModelingToolboxItem("BusinessLayerToolboxItem",
                    6,
                    rm.GetString("BusinessLayerToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("BusinessLayerToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "BusinessLayerHelp",
                    rm.GetString("BusinessLayerToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, BusinessLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //BusinessLayer
                #region Zone toolbox item creation snippet : DataAccessLayer
                // Create and add DomainClass toolbox item for DataAccessLayer
                itemsPackage.Add(new ModelingToolboxItem("DataAccessLayerToolboxItem",
                    7,
                    rm.GetString("DataAccessLayerToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("DataAccessLayerToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "DALLayerHelp",
                    rm.GetString("DataAccessLayerToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, DataAccessLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //DataAccessLayer
                #region Zone toolbox item creation snippet : DataLayerModel
                // Create and add DomainClass toolbox item for DataLayerModel
                itemsPackage.Add(new ModelingToolboxItem("DataLayerModelToolboxItem",
                    8,
                    rm.GetString("DataLayerModelToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("DataLayerModelToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "DataLayerModelHelp",
                    rm.GetString("DataLayerModelToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, DataLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //DataLayerModel
                #region Zone toolbox item creation snippet : InterfaceLayer
                // Create and add DomainClass toolbox item for InterfaceLayer
                itemsPackage.Add(new ModelingToolboxItem("InterfaceLayerToolboxItem",
                    9,
                    rm.GetString("InterfaceLayerToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("InterfaceLayerToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "InterfaceLayer",
                    rm.GetString("InterfaceLayerToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, InterfaceLayer.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //InterfaceLayer
                #region Zone toolbox item creation snippet : BinaryAssemblyComponent
                // Create and add DomainClass toolbox item for BinaryComponent
                itemsPackage.Add(new ModelingToolboxItem("LibraryToolboxItem",
                    10,
                    rm.GetString("LibraryToolboxItem", ci),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(rm.GetObject("LibraryToolboxBitmap", ci)),
                    "LayersToolboxTab",
                    rm.GetString("LayersToolboxTab", ci),
                    "Library",
                    rm.GetString("LibraryToolboxTooltip", ci),
                    CreateElementToolPrototype(myStore, BinaryComponent.DomainClassId),
                    new ToolboxItemFilterAttribute[]{new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)}));
				#endregion //BinaryAssemblyComponent
				#endregion //Zone toolbox items creation snippets
                    // The rollback discards the elements that CreateElementToolPrototype created
                    // in this store. The prototypes were taken from those elements before the
                    // rollback and remain referenced by the items in the list.
                    newProjectTransaction.Rollback(); //Just want the toolbox items created
                }
            }

            // Returned after the transaction and store are gone. With the code above, the list
            // always holds the same twenty-two items in the same order, so callers that index or
            // count them depend on that order.
            return itemsPackage;
        }

        /// <summary>
        /// Generate an element group prototype for a domain class.
        /// </summary>
        /// <remarks>
        /// When an instance of this element group prototype is added to the store, its
        /// GetConnectionShapesToSave method should be used to get a list of shapes to
        /// add to the DiagramItem collection of the desired NodeShape, if any.
        /// </remarks>
        /// <param name="store">Store used to create the element group prototype.</param>
        /// <param name="domainClassId">DomainClassId used to create the element group prototype.</param>
        /// <returns>ElementGroupPrototype</returns>
        protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
        {
            // Creates one instance of the given domain class. The store must already have that
            // class's domain model loaded and a transaction open, as CreateToolboxItems arranges
            // before calling here.
            ModelElement modelElement = store.ElementFactory.CreateElement(domainClassId);
            // The group is bound to the store's default partition, which is where the element
            // factory has just created the new element.
            ElementGroup elementGroup = new ElementGroup(store.DefaultPartition);
            // Passing true adds the element together with its closure, so the prototype describes
            // the element and the related elements gathered with it, not only the root.
            elementGroup.AddGraph(modelElement, true/*AddClosure*/);
            // The prototype is taken while the elements still exist in the store. Because of this,
            // the rollback the caller performs afterwards does not empty the returned prototype.
            ElementGroupPrototype toolPrototype = elementGroup.CreatePrototype();
            return toolPrototype;
        }

        #endregion //Methods for Creating Toolbox Entries
	} // End class CandleToolboxHelperBase

    /// <summary>
    /// Reuses the base list unchanged except for the first filter attribute of items on the Models
    /// and UILayer tabs. Every other item keeps exactly the filters the base gave it.
    /// </summary>
    public class CandleToolboxHelper: CandleToolboxHelperBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor requiring a service provider
        /// </summary>
        /// <param name="serviceProvider">IServiceProvider</param>
        public CandleToolboxHelper(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion //Constructors

        #region Toolbox Constants
        /// <summary>
        /// Filter on this String to make a ToolboxItem specific to the Models Diagram Designer filter.
        /// </summary>
        public const string ToolboxModelsFilterString = "DataLayerDiagram";
        /// <summary>
        /// Filter on this String to make a ToolboxItem specific to the Interface Designer filter.
        /// </summary>
        public const string ToolboxUIFilterString = "UILayerDiagram";
        #endregion //Toolbox Constants

        #region Methods for Creating Toolbox Entries

        /// <summary>
        /// Create a list of toolbox items specific to this domain model. Each has a id unique within the
        /// context of ToolboxHelper.
        /// </summary>
        public override IList<ModelingToolboxItem> CreateToolboxItems()
        {
            // The base call builds the full list, including its own temporary store and
            // rolled-back transaction. The loop below edits these same item objects rather than
            // copies.
            IList<ModelingToolboxItem> itemsPackage = base.CreateToolboxItems();
            // Set up the same way as in the base method, with the same two domain models, and
            // disposed once the loop has finished.
            using (Store myStore = new Store(ServiceProvider, new Type[0]))
            {
                myStore.LoadDomainModels(new Type[] { typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel) });
                ResourceManager rm = CandleDomainModel.SingletonResourceManager;

                CultureInfo ci = CultureInfo.CurrentUICulture;

                using (Transaction newProjectTransaction = myStore.TransactionManager.BeginTransaction("CreateToolboxItems for modelsLayer"))
                {
                    // Visits every item in the list. An item whose TabName matches neither string
                    // passes through with its filters untouched.
                    foreach (ModelingToolboxItem tbItem in itemsPackage)
                    {
                        ToolboxItemFilterAttribute[] tbFilter;
                        // The base builds every filter list as a ToolboxItemFilterAttribute array
                        // whose element 0 is the Require filter on ToolboxFilterString. The cast
                        // depends on Filter returning that array type, and the edits below write
                        // into that array instead of assigning a new one to the item.
                        tbFilter = (ToolboxItemFilterAttribute[])tbItem.Filter;
                        // This is an exact, case-sensitive comparison against TabName. When it
                        // matches, only element 0 is replaced, so the association and
                        // generalization items keep their second filter at element 1.
                        if (tbItem.TabName == "Models")
                        {
                            // The one-argument ToolboxItemFilterAttribute constructor uses the
                            // Custom filter type. The item therefore loses its Require filter on
                            // ToolboxFilterString and gets a Custom filter on DataLayerDiagram in
                            // its place.
                            tbFilter[0] = new ToolboxItemFilterAttribute(ToolboxModelsFilterString);
                        }

                        // This is a separate if rather than an else. A tab name cannot equal both
                        // strings, so each item is rewritten at most once.
                        if (tbItem.TabName == "UILayer")
                        {
                            // The same swap is made for UILayer tab items: element 0 becomes a
                            // Custom filter on UILayerDiagram. The action item keeps its
                            // ActionFilterString filter at element 1.
                            tbFilter[0] = new ToolboxItemFilterAttribute(ToolboxUIFilterString);
                        }

                    }
                    // Nothing was created in this store, and the filter edits live on the item
                    // objects rather than in the store, so rolling back leaves them in place.
                    newProjectTransaction.Rollback(); //Just want the toolbox items created
                }
            }

            // Returns the same list object the base method produced, with the matching items'
            // filters changed in place.
            return itemsPackage;
        }
        #endregion //Methods for Creating Toolbox Entries
	} // End class CandleToolboxHelper
} // End namespace ZalbeRia.Candle.SystemModel
