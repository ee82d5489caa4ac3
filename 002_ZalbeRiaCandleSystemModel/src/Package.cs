namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using ZalbeRia.Candle.SystemModel.Strategies;


	/// <summary>
	/// Package model element
	/// </summary>
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	[DomainObjectId("5b5952de-ba57-4a14-a31e-469a8197d5be")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.Package.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.Package.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class Package : CandleElement, IHasNamespace
	{

		#region Constructor, domain properties and domain roles

		/// <summary>
		/// Package domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x5b5952de, 0xba57, 0x4a14, 0xa3, 0x1e, 0x46, 0x9a, 0x81, 0x97, 0xd5, 0xbe);
		/// <summary>
		/// Package constructor
		/// </summary>
		/// <param name="partition">Partition where new instance should be created.</param>
		/// <param name="propertyAssignments">New instance property value assignments.</param>
		public Package(Partition partition, params PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		/// <summary>
		/// Package constructor
		/// </summary>
		/// <param name="store">Store where new instance should be created.</param>
		/// <param name="propertyAssignments">New instance property value assignments.</param>
		public Package(Store store, params PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		#region Domain Roles
		/// <summary>
		/// RoleAware is PackageHasTypes.Package
		/// DomainRole is PackageHasTypes.Types
		/// </summary>
		public virtual LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DataType> Types
		{
			[DebuggerStepThrough]
			get
			{
				// Each read builds a new live view over the PackageHasTypes links, so edits to the
				// model show up in it at once and adding through it creates a link.
				return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DataType>(this, PackageHasTypes.PackageDomainRoleId);
			}
		}
		/// <summary>
		/// RoleAware is DataLayerHasPackages.DataLayer
		/// DomainRole is DataLayerHasPackages.Packages
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.DataLayer Layer
		{
			[DebuggerStepThrough]
			get
			{
				// Null when the package is not linked to a layer; StrategiesOwner and
				// MergeConfigure dereference the result without a check.
				return DomainRoleInfo.GetLinkedElement(this, DataLayerHasPackages.PackageDomainRoleId) as global::ZalbeRia.Candle.SystemModel.DataLayer;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, DataLayerHasPackages.PackageDomainRoleId, value);
			}
		}
		#endregion
		#endregion

		#region Merging

		/// <summary>
		/// Check whether an element is a valid merge child for this element.
		/// </summary>
		/// <remarks>
		/// Merging prototypes created by the designer will frequently be partially
		/// specified. To deal with this, the element being added will normally go
		/// through a canonical form phase first where various relationships are
		/// guessed based on the types involved. This method should check whether
		/// a particular couple are compatible as merge partners.
		/// </remarks>
		/// <param name="rootElement">The root element of the element being added.</param>
		/// <param name="elementGroupPrototype">The details of the elements being
		/// considered for merging.</param>
		/// <returns><see langword="true" /> if <paramref name="rootElement"/> should be a merge
		/// child of this element.</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// A null root element is allowed and goes to the base check, but a null prototype is
			// rejected.
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
			if (rootElement != null)
			{
				DomainClassInfo myClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any class derived from DataType is accepted, including subclasses that are
				// defined elsewhere, because DataType itself is abstract.
				if (myClass.IsDerivedFrom(global::ZalbeRia.Candle.SystemModel.DataType.DomainClassId))
				{	
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Merge relationships for Package
		/// </summary>
		/// <param name="sourceElement">ModelElement instance representing the source of the merge.</param>
		/// <param name="elementGroup">ElementGroup containing the merged element.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// Data types are linked through Types; any other kind of element is left to the base
			// class to relate.
			global::ZalbeRia.Candle.SystemModel.DataType dataTypeSourceElement = sourceElement as global::ZalbeRia.Candle.SystemModel.DataType;
			if (dataTypeSourceElement != null)
			{
				this.Types.Add(dataTypeSourceElement);
				return;
			}
			base.MergeRelate( sourceElement, elementGroup);
		}

		/// <summary>
		/// Handle disconnecting merge in Package
		/// </summary>
		/// <param name="sourceElement">Merge element that is deleting.</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			global::ZalbeRia.Candle.SystemModel.DataType dataTypeSourceElement = sourceElement as global::ZalbeRia.Candle.SystemModel.DataType;
			if (dataTypeSourceElement != null)
			{
				// Every PackageHasTypes link between this package and the type is deleted, so
				// duplicate links do not survive a disconnect.
				foreach (ElementLink elementLink in ZalbeRia.Candle.SystemModel.PackageHasTypes.GetLinks(this, dataTypeSourceElement))
				{
					elementLink.Delete(ZalbeRia.Candle.SystemModel.PackageHasTypes.PackageDomainRoleId, ZalbeRia.Candle.SystemModel.PackageHasTypes.TypeModelDomainRoleId);
				}
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#endregion

		#region Validation

		/// <summary>
		/// Check namespace
		/// </summary>
		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open)]
		protected void ValidateNamespace(ValidationContext context)
		{
			// This default message is replaced by the exception text when the naming strategy
			// throws, so the logged error explains the failure.
			string warningMessage = "Invalid namespace";
			bool valid = false;
			try
			{
				// An empty or null name fails at once without asking the naming strategy.
				valid = !string.IsNullOrEmpty(this.Name) &&
					StrategyManager.GetInstance(this.Store).NamingStrategy.IsNamespaceValid(this.Name);
			}
			catch (Exception ex)
			{
				warningMessage = ex.Message;
			}
			if (!valid)
			{
				// An invalid name is logged as an error under code "1"; the prefix check below
				// runs only for names that pass.
				context.LogError(warningMessage, "1", this); 
			}
			else
			{
				// A package outside the default namespace only gets a warning, so saving is not
				// blocked. For example, with a default of "Company.App", the name "Other.Data" is
				// warned about and "Company.App.Data" is not. The check is a plain ordinal prefix
				// test, so "Company.AppX" also passes.
				if(!string.IsNullOrEmpty(StrategyManager.GetInstance(this.Store).NamingStrategy.DefaultNamespace) &&
					!this.Name.StartsWith(StrategyManager.GetInstance(this.Store).NamingStrategy.DefaultNamespace))
				{
					string warningMessage2 = "Namespace must begin with '{0}'";
					context.LogWarning(string.Format(warningMessage2, StrategyManager.GetInstance(this.Store).NamingStrategy.DefaultNamespace), "2", this); 
				}
			}
		}
		#endregion   

		#region Overriden code generation methods.

		/// <summary>
		/// References current strategies owner.
		/// </summary>
		public override CandleElement StrategiesOwner { get { return this.Layer.StrategiesOwner; } }

		/// <summary>
		/// References current owner. All context variables are added in the ModelInfo dictionary. 
		/// </summary>
		public override ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner { get { return this.Layer; } }

		/// <summary>
		/// Code generation method.
		/// Overriden for Package
		/// </summary>
		/// <param name="context">The GenerationContext instance containing the generation environment.</param>
		internal override bool GenerateCode(GenerationContext context)
		{
			// The base result decides whether the selection is moved below; it is also the result
			// returned when no type stops the loop.
			bool containsOutputs = base.GenerateCode(context);
			try
			{
				if (containsOutputs)
				{
					// While the types generate, the selection is cleared, and the finally block
					// sets it back to this package even if a type throws.
					context.SelectedElement = Guid.Empty;
				}
				foreach (global::ZalbeRia.Candle.SystemModel.DataType dataType in this.Types)
				{
					if (dataType.GenerateCode(context))
					{
						// The first type that reports true ends the loop, and true is returned, so
						// the types after it are not generated in this call.
						return true;
					}
				}
			}
			finally
			{
				if (containsOutputs)
				{
					context.SelectedElement = this.Id;
				}
			}
			return containsOutputs;
		}

		/// <summary>
		/// Returns the namespace of the current element.
		/// </summary>
		public string NamespaceDeclaration { get {
			StandardNamespaceResolver resolver = null;
		// The walk goes up the owner chain and stops at the first owner that provides a resolver,
		// so a nearer owner overrides the ones further up.
		for (ICustomizableElement owner = this.StrategiesOwner; owner != null; owner = owner.Owner)
			{
				if(owner is IProvidesNamespaceResolver)
				{
					resolver = (owner as IProvidesNamespaceResolver).NamespaceResolver;
					break;
				}
			}
			// If no owner in the chain provides a resolver, resolver is still null here and this
			// call throws.
			return resolver.Resolve(Name); 
		} }

		/// <summary>
		/// Merge configuration for Package
		/// </summary>
		/// <param name="elementGroup">The ElementGroup this element was added to.</param>
		protected override void MergeConfigure(ElementGroup elementGroup)
		{
			base.MergeConfigure(elementGroup);
			// The first package in a layer takes the layer namespace as its name. Later packages
			// are prefixed, so a package named "Data" in layer namespace "App.Model" becomes
			// "App.Model.Data".
			if (this.Layer.Packages.Count == 1)
				this.Name = this.Layer.Namespace;
			else
				this.Name = string.Format("{0}.{1}", this.Layer.Namespace, this.Name);
		}
		#endregion
	}
}
