namespace ZalbeRia.Candle.SystemModel
{
	#region ConfigurationPart
	/// <summary>
	/// Domain class for a configuration element. Its state lives in private storage fields that
	/// only the nested property handlers write, so that every change goes through change
	/// notification. The debugger display reads namePropertyStorage directly, so renaming that
	/// field also means updating the attribute string.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("876d3e65-a9dd-4214-845e-09eca82d4845")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public class ConfigurationPart : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors and domain class static properties
		/// <summary>
		/// ConfigurationPart domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x876d3e65, 0xa9dd, 0x4214, 0x84, 0x5e, 0x09, 0xec, 0xa8, 0x2d, 0x48, 0x45); // 876d3e65-a9dd-4214-845e-09eca82d4845
		/// <summary>
		/// Creates a new ConfigurationPart instance.
		/// </summary>
		/// <remarks>Do not use this constructor to create a new ConfigurationPart instance in a partition. You can create a new ConfigurationPart instance in a partition when you create an ModelElement using the Create.. methods available in the <see cref = "ConfigurationPart"/> and <see cref = "ConfigurationPart"/> classes</remarks>
		/// <param name = "store">Store where the element is to be created.</param>
		/// <param name = "propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ConfigurationPart(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates a new ConfigurationPart instance.
		/// </summary>
		/// <param name = "partition">Partition where ConfigurationPart instance is to be created.</param>
		/// <param name = "propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>Do not use this constructor to create a new ConfigurationPart instance in a partition. You can create a new ConfigurationPart instance in a partition when you create an ModelElement using the Create.. methods available in the <see cref = "ConfigurationPart"/> and <see cref = "ConfigurationPart"/> classes</remarks>
		public ConfigurationPart(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		/// <summary>
		/// XmlContent domain property id.
		/// </summary>
		public static readonly global::System.Guid XmlContentDomainPropertyId = new global::System.Guid(0xc95b61f9, 0x7a5e, 0x4803, 0xbe, 0x67, 0x67, 0xa2, 0x06, 0xc9, 0x55, 0x93); // c95b61f9-7a5e-4803-be67-67a206c95593
		/// <summary>
		/// Storage for XmlContent domain property.
		/// </summary>
		private global::System.String xmlContentPropertyStorage = global::System.String.Empty;
		/// <summary>
		/// Defines <see cref = "ConfigurationPart"/> domain property 'XmlContent' values and handling.
		/// </summary>
		internal sealed class XmlContentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ConfigurationPart, global::System.String>
		{
			#region Constructor, domain property Id
			/// <summary>
			/// The constructor is private, so the static Instance below is the only handler. The
			/// public XmlContent setter routes every assignment through it.
			/// </summary>
			private XmlContentPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Returns ConfigurationPart domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return XmlContentDomainPropertyId; }
			}
			#endregion
			#region Domain property 'XmlContent' value handling methods
			/// <summary>
			/// Returns ConfigurationPart's XmlContent domain property value.
			/// </summary>
			/// <param name = "element">element whose property value is retrieved.</param>
			/// <returns>Property value.</returns>
			public sealed override global::System.String GetValue(ConfigurationPart element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reads the raw field. Reading raises no notification and accepts any element
				// state.
				return element.xmlContentPropertyStorage;
			}
	
			/// <summary>
			/// Sets new value for XmlContent domain property in ConfigurationPart.
			/// </summary>
			/// <remarks>Calls OnValueChanging before and OnValueChanged after setting the value in ConfigurationPart using SetValueProvider.</remarks>
			/// <param name = "element">element on which property value is set.</param>
			/// <param name = "newValue">new property value.</param>
			public sealed override void SetValue(ConfigurationPart element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = GetValue(element);
				// Assigning a value equal to the current one does nothing: neither notification is
				// raised. For strings, != compares content, so assigning a different string
				// instance with the same text is also a no-op.
				if (newValue != oldValue)
				{
					// ValueChanging runs while the old value is still stored. Listeners that read
					// the property at this point see the old value, so this call must stay before
					// the write.
					ValueChanging(element, oldValue, newValue);
	
					// A null newValue is not rejected here. The storage can then hold null, even
					// though it starts as String.Empty.
					element.xmlContentPropertyStorage = newValue;
	
					// ValueChanged runs after the write, so listeners see the new value. Moving
					// the write after this call would report a change that has not yet happened.
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// ConfigurationPart XmlContentPropertyHandler singleton.
			/// </summary>
			public static readonly XmlContentPropertyHandler Instance = new XmlContentPropertyHandler();
			#endregion
		}
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/XmlContent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/XmlContent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c95b61f9-7a5e-4803-be67-67a206c95593")]
		[global::System.ComponentModel.Editor(typeof(global::System.ComponentModel.Design.MultilineStringEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
		public global::System.String XmlContent
		{
			// DebuggerStepThrough on these accessors makes the debugger step over them, so
			// breakpoints on property access land in the handler or the caller instead.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter reads the field directly rather than going through the handler. Only
				// the setter needs the handler, because only writes must be announced.
				return this.xmlContentPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writing xmlContentPropertyStorage directly would skip ValueChanging and
				// ValueChanged, so property changes should always come through this setter.
				XmlContentPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xb6e67f25, 0xd552, 0x49c4, 0x8e, 0x62, 0x4b, 0x8f, 0x22, 0x96, 0x04, 0x0c); // b6e67f25-d552-49c4-8e62-4b8f2296040c
		/// <summary>
		/// Storage for Name domain property.
		/// </summary>
		private global::System.String namePropertyStorage = global::System.String.Empty;
		/// <summary>
		/// Defines <see cref = "ConfigurationPart"/> domain property 'Name' values and handling.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ConfigurationPart, global::System.String>
		{
			#region Constructor, domain property Id
			/// <summary>
			/// Same singleton pattern as the XmlContent handler. Instance is the only handler for
			/// Name.
			/// </summary>
			private NamePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Returns ConfigurationPart domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NameDomainPropertyId; }
			}
			#endregion
			#region Domain property 'Name' value handling methods
			/// <summary>
			/// Returns ConfigurationPart's Name domain property value.
			/// </summary>
			/// <param name = "element">element whose property value is retrieved.</param>
			/// <returns>Property value.</returns>
			public sealed override global::System.String GetValue(ConfigurationPart element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}
	
			/// <summary>
			/// Sets new value for Name domain property in ConfigurationPart.
			/// </summary>
			/// <remarks>Calls OnValueChanging before and OnValueChanged after setting the value in ConfigurationPart using SetValueProvider.</remarks>
			/// <param name = "element">element on which property value is set.</param>
			/// <param name = "newValue">new property value.</param>
			public sealed override void SetValue(ConfigurationPart element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = GetValue(element);
				// Same rule as XmlContent: an equal name, compared by content, raises no
				// notifications.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
	
					// A null name is accepted and stored as is.
					element.namePropertyStorage = newValue;
	
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// ConfigurationPart NamePropertyHandler singleton.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			#endregion
		}
		/// <summary>
		/// Name is marked as the element name. Its storage starts as String.Empty, so a new part
		/// has an empty name until one is assigned.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Name.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Name.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b6e67f25-d552-49c4-8e62-4b8f2296040c")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public global::System.String Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Renames must go through the handler so that name-change listeners are notified.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Enabled domain property id.
		/// </summary>
		public static readonly global::System.Guid EnabledDomainPropertyId = new global::System.Guid(0xb01c1e13, 0x3d57, 0x4d4d, 0xaa, 0xeb, 0x5d, 0x4f, 0xd4, 0x31, 0xbd, 0x4b); // b01c1e13-3d57-4d4d-aaeb-5d4fd431bd4b
		/// <summary>
		/// Storage for Enabled domain property.
		/// </summary>
		private global::System.Boolean enabledPropertyStorage = true;
		/// <summary>
		/// Defines <see cref = "ConfigurationPart"/> domain property 'Enabled' values and handling.
		/// </summary>
		internal sealed class EnabledPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ConfigurationPart, global::System.Boolean>
		{
			#region Constructor, domain property Id
			/// <summary>
			/// Same singleton pattern. Instance is the only handler for Enabled.
			/// </summary>
			private EnabledPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Returns ConfigurationPart domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return EnabledDomainPropertyId; }
			}
			#endregion
			#region Domain property 'Enabled' value handling methods
			/// <summary>
			/// Returns ConfigurationPart's Enabled domain property value.
			/// </summary>
			/// <param name = "element">element whose property value is retrieved.</param>
			/// <returns>Property value.</returns>
			public sealed override global::System.Boolean GetValue(ConfigurationPart element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.enabledPropertyStorage;
			}
	
			/// <summary>
			/// Sets new value for Enabled domain property in ConfigurationPart.
			/// </summary>
			/// <remarks>Calls OnValueChanging before and OnValueChanged after setting the value in ConfigurationPart using SetValueProvider.</remarks>
			/// <param name = "element">element on which property value is set.</param>
			/// <param name = "newValue">new property value.</param>
			public sealed override void SetValue(ConfigurationPart element, global::System.Boolean newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.Boolean oldValue = GetValue(element);
				// A value-type comparison, so setting Enabled to its current value raises no
				// notifications.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
	
					element.enabledPropertyStorage = newValue;
	
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// ConfigurationPart EnabledPropertyHandler singleton.
			/// </summary>
			public static readonly EnabledPropertyHandler Instance = new EnabledPropertyHandler();
			#endregion
		}
		/// <summary>
		/// The DefaultValue(true) below must match the true initializer on enabledPropertyStorage.
		/// If the two differ, the property grid treats the wrong value as the default when deciding
		/// whether to show the value as changed or offer a reset.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Enabled.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Enabled.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b01c1e13-3d57-4d4d-aaeb-5d4fd431bd4b")]
		[global::System.ComponentModel.DefaultValue(true)]
		public global::System.Boolean Enabled
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.enabledPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				EnabledPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Visibility domain property id.
		/// </summary>
		public static readonly global::System.Guid VisibilityDomainPropertyId = new global::System.Guid(0xe0858aa9, 0x4997, 0x47e0, 0x96, 0x89, 0x5a, 0xe0, 0xc0, 0x69, 0xda, 0x34); // e0858aa9-4997-47e0-9689-5ae0c069da34
		/// <summary>
		/// Storage for Visibility domain property.
		/// </summary>
		private global::ZalbeRia.Candle.SystemModel.Visibility visibilityPropertyStorage = global::ZalbeRia.Candle.SystemModel.Visibility.Public;
		/// <summary>
		/// Defines <see cref = "ConfigurationPart"/> domain property 'Visibility' values and handling.
		/// </summary>
		internal sealed class VisibilityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ConfigurationPart, global::ZalbeRia.Candle.SystemModel.Visibility>
		{
			#region Constructor, domain property Id
			/// <summary>
			/// Same singleton pattern. Instance is the only handler for Visibility.
			/// </summary>
			private VisibilityPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Returns ConfigurationPart domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return VisibilityDomainPropertyId; }
			}
			#endregion
			#region Domain property 'Visibility' value handling methods
			/// <summary>
			/// Returns ConfigurationPart's Visibility domain property value.
			/// </summary>
			/// <param name = "element">element whose property value is retrieved.</param>
			/// <returns>Property value.</returns>
			public sealed override global::ZalbeRia.Candle.SystemModel.Visibility GetValue(ConfigurationPart element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.visibilityPropertyStorage;
			}
	
			/// <summary>
			/// Sets new value for Visibility domain property in ConfigurationPart.
			/// </summary>
			/// <remarks>Calls OnValueChanging before and OnValueChanged after setting the value in ConfigurationPart using SetValueProvider.</remarks>
			/// <param name = "element">element on which property value is set.</param>
			/// <param name = "newValue">new property value.</param>
			public sealed override void SetValue(ConfigurationPart element, global::ZalbeRia.Candle.SystemModel.Visibility newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::ZalbeRia.Candle.SystemModel.Visibility oldValue = GetValue(element);
				// An enum comparison by underlying value. Reassigning the current visibility
				// raises no notifications.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
	
					// Any value of the enum's underlying type is stored, including values that
					// match no named member. No range check happens here.
					element.visibilityPropertyStorage = newValue;
	
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// ConfigurationPart VisibilityPropertyHandler singleton.
			/// </summary>
			public static readonly VisibilityPropertyHandler Instance = new VisibilityPropertyHandler();
			#endregion
		}
		/// <summary>
		/// The DefaultValue(Visibility.Public) below must stay equal to the Visibility.Public
		/// initializer on visibilityPropertyStorage, for the same property-grid reason as Enabled.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Visibility.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ConfigurationPart/Visibility.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e0858aa9-4997-47e0-9689-5ae0c069da34")]
		[global::System.ComponentModel.DefaultValue(global::ZalbeRia.Candle.SystemModel.Visibility.Public)]
		public global::ZalbeRia.Candle.SystemModel.Visibility Visibility
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.visibilityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				VisibilityPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the element that links to the ConfigurationPart.
		/// </summary>
		public virtual AbstractLayer Layer
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Follows the LayerHasConfigurationParts link from the configuration-part side.
				// The result is null when no link exists, and also when the linked element is not
				// an AbstractLayer, because of the as cast.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, LayerHasConfigurationParts.ConfigurationPartDomainRoleId) as AbstractLayer;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The link is set through the same role id the getter reads, so the two stay
				// symmetric. Changing the role id in one accessor but not the other would make
				// Layer read a different link than it writes.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, LayerHasConfigurationParts.ConfigurationPartDomainRoleId, value);
			}
		}
		#endregion
	}
	#endregion
	#region ForeignKey
	/// <summary>
	/// ValidationState.Enabled lets the validation framework find ValidateMultiplicity, which is
	/// private and has no callers in this class.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKey.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKey.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("60bf2a2f-9b7c-406c-b804-5589b5360993")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	public class ForeignKey : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors and domain class static properties
		/// <summary>
		/// ForeignKey domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x60bf2a2f, 0x9b7c, 0x406c, 0xb8, 0x04, 0x55, 0x89, 0xb5, 0x36, 0x09, 0x93); // 60bf2a2f-9b7c-406c-b804-5589b5360993
		/// <summary>
		/// Creates a new ForeignKey instance.
		/// </summary>
		/// <remarks>Do not use this constructor to create a new ForeignKey instance in a partition. You can create a new ForeignKey instance in a partition when you create an ModelElement using the Create.. methods available in the <see cref = "ForeignKey"/> and <see cref = "ForeignKey"/> classes</remarks>
		/// <param name = "store">Store where the element is to be created.</param>
		/// <param name = "propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ForeignKey(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates a new ForeignKey instance.
		/// </summary>
		/// <param name = "partition">Partition where ForeignKey instance is to be created.</param>
		/// <param name = "propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>Do not use this constructor to create a new ForeignKey instance in a partition. You can create a new ForeignKey instance in a partition when you create an ModelElement using the Create.. methods available in the <see cref = "ForeignKey"/> and <see cref = "ForeignKey"/> classes</remarks>
		public ForeignKey(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the element that links to the ForeignKey.
		/// </summary>
		public virtual Association Association
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Follows AssociationHasForeignKeys from the foreign-key side. The result is null
				// when there is no link or the linked element is not an Association.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, AssociationHasForeignKeys.ForeignKeyDomainRoleId) as Association;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, AssociationHasForeignKeys.ForeignKeyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the element that links to the ForeignKey.
		/// </summary>
		public virtual Property Column
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Column and PrimaryKey are both Property, but they come from different
				// relationships. This getter must use ForeignKeyReferencesProperty and PrimaryKey
				// must use ForeignKeyReferencesPrimaryKey; swapping the role ids would silently
				// exchange the two.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId) as Property;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Uses the same role id as the getter, so a Column assignment is read back through
				// Column and not through PrimaryKey.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the element that links to the ForeignKey.
		/// </summary>
		public virtual Property PrimaryKey
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Uses ForeignKeyReferencesPrimaryKey, the relationship ValidateMultiplicity
				// checks for the PrimaryKey error.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId) as Property;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Uses the same role id as the PrimaryKey getter. Keep the two identical.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, value);
			}
		}
		#endregion
		#region Validation
		/// <summary>
		/// Checks that a required link exists and the linked ModelElement is valid.
		/// </summary>
		/// <param name = "context">Validation context.</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateMultiplicity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Runs when the model is opened, saved or validated from the menu. Only Column and
			// PrimaryKey are required; a missing Association logs nothing. The two checks are
			// independent, so a foreign key with neither link logs two errors.
			if (this.Column == null)
			{
				// The resource template is filled with the class name, an empty second argument
				// and the missing role name. Both errors share the code DSL0001 and are told apart
				// by that role name. Passing this attaches the violation to the foreign key
				// itself.
				context.LogViolation(global::Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error, string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"), "ForeignKey", "", "Column"), "DSL0001", this);
			}
			if (this.PrimaryKey == null)
			{
				// Same message and code as the Column check. Only the role name "PrimaryKey"
				// differs.
				context.LogViolation(global::Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error, string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"), "ForeignKey", "", "PrimaryKey"), "DSL0001", this);
			}
		}
		#endregion
	}
	#endregion
}
