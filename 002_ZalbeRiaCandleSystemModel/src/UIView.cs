/*
 * Defines a model element kept in a Visual Studio Modeling store, with one string Description
 * property, a link to its parent Scenario, and two views over Action links to other UIView
 * elements. Writes to Description go through a single shared handler, which raises change
 * notifications around the field write only when the value actually changes. Customization lookups
 * are handed on to the linked Scenario, so they need that link to exist. The Store constructor
 * passes the store's DefaultPartition, or null when the store is null, to the Partition
 * constructor.
 */
#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	#region UIView domain class

	/// <summary>
	/// UIView domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("736c084d-6f53-4bb2-b8b4-361e786106dc")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.UIView.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.UIView.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class UIView : CandleElement
	{
		#region Constructor

		/// <summary>
		/// UIView domain class constructor.
		/// </summary>
		public UIView(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// UIView domain class constructor.
		/// </summary>
		public UIView(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Domain properties

		#region DescriptionDomainProperty

		/// <summary>
		/// DomainProperty Id for Description.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0xd8f9d919, 0xd472, 0x4cec, 0x88, 0x16, 0x8f, 0xf8, 0x2c, 0xcd, 0x08, 0x97);

		/// <summary>
		/// Storage for Description.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// DomainProperty ValueHandler for Description.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<UIView, string>
		{
			/// <summary>
			/// DependencyProperty constructor.
			/// </summary>
			private DescriptionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Gets associated DomainProperty id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// DebuggerStepThrough makes the debugger step over this trivial accessor instead
				// of stopping in it.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return DescriptionDomainPropertyId; }
			}

			/// <summary>
			/// Gets value of the Description property.
			/// </summary>
			public sealed override string GetValue(UIView element)
			{
				// Null is rejected up front, so the field access below never fails with a
				// NullReferenceException.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Reads the backing field directly, so the value starts as string.Empty until
				// something is assigned.
				return element.descriptionPropertyStorage;
			}

			/// <summary>
			/// Sets value of the Description property.
			/// </summary>
			public sealed override void SetValue(UIView element, string newValue)
			{
				// As in GetValue, a null element is rejected before any state is touched.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The old value is read through GetValue so that it comes from the same field the
				// write below replaces.
				string oldValue = GetValue(element);
				// String inequality compares contents, so assigning "abc" over "abc" raises no
				// events, while null over the initial string.Empty counts as a change and does.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the write and ValueChanged after it, and both get
					// the old and new values, so listeners see the state on each side of the
					// change.
					ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// The constructor is private, so this is the only instance, and every Description
			/// write goes through it.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}

		#endregion

		#region Description

		/// <summary>
		/// Description DomainProperty.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("d8f9d919-d472-4cec-8816-8ff82ccd0897")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.UIView/Description.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.UIView/Description.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public string Description
		{
			// The getter reads the field directly and skips the handler, since reads need no
			// notification.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return this.descriptionPropertyStorage; }
			// The setter goes through the handler so that the change check and notifications
			// always apply.
			[global::System.Diagnostics.DebuggerStepThrough]
			set { global::ZalbeRia.Candle.SystemModel.UIView.DescriptionPropertyHandler.Instance.SetValue(this, value); }
		}

		#endregion

		#endregion

		#region Domain relationships

		#region ScenarioHasUIView

		/// <summary>
		/// Returns Scenario for the UIView instance.
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.Scenario Scenario
		{
			// The lookup uses the view's role in ScenarioHasUIView, and the as-cast yields null
			// when no link exists or the linked element is not a Scenario.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Scenario; }
			// Sets the link through the same role id that the getter reads.
			[global::System.Diagnostics.DebuggerStepThrough]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId, value); }
		}

		#endregion

		#region Action

		/// <summary>
		/// Returns TargetModal collection that contains current instance.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView> ViewTargets
		{
			// This view plays the ViewSource role of Action, so the collection holds the elements
			// at the target end, and a new collection object is built on each read.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView>(this, global::ZalbeRia.Candle.SystemModel.Action.ViewSourceDomainRoleId); }
		}

		/// <summary>
		/// Returns SourceModal collection that current instance is connected to.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView> ViewSources
		{
			// The mirror of ViewTargets: this view plays the ViewTarget role, so the collection
			// holds the views at the source end of its Action links.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView>(this, global::ZalbeRia.Candle.SystemModel.Action.ViewTargetDomainRoleId); }
		}

		#endregion

		#endregion

		#region ICustomizableElement Implementation

		/// <summary>
		/// Returns customization strategies owner.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="ICustomizableElement design.")]
		public override global::ZalbeRia.Candle.SystemModel.CandleElement StrategiesOwner
		{
			get
			{
				// The strategies owner is taken from the parent Scenario, so a view with no
				// Scenario linked throws a NullReferenceException here.
				return this.Scenario.StrategiesOwner;
			}
		}

		/// <summary>
		/// Returns model element that points to the strategy.
		/// </summary>
		public override global::ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			get
			{
				// The parent Scenario is returned as the customizable owner; this is null when no
				// Scenario is linked.
				return this.Scenario;
			}
		}

		#endregion

		#region Domain class Id

		/// <summary>
		/// UIView domain class Id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0x736c084d, 0x6f53, 0x4bb2, 0xb8, 0xb4, 0x36, 0x1e, 0x78, 0x61, 0x06, 0xdc);

		#endregion
	}

	#endregion
}
#pragma warning restore 1591
