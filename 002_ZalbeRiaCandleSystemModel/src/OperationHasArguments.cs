using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.Candle.SystemModel
{
	#region OperationHasArguments domain relationship

	/// <summary>
	/// OperationHasArguments domain relationship.
	/// </summary>
	[DescriptionResource("ZalbeRia.Candle.SystemModel.OperationHasArguments.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.OperationHasArguments.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("e2dec53b-ff9e-40c6-b5f9-d88aa211920e")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class OperationHasArguments : ElementLink
	{
	
		/// <summary>
		/// OperationHasArguments domain relationship constructor.
		/// </summary>
		public OperationHasArguments(global::ZalbeRia.Candle.SystemModel.Operation source, global::ZalbeRia.Candle.SystemModel.Argument target)
			: base(source == null ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(OperationHasArguments.OperationDomainRoleId, source), new RoleAssignment(OperationHasArguments.ArgumentDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// OperationHasArguments domain relationship constructor.
		/// </summary>
		public OperationHasArguments(Store store, params RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// OperationHasArguments domain relationship constructor.
		/// </summary>
		public OperationHasArguments(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// OperationHasArguments domain relationship constructor.
		/// </summary>
		public OperationHasArguments(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// OperationHasArguments domain relationship constructor.
		/// </summary>
		public OperationHasArguments(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#region Operation domain role

		/// <summary>
		/// Operation domain role.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.OperationHasArguments/Operation.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.OperationHasArguments/Operation.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("bd4c0b80-ae02-478f-addb-6bd49d1143c9")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Arguments", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.OperationHasArguments/Operation.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Operation Operation
		{
			[DebuggerStepThrough]
			get
			{
				// The direct cast throws if the player in this role is not an Operation. The
				// constructors taking RoleAssignment arrays do no type check of their own.
				return (global::ZalbeRia.Candle.SystemModel.Operation)DomainRoleInfo.GetRolePlayer(this, OperationHasArguments.OperationDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning another Operation moves this link to that operation. The same Argument
				// stays at the other end.
				DomainRoleInfo.SetRolePlayer(this, OperationHasArguments.OperationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the element linked to the specified element through the Arguments role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Operation GetOperation(global::ZalbeRia.Candle.SystemModel.Argument element)
		{
			// The lookup starts from the Argument end, whose multiplicity is One, so there is at
			// most one owning Operation. "as" gives null instead of throwing when the linked
			// element is not an Operation.
			return DomainRoleInfo.GetLinkedElement((ModelElement)element, OperationHasArguments.ArgumentDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Operation;
		}

		/// <summary>
		/// Sets the element linked to the specified element through the Arguments role.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetOperation(global::ZalbeRia.Candle.SystemModel.Argument element, global::ZalbeRia.Candle.SystemModel.Operation newOperation)
		{
			// This works from the Argument end, which has multiplicity One, so it replaces the
			// argument's owner rather than adding a second one.
			DomainRoleInfo.SetLinkedElement((ModelElement)element, OperationHasArguments.ArgumentDomainRoleId, newOperation);
		}

		#endregion //Operation domain role

		#region Argument domain role

		/// <summary>
		/// Argument domain role.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.OperationHasArguments/Argument.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.OperationHasArguments/Argument.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("209590a7-9846-47ef-89ea-502dba66ea58")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Operation", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.OperationHasArguments/Argument.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		public virtual global::ZalbeRia.Candle.SystemModel.Argument Argument
		{
			[DebuggerStepThrough]
			get
			{
				// The Argument role propagates delete and copy, so deleting or copying an
				// Operation also deletes or copies every argument embedded through these links.
				// The cast throws if the player is not an Argument.
				return (global::ZalbeRia.Candle.SystemModel.Argument)DomainRoleInfo.GetRolePlayer(this, OperationHasArguments.ArgumentDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, OperationHasArguments.ArgumentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of elements linked to the specified element through the Operation role.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Argument> GetArguments(global::ZalbeRia.Candle.SystemModel.Operation element)
		{
			// A new collection is built on every call, keyed on the Operation end. That role is
			// ZeroMany, so the collection may be empty, but it is never null.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Argument>(element, OperationHasArguments.OperationDomainRoleId);
		}

		#endregion //Argument domain role

		#region GetLinks methods

		/// <summary>
		/// Gets the links between <paramref name="operationInstance"/> and Arguments.
		/// </summary>
		/// <param name="operationInstance"><see cref="global::ZalbeRia.Candle.SystemModel.Operation"/> that is instance of <see cref="global::ZalbeRia.Candle.SystemModel.Operation.Arguments"/> role</param>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<OperationHasArguments> GetLinksToArguments(global::ZalbeRia.Candle.SystemModel.Operation operationInstance)
		{
			// This reads from the Operation end, so it returns one link for each argument the
			// operation embeds.
			return DomainRoleInfo.GetElementLinks<OperationHasArguments>(operationInstance, OperationHasArguments.OperationDomainRoleId);
		}

		/// <summary>
		/// Gets the link between <paramref name="argumentInstance"/> and Operation.
		/// </summary>
		/// <param name="argumentInstance"><see cref="global::ZalbeRia.Candle.SystemModel.Argument"/> that is instance of <see cref="global::ZalbeRia.Candle.SystemModel.Argument.Operation"/> role</param>
		[DebuggerStepThrough]
		public static OperationHasArguments GetLinkToOperation(global::ZalbeRia.Candle.SystemModel.Argument argumentInstance)
		{
			IList<OperationHasArguments> links = DomainRoleInfo.GetElementLinks<OperationHasArguments>(argumentInstance, OperationHasArguments.ArgumentDomainRoleId);
			// An Argument not yet embedded in any Operation has no link. It gets null instead of
			// an index into an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				// The Argument role has multiplicity One, so the first link is the only one.
				return links[0];
			}
		}

		/// <summary>
		/// Finds links between two role player instances that are instances of <see cref="global::ZalbeRia.Candle.SystemModel.Operation"/> and <see cref="global::ZalbeRia.Candle.SystemModel.Argument"/>.
		/// </summary>
		/// <param name="source">The instance of the source role player.</param>
		/// <param name="target">The instance of the target role player.</param>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<OperationHasArguments> GetLinks(global::ZalbeRia.Candle.SystemModel.Operation source, global::ZalbeRia.Candle.SystemModel.Argument target)
		{
			List<OperationHasArguments> foundLinks = new List<OperationHasArguments>();
			
			IList<OperationHasArguments> links = DomainRoleInfo.GetElementLinks<OperationHasArguments>(source, OperationHasArguments.OperationDomainRoleId);
			foreach (OperationHasArguments link in links)
			{
				// Equals is called on target, so a null target throws NullReferenceException as
				// soon as the operation has at least one link.
				if (target.Equals(link.Argument))
				{
					foundLinks.Add(link);
				}
			}
			
			// Every link of source is scanned, so the cost grows with the number of arguments.
			// With no match the result is an empty read-only list, not null.
			return foundLinks.AsReadOnly();
		}

		/// <summary>
		/// Finds the link between two role player instances that are instances of <see cref="global::ZalbeRia.Candle.SystemModel.Operation"/> and <see cref="global::ZalbeRia.Candle.SystemModel.Argument"/>.
		/// </summary>
		/// <param name="source">The instance of the source role player.</param>
		/// <param name="target">The instance of the target role player.</param>
		[DebuggerStepThrough]
		public static OperationHasArguments GetLink(global::ZalbeRia.Candle.SystemModel.Operation source, global::ZalbeRia.Candle.SystemModel.Argument target)
		{
			IList<OperationHasArguments> links = DomainRoleInfo.GetElementLinks<OperationHasArguments>(source, OperationHasArguments.OperationDomainRoleId);
			foreach (OperationHasArguments link in links)
			{
				// The same null-target rule applies here. The scan stops at the first matching
				// link.
				if (target.Equals(link.Argument))
				{
					return link;
				}
			}
		
			// Null means target is not embedded in source. The cause may be that it has no owner
			// or that it belongs to another Operation.
			return null;
		}

		#endregion //GetLinks

		#region Domain model reflection

		/// <summary>
		/// Domain Class OperationHasArguments.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xe2dec53b, 0xff9e, 0x40c6, 0xb5, 0xf9, 0xd8, 0x8a, 0xa2, 0x11, 0x92, 0xe);
		
		/// <summary>
		/// Domain Role Operation.
		/// </summary>
		public static readonly Guid OperationDomainRoleId = new Guid(0xbd4c0b80, 0xae02, 0x478f, 0xad, 0xdb, 0x6b, 0xd4, 0x9d, 0x11, 0x43, 0xc9);
		
		/// <summary>
		/// Domain Role Argument.
		/// </summary>
		public static readonly Guid ArgumentDomainRoleId = new Guid(0x209590a7, 0x9846, 0x47ef, 0x89, 0xea, 0x50, 0x2d, 0xba, 0x66, 0xea, 0x58);

		#endregion //Domain model reflection
	}
	#endregion //OperationHasArguments domain relationship
}
