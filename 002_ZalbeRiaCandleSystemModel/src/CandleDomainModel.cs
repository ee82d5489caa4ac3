namespace ZalbeRia.Candle.SystemModel
{
	#region DependencyProperty class

	/// <summary>
	/// DomainClass ZalbeRia.Candle.SystemModel.DependencyProperty.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("b132a2e2-b3c8-48a5-ad31-f5024130a27e")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class DependencyProperty : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// DependencyProperty domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xb132a2e2, 0xb3c8, 0x48a5, 0xad, 0x31, 0xf5, 0x02, 0x41, 0x30, 0xa2, 0x7e);

		/// <summary>
		/// DependencyProperty Constructor. You can add initialization in OnInitialize override.
		/// </summary>
		/// <param name="store">Store where new instance is created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values</param>
		public DependencyProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// DependencyProperty Constructor. You can add initialization in OnInitialize override.
		/// </summary>
		/// <param name="partition">Partition where new instance is created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values</param>
		public DependencyProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Strategy id domain property code

		/// <summary>
		/// StrategyId domain property id.
		/// </summary>
		public static readonly global::System.Guid StrategyIdDomainPropertyId = new global::System.Guid(0x6e2b8b3d, 0xaf26, 0x41bc, 0xb8, 0x6d, 0x82, 0x5c, 0x4d, 0xd3, 0x1f, 0x86);

		/// <summary>
		/// Storage for StrategyId.
		/// </summary>
		private global::System.String strategyIdPropertyStorage = string.Empty;

		/// <summary>
		/// StrategyId domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("6e2b8b3d-af26-41bc-b86d-825c4dd31f86")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/StrategyId.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/StrategyId.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public global::System.String StrategyId
		{
			// DebuggerStepThrough makes the debugger step over these accessors instead of into
			// them. The same applies to every accessor below that carries it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.strategyIdPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the handler instead of writing
				// strategyIdPropertyStorage. This makes the equality check and change
				// notifications in SetValue apply; a direct field write would raise neither.
				// ReadOnly(true) only locks the property in the property grid, so code can still
				// assign it here.
				global::ZalbeRia.Candle.SystemModel.DependencyProperty.StrategyIdPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// There is one handler per domain property. The private constructor leaves Instance as the
		/// only object of this type.
		/// </summary>
		internal sealed class StrategyIdPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.DependencyProperty, global::System.String>
		{
			private StrategyIdPropertyHandler()
			{
			}
			#region Methods

			/// <summary>
			/// StrategyIdPropertyHandler singleton
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.DependencyProperty.StrategyIdPropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.DependencyProperty.StrategyIdPropertyHandler();

			/// <summary>
			/// Gets the Id of the StrategyId domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must return the same id as the DomainObjectId attribute on StrategyId.
					// The hex constructor and that attribute string name the same Guid, so change
					// both together.
					return global::ZalbeRia.Candle.SystemModel.DependencyProperty.StrategyIdDomainPropertyId;
				}
			}

			/// <summary>
			/// Retrieves value of corresponding domain property. 
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <returns>Value of domain property</returns>
			public sealed override global::System.String GetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
			{
				// Null is rejected before the storage field is touched.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.strategyIdPropertyStorage;
			}

			/// <summary>
			/// Moves value of the corresponding domain property to new location and notifies listeners about change.
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <param name="newValue">New value of domain property</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The old value is read through GetValue, so the notifications report exactly what
				// was stored before the write.
				global::System.String oldValue = this.GetValue(element);
				// Assigning an equal value does nothing: the field is untouched and neither
				// ValueChanging nor ValueChanged is raised. String != compares contents, so a
				// different string instance with the same characters counts as no change. Setting
				// null while the field holds string.Empty does count as a change, and the getter
				// then returns null.
				if (newValue != oldValue)
				{
					// Order matters here. Listeners notified before the write still see the old
					// value in storage, and those notified after it see the new one.
					this.ValueChanging(element, oldValue, newValue);
					element.strategyIdPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion // Methods

		}

		#endregion // Strategy id domain property handler
		#region Name domain property code

		/// <summary>
		/// Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x567d5969, 0x4fce, 0x45d7, 0x95, 0xc1, 0x50, 0x5b, 0x80, 0x3d, 0x01, 0xed);

		/// <summary>
		/// Storage for Name.
		/// </summary>
		private global::System.String namePropertyStorage = string.Empty;

		/// <summary>
		/// Name domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("567d5969-4fce-45d7-95c1-505b803d01ed")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/Name.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/Name.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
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
				// This routes through the handler for the same reason as StrategyId. A direct
				// write to namePropertyStorage would raise no notifications.
				global::ZalbeRia.Candle.SystemModel.DependencyProperty.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.DependencyProperty, global::System.String>
		{
			private NamePropertyHandler()
			{
			}
			#region Methods

			/// <summary>
			/// NamePropertyHandler singleton
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.DependencyProperty.NamePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.DependencyProperty.NamePropertyHandler();

			/// <summary>
			/// Gets the Id of the Name domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must match the DomainObjectId attribute on Name. The hex constructor
					// and that string denote the same Guid.
					return global::ZalbeRia.Candle.SystemModel.DependencyProperty.NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Retrieves value of corresponding domain property. 
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <returns>Value of domain property</returns>
			public sealed override global::System.String GetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Moves value of the corresponding domain property to new location and notifies listeners about change.
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <param name="newValue">New value of domain property</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = this.GetValue(element);
				// The same rules as StrategyId apply. Equal contents raise nothing, and null
				// against the initial string.Empty counts as a change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion // Methods

		}

		#endregion // Name domain property handler
		#region Value domain property code

		/// <summary>
		/// Value domain property id.
		/// </summary>
		public static readonly global::System.Guid ValueDomainPropertyId = new global::System.Guid(0x4635cba5, 0x91db, 0x4513, 0x8d, 0x53, 0xa8, 0xc1, 0xa9, 0x97, 0x28, 0x7b);

		/// <summary>
		/// Storage for Value.
		/// </summary>
		private global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue valuePropertyStorage;

		/// <summary>
		/// Value domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("4635cba5-91db-4513-8d53-a8c1a997287b")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/Value.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.DependencyProperty/Value.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue Value
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is null until first assigned, because valuePropertyStorage has no
				// initializer, unlike Name and StrategyId.
				return this.valuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::ZalbeRia.Candle.SystemModel.DependencyProperty.ValuePropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class ValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.DependencyProperty, global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue>
		{
			private ValuePropertyHandler()
			{
			}
			#region Methods

			/// <summary>
			/// ValuePropertyHandler singleton
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.DependencyProperty.ValuePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.DependencyProperty.ValuePropertyHandler();

			/// <summary>
			/// Gets the Id of the Value domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must match the DomainObjectId attribute on Value.
					return global::ZalbeRia.Candle.SystemModel.DependencyProperty.ValueDomainPropertyId;
				}
			}

			/// <summary>
			/// Retrieves value of corresponding domain property. 
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <returns>Value of domain property</returns>
			public sealed override global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue GetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.valuePropertyStorage;
			}

			/// <summary>
			/// Moves value of the corresponding domain property to new location and notifies listeners about change.
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <param name="newValue">New value of domain property</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::ZalbeRia.Candle.SystemModel.Strategies.DependencyPropertyValue oldValue = this.GetValue(element);
				// The comparison uses whatever != operator DependencyPropertyValue defines.
				// Without an overload it compares references, so a different object with equal
				// contents still counts as a change and raises notifications.
				if (newValue != oldValue)
				{
					// Listeners receive the old and new objects themselves. Changing the object
					// held in storage in place, without assigning a new one, raises nothing.
					this.ValueChanging(element, oldValue, newValue);
					element.valuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion // Methods

		}

		#endregion // Value domain property handler
	}

	#endregion // DependencyProperty class

	#region ExternalPublicPort class

	/// <summary>
	/// DomainClass ZalbeRia.Candle.SystemModel.ExternalPublicPort.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("1a617e79-4024-4c06-ae58-907cf1c8b506")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class ExternalPublicPort : global::ZalbeRia.Candle.SystemModel.CandleElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ExternalPublicPort domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x1a617e79, 0x4024, 0x4c06, 0xae, 0x58, 0x90, 0x7c, 0xf1, 0xc8, 0xb5, 0x06);

		/// <summary>
		/// ExternalPublicPort Constructor. You can add initialization in OnInitialize override.
		/// </summary>
		/// <param name="store">Store where new instance is created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values</param>
		public ExternalPublicPort(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// ExternalPublicPort Constructor. You can add initialization in OnInitialize override.
		/// </summary>
		/// <param name="partition">Partition where new instance is created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values</param>
		public ExternalPublicPort(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Component port moniker domain property code
		/// <summary>
		/// ComponentPortMoniker domain property id.
		/// </summary>
		public static readonly global::System.Guid ComponentPortMonikerDomainPropertyId = new global::System.Guid(0xb059bcc7, 0x844f, 0x42bc, 0x9c, 0x66, 0xfc, 0x76, 0xe3, 0xf7, 0x88, 0x99);

		/// <summary>
		/// Storage for ComponentPortMoniker.
		/// </summary>
		private global::System.Guid componentPortMonikerPropertyStorage;

		/// <summary>
		/// ComponentPortMoniker domain property.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b059bcc7-844f-42bc-9c66-fc76e3f78899")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort/ComponentPortMoniker.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort/ComponentPortMoniker.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		internal global::System.Guid ComponentPortMoniker
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.componentPortMonikerPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Browsable(false) hides this property from the property grid. Code setting it
				// should still use this setter so the handler's notifications fire.
				global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class ComponentPortMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.ExternalPublicPort, global::System.Guid>
		{
			private ComponentPortMonikerPropertyHandler()
			{
			}
			#region Methods

			/// <summary>
			/// ComponentPortMonikerPropertyHandler singleton
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerPropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerPropertyHandler();

			/// <summary>
			/// Gets the Id of the ComponentPortMoniker domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must match the DomainObjectId attribute on ComponentPortMoniker.
					return global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerDomainPropertyId;
				}
			}

			/// <summary>
			/// Retrieves value of corresponding domain property. 
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <returns>Value of domain property</returns>
			public sealed override global::System.Guid GetValue(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.componentPortMonikerPropertyStorage;
			}

			/// <summary>
			/// Moves value of the corresponding domain property to new location and notifies listeners about change.
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <param name="newValue">New value of domain property</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element, global::System.Guid newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.Guid oldValue = this.GetValue(element);
				// Guid compares by value, so reassigning the same moniker raises no notifications.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.componentPortMonikerPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion // Methods

		}

		#endregion // Component port moniker domain property code

		#region Is in gac domain property code
		/// <summary>
		/// IsInGac domain property id.
		/// </summary>
		public static readonly global::System.Guid IsInGacDomainPropertyId = new global::System.Guid(0xf48c8e18, 0x68f3, 0x4f59, 0x9a, 0x48, 0x55, 0x3b, 0x7e, 0x1e, 0x31, 0xe1);

		/// <summary>
		/// Storage for IsInGac.
		/// </summary>
		private bool isInGacPropertyStorage;

		/// <summary>
		/// IsInGac domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f48c8e18-68f3-4f59-9a48-553b7e1e31e1")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort/IsInGac.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ExternalPublicPort/IsInGac.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public bool IsInGac
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.isInGacPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This routes through the handler so a change of the flag is reported to
				// listeners.
				global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.IsInGacPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class IsInGacPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.ExternalPublicPort, global::System.Boolean>
		{
			private IsInGacPropertyHandler()
			{
			}
			#region Methods

			/// <summary>
			/// IsInGacPropertyHandler singleton
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.IsInGacPropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.IsInGacPropertyHandler();

			/// <summary>
			/// Gets the Id of the IsInGac domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This must match the DomainObjectId attribute on IsInGac.
					return global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.IsInGacDomainPropertyId;
				}
			}

			/// <summary>
			/// Retrieves value of corresponding domain property. 
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <returns>Value of domain property</returns>
			public sealed override global::System.Boolean GetValue(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.isInGacPropertyStorage;
			}

			/// <summary>
			/// Moves value of the corresponding domain property to new location and notifies listeners about change.
			/// </summary>
			/// <param name="element">Domain model element that holds referenced domain property.</param>
			/// <param name="newValue">New value of domain property</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element, global::System.Boolean newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.Boolean oldValue = this.GetValue(element);
				// Only a real flip between true and false raises notifications.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.isInGacPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion // Methods

		}

		#endregion // Is in gac domain property code
		#region Binding code

		/// <summary>
		/// Layers linked to this port by ExternalServiceReference links.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.AbstractLayer> Clients
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A new collection is built on every read over the ExternalServiceReference links
				// where this port plays the ExternalPublicPort role. Adding or removing a layer
				// through it adds or removes such a link, so it needs an open store transaction
				// like any other model change.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.AbstractLayer>(this, global::ZalbeRia.Candle.SystemModel.ExternalServiceReference.ExternalPublicPortDomainRoleId);
			}
		}

		/// <summary>
		/// Source role of ExternalComponentHasPublicPorts link.
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalComponent Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The as cast yields null both when no ExternalComponentHasPublicPorts link exists
				// and when the linked element is not an ExternalComponent.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId) as global::ZalbeRia.Candle.SystemModel.ExternalComponent;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The port sits on the Port role of ExternalComponentHasPublicPorts, so assigning
				// this changes which component owns the port. As with any store change, it needs
				// an open transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId, value);
			}
		}

		#endregion // Binding code
		#region StrategiesOwner

		/// <summary>
		/// Strategies owner class.
		/// This function returns owner class for current domain class, regardless of how this owner is connected to target class. Strategies
		/// from owner class (using this function) are applied to current domain class.
		/// </summary>
		public override global::ZalbeRia.Candle.SystemModel.CandleElement StrategiesOwner
		{
			// Parent is read first, so the port must already be linked to its ExternalComponent.
			// With no owner, Parent is null and this throws NullReferenceException. Strategies
			// come from that component's Model, not from the component itself.
			get { return this.Parent.Model; }
		}


		/// <summary>
		/// Domain class that represents owner of strategy.
		/// </summary>
		/// <remarks>
		/// Strategies are applied to target class (current class), and to all of its children which
		/// are connected to this owner via strategied aggregation links.
		/// </remarks>
		public override global::ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			// Unlike StrategiesOwner, this returns the owning ExternalComponent itself. It yields
			// null, not an exception, when the port has no owner.
			get { return this.Parent; }
		}

		#endregion // StrategiesOwner
	}

	#endregion // ExternalPublicPort class

}
