using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.Candle.SystemModel
{
	#region PackageHasTypes domain relationship

	/// <summary>
	/// PackageHasTypes domain relationship.
	/// </summary>
	[DescriptionResource("ZalbeRia.Candle.SystemModel.PackageHasTypes.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.PackageHasTypes.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c265691f-17f8-426f-8cc3-44b9450ec544")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class PackageHasTypes : ElementLink
	{
	
		/// <summary>
		/// PackageHasTypes domain relationship constructor.
		/// </summary>
		public PackageHasTypes(global::ZalbeRia.Candle.SystemModel.Package source, global::ZalbeRia.Candle.SystemModel.DataType target)
			: base(source == null ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(PackageHasTypes.PackageDomainRoleId, source), new RoleAssignment(PackageHasTypes.TypeModelDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// PackageHasTypes domain relationship constructor.
		/// </summary>
		public PackageHasTypes(Store store, params RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// PackageHasTypes domain relationship constructor.
		/// </summary>
		public PackageHasTypes(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// PackageHasTypes domain relationship constructor.
		/// </summary>
		public PackageHasTypes(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// PackageHasTypes domain relationship constructor.
		/// </summary>
		public PackageHasTypes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#region Package domain role

		/// <summary>
		/// Package domain role.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.PackageHasTypes/Package.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.PackageHasTypes/Package.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9b148f6f-b75e-41ae-ab1e-714f0989f631")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Types", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.PackageHasTypes/Package.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Package Package
		{
			[DebuggerStepThrough]
			get
			{
				// The direct cast throws if the player in this role is not a Package. The
				// constructors taking RoleAssignment arrays do no type check of their own.
				return (global::ZalbeRia.Candle.SystemModel.Package)DomainRoleInfo.GetRolePlayer(this, PackageHasTypes.PackageDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning another Package moves this link to that package. The same DataType
				// stays at the other end.
				DomainRoleInfo.SetRolePlayer(this, PackageHasTypes.PackageDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the element linked to the specified element through the Types role.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Package GetPackage(global::ZalbeRia.Candle.SystemModel.DataType element)
		{
			// The lookup starts from the TypeModel end, whose multiplicity is One, so a DataType
			// has at most one owning Package. "as" gives null rather than throwing when the linked
			// element is not a Package.
			return DomainRoleInfo.GetLinkedElement((ModelElement)element, PackageHasTypes.TypeModelDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Package;
		}

		/// <summary>
		/// Sets the element linked to the specified element through the Types role.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetPackage(global::ZalbeRia.Candle.SystemModel.DataType element, global::ZalbeRia.Candle.SystemModel.Package newPackage)
		{
			// This works from the TypeModel end, which has multiplicity One, so it re-parents the
			// data type instead of giving it a second package.
			DomainRoleInfo.SetLinkedElement((ModelElement)element, PackageHasTypes.TypeModelDomainRoleId, newPackage);
		}

		#endregion //Package domain role

		#region TypeModel domain role

		/// <summary>
		/// TypeModel domain role.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.PackageHasTypes/TypeModel.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.PackageHasTypes/TypeModel.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("5894c39a-60f6-4d7f-8fdb-fbc5e2261eb7")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Package", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.PackageHasTypes/TypeModel.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		public virtual global::ZalbeRia.Candle.SystemModel.DataType TypeModel
		{
			[DebuggerStepThrough]
			get
			{
				// The TypeModel role propagates delete and copy, so deleting or copying a Package
				// also deletes or copies every DataType it embeds. The cast throws if the player
				// is not a DataType.
				return (global::ZalbeRia.Candle.SystemModel.DataType)DomainRoleInfo.GetRolePlayer(this, PackageHasTypes.TypeModelDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, PackageHasTypes.TypeModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of elements linked to the specified element through the Package role.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DataType> GetTypes(global::ZalbeRia.Candle.SystemModel.Package element)
		{
			// A new collection is built on every call, keyed on the Package end. That role is
			// ZeroMany, so the collection may be empty, but it is never null.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DataType>(element, PackageHasTypes.PackageDomainRoleId);
		}

		#endregion //TypeModel domain role

		#region GetLinks methods

		/// <summary>
		/// Gets the links between <paramref name="packageInstance"/> and Types.
		/// </summary>
		/// <param name="packageInstance"><see cref="global::ZalbeRia.Candle.SystemModel.Package"/> that is instance of <see cref="global::ZalbeRia.Candle.SystemModel.Package.Types"/> role</param>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<PackageHasTypes> GetLinksToTypes(global::ZalbeRia.Candle.SystemModel.Package packageInstance)
		{
			// This reads from the Package end, so it returns one link for each DataType the
			// package embeds.
			return DomainRoleInfo.GetElementLinks<PackageHasTypes>(packageInstance, PackageHasTypes.PackageDomainRoleId);
		}

		/// <summary>
		/// Gets the link between <paramref name="typeModelInstance"/> and Package.
		/// </summary>
		/// <param name="typeModelInstance"><see cref="global::ZalbeRia.Candle.SystemModel.DataType"/> that is instance of <see cref="global::ZalbeRia.Candle.SystemModel.DataType.Package"/> role</param>
		[DebuggerStepThrough]
		public static PackageHasTypes GetLinkToPackage(global::ZalbeRia.Candle.SystemModel.DataType typeModelInstance)
		{
			IList<PackageHasTypes> links = DomainRoleInfo.GetElementLinks<PackageHasTypes>(typeModelInstance, PackageHasTypes.TypeModelDomainRoleId);
			// A DataType not yet placed in any Package has no link. It gets null instead of an
			// index into an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			else
			{
				// The TypeModel role has multiplicity One, so the first link is the only one.
				return links[0];
			}
		}

		/// <summary>
		/// Finds links between two role player instances that are instances of <see cref="global::ZalbeRia.Candle.SystemModel.Package"/> and <see cref="global::ZalbeRia.Candle.SystemModel.DataType"/>.
		/// </summary>
		/// <param name="source">The instance of the source role player.</param>
		/// <param name="target">The instance of the target role player.</param>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<PackageHasTypes> GetLinks(global::ZalbeRia.Candle.SystemModel.Package source, global::ZalbeRia.Candle.SystemModel.DataType target)
		{
			List<PackageHasTypes> foundLinks = new List<PackageHasTypes>();
			
			IList<PackageHasTypes> links = DomainRoleInfo.GetElementLinks<PackageHasTypes>(source, PackageHasTypes.PackageDomainRoleId);
			foreach (PackageHasTypes link in links)
			{
				// Equals is called on target, so a null target throws NullReferenceException once
				// the package has any link.
				if (target.Equals(link.TypeModel))
				{
					foundLinks.Add(link);
				}
			}
			
			// Every link of source is scanned, so the cost grows with the number of types in the
			// package. With no match the result is an empty read-only list, not null.
			return foundLinks.AsReadOnly();
		}

		/// <summary>
		/// Finds the link between two role player instances that are instances of <see cref="global::ZalbeRia.Candle.SystemModel.Package"/> and <see cref="global::ZalbeRia.Candle.SystemModel.DataType"/>.
		/// </summary>
		/// <param name="source">The instance of the source role player.</param>
		/// <param name="target">The instance of the target role player.</param>
		[DebuggerStepThrough]
		public static PackageHasTypes GetLink(global::ZalbeRia.Candle.SystemModel.Package source, global::ZalbeRia.Candle.SystemModel.DataType target)
		{
			IList<PackageHasTypes> links = DomainRoleInfo.GetElementLinks<PackageHasTypes>(source, PackageHasTypes.PackageDomainRoleId);
			foreach (PackageHasTypes link in links)
			{
				// The same null-target rule applies. The scan ends at the first link whose
				// TypeModel equals target.
				if (target.Equals(link.TypeModel))
				{
					return link;
				}
			}
		
			// Null means target is not embedded in source, either because it has no package or
			// because it belongs to a different one.
			return null;
		}

		#endregion //GetLinks

		#region Domain model reflection

		/// <summary>
		/// Domain Class PackageHasTypes.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xc265691f, 0x17f8, 0x426f, 0x8c, 0xc3, 0x44, 0xb9, 0x45, 0xe, 0xc5, 0x44);
		
		/// <summary>
		/// Domain Role Package.
		/// </summary>
		public static readonly Guid PackageDomainRoleId = new Guid(0x9b148f6f, 0xb75e, 0x41ae, 0xab, 0x1e, 0x71, 0x4f, 0x9, 0x89, 0xf6, 0x31);
		
		/// <summary>
		/// Domain Role TypeModel.
		/// </summary>
		public static readonly Guid TypeModelDomainRoleId = new Guid(0x5894c39a, 0x60f6, 0x4d7f, 0x8f, 0xdb, 0xfb, 0xc5, 0xe2, 0x26, 0x1e, 0xb7);

		#endregion //Domain model reflection
	}
	#endregion //PackageHasTypes domain relationship
}
