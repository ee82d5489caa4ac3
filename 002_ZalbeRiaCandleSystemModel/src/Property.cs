using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Web.Services.Description;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using ZalbeRia.Candle.SystemModel.Strategies; 

namespace ZalbeRia.Candle.SystemModel
{
	#region Property

	/// <summary>
	/// Property model element
	/// </summary>
    [CLSCompliant(true)]
	[DomainObjectId("92882263-7649-4baa-8f1d-842cf24cb01f")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.Property.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class Property : TypeMember,ITypeMember
	{
		#region Constructor, domain properties and domain roles

		/// <summary>
		/// Property domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x92882263, 0x7649, 0x4baa, 0x8f, 0x1d, 0x84, 0x2c, 0xf2, 0x4c, 0xb0, 0x1f);

		/// <summary>
		/// Domain Property NullableDomainPropertyId.
		/// </summary>
		public static readonly Guid NullableDomainPropertyId = new Guid(0xea5772d7, 0x9741, 0x4664, 0xb5, 0x60, 0x6e, 0x88, 0xc7, 0x46, 0x21, 0x16);
		/// <summary>
		/// Domain Property IsPrimaryKeyDomainPropertyId.
		/// </summary>
		public static readonly Guid IsPrimaryKeyDomainPropertyId = new Guid(0x6dcd9728, 0xb97e, 0x4df0, 0x8b, 0xeb, 0xfd, 0x53, 0x7b, 0x27, 0xd8, 0xdc);
		/// <summary>
		/// Domain Property CustomAttributesDomainPropertyId.
		/// </summary>
		public static readonly Guid CustomAttributesDomainPropertyId = new Guid(0x31bed629, 0x453c, 0x4ee6, 0x81, 0x12, 0x7b, 0x71, 0x47, 0x43, 0xc5, 0x97);
		/// <summary>
		/// Domain Property ColumnNameDomainPropertyId.
		/// </summary>
		public static readonly Guid ColumnNameDomainPropertyId = new Guid(0xfeea976f, 0xfc57, 0x461c, 0x8c, 0x67, 0x21, 0x4d, 0xfa, 0xf4, 0xd7, 0xd5);
		/// <summary>
		/// Domain Property ServerTypeDomainPropertyId.
		/// </summary>
		public static readonly Guid ServerTypeDomainPropertyId = new Guid(0xb79d18ba, 0x3c36, 0x4d20, 0xbc, 0x75, 0x9b, 0x7c, 0xf1, 0xd6, 0x99, 0x5d);
		/// <summary>
		/// Domain Property IsAutoIncrementDomainPropertyId.
		/// </summary>
		public static readonly Guid IsAutoIncrementDomainPropertyId = new Guid(0xa717e595, 0x7c54, 0x42ff, 0xa5, 0x09, 0x0c, 0x91, 0x51, 0x1b, 0xec, 0x02);

		/// <summary>
		/// These fields are the only storage for the domain properties; the public setters route
		/// through the handlers so that the store sees each change.
		/// </summary>
		private bool nullablePropertyStorage;
		private bool isPrimaryKeyPropertyStorage;
		private bool isAutoIncrementPropertyStorage;
		/// <summary>
		/// The string properties start as empty, not null, so readers can compare or concatenate
		/// them without a null check.
		/// </summary>
		private string customAttributesPropertyStorage = string.Empty;
		private string columnNamePropertyStorage = string.Empty;
		private string serverTypePropertyStorage = string.Empty;

		/// <summary>
		/// Property constructor
		/// </summary>
		/// <param name="partition">Partition where new instance should be created.</param>
		/// <param name="propertyAssignments">New instance property value assignments.</param>
		public Property(Partition partition, params PropertyAssignment[] propertyAssignments)
			: 
			base(partition, propertyAssignments)
		{
		}
		/// <summary>
		/// Property constructor
		/// </summary>
		/// <param name="store">Store where new instance should be created.</param>
		/// <param name="propertyAssignments">New instance property value assignments.</param>
		public Property(Store store, params PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		#region Domain properties
		#region NullableDomainProperty

		/// <summary>
		/// DomainProperty NullableDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/Nullable.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/Nullable.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("ea5772d7-9741-4664-b560-6e88c7462116")]
		public bool Nullable
		{
			get
			{ 
				return this.nullablePropertyStorage;
			}
			set
			{
				// This goes through the handler instead of writing the field, so ValueChanging and
				// ValueChanged are raised. The getter reads the field directly.
				NullablePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region IsPrimaryKeyDomainProperty

		/// <summary>
		/// DomainProperty IsPrimaryKeyDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/IsPrimaryKey.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/IsPrimaryKey.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("6dcd9728-b97e-4df0-8beb-fd537b27d8dc")]
		public bool IsPrimaryKey
		{
			get
			{ 
				return this.isPrimaryKeyPropertyStorage;
			}
			set
			{
				// This goes through the handler so that a change to the primary-key flag raises
				// the change events.
				IsPrimaryKeyPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region CustomAttributesDomainProperty

		/// <summary>
		/// DomainProperty CustomAttributesDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/CustomAttributes.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/CustomAttributes.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("31bed629-453c-4ee6-8112-7b714743c597")]
		public string CustomAttributes
		{
			get
			{ 
				return this.customAttributesPropertyStorage;
			}
			set
			{
				// This goes through the handler; a null value is stored as it is, because the
				// handler only compares it with the old value.
				CustomAttributesPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region ColumnNameDomainProperty

		/// <summary>
		/// DomainProperty ColumnNameDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/ColumnName.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/ColumnName.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("feea976f-fc57-461c-8c67-214dfaf4d7d5")]
		public string ColumnName
		{
			get
			{ 
				return this.columnNamePropertyStorage;
			}
			set
			{
				// This goes through the handler, so assigning the current value again has no
				// effect and raises no events.
				ColumnNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region ServerTypeDomainProperty

		/// <summary>
		/// DomainProperty ServerTypeDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/ServerType.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/ServerType.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b79d18ba-3c36-4d20-bc75-9b7cf1d6995d")]
		public string ServerType
		{
			get
			{ 
				return this.serverTypePropertyStorage;
			}
			set
			{
				// This goes through the handler, so ValueChanging fires before the field changes
				// and ValueChanged fires after it.
				ServerTypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region IsAutoIncrementDomainProperty

		/// <summary>
		/// DomainProperty IsAutoIncrementDomainPropertyId.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Property/IsAutoIncrement.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Property/IsAutoIncrement.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("a717e595-7c54-42ff-a509-0c91511bec02")]
		public bool IsAutoIncrement
		{
			get
			{ 
				return this.isAutoIncrementPropertyStorage;
			}
			set
			{
				// This goes through the handler so that a change to the auto-increment flag raises
				// the change events.
				IsAutoIncrementPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#endregion

		#region Domain Roles
		/// <summary>
		/// RoleAware is EntityHasProperties.Parent
		/// DomainRole is EntityHasProperties.Properties
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.Entity Parent
		{
			[DebuggerStepThrough]
			get
			{
				// Null when the property is not linked to an entity; DataLayer and IsForeignKey
				// dereference Parent without a check.
				return DomainRoleInfo.GetLinkedElement(this, EntityHasProperties.PropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Entity;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, EntityHasProperties.PropertyDomainRoleId, value);
			}
		}
		#endregion
		#endregion

		#region DomainPropertyHandler Classes

		#region NullablePropertyHandler

		/// <summary>
		/// Provides a singleton handler for the NullablePropertyHandler domain property type.
		/// </summary>
		internal sealed class NullablePropertyHandler : DomainPropertyValueHandler<Property, bool>
		{
			#region Constructor

			/// <summary>
			/// NullablePropertyHandler singleton constructor.
			/// </summary>
			NullablePropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return NullableDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the NullablePropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override bool GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.nullablePropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the NullablePropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, bool newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				// The events are raised only when the value really changes, so setting the same
				// value again does nothing.
				if (newValue != oldValue)
				{
					// The order is fixed: ValueChanging first, then the field is written, then
					// ValueChanged, so listeners see the old value before the change and the new
					// value after it.
					this.ValueChanging(element, oldValue, newValue);
					element.nullablePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly NullablePropertyHandler Instance = new NullablePropertyHandler(); 
			#endregion
		}
		#endregion // NullablePropertyHandler

		#region IsPrimaryKeyPropertyHandler

		/// <summary>
		/// Provides a singleton handler for the IsPrimaryKeyPropertyHandler domain property type.
		/// </summary>
		internal sealed class IsPrimaryKeyPropertyHandler : DomainPropertyValueHandler<Property, bool>
		{
			#region Constructor

			/// <summary>
			/// IsPrimaryKeyPropertyHandler singleton constructor.
			/// </summary>
			IsPrimaryKeyPropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return IsPrimaryKeyDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the IsPrimaryKeyPropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override bool GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.isPrimaryKeyPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the IsPrimaryKeyPropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, bool newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// The events surround the write in the same order as the other handlers.
					this.ValueChanging(element, oldValue, newValue);
					element.isPrimaryKeyPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly IsPrimaryKeyPropertyHandler Instance = new IsPrimaryKeyPropertyHandler(); 
			#endregion
		}
		#endregion // IsPrimaryKeyPropertyHandler

		#region CustomAttributesPropertyHandler

		/// <summary>
		/// Provides a singleton handler for the CustomAttributesPropertyHandler domain property type.
		/// </summary>
		internal sealed class CustomAttributesPropertyHandler : DomainPropertyValueHandler<Property, string>
		{
			#region Constructor

			/// <summary>
			/// CustomAttributesPropertyHandler singleton constructor.
			/// </summary>
			CustomAttributesPropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return CustomAttributesDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the CustomAttributesPropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override string GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.customAttributesPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the CustomAttributesPropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, string newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// String comparison with != is by value, so an equal string that is a different
				// instance does not count as a change. Changing from null to empty does count as a
				// change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.customAttributesPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly CustomAttributesPropertyHandler Instance = new CustomAttributesPropertyHandler(); 
			#endregion
		}
		#endregion // CustomAttributesPropertyHandler

		#region ColumnNamePropertyHandler

		/// <summary>
		/// Provides a singleton handler for the ColumnNamePropertyHandler domain property type.
		/// </summary>
		internal sealed class ColumnNamePropertyHandler : DomainPropertyValueHandler<Property, string>
		{
			#region Constructor

			/// <summary>
			/// ColumnNamePropertyHandler singleton constructor.
			/// </summary>
			ColumnNamePropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return ColumnNameDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the ColumnNamePropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override string GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.columnNamePropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the ColumnNamePropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, string newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// A different string with equal content is treated as no change, and no events are
				// raised.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.columnNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly ColumnNamePropertyHandler Instance = new ColumnNamePropertyHandler(); 
			#endregion
		}
		#endregion // ColumnNamePropertyHandler

		#region ServerTypePropertyHandler

		/// <summary>
		/// Provides a singleton handler for the ServerTypePropertyHandler domain property type.
		/// </summary>
		internal sealed class ServerTypePropertyHandler : DomainPropertyValueHandler<Property, string>
		{
			#region Constructor

			/// <summary>
			/// ServerTypePropertyHandler singleton constructor.
			/// </summary>
			ServerTypePropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return ServerTypeDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the ServerTypePropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override string GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.serverTypePropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the ServerTypePropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, string newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// The comparison is by value, so only a change in content raises the events.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.serverTypePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly ServerTypePropertyHandler Instance = new ServerTypePropertyHandler(); 
			#endregion
		}
		#endregion // ServerTypePropertyHandler

		#region IsAutoIncrementPropertyHandler

		/// <summary>
		/// Provides a singleton handler for the IsAutoIncrementPropertyHandler domain property type.
		/// </summary>
		internal sealed class IsAutoIncrementPropertyHandler : DomainPropertyValueHandler<Property, bool>
		{
			#region Constructor

			/// <summary>
			/// IsAutoIncrementPropertyHandler singleton constructor.
			/// </summary>
			IsAutoIncrementPropertyHandler()
			{
			}
			#endregion

			#region Methods
			/// <summary>
			/// Gets the DomainPropertyId.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get {return IsAutoIncrementDomainPropertyId;} }

			/// <summary>
			/// Gets the value of the property.
			/// This method gets call when the value of the IsAutoIncrementPropertyHandler domain property is queried.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			public sealed override bool GetValue(Property element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.isAutoIncrementPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property.
			/// This method gets called when the value of the IsAutoIncrementPropertyHandler domain property is modified.
			/// </summary>
			/// <param name="element">Element to which the domain property belongs to.</param>
			/// <param name="newValue">New value of the property.</param>
			public sealed override void SetValue(Property element, bool newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				bool oldValue = GetValue(element);
				// Setting the flag to the value it already has raises no events.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.isAutoIncrementPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion

			#region Singleton Property
			/// <summary>
			/// Singleton instance property.
			/// </summary>
			public static readonly IsAutoIncrementPropertyHandler Instance = new IsAutoIncrementPropertyHandler(); 
			#endregion
		}
		#endregion // IsAutoIncrementPropertyHandler
		
		#endregion

		#region overridee

		/// <summary>
		/// References the parent of the current element.
		/// </summary>
		public override ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner { get { return this.Parent; } }

		/// <summary>
		/// Returns the layer the current element belongs to.
		/// </summary>
		public DataLayer DataLayer { get {
			return Parent.DataLayer; 
		} }

		/// <summary>
		/// Returns the name of the type.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
		
		/// <summary>
		/// Checks whether the current property is a ForeignKey
		/// </summary>
		public bool IsForeignKey { get {
			// Each outgoing association of the parent entity is searched for a foreign key whose
			// Column is this very Property instance, compared by reference. The result is false
			// when there are no associations.
			foreach (Association association in Association.GetLinksToTargets(this.Parent))
            {
                foreach (ForeignKey fk in association.ForeignKeys)
                {
                    if (fk.Column == this)
                    {                                              
						// The search stops at the first match, so the same property appearing
						// under several associations costs nothing extra.
						return true;
                    }
                }
            }
            return false;
		} }

		Guid ITypeMember.Id
		{
			// This explicitly exposes the model element's own Id through ITypeMember.
			get { return this.Id; }
		}
		#endregion  
	}
	#endregion // Property
}
