using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region VSProjectElement domain class

	/// <summary>
	/// The VSProjectElement domain class.
	/// Visual Studio Project
	/// </summary>
	[global::System.CLSCompliant(true)]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(VSProjectElementBaseTypeDescriptionProvider))]
	[DomainObjectId("7c95b9db-11aa-4ff0-aa68-ec830888e60c")]
	public abstract class VSProjectElementBase : global::ZalbeRia.VSDM.DependenciesModel.InternalElement
	{
		#region Constructor, domain properties

		/// <summary>
		/// The VSProjectElement domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x7c95b9db, 0x11aa, 0x4ff0, 0xaa, 0x68, 0xec, 0x83, 0x08, 0x88, 0xe6, 0x0c);

		/// <summary>
		/// The ProjectGuid domain property Id.
		/// </summary>
		public static readonly global::System.Guid ProjectGuidDomainPropertyId = new global::System.Guid(0xd337c282, 0x318d, 0x41a5, 0xb7, 0xd5, 0xfe, 0x3b, 0xb2, 0x4a, 0x8f, 0x8b);

		/// <summary>
		/// The Template domain property Id.
		/// </summary>
		public static readonly global::System.Guid TemplateDomainPropertyId = new global::System.Guid(0x1344c597, 0xfe3f, 0x4b8d, 0xa2, 0x68, 0xc6, 0xc7, 0xbf, 0xcc, 0x6e, 0xe7);

		/// <summary>
		/// The DefaultNamespace domain property Id.
		/// </summary>
		public static readonly global::System.Guid DefaultNamespaceDomainPropertyId = new global::System.Guid(0xd571b71b, 0x5d0f, 0x459c, 0xac, 0x41, 0xad, 0x55, 0xb4, 0xfa, 0xf9, 0x4c);

		/// <summary>
		/// The SolutionFolder domain property Id.
		/// </summary>
		public static readonly global::System.Guid SolutionFolderDomainPropertyId = new global::System.Guid(0x140a0fe3, 0x6398, 0x4935, 0x85, 0x29, 0x12, 0x47, 0xca, 0xc0, 0x79, 0x11);

		/// <summary>
		/// The OutputFolder domain property Id.
		/// </summary>
		public static readonly global::System.Guid OutputFolderDomainPropertyId = new global::System.Guid(0x2ac13ea7, 0x64d3, 0x4197, 0xa6, 0xe8, 0x2f, 0xeb, 0x8d, 0x4d, 0x75, 0xf3);

		/// <summary>
		/// VSProjectElement domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		protected VSProjectElementBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		private global::System.Guid projectGuidPropertyStorage;
		
		/// <summary>
		/// ProjectGuid domain property getter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/ProjectGuid.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/ProjectGuid.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("d337c282-318d-41a5-b7d5-fe3bb24a8f8b")]
		[global::System.ComponentModel.ReadOnlyAttribute(true)]
		public global::System.Guid ProjectGuid
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.projectGuidPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				ProjectGuidPropertyHandler.Instance.SetValue(this, value);
			}
		}

		private string templatePropertyStorage = string.Empty;
		
		/// <summary>
		/// Template domain property getter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/Template.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Editor(typeof(VSTemplateTypeEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
		[CategoryResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/Template.Category", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/Template.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("1344c597-fe3f-4b8d-a268-c6c7bfcc6ee7")]
		public string Template
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.templatePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				TemplatePropertyHandler.Instance.SetValue(this, value);
			}
		}

		private string defaultNamespacePropertyStorage = string.Empty;
		
		/// <summary>
		/// DefaultNamespace domain property getter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/DefaultNamespace.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[CategoryResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/DefaultNamespace.Category", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/DefaultNamespace.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("d571b71b-5d0f-459c-ac41-ad55b4faf94c")]
		public string DefaultNamespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.defaultNamespacePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DefaultNamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}

		private string solutionFolderPropertyStorage = string.Empty;
		
		/// <summary>
		/// SolutionFolder domain property getter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/SolutionFolder.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[CategoryResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/SolutionFolder.Category", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/SolutionFolder.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("140a0fe3-6398-4935-8529-1247cac07911")]
		public string SolutionFolder
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.solutionFolderPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				SolutionFolderPropertyHandler.Instance.SetValue(this, value);
			}
		}

		private string outputFolderPropertyStorage = string.Empty;
		
		/// <summary>
		/// OutputFolder domain property getter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/OutputFolder.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Editor(typeof(OutputFolderTypeEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectElement/OutputFolder.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2ac13ea7-64d3-4197-a6e8-2feb8d4d75f3")]
		public string OutputFolder
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.outputFolderPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				OutputFolderPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Element that are referenced by the current element.
		/// Reference represent property on an element that may reference another element.
		/// Also relationship based references are represented here by elements that are relationship targets for the current source, and whose relationship is marked as ElementReference.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Element> References
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Element>(this, global::ZalbeRia.VSDM.DependenciesModel.ProjectReference.ReferencedByDomainRoleId);
			}
		}

		/// <summary>
		/// Element that reference the current element.
		/// Provides the inverse direction for the References property.
		/// Also relationship based references are represented here by elements that are relationship sources for the current target, and whose relationship is marked as ElementReference.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement> ReferencedBy
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement>(this, global::ZalbeRia.VSDM.DependenciesModel.ProjectReference.ReferenceDomainRoleId);
			}
		}

		#endregion

		#region Private utility methods

		/// <summary>
		/// Merge elementGroupPrototype into the partition holding rootElement
		/// </summary>
		/// <param name="rootElement">Element to mege into, typically will also be a target.</param><param name="elementGroupPrototype">ElementGroupPrototype describing elements to be merged</param>
		/// <returns>
		/// true if can merge from AssemblyElement
		/// false if cannot merge rootElement
		/// </returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				//Look for Custom Merge Policy for VSProjectElement
				if (rootElementClass.IsDerivedFrom(global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.DomainClassId))
				{
					return true;
				}                
			}
			return base.CanMerge(rootElement,elementGroupPrototype);
		}

		/// <summary>
		/// Merge sourceElement into the current element
		/// The element has been logically deserialized at this point.  But it has not been connected to the rest of the model yet.
		/// </summary>
		/// <param name="sourceElement">Element to process</param>
		/// <param name="elementGroup">ElementGroup containing element prototypes</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (sourceElement is global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement)
			{
				MergeRelateAssemblyElement(sourceElement, elementGroup);
				return;
			}
			
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Remove sourceElement connection to the element.
		/// The not connected element is expected to be avalailable just after the method to disconnect has been executed.
		/// </summary>
		/// <param name="sourceElement">Element to disconnect</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (sourceElement is global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement)
			{
				MergeDisconnectAssemblyElement(sourceElement);
				return;
			}
			
			base.MergeDisconnect(sourceElement);
		}
		private void MergeDisconnectAssemblyElement(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			this.References.Remove(sourceElement as global::ZalbeRia.VSDM.DependenciesModel.Element);
			this.DependencyModel.InternalElements.Remove(sourceElement as global::ZalbeRia.VSDM.DependenciesModel.InternalElement);
		}

		private void MergeRelateAssemblyElement(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			this.DependencyModel.InternalElements.Add(sourceElement as global::ZalbeRia.VSDM.DependenciesModel.InternalElement);
			this.References.Add(sourceElement as global::ZalbeRia.VSDM.DependenciesModel.Element);
		}

		#endregion

		#region Domain properties handlers (Custom code implementation for domain property get/set)

		#region ProjectGuidPropertyHandler

		/// <summary>
		/// ProjectGuid domain property handler.
		/// </summary>
		internal sealed class ProjectGuidPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<VSProjectElementBase, global::System.Guid>
		{
			/// <summary>
			/// Private constructor for handler singleton.
			/// </summary>
			private ProjectGuidPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// ProjectGuid domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return VSProjectElementBase.ProjectGuidDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <returns>Property value.</returns>
			public sealed override global::System.Guid GetValue(VSProjectElementBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.projectGuidPropertyStorage;
			}

			/// <summary>
			/// Sets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <param name="newValue">Property value.</param>
			public sealed override void SetValue(VSProjectElementBase element, global::System.Guid newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.Guid oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.projectGuidPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// ProjectGuid domain property handler singleton.
			/// </summary>
			public static readonly VSProjectElementBase.ProjectGuidPropertyHandler Instance = new VSProjectElementBase.ProjectGuidPropertyHandler();
		}

		#endregion
		#region TemplatePropertyHandler

		/// <summary>
		/// Template domain property handler.
		/// </summary>
		internal sealed class TemplatePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<VSProjectElementBase, string>
		{
			/// <summary>
			/// Private constructor for handler singleton.
			/// </summary>
			private TemplatePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Template domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return VSProjectElementBase.TemplateDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(VSProjectElementBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.templatePropertyStorage;
			}

			/// <summary>
			/// Sets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <param name="newValue">Property value.</param>
			public sealed override void SetValue(VSProjectElementBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.templatePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Template domain property handler singleton.
			/// </summary>
			public static readonly VSProjectElementBase.TemplatePropertyHandler Instance = new VSProjectElementBase.TemplatePropertyHandler();
		}

		#endregion
		#region DefaultNamespacePropertyHandler

		/// <summary>
		/// DefaultNamespace domain property handler.
		/// </summary>
		internal sealed class DefaultNamespacePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<VSProjectElementBase, string>
		{
			/// <summary>
			/// Private constructor for handler singleton.
			/// </summary>
			private DefaultNamespacePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// DefaultNamespace domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return VSProjectElementBase.DefaultNamespaceDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(VSProjectElementBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.defaultNamespacePropertyStorage;
			}

			/// <summary>
			/// Sets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <param name="newValue">Property value.</param>
			public sealed override void SetValue(VSProjectElementBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.defaultNamespacePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// DefaultNamespace domain property handler singleton.
			/// </summary>
			public static readonly VSProjectElementBase.DefaultNamespacePropertyHandler Instance = new VSProjectElementBase.DefaultNamespacePropertyHandler();
		}

		#endregion
		#region SolutionFolderPropertyHandler

		/// <summary>
		/// SolutionFolder domain property handler.
		/// </summary>
		internal sealed class SolutionFolderPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<VSProjectElementBase, string>
		{
			/// <summary>
			/// Private constructor for handler singleton.
			/// </summary>
			private SolutionFolderPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// SolutionFolder domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return VSProjectElementBase.SolutionFolderDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(VSProjectElementBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.solutionFolderPropertyStorage;
			}

			/// <summary>
			/// Sets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <param name="newValue">Property value.</param>
			public sealed override void SetValue(VSProjectElementBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.solutionFolderPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// SolutionFolder domain property handler singleton.
			/// </summary>
			public static readonly VSProjectElementBase.SolutionFolderPropertyHandler Instance = new VSProjectElementBase.SolutionFolderPropertyHandler();
		}

		#endregion
		#region OutputFolderPropertyHandler

		/// <summary>
		/// OutputFolder domain property handler.
		/// </summary>
		internal sealed class OutputFolderPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<VSProjectElementBase, string>
		{
			/// <summary>
			/// Private constructor for handler singleton.
			/// </summary>
			private OutputFolderPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// OutputFolder domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return VSProjectElementBase.OutputFolderDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(VSProjectElementBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.outputFolderPropertyStorage;
			}

			/// <summary>
			/// Sets the value for this property.
			/// </summary>
			/// <param name="element">VSProjectElement instance.</param>
			/// <param name="newValue">Property value.</param>
			public sealed override void SetValue(VSProjectElementBase element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.outputFolderPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// OutputFolder domain property handler singleton.
			/// </summary>
			public static readonly VSProjectElementBase.OutputFolderPropertyHandler Instance = new VSProjectElementBase.OutputFolderPropertyHandler();
		}

		#endregion

		#endregion
	}

	#endregion // VSProjectElement domain class
}

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region VSProjectElement domain class

	/// <summary>
	/// The VSProjectElement domain class.
	/// Visual Studio Project
	/// </summary>
	[ValidationState(ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	public class VSProjectElement : VSProjectElementBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref="VSProjectElement"/>.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param><param name="propertyAssignments">New element property assignments.</param>
		public VSProjectElement(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="VSProjectElement"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param><param name="propertyAssignments">New element property assignments.</param>
		public VSProjectElement(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public global::System.String ProjectFileName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the output file name of the project from the current solution, or the element name when it is not available.
		/// </summary>
		internal global::System.String OutputFileName
		{
			get
			{
#if VSSDK2010
#pragma warning disable 618
#endif
				var solutionManagerService = this.Store.GetService<global::ZalbeRia.VSDM.VisualStudio.ISolutionManagerService>();
				if (solutionManagerService != null)
				{
					var solution = solutionManagerService.CurrentSolution;
					if (solution != null)
					{
						string ouptutFileName = solution.GetProjectOutputFileName(this.ProjectGuid);
						if (!string.IsNullOrEmpty(ouptutFileName))
						{
							return System.IO.Path.GetFileName(ouptutFileName);
						}
					}
				}
#if VSSDK2010
#pragma warning restore 618
#endif
				return Name;
			}
		}

		/// <summary>
		/// Provides the name to be displayed for the element expressed by the current class.
		/// It can be overridden to provide any better string for display.
		/// </summary>
		internal override string GetDisplayNameValue()
		{
			var name = System.IO.Path.GetFileNameWithoutExtension(Name);
			return name;
		}

		[ValidationMethod(ValidationCategories.Menu)]
		private void ValidatePrivateStatus(ValidationContext context)
		{

		}

		public override bool Equals(object obj)
		{
			var equals = obj as VSProjectElement;

			if (equals != null && equals.Name == Name)
			{
				return true;
			}
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			var hashcode = (Name ?? "").GetHashCode();
			return hashcode;
		}
	}

	#endregion // VSProjectElement domain class
}
