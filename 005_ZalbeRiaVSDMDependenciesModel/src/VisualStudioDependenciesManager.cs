using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TextTemplating;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
namespace ZalbeRia.VSDM.DependenciesModel
{
	#region Visual Studio Dependencies Manager Delete Closure
	/// <summary>
	/// Visual Studio Dependencies Manager Closure Class
	/// </summary>
	public class VisualStudioDependenciesManagerDeleteClosureBase : IElementVisitorFilter
	{
		#region Private Fields

		/// <summary>
		/// Role ids the walker may follow, keyed by Guid; the bool value is never read, only key
		/// membership counts.
		/// </summary>
		private HybridDictionary domainRoles;
		
		#endregion // Private Fields
		
		#region Constructor
		/// <summary>
		/// Visual Studio Dependencies Manager Closure Constructor
		/// </summary>
		public VisualStudioDependenciesManagerDeleteClosureBase()
		{
			// Only these four embedding roles (ports of an external component and the model's
			// internal elements, external elements and installer) are followed when deleting.
			// Adding the same role id twice throws, because HybridDictionary.Add rejects duplicate
			// keys.
			this.DomainRoles.Add(ExternalComponentHasPorts.PortDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasInternalElements.InternalElementDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasExternalElements.ExternalElementDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasInstaller.InstallerDomainRoleId, true);
		}
		
		#endregion // Constructor
		
		#region Public Methods

		/// <summary>
		/// Customize the behavior of ElementWalker
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			// Every relationship is visited; the filtering happens only when choosing which role
			// players to step into.
			return VisitorFilterResult.Yes;
		}
		
		/// <summary>
		/// Customize the behavior of ElementWalker
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			// Only return the domainRoles specified
			if (targetDomainRole == null)
			{
				throw new System.ArgumentNullException("targetDomainRole");
			}
			// A role player reached through any role not registered in the constructor is left out
			// of the delete set, so deleting an element does not cascade into elements it merely
			// references.
			if (!this.DomainRoles.Contains(targetDomainRole.Id))
			{
				return VisitorFilterResult.DoNotVisit;
			}
			return VisitorFilterResult.Yes;
		}
		
		#endregion // Public Methods
		
		#region Private Properties

		/// <summary>
		/// Created lazily so the base constructor can fill it before any field initializer would
		/// matter; it is never null once read.
		/// </summary>
		private HybridDictionary DomainRoles
		{
			get
			{
				if (this.domainRoles == null)
				{
					this.domainRoles = new HybridDictionary();
				}
				return domainRoles;
			}
		}
		
		#endregion // Private Properties
	}
	/// <summary>
	/// This class will determine the elements and relationships to delete when deleting the domain elements.
	/// It is a set of domain class elements and domain relationships that we want to delete as one.
	/// If you do not want this logic, use VisualStudioDependenciesManagerDeleteClosureBase instead.
	/// </summary>
	[CLSCompliant(true)]
	public class VisualStudioDependenciesManagerDeleteClosure : VisualStudioDependenciesManagerDeleteClosureBase, IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		/// VisualStudioDependenciesManagerDeleteClosure constructor
		/// </summary>
		public VisualStudioDependenciesManagerDeleteClosure() : base()
		{
		}
		#endregion // Constructor
	}
	#endregion // Visual Studio Dependencies Manager Delete Closure

	#region Visual Studio Dependencies Manager Copy Closure
	/// <summary>
	/// Visual Studio Dependencies Manager Closure Class
	/// </summary>
	public class VisualStudioDependenciesManagerCopyClosureBase : IElementVisitorFilter
	{
		#region Private Fields

		private HybridDictionary domainRoles;
		
		#endregion // Private Fields
		
		#region Constructor
		/// <summary>
		/// Visual Studio Dependencies Manager Closure Constructor
		/// </summary>
		public VisualStudioDependenciesManagerCopyClosureBase()
		{
			// Same four roles as the delete closure, so copy and delete treat the same element
			// graph as one unit.
			this.DomainRoles.Add(ExternalComponentHasPorts.PortDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasInternalElements.InternalElementDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasExternalElements.ExternalElementDomainRoleId, true);
			this.DomainRoles.Add(DependencyModelHasInstaller.InstallerDomainRoleId, true);
		}
		
		#endregion // Constructor
		
		#region Public Methods
		
		/// <summary>
		/// Customize the behavior of ElementWalker
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			// Only traverse the specified source domain roles
			if (sourceRoleInfo == null)
			{
				throw new System.ArgumentNullException("sourceRoleInfo");
			}
			// Unlike the delete closure, the copy closure also filters relationships by the role
			// opposite the source, so links whose far side is not one of these roles are not copied at all.
			if (!this.DomainRoles.Contains(sourceRoleInfo.OppositeDomainRole.Id))
			{
				return VisitorFilterResult.DoNotVisit;
			}
			return VisitorFilterResult.Yes;
		}
		
		/// <summary>
		/// Customize the behavior of ElementWalker
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			// Only return the domain roles specified
			if (targetDomainRole == null)
			{
				throw new System.ArgumentNullException("targetDomainRole");
			}
			// Role players outside the registered roles are not pulled into the copy, even if the
			// relationship itself was visited.
			if (!this.DomainRoles.Contains(targetDomainRole.Id))
			{
				return VisitorFilterResult.DoNotVisit;
			}
			return VisitorFilterResult.Yes;
		}

		#endregion // Public Methods

		#region Private Properties
		
		private HybridDictionary DomainRoles
		{
			get
			{
				if (this.domainRoles == null)
				{
					this.domainRoles = new HybridDictionary();
				}
				return domainRoles;
			}
		}
		
		#endregion // Private Properties
	}
	/// <summary>
	/// This class will determine the elements and relationships to copy when copying the domain elements.
	/// It is a set of domain class elements and domain relationships that we want to copy as one.
	/// If you do not want this logic, use VisualStudioDependenciesManagerCopyClosureBase instead.
	/// </summary>
	[CLSCompliant(true)]
	public class VisualStudioDependenciesManagerCopyClosure : VisualStudioDependenciesManagerCopyClosureBase, IElementVisitorFilter
	{
		#region Constructor
		/// <summary>
		/// Custom constructor
		/// </summary>
		public VisualStudioDependenciesManagerCopyClosure() : base()
		{
		}
		#endregion // Constructor
	}
	#endregion // Visual Studio Dependencies Manager Copy Closure

	#region OutputFolder Collection Editor

	/// <summary>
	/// A UI editor for the OutputFolder property. Brings up a folder
	/// selection dialog.
	/// </summary>
	public class OutputFolderTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Edits the value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="sp">The sp.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
		{
			// Obtained for the editor contract but not used; the dialog is shown modally on its
			// own below.
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));

			// The property grid may show a NodeShape or the model element itself.
			NodeShape nodeShape = context.Instance as NodeShape;

			// A subject that is not a VSProjectElement reaches the dialog as null.
			OutputFolderEditorDialog editorDialog = new OutputFolderEditorDialog(sp, ((nodeShape != null ? nodeShape.Subject : context.Instance) as VSProjectElement));
			editorDialog.OutputFolder = value as string;

			// Cancelling returns the incoming value unchanged, so the property is not touched.
			if (editorDialog.ShowDialog() == DialogResult.OK)
				return editorDialog.OutputFolder;
			else
				return value;
		}

		/// <summary>
		/// Gets the edit style.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show the "..." button that opens the folder dialog.
			return UITypeEditorEditStyle.Modal;
		}
	}
	#endregion

	#region Visual Studio Dependencies Manager Toolbox Helper
	/// <summary>
	/// VisualStudioDependenciesManagerToolboxHelperBase
	/// </summary>
	public abstract class VisualStudioDependenciesManagerToolboxHelperBase
	{
		#region Constants
		/// <summary>
		/// Toolbox item filter string for the DSL extension
		/// </summary>
		public const string ToolboxFilterString = "VisualStudioDependenciesManager.1.0";
		/// <summary>
		/// Toolbox item filter string for relationships
		/// </summary>
		public const string ReferenceFilterString = "Reference.1.0";
		#endregion
		
		#region Fields
		/// <summary>
		/// Service Provider
		/// </summary>
		private IServiceProvider sp;
		#endregion
		
		#region Constructor		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="serviceProvider">The service provider from which to extract the required services.</param>
		protected VisualStudioDependenciesManagerToolboxHelperBase(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}
			this.sp = serviceProvider;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Service provider
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get 
			{ 
				return this.sp; 
			}
		}

		/// <summary>
		/// The default tab name.
		/// This can be used as an identifier for the tab created and should return the same value as DependenciesModelToolboxTab string in the resource file.
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get
			{
				// The key must match the tab name passed to every toolbox item in
				// CreateToolboxItems, or this name will not identify the created tab.
				System.Resources.ResourceManager manager = VisualStudioDependenciesManagerDomainModel.SingletonResourceManager;
				return manager.GetString("DependenciesModelToolboxTab", System.Globalization.CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The number of toolbox items created on the new tab
		/// </summary>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				// This must equal the number of items added in CreateToolboxItems, which currently
				// adds six.
				return 6;
			}
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Creates tab for the toolbox and populate with items.
		/// </summary>
		/// <returns>Returns the list of created toolbox items.</returns>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			List<ModelingToolboxItem> createdItems = new List<ModelingToolboxItem>();
			// A throwaway store is needed because prototypes must be built from real model
			// elements, but no diagram exists yet.
			using (Store tempStore = new Store(this.ServiceProvider))
			{
				tempStore.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(VisualStudioDependenciesManagerDomainModel));
				ResourceManager manager = VisualStudioDependenciesManagerDomainModel.SingletonResourceManager;
				CultureInfo info = CultureInfo.CurrentUICulture;
				// Everything created here is rolled back at the end, while the prototypes built
				// from it survive as serialized groups.
				using (Transaction toolTrans = tempStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					// The reference tool carries the extra ReferenceFilterString filter and a null
					// prototype, since a relationship cannot be placed as a prototype element.
					createdItems.Add(new ModelingToolboxItem(
						"ReferenceToolboxItem",
						1,
						manager.GetString("ReferenceToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("ReferenceToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"ConnectExampleRelationF1Keyword",
						manager.GetString("ReferenceToolboxTooltip", info),
						null, // prototype element (Domain Relationship can NOT be created this way. prototype must be null)
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), 
						new ToolboxItemFilterAttribute(ReferenceFilterString)
					}));
					// The second argument is the position of each item in the tab, running 1 to 6.
					createdItems.Add(new ModelingToolboxItem(
						"VSProjectToolboxItem",
						2,
						manager.GetString("VSProjectToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("VSProjectToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"VSProject",
						manager.GetString("VSProjectToolboxTooltip", info),
						CreateElementToolPrototype(tempStore, VSProjectElement.DomainClassId),
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)
					}));
					createdItems.Add(new ModelingToolboxItem(
						"AssemblyToolboxItem",
						3,
						manager.GetString("AssemblyToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("AssemblyToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"Assembly",
						manager.GetString("AssemblyToolboxTooltip", info),
						CreateElementToolPrototype(tempStore, AssemblyElement.DomainClassId),
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)
					}));
					createdItems.Add(new ModelingToolboxItem(
						"InstallerToolboxItem",
						4,
						manager.GetString("InstallerToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("InstallerToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"Installer",
						manager.GetString("InstallerToolboxTooltip", info),
						CreateElementToolPrototype(tempStore, Installer.DomainClassId),
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)
					}));
					createdItems.Add(new ModelingToolboxItem(
						"VSWebProjectToolboxItem",
						5,
						manager.GetString("VSWebProjectToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("VSWebProjectToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"VSWebProject",
						manager.GetString("VSWebProjectToolboxTooltip", info),
						CreateElementToolPrototype(tempStore, VSWebSiteElement.DomainClassId),
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)
					}));
					createdItems.Add(new ModelingToolboxItem(
						"ArtifactToolboxItem",
						6,
						manager.GetString("ArtifactToolboxItem", info),
						ImageHelper.GetImage(manager.GetObject("ArtifactToolboxBitmap", info)),
						"DependenciesModelToolboxTab",
						manager.GetString("DependenciesModelToolboxTab", info),
						"Artifact",
						manager.GetString("ArtifactToolboxTooltip", info),
						CreateElementToolPrototype(tempStore, ArtifactElement.DomainClassId),
						new ToolboxItemFilterAttribute[]
					{
						new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require)
					}));

					// Kinds of tricky to create these items on a temp store, but we're rolling back
					// so it all disappears and we don't have to have a real diagram to put these items into.
					toolTrans.Rollback();
				}
			}
			// Returned after the store is disposed; the items keep only their prototypes, not live
			// elements.
			return createdItems;
		}

		/// <summary>
		/// Create the prototype element using the specified domain class id
		/// </summary>
		/// <param name="tempStore">Present store containing prototype element</param>
		/// <param name="domainClassId">Domain class id of the prototype element you want to create</param>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store tempStore, Guid domainClassId)
		{
			// The element lives only inside the caller's transaction, which is rolled back after
			// the prototype is taken.
			ModelElement element = tempStore.ElementFactory.CreateElement(domainClassId);
			ElementGroup elementGroup = new ElementGroup(tempStore.DefaultPartition);
			// Passing true makes the group take in the element's embedded children too, so the
			// prototype carries the whole subtree.
			elementGroup.AddGraph(element, true);
			return elementGroup.CreatePrototype();
		}

		#endregion

	}
	/// <summary>
	/// VisualStudioDependenciesManagerToolboxHelper
	/// </summary>
	public class VisualStudioDependenciesManagerToolboxHelper : VisualStudioDependenciesManagerToolboxHelperBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="serviceProvider">The service provider from which to extract the required services.</param>
		public VisualStudioDependenciesManagerToolboxHelper(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
	}

	#endregion // Visual Studio Dependencies Manager Toolbox Helper

	public static class ReferenceBuilder
	{
		private static string _currentSolutionNameCache;

		/// <summary>
		/// Targets that are not Element are ignored apart from clearing the cached configuration
		/// name.
		/// </summary>
		internal static void Connect(ModelElement sourceElement, ModelElement targetElement)
		{
			var sourceEntity = (InternalElement)sourceElement;
			Element targetObject = targetElement as Element;
			if (targetObject != null)
			{
				Reference refObj;
				// Project-to-project links get the ProjectReference subtype; every other pairing
				// gets a plain Reference.
				if (sourceEntity is VSProjectElement && targetElement is VSProjectElement)
				{
					refObj = new ProjectReference((VSProjectElement)sourceEntity, (VSProjectElement)targetElement);
				}
				else
				{
					refObj = new Reference(sourceEntity, targetObject);
				}
				// The link is merged through the diagram rather than added directly, so the usual
				// merge handling and shape creation run.
				ElementGroup group = new ElementGroup(sourceElement.Store.DefaultPartition);
				group.AddGraph(refObj, true);
				// First() throws if the dependency model has no diagram presentation.
				Diagram diagram = PresentationViewsSubject.GetPresentation(sourceEntity.DependencyModel).Select(d => d as Diagram).First();
				diagram.ElementOperations.MergeElementGroup(sourceEntity.DependencyModel, group);
			}
			// Clearing the cache makes the next CanAcceptSourceAndTarget read the configuration
			// name again.
			_currentSolutionNameCache = null;
		}

		internal static bool CanAcceptSourceAndTarget(ModelElement sourceElement, ModelElement targetElement)
		{
			// Self references are never allowed.
			if (sourceElement == targetElement)
			{
				return false;
			}
			if (CanAcceptSource(sourceElement))
			{
				if (sourceElement is AssemblyElement)
				{
					// An assembly may only reference another assembly, and only when its model's
					// Kind is Static.
					return targetElement is AssemblyElement && ((AssemblyElement)sourceElement).DependencyModel.Kind == ComponentKind.Static;
				}
				else if (targetElement is ExternalComponent)
				{
					// Projects and web sites may not point directly at an external component.
					return false;
				}
				else if (targetElement is Element)
				{
					// The configuration name is cached across calls and reset whenever Connect is
					// called, so a configuration switch may not show until then.
					if (_currentSolutionNameCache == null)
					{
						var solutionManager = targetElement.Store.GetService<ISolutionManagerService>();
						_currentSolutionNameCache = solutionManager.ConfigurationName;
					}
					// A link counts as a duplicate only when its configuration name matches the
					// current one, so the same pair may be linked once per configuration.
					var existingLinks = Reference.GetLinks((InternalElement)sourceElement, (Element)targetElement).Where(link => ReferenceContext.CheckConfigurationName(link.ConfigurationName, _currentSolutionNameCache));
					return !existingLinks.Any();
				}
			}
			return false;
		}
		internal static bool CanAcceptSource(ModelElement sourceElement)
		{
			if (sourceElement is VSProjectElement)
			{
				var solutionManager = sourceElement.Store.GetService<ISolutionManagerService>();
				if (solutionManager != null)
				{
					VSProjectElement projectElement = sourceElement as VSProjectElement;
					// A project that is missing from the model's UI hierarchy is rejected as a
					// source; if the service is absent, this check is skipped.
					if (!solutionManager.IsProjectInModelUIHierarchy(projectElement.DependencyModel.ModelFileName, projectElement.ProjectGuid))
					{
						return false;
					}
				}
			}

			return sourceElement is AssemblyElement || sourceElement is VSWebSiteElement || sourceElement is VSProjectElement;
		}

		public static bool CanAcceptTarget(ModelElement candidate)
		{
			return candidate is Element;
		}
	}
}
