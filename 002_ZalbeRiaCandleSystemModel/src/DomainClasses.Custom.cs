//------------------------------------------------------------------------------
// Hand-written members of the domain classes in DomainClasses.cs, which the other files
// override or call.
//------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.Candle.SystemModel.Dependencies;
using ZalbeRia.Candle.SystemModel.Strategies;

namespace ZalbeRia.Candle.SystemModel
{
	public abstract partial class CandleElement : ICustomizableElement
	{
		/// <summary>The element whose strategies apply to this one: by default that of its owner.</summary>
		public virtual CandleElement StrategiesOwner
		{
			get
			{
				CandleElement owner = this.Owner as CandleElement;
				return owner != null ? owner.StrategiesOwner : this;
			}
		}

		/// <summary>The next element up the customization chain, or null at the root.</summary>
		public virtual ICustomizableElement Owner
		{
			get { return null; }
		}

		/// <summary>Generates the code of this element and of its children; true stops the generation.</summary>
		internal virtual bool GenerateCode(GenerationContext context)
		{
			return GenerateChildsCode(context);
		}

		/// <summary>Generates the code of the children of this element.</summary>
		protected virtual bool GenerateChildsCode(GenerationContext context)
		{
			return false;
		}
	}

	public partial class CandleModel : IProvidesNamespaceResolver
	{
		private StandardNamespaceResolver namespaceResolver;

		/// <summary>Returns the model of a store (the first one), or null.</summary>
		public static CandleModel GetInstance(Store store)
		{
			if (store == null)
				return null;
			IList<CandleModel> models = store.ElementDirectory.FindElements<CandleModel>();
			return models.Count > 0 ? models[0] : null;
		}

		/// <summary>Resolver of the namespaces of the packages of the model.</summary>
		public StandardNamespaceResolver NamespaceResolver
		{
			get
			{
				if (namespaceResolver == null)
					namespaceResolver = new StandardNamespaceResolver();
				return namespaceResolver;
			}
		}
	}

	public abstract partial class AbstractLayer : IHasReferences
	{

		/// <summary>The name of the project folder of the layer.</summary>
		public virtual string GetProjectFolderName()
		{
			return StrategyManager.GetInstance(Store).NamingStrategy.CreateProjectFolderName(this, null);
		}

		/// <summary>References of the layer: the external ports it uses.</summary>
		public virtual IEnumerable<ReferenceItem> GetReferences(ReferenceContext context)
		{
			foreach (ExternalServiceReference link in ExternalServiceReference.GetLinksToExternalServiceReferences(this))
			{
				if (!context.Mode.CheckConfigurationMode(link.ConfigurationMode) || (link.Scope & context.Scope) == 0)
					continue;
				ExternalPublicPort port = link.ExternalPublicPort;
				if (port == null || port.Parent == null)
					continue;
				ReferenceItem item = new ReferenceItem(this, port.Parent, true);
				item.Ports.Add(port.Id);
				yield return item;
			}
		}
	}

	public abstract partial class SoftwareLayer
	{
		public override ICustomizableElement Owner
		{
			get { return this.Component; }
		}

		/// <summary>The component of the layer (the layers read it under this name).</summary>
		public SoftwareComponent SoftwareComponent
		{
			get { return this.Component; }
		}
	}

	public partial class DotNetAssembly
	{
		public override ICustomizableElement Owner
		{
			get { return this.Component; }
		}
	}

	public abstract partial class Layer : ISortedLayer
	{
		/// <summary>Level of the layer in the layer packages.</summary>
		public abstract short Level { get; }

		/// <summary>The types of the layer whose used services give its references.</summary>
		protected virtual List<TypeWithOperations> GetImplementations()
		{
			return new List<TypeWithOperations>(this.Classes.ToArray());
		}

		/// <summary>References of the layer's types to the services (contracts and ports) they use.</summary>
		protected virtual IEnumerable<ReferenceItem> GetServiceReferences(ReferenceContext context, List<Guid> layers)
		{
			foreach (TypeWithOperations type in GetImplementations())
			{
				foreach (ReferenceItem item in GetServiceReferences(type, context, layers))
					yield return item;
			}
		}

		/// <summary>References of one type to the services it uses; a layer is yielded once.</summary>
		protected IEnumerable<ReferenceItem> GetServiceReferences(TypeWithOperations type, ReferenceContext context, List<Guid> layers)
		{
			foreach (ClassUsesOperations link in ClassUsesOperations.GetLinksToServicesUsed(type))
			{
				if (!context.Mode.CheckConfigurationMode(link.ConfigurationMode) || (link.Scope & context.Scope) == 0)
					continue;
				ServiceContract contract = link.TargetService as ServiceContract;
				if (contract != null && contract.Layer != null)
				{
					if (layers.Contains(contract.Layer.Id))
						continue;
					layers.Add(contract.Layer.Id);
					yield return new ReferenceItem(this, contract.Layer, context.IsExternal);
					continue;
				}
				ExternalPublicPort port = link.TargetService as ExternalPublicPort;
				if (port != null && port.Parent != null)
				{
					ReferenceItem item = new ReferenceItem(this, port.Parent, true);
					item.Ports.Add(port.Id);
					yield return item;
				}
			}
		}

		public override IEnumerable<ReferenceItem> GetReferences(ReferenceContext context)
		{
			foreach (ReferenceItem item in GetServiceReferences(context, new List<Guid>()))
				yield return item;
			foreach (ReferenceItem item in base.GetReferences(context))
				yield return item;
		}
	}

	public abstract partial class TypeMember
	{
		/// <summary>The type name of the member.</summary>
		public virtual string FullTypeName
		{
			get { return this.Type; }
		}

		/// <summary>The full name of the member.</summary>
		public virtual string FullName
		{
			get { return this.Name; }
		}
	}

	public abstract partial class TypeWithOperations
	{
		/// <summary>The full name of the type: the namespace of its package or layer, a dot and its name.</summary>
		public virtual string FullName
		{
			get
			{
				IHasNamespace package = this.Owner as IHasNamespace;
				SoftwareLayer layer = this.Owner as SoftwareLayer;
				string ns = package != null ? package.NamespaceDeclaration : layer != null ? layer.Namespace : null;
				return string.IsNullOrEmpty(ns) ? this.Name : ns + "." + this.Name;
			}
		}
	}

	public partial class ClassImplementation
	{
		public override ICustomizableElement Owner
		{
			get { return this.Layer; }
		}
	}

	public partial class Operation
	{
		public override ICustomizableElement Owner
		{
			get { return this.Parent; }
		}
	}

	public partial class SoftwareComponent : IHasReferences
	{
		/// <summary>The data layer of the component, or null.</summary>
		public DataLayer DataLayer
		{
			get
			{
				foreach (SoftwareLayer layer in this.Layers)
				{
					if (layer is DataLayer)
						return (DataLayer)layer;
				}
				return null;
			}
		}

		/// <summary>True when the component has a data layer.</summary>
		public bool IsDataLayerExists
		{
			get { return DataLayer != null; }
		}

		/// <summary>References of the component: its layers.</summary>
		public IEnumerable<ReferenceItem> GetReferences(ReferenceContext context)
		{
			foreach (SoftwareLayer layer in this.Layers)
				yield return new ReferenceItem(this, layer, context.IsExternal);
		}
	}

	public partial class ExternalComponent
	{
		public override ICustomizableElement Owner
		{
			get { return this.Model; }
		}

		/// <summary>Metadata of the model this component stands for.</summary>
		public ComponentModelMetadata MetaData
		{
			get
			{
				ComponentModelMetadata metadata = new ComponentModelMetadata();
				metadata.Id = this.ModelMoniker;
				metadata.Name = this.Name;
				metadata.Version = this.Version;
				metadata.Description = this.Description;
				return metadata;
			}
		}
	}
}
