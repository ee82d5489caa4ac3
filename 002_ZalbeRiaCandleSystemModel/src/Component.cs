using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace ZalbeRia.Candle.SystemModel
{
	#region Component domain class
	/// <summary>
	/// Describes the Component domain class.
	/// </summary>
	[DomainObjectId("c12d49a3-82f5-4bf2-bc4f-27e2f5131682")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.Component.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.Component.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract class Component : CandleElement
	{
		#region Constructor

		/// <summary>
		/// CandleDomainModel Component domain class constructor.
		/// </summary>
		/// <param name="partition">DomainModel partition where new element will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once construction is complete. If there are conditional properties on the constructed element, setting them in the property assignment list guarantees they will be available for the corresponding property changing rules.</param>
		protected Component(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region DomainClassId
		/// <summary>
		/// Domain class Component.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xc12d49a3, 0x82f5, 0x4bf2, 0xbc, 0x4f, 0x27, 0xe2, 0xf5, 0x13, 0x16, 0x82);
		#endregion
		#region Namespace domain property code

		/// <summary>
		/// Namespace domain property id.
		/// </summary>
		public static readonly Guid NamespaceDomainPropertyId = new Guid(0x53094dce, 0xee31, 0x4598, 0xab, 0xe5, 0xb7, 0x7f, 0x4d, 0xe5, 0x3c, 0xd4);

		/// <summary>
		/// Storage for Namespace
		/// </summary>
		private System.String namespacePropertyStorage = System.String.Empty;

		/// <summary>
		/// Value handler for the Namespace domain property.
		/// </summary>
		internal sealed class NamespacePropertyHandler : DomainPropertyValueHandler<Component, System.String>
		{
			#region Constructor, domain property id

			/// <summary>
			/// Private constructor for handler; enforces use of singleton pattern.
			/// </summary>
			private NamespacePropertyHandler() {}

			/// <summary>
			/// Returns the domain property id for the property handled by this class.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough]get { return Component.NamespaceDomainPropertyId; }  }
			#endregion
			/// <summary>
			/// Returns the property value from the given element. You should not call this method directly in general, since the domain model isn't guaranteed to cache the value; if you need to get the value, always use <see cref="Namespace"/>.
			/// </summary>
			/// <param name="element">Element on which the property is being requested.</param>
			/// <returns>Property value.</returns>
			public sealed override System.String GetValue(Component element)
			{
				// A null element is rejected before any field access, so callers get an
				// ArgumentNullException rather than a NullReferenceException.
				if (element == null)
					throw new System.ArgumentNullException("element");
				return element.namespacePropertyStorage;
			}

			/// <summary>
			/// Sets the property value on the given element by notifying property change listeners.
			/// You should not call this method directly in general, since the domain model is not guaranteed to cache the value;
			/// if you need to set the value, always use <see cref="Namespace"/>.
			/// </summary>
			/// <param name="element">Element on which the property is being set.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Component element, System.String newValue)
			{
				if (element == null)
					throw new System.ArgumentNullException("element");
				System.String oldValue = GetValue(element);
				// Equal strings skip both notifications, so assigning the current value raises no
				// change events and leaves the store's change tracking untouched. String
				// comparison here is by value, not by reference.
				if (newValue != oldValue)
				{
					// The order is required: listeners see the old value still stored during
					// ValueChanging, and only see the new value once ValueChanged fires after the
					// field is written.
					ValueChanging(element, oldValue, newValue);
					// The field is written only through this handler, so every change made through
					// the property goes through the notifications around it. A null value is
					// stored as given; only the initial value is the empty string.
					element.namespacePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Singleton instance of the handler.
			/// </summary>
			public static readonly NamespacePropertyHandler Instance = new NamespacePropertyHandler();
		}
		#endregion
		#region Namespace domain property methods

		/// <summary>
		/// Namespace domain property getter.
		/// </summary>
        [DomainObjectId("53094dce-ee31-4598-abe5-b77f4de53cd4")]
        [DescriptionResource("ZalbeRia.Candle.SystemModel.Component/Namespace.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Component/Namespace.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        public System.String Namespace
		{
			[DebuggerStepThrough]
			get
			{
				// Reads bypass the handler and return the field directly; GetValue gives the same
				// result but also checks for a null element.
				return this.namespacePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Writes are routed through the singleton handler rather than assigning the field
				// directly, so the modeling store is notified of the change.
				Component.NamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
        #region Relationship methods

        /// <summary>
        /// ModelRootHasComponent relationship getter and setter.
        /// </summary>
        public virtual CandleModel Model
        {
            [DebuggerStepThrough]
            get
            {
                // The element on the other side of the ModelRootHasComponent link is cast with
                // "as", so this returns null both when no link exists and when the linked element
                // is not a CandleModel.
                return DomainRoleInfo.GetLinkedElement(this, ModelRootHasComponent.ComponentDomainRoleId) as CandleModel;
            }
            [DebuggerStepThrough]
            set
            {
                // Assigning goes through the relationship, so the change is made as a link in the
                // store rather than held in a field on this element.
                DomainRoleInfo.SetLinkedElement(this, ModelRootHasComponent.ComponentDomainRoleId, value);
            }
        }
        #endregion
        #region IStrategy and IRequiresStrategy implementation
        /// <summary>
		/// Returns the <see cref="CandleElement"/> instance with which the strategy is associated.
		/// </summary>
		public override CandleElement StrategiesOwner
		{
			// This always returns the current instance.
			get
			{
                // A component is its own strategies owner, so strategies are looked up on the
                // component itself.
                return this;
			}
		}

		/// <summary>
		/// Returns the root ICustomizableElement.
		/// </summary>
		public override ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			get
			{
                // The customization owner is the owning model, so this is null while the component
                // is not linked to a CandleModel.
                return this.Model;
			}
		}
		#endregion
	}
	#endregion
}
