using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region Element

	/// <summary>
	/// A <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> for the "Element" domain class.
	/// </summary>
	/// <remarks>
	/// This domain class is <see langword="abstract"/> and cannot be instantiated.<br/>
	/// <br/>
    /// Derives from <strong><see cref="Microsoft.VisualStudio.Modeling.ModelElement"/></strong>.<br/>
    /// Is referenced by:<br/>
    /// &emsp;&emsp;<see cref="Reference"/> (via the ReferenceTarget role). <br/>
	/// Has the following properties:<br/>
	/// &emsp;&emsp;Name : string (<see cref="NameDomainPropertyId"/>)<br/>
	/// &emsp;&emsp;DisplayName : string (<see cref="DisplayNameDomainPropertyId"/>)<br/>
	/// </remarks>
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Element.Description", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Element.DisplayName", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("93fd9a83-f4e3-4174-9afd-b418fcf3cb5c")]
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
[DebuggerDisplay("Name={Name}")]
	public abstract class Element : ModelElement
	{
		/// <summary>
		/// Type descriptor for "Element"
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x93fd9a83, 0xf4e3, 0x4174, 0x9a, 0xfd, 0xb4, 0x18, 0xfc, 0xf3, 0xcb, 0x5c);
		/// <summary>
		/// Type descriptor definition for "Name"
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0x6cdbdb52, 0x7280, 0x44b3, 0xa6, 0xec, 0xea, 0x0f, 0xef, 0x62, 0xa0, 0xcd);
		/// <summary>
		/// Type descriptor definition for "DisplayName"
		/// </summary>
		public static readonly Guid DisplayNameDomainPropertyId = new Guid(0x2bdb49fc, 0x23b1, 0x4971, 0xa3, 0x11, 0x18, 0xbb, 0xe5, 0xda, 0x91, 0x35);

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected Element(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Internal implementation class for "Name"
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<Element, string>
		{
			#region Constructor, Domain Property info
		
			/// <summary>
			/// Private constructor; the only instance is the static Instance field.
			/// </summary>
			private NamePropertyHandler()
			{
			}

			/// <summary>
			/// Static field for singleton
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Return the DomainPropertyId for Name
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough()]
				get
				{
					// Ties this handler to the Name property id that the store uses for change
					// events.
					return Element.NameDomainPropertyId;
				}
			}

			#endregion
			#region Value handling methods

			/// <summary>
			/// Get the latest value for Name on an instance of Element
			/// </summary>
			/// <param name="element">Element instance</param>
			/// <returns>Latest value of Name</returns>
			public sealed override string GetValue(Element element)
			{
				if (element == null)
				{
					// A null element throws before storage is read.
					throw new ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
		
			/// <summary>
			/// Set the value of Name on an instance of Element
			/// </summary>
			/// <param name="element">Element instance</param>
			/// <param name="newValue">new Name value to be assigned</param>
			public sealed override void SetValue(Element element, string newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Assigning an equal value raises no change notifications.
				if (newValue != oldValue)
				{
					// The order is: notify changing, write the field, notify changed, with the
					// same old and new values passed to both calls.
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);				
				}
			}

			#endregion
		}

		/// <summary>
		/// Internal implementation class for "DisplayName"
		/// </summary>
		internal sealed class DisplayNamePropertyHandler : CalculatedPropertyValueHandler<Element, string>
		{
			#region Constructor, Domain Property info, Value handling methods
			
			/// <summary>
			/// Private constructor; the only instance is the static Instance field.
			/// </summary>
			private DisplayNamePropertyHandler()
			{
			}

			/// <summary>
			/// Static field for singleton
			/// </summary>
			public static readonly DisplayNamePropertyHandler Instance = new DisplayNamePropertyHandler();

			/// <summary>
			/// Return the DomainPropertyId for DisplayName
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough()]
				get
				{
					return Element.DisplayNameDomainPropertyId;
				}
			}

			/// <summary>
			/// Get the computed value for DisplayName on an instance of Element
			/// </summary>
			/// <param name="element">Element instance</param>
			/// <returns>Latest value of DisplayName</returns>
			public sealed override string GetValue(Element element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				// Computed on every read from GetDisplayNameValue; nothing is stored.
				return element.GetDisplayNameValue();
			}

			#endregion
		}

		#region Storage and handling of Name domain property

		/// <summary>
		/// Storage for Name
		/// </summary>
		private string namePropertyStorage = string.Empty;
		
		/// <summary>
		/// Gets or sets the Name.
		/// This property is the name of this element.
		/// </summary>
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Element/Name.Description", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Element/Name.DisplayName", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[ElementName]
		[DomainObjectId("6cdbdb52-7280-44b3-a6ec-ea0fef62a0cd")]
		[ReadOnly(true)]
		public string Name
		{
			// ReadOnly(true) only blocks editing in the property grid; code can still assign Name.
			[DebuggerStepThrough()]
			get
			{
				// The getter reads the field directly; only the setter goes through the handler.
				return this.namePropertyStorage;
			}
			[DebuggerStepThrough()]
			set
			{
				// Going through the handler makes a change raise ValueChanging and ValueChanged,
				// which an assignment to the field would not.
				Element.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion
		#region Storage and handling of DisplayName domain property

		/// <summary>
		/// Gets the DisplayName.
		/// The display name of the item.
		/// </summary>
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Element/DisplayName.Description", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Element/DisplayName.DisplayName", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainProperty(Kind=DomainPropertyKind.Calculated)]
		[DomainObjectId("2bdb49fc-23b1-4971-a311-18bbe5da9135")]
		[Browsable(false)]
		[ReadOnly(true)]
		public string DisplayName
		{
			[DebuggerStepThrough()]
			get
			{
				// No setter exists; the value always follows GetDisplayNameValue.
				return DisplayNamePropertyHandler.Instance.GetValue(this);
			}
		}

		#endregion
		#region Accessor methods

		/// <summary>
		/// Gets the internal elements that reference this element.
		/// </summary>
		public virtual LinkedElementCollection<InternalElement> ReferencedBy
		{
			[DebuggerStepThrough()]
			get
			{
				// A new collection over the ReferenceTarget role is built on each read, so it
				// shows the current links.
				return new LinkedElementCollection<InternalElement>(this, Reference.ReferenceTargetDomainRoleId);
			}
		}

		#endregion
		#region Element domain class merge directive methods

		/// <summary>
		/// Notifies the owning dependency model that this element is being merged.
		/// </summary>
		/// <param name="elementGroup">The element group including this element.</param>
		protected override void MergeConfigure(ElementGroup elementGroup)
		{
			// The base merge runs first, then the owning model is notified.
			base.MergeConfigure(elementGroup);
				
			MergeElementEventArgs mergeElementEventArgs = new MergeElementEventArgs(this);
			DependencyModel dependencyModel = Store.GetDependencyModel();
			// No model is present while loading, so no merge notification is sent then.
			if (dependencyModel != null) // during load dependencyModel could be null
			{
				dependencyModel.OnMergeElement(mergeElementEventArgs);
			}
		}

		/// <summary>
		/// an object representing a utility method for getting the display name.
		/// </summary>
		/// <returns>Display name</returns>
		internal virtual string GetDisplayNameValue()
		{
			// Overriding this changes DisplayName and ToString together.
			return this.Name;
		}

        /// <summary>
        /// Raised when an element is merged.
        /// </summary>
        public event EventHandler<MergeElementEventArgs> MergeElement;

		#endregion
		#region Element domain class helper methods

		#region  Feedback members

		/// <summary>
		/// Return the string representation of the object's state by calling ToString.
		/// This is primarily used in debugging situations when the value is displayed
		/// in the debugger (via DebuggerDisplay attribute).
		/// </summary>
		/// <returns>The string representation of the object.</returns>
		public override string ToString()
		{
			// Returns the same text as DisplayName.
			return this.GetDisplayNameValue();		
		}
		#endregion
		#endregion
		#region Validation methods

		/// <summary>
		/// Validates that the Element has a name.
		/// </summary>
		/// <param name="context">The ValidationContext to handle the callbacks and check the
		/// state of the system.</param>
		/// <remarks>Ensures that the Name property was specified.</remarks>
		[ValidationMethod(ValidationCategories.Save)]
		private void ValidateExistsInSolution(ValidationContext context)
		{
			// Runs on save. A null or empty Name reports E1002 and passes that name as the
			// argument.
			if (string.IsNullOrEmpty(this.Name))
			{
                DslValidationUtility.ReportViolation(context, DslViolationId.E1002MissingOrIncorectName, this, this.Name);
			}
		}

		#endregion
	}
	#endregion
	#region InternalElement

	/// <summary>
	/// A <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> for the "InternalElement" domain class.
	/// </summary>
	/// <remarks>
	/// This domain class is <see langword="abstract"/> and cannot be instantiated.<br/>
	/// <br/>
    /// A element inside the Dependency Model.
    /// <br/>
    ///
    /// Derives from <strong><see cref="Element"/></strong>.<br/>
    /// Is referenced by:<br/>
    /// &emsp;&emsp;<see cref="Reference"/> (via the ReferenceSource role). <br/>
	/// Has the following properties:<br/>
	/// &emsp;&emsp;Visibility : <see cref="Visibility"/> (<see cref="VisibilityDomainPropertyId"/>)<br/>
	/// </remarks>
	[DomainObjectId("e0a8493b-1595-4528-b6aa-4e22f9ae32c9")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.InternalElement.DisplayName", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.InternalElement.Description", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public abstract class InternalElement : Element
	{
		/// <summary>
		/// Type descriptor for "InternalElement"
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xe0a8493b, 0x1595, 0x4528, 0xb6, 0xaa, 0x4e, 0x22, 0xf9, 0xae, 0x32, 0xc9);
		/// <summary>
		/// Type descriptor definition for "Visibility"
		/// </summary>
		public static readonly Guid VisibilityDomainPropertyId = new Guid(0x9e115789, 0x7270, 0x4168, 0x82, 0x7f, 0x48, 0x56, 0x0b, 0x48, 0x63, 0x0a);

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected InternalElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Internal implementation class for "Visibility"
		/// </summary>
		internal sealed class VisibilityPropertyHandler : DomainPropertyValueHandler<InternalElement, Visibility>
		{
			#region Constructor, Domain Property info
		
			/// <summary>
			/// Private constructor; the only instance is the static Instance field.
			/// </summary>
			private VisibilityPropertyHandler()
			{
			}

			/// <summary>
			/// Static field for singleton
			/// </summary>
			public static readonly VisibilityPropertyHandler Instance = new VisibilityPropertyHandler();

			/// <summary>
			/// Return the DomainPropertyId for Visibility
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough()]
				get
				{
					// Ties this handler to the Visibility property id that the store uses for
					// change events.
					return InternalElement.VisibilityDomainPropertyId;
				}
			}

			#endregion
			#region Value handling methods

			/// <summary>
			/// Get the latest value for Visibility on an instance of InternalElement
			/// </summary>
			/// <param name="element">InternalElement instance</param>
			/// <returns>Latest value of Visibility</returns>
			public sealed override Visibility GetValue(InternalElement element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.visibilityPropertyStorage;
			}
		
			/// <summary>
			/// Set the value of Visibility on an instance of InternalElement
			/// </summary>
			/// <param name="element">InternalElement instance</param>
			/// <param name="newValue">new Visibility value to be assigned</param>
			public sealed override void SetValue(InternalElement element, Visibility newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				Visibility oldValue = this.GetValue(element);
				// Assigning an equal value raises no change notifications.
				if (newValue != oldValue)
				{
					// The order is: notify changing, write the field, notify changed.
					this.ValueChanging(element, oldValue, newValue);
					element.visibilityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);				
				}
			}

			#endregion
		}

		#region Storage and handling of Visibility domain property

		/// <summary>
		/// Storage for Visibility
		/// </summary>
		private Visibility visibilityPropertyStorage = (Visibility) SerializationUtilities.GetValue<Visibility>("Public");
		
		/// <summary>
		/// Gets or sets the Visibility.
		/// Visibility to be used in other software projects.\nIf Public, your element can be referenced by other
		/// projects in the solution. \nIf Package, it can be referenced by this project only
		/// </summary>
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.InternalElement/Visibility.Description", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Visibility), "Public")]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.InternalElement/Visibility.DisplayName", typeof(VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9e115789-7270-4168-827f-48560b48630a")]
		public Visibility Visibility
		{
			[DebuggerStepThrough()]
			get
			{
				// The getter reads the field directly; the field starts as Public, matching the
				// DefaultValue attribute.
				return this.visibilityPropertyStorage;
			}
			[DebuggerStepThrough()]
			set
			{
				// Going through the handler makes a change raise ValueChanging and ValueChanged.
				InternalElement.VisibilityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion
		#region Accessor methods

		/// <summary>
		/// Collect all elements linked through the ReferenceSource role.
		/// </summary>
        /// <returns>A collection of referenced <see cref="Element"/> instances.</returns>
        public virtual LinkedElementCollection<Element> References
		{
			[DebuggerStepThrough()]            
            get
			{
                // The ReferenceSource role gives the elements this one references, the reverse of
                // ReferencedBy.
                return new LinkedElementCollection<Element>(this, Reference.ReferenceSourceDomainRoleId);
			}	
		}
		#endregion
		#region Accessor methods

		/// <summary>
		/// Get the linked DependencyModel for InternalElement via DependencyModelHasInternalElements.InternalElement
		/// </summary>
		/// <returns>ModelElement</returns>
		public virtual DependencyModel DependencyModel
		{
			[DebuggerStepThrough()]            
			get
			{
				// The "as" cast gives null when the linked owner is not a DependencyModel.
				return DomainRoleInfo.GetLinkedElement(this, DependencyModelHasInternalElements.InternalElementDomainRoleId) as DependencyModel;
			}
			[DebuggerStepThrough()]            
			set
			{
				// Sets the owner through the DependencyModelHasInternalElements link.
				DomainRoleInfo.SetLinkedElement(this, DependencyModelHasInternalElements.InternalElementDomainRoleId, value);
			}
		}
		#endregion
	}
	#endregion
}
