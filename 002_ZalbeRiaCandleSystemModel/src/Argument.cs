using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ZalbeRia.Candle.SystemModel;
namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Describes an argument/parameter for an Operation.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Domain Specific Language (DSL) tools extension point: Argument is a DomainClass.
	/// </para>
	/// </remarks>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.Argument.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("bdf885f4-eaa5-4b73-a24b-b6624a5619b4")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.Argument.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class Argument : global::ZalbeRia.Candle.SystemModel.TypeMember, global::ZalbeRia.Candle.SystemModel.IArgument, global::ZalbeRia.Candle.SystemModel.ITypeMember
	{
		#region Constructor, domain class Id
		/// <summary>
		/// Argument domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new Guid(0xbdf885f4, 0xeaa5, 0x4b73, 0xa2, 0x4b, 0xb6, 0x62, 0x4a, 0x56, 0x19, 0xb4);

		/// <summary>
		/// Initializes a new instance of <see cref="Argument"/>.
		/// </summary>
		/// <param name="store">Store in which this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public Argument(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Argument"/>.
		/// </summary>
		/// <param name="partition">Partition where this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public Argument(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Direction domain property code
		
		/// <summary>
		/// Argument Direction domain property id.
		/// </summary>
		public static readonly global::System.Guid DirectionDomainPropertyId = new Guid(0xda18d927, 0xbac3, 0x4975, 0xa2, 0x23, 0x36, 0x1f, 0x4f, 0x0a, 0x98, 0xd8);
		
		/// <summary>
		/// Keep this initial value in step with the DefaultValue attribute below, so a new argument
		/// starts at "In" and the property grid treats "In" as the default.
		/// </summary>
		private global::ZalbeRia.Candle.SystemModel.ArgumentDirection directionPropertyStorage = ArgumentDirection.In;
		
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.Argument/Direction.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Argument/Direction.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DefaultValue(ArgumentDirection.In)]
		[DomainObjectId("da18d927-bac3-4975-a223-361f4f0a98d8")]
		public global::ZalbeRia.Candle.SystemModel.ArgumentDirection Direction
		{
			[DebuggerStepThrough]
			get
			{
				return this.directionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// The setter goes through the handler rather than the field, so the store is told
				// about the change before and after it happens.
				Argument.DirectionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		

		internal sealed class DirectionPropertyHandler : DomainPropertyValueHandler<Argument, ArgumentDirection>
		{
			private DirectionPropertyHandler()
			{
			}
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return Argument.DirectionDomainPropertyId;
				}
			}
			
			public sealed override global::ZalbeRia.Candle.SystemModel.ArgumentDirection GetValue(Argument element)
			{
				if ((object)element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.directionPropertyStorage;
			}
			
			public sealed override void SetValue(Argument element, global::ZalbeRia.Candle.SystemModel.ArgumentDirection newValue)
			{
				if ((object)element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::ZalbeRia.Candle.SystemModel.ArgumentDirection oldValue = this.GetValue(element);
				// Setting the value it already holds does nothing and raises no change
				// notification.
				if (newValue != oldValue)
				{
					// The order matters: ValueChanging runs before the field changes, ValueChanged
					// after, and both get the old and new values.
					this.ValueChanging(element, oldValue, newValue);
					element.directionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// This is the single shared handler; the private constructor prevents any other
			/// instance.
			/// </summary>
			public static readonly DirectionPropertyHandler Instance = new DirectionPropertyHandler();
		}
		#endregion
		#region Explorer Behavior code
		#region Opposite Roles

		/// <summary>
		/// Gets or sets the linked element of OperationHasArguments.Operation role.
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.Operation Operation
		{
			[DebuggerStepThrough]
			get
			{
				// This is null when the argument is not linked to an operation, or when the linked
				// element is not an Operation.
				return DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.OperationHasArguments.ArgumentDomainRoleId) as Operation;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.OperationHasArguments.ArgumentDomainRoleId, value);
			}
		}

		#endregion

		#region ICustomizableElement Members

		/// <summary>
		/// Gets the owner of element, which is the operation holding this argument.
		/// </summary>
		public override global::ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			// This is null for an argument not yet attached to an operation.
			get { return this.Operation; }
		}

		#endregion

		#region Class level copy and equals
		
		/// <summary>
		/// Copy new argument
		/// </summary>
		/// <returns>returns new argument</returns>
		internal static Argument CopyArgument(Microsoft.VisualStudio.Modeling.Store store, Argument copy)
		{
			// The copy is a new element with its own Id in the store's default partition, and it
			// is not linked to any operation. A null copy throws at the next line.
			Argument argument = new Argument(store, new Microsoft.VisualStudio.Modeling.PropertyAssignment[0]);
			argument.Name = copy.Name;
			argument.Comment = copy.Comment;
			argument.IsCollection = copy.IsCollection;
			argument.Direction = copy.Direction;
			argument.Type = copy.Type;
			return argument;
		}

		/// <summary>
		/// Compares two arguments for equality
		/// Uniqueness is argument name / type
		/// </summary>
		/// <returns>returns true or false based on equality of the objects</returns>
		public override bool Equals(object obj)
		{
			if (obj is Argument && obj != null)
			{
				Argument arg = (Argument)obj;
				// Only Name and Type are compared, so arguments that differ only in Direction,
				// Comment or IsCollection are equal.
				return (arg.Name == this.Name && arg.Type == this.Type);
			}
			// Objects that are not arguments fall back to the base comparison.
			return base.Equals(obj);
			 
		}

		/// <summary>
		/// Hashcode based on name and type
		/// </summary>
		/// <returns>returns hash code for the instance</returns>
		public override int GetHashCode()
		{
			// This uses the same two fields as Equals. A null Name or Type adds nothing to the
			// joined text, so it does not throw.
			return (this.Name + this.Type).GetHashCode();
		}
		
		#endregion
		
		/// <summary>
		/// Id of the element, exposed through ITypeMember
		/// </summary>
		global::System.Guid global::ZalbeRia.Candle.SystemModel.ITypeMember.Id
		{
			get { return base.Id; }
		}
		#endregion
	}
}
