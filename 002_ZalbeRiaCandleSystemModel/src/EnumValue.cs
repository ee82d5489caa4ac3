namespace ZalbeRia.Candle.SystemModel
{
	#region EnumValue
	/// <summary>
	/// Domain class EnumValue.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d6fc8577-845b-4904-92a6-bde2e971e8c3")]
	public class EnumValue : global::ZalbeRia.Candle.SystemModel.TypeMember, global::ZalbeRia.Candle.SystemModel.ITypeMember
	{
		#region Constructor, domain class Id

		/// <summary>
		/// EnumValue domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd6fc8577,0x845b,0x4904,0x92,0xa6,0xbd,0xe2,0xe9,0x71,0xe8,0xc3);

		/// <summary>
		/// Initializes a new instance of <see cref="EnumValue"/>.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EnumValue(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="EnumValue"/>.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public EnumValue(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Domain Properties

		#region Value

		/// <summary>
		/// Value domain property Id.
		/// </summary>
		public static readonly global::System.Guid ValueDomainPropertyId = new global::System.Guid(0x65970471,0x93cb,0x4459,0x81,0x1d,0xaa,0x0f,0xb9,0xfb,0xbb,0x98);

		#region ValuePropertyHandler
		/// <summary>
		/// One handler serves every EnumValue; it holds no per-element state and reads and writes
		/// the element's own field.
		/// </summary>
		internal sealed class ValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.EnumValue, int>
		{
			/// <summary>
			/// Private so that Instance is the only handler created.
			/// </summary>
			private ValuePropertyHandler()
			{
			}

			public static readonly ValuePropertyHandler Instance = new ValuePropertyHandler();

			/// <summary>
			/// Gets the Id of the domain property this handler is meant for.
			/// </summary>
			/// <value>Value domain property Id.</value>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return  global::ZalbeRia.Candle.SystemModel.EnumValue.ValueDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the Value domain property value for the specified domain element.
			/// </summary>
			/// <param name="element">Element for which to get value.</param>
			/// <returns>Value specific value.</returns>
			public sealed override int GetValue(global::ZalbeRia.Candle.SystemModel.EnumValue element)
			{
				// Rejects null before the field access, so the failure is an ArgumentNullException
				// naming the parameter.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.valuePropertyStorage;
			}

			/// <summary>
			/// Sets the Value domain property value for the specified domain element.
			/// </summary>
			/// <param name="element">Element on which to set value.</param>
			/// <param name="newValue">New Value domain property value.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.EnumValue element, int newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}

				// The old value is read through GetValue so the comparison and the change events
				// use the stored value.
				int oldValue = GetValue(element);
				// Assigning the current value is a no-op, so an unchanged value raises no change
				// events.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the field is written and ValueChanged after, so
					// listeners see the old value first and then the new one; moving the
					// assignment outside this pair would break that order.
					ValueChanging(element, oldValue, newValue);
					element.valuePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		/// <summary>
		/// Defaults to 0. Together with HasValue, which defaults to false, this lets a value of 0
		/// that was never set explicitly be told apart from an explicit 0.
		/// </summary>
		private int valuePropertyStorage;

		/// <summary>
		/// Storage for domain property Value.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue/Value.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue/Value.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("65970471-93cb-4459-811d-aa0fb9fbbb98")]
		public int Value
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads need no notification, so the field is returned directly.
				return this.valuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the shared handler so the modeling store is told of the
				// change; writing valuePropertyStorage directly would skip those notifications.
				ValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region HasValue

		/// <summary>
		/// HasValue domain property Id.
		/// </summary>
		public static readonly global::System.Guid HasValueDomainPropertyId = new global::System.Guid(0x187918d5,0x6e6a,0x460a,0x86,0x9b,0x07,0xff,0x4d,0x04,0xbb,0x85);

		#region HasValuePropertyHandler
		internal sealed class HasValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.EnumValue, bool>
		{
			private HasValuePropertyHandler()
			{
			}

			public static readonly HasValuePropertyHandler Instance = new HasValuePropertyHandler();

			/// <summary>
			/// Gets the Id of the domain property this handler is meant for.
			/// </summary>
			/// <value>HasValue domain property Id.</value>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return  global::ZalbeRia.Candle.SystemModel.EnumValue.HasValueDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the HasValue domain property value for the specified domain element.
			/// </summary>
			/// <param name="element">Element for which to get value.</param>
			/// <returns>HasValue specific value.</returns>
			public sealed override bool GetValue(global::ZalbeRia.Candle.SystemModel.EnumValue element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.hasValuePropertyStorage;
			}

			/// <summary>
			/// Sets the HasValue domain property value for the specified domain element.
			/// </summary>
			/// <param name="element">Element on which to set value.</param>
			/// <param name="newValue">New HasValue domain property value.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.EnumValue element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}

				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// Same order as for Value: notify changing, write the field, then notify
					// changed.
					ValueChanging(element, oldValue, newValue);
					element.hasValuePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		private bool hasValuePropertyStorage;

		/// <summary>
		/// Storage for domain property HasValue.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue/HasValue.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumValue/HasValue.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("187918d5-6e6a-460a-869b-07ff4d04bb85")]
		public bool HasValue
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.hasValuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through the handler for the same reason as Value: a direct field write
				// would raise no change notifications.
				HasValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#endregion

		#region Constructed paths
		/// <summary>The 'Parent' path from EnumValue to Enumeration.</summary>
		public virtual global::ZalbeRia.Candle.SystemModel.Enumeration Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Follows the EnumHasValues link from the Value role. This yields null when no
				// link exists or when the linked element is not an Enumeration.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.EnumHasValues.ValueDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Enumeration;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces whatever EnumHasValues link this value has at the Value role with one
				// to the given enumeration.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.EnumHasValues.ValueDomainRoleId, value);
			}
		}
		#endregion

		/// <summary>
		/// Returns the element to which the current element is attached (Parent).
		/// </summary>
		public override global::ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			// Null whenever Parent is null, so callers must handle an unattached value.
			get { return this.Parent; }
		}

		/// <summary>
		/// Layer to which the current member belongs to.
		/// </summary>
		public global::ZalbeRia.Candle.SystemModel.DataLayer DataLayer
		{
			get
			{
				// Assumes the value is linked to an enumeration whose Package is set; a detached
				// value has a null Parent and throws here instead of returning null.
				return Parent.Package.Layer;
			}
		}

		#region ITypeMember Members

		/// <summary>
		/// Explicit implementation that exposes the element's store Id through ITypeMember.
		/// </summary>
		global::System.Guid ITypeMember.Id
		{
			get { return base.Id; }
		}
		#endregion
	}
	#endregion
}
