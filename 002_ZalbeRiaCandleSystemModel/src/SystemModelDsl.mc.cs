/*
 * Defines an embedding link in a Visual Studio modeling store that ties an Enumeration, in the
 * Parent role, to each of its EnumValue elements, in the Value role. The source role allows zero
 * or many values per enumeration, while the target role is declared with multiplicity One, so each
 * value has a single parent. Instance properties read and reassign the two role players of one
 * existing link. Static helpers navigate from either end by handing DomainRoleInfo the element
 * together with the Guid of the role that element plays. The static role Id fields hold the same
 * values as the DomainObjectIdAttribute strings on the role properties.
 */
namespace ZalbeRia.Candle.SystemModel
{
	#region EnumHasValues relationship

	/// <summary>
	/// EnumHasValues relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("CC67E310-AB02-4772-98C0-5DB45EE7C073")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class EnumHasValues : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class info

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumHasValues(global::ZalbeRia.Candle.SystemModel.Enumeration source, global::ZalbeRia.Candle.SystemModel.EnumValue target)
			: base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(EnumHasValues.ParentDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(EnumHasValues.ValueDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumHasValues(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumHasValues(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumHasValues(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumHasValues(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Domain class Id for this relationship.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0xcc67e310, 0xab02, 0x4772, 0x98, 0xc0, 0x5d, 0xb4, 0x5e, 0xe7, 0xc0, 0x73);

		#endregion

		#region Navigation properties

		#region Parent domain role

		/// <summary>
		/// Return value of Parent domain role.
		/// DomainRole Id = 639b9aaa-d17b-4ecd-a931-c659feefe1a5.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("639B9AAA-D17B-4ECD-A931-C659FEEFE1A5")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName = "Values", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.EnumHasValues/Parent.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues/Parent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues/Parent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.Enumeration Parent
		{
			// The debugger steps over this accessor rather than into it, as it does for the other
			// accessors and static helpers here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Looks up the player of the Parent role on this link and casts it directly, so
				// unlike GetParent's as-cast, a player of another type throws instead of giving
				// null.
				return (global::ZalbeRia.Candle.SystemModel.Enumeration)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer((Microsoft.VisualStudio.Modeling.ElementLink)this, EnumHasValues.ParentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigns the Parent end of this same link object, so the link then joins a
				// different enumeration to the same EnumValue.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer((Microsoft.VisualStudio.Modeling.ElementLink)this, EnumHasValues.ParentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets Parent instance for which this Value instance is related over EnumHasValues.
		/// DomainRole Id = 639b9aaa-d17b-4ecd-a931-c659feefe1a5.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Enumeration GetParent(global::ZalbeRia.Candle.SystemModel.EnumValue element)
		{
			// Works from the value's side: ValueDomainRoleId names the role the element itself
			// plays, and GetLinkedElement returns the element at the opposite end; the as-cast
			// yields null rather than throwing if that element is not an Enumeration.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, EnumHasValues.ValueDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Enumeration;
		}
		
		/// <summary>
		/// Sets Parent instance for which this Value instance is related over EnumHasValues.
		/// DomainRole Id = 639b9aaa-d17b-4ecd-a931-c659feefe1a5.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetParent(global::ZalbeRia.Candle.SystemModel.EnumValue element, global::ZalbeRia.Candle.SystemModel.Enumeration newParent)
		{
			// Also names the role played by the value, so newParent becomes the element at the
			// other end of the value's link.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, EnumHasValues.ValueDomainRoleId, newParent);
		}

		/// <summary>
		/// DomainRole Id for the Parent domain role.
		/// </summary>
		public static readonly System.Guid ParentDomainRoleId = new System.Guid(0x639b9aaa, 0xd17b, 0x4ecd, 0xa9, 0x31, 0xc6, 0x59, 0xfe, 0xef, 0xe1, 0xa5);

		#endregion

		#region Value domain role

		/// <summary>
		/// Return value of Value domain role.
		/// DomainRole Id = f84ffb75-e706-4051-bc18-c5d6263e6645.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("F84FFB75-E706-4051-BC18-C5D6263E6645")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One, PropertyName = "Parent", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.EnumHasValues/Value.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues/Value.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EnumHasValues/Value.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.EnumValue Value
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same lookup as Parent but through ValueDomainRoleId; the direct cast throws if
				// the player is not an EnumValue.
				return (global::ZalbeRia.Candle.SystemModel.EnumValue)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer((Microsoft.VisualStudio.Modeling.ElementLink)this, EnumHasValues.ValueDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the Value player moves this link onto another EnumValue while its
				// Parent stays the same.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer((Microsoft.VisualStudio.Modeling.ElementLink)this, EnumHasValues.ValueDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets collection of EnumValue instances that are Values of this Enumeration instance.
		/// DomainRole Id = f84ffb75-e706-4051-bc18-c5d6263e6645.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.EnumValue> GetValues(global::ZalbeRia.Candle.SystemModel.Enumeration element)
		{
			// Builds a new LinkedElementCollection on each call, keyed by the role the enumeration
			// plays, so its items come from the enumeration's current EnumHasValues links rather
			// than from a stored list.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.EnumValue>(element, EnumHasValues.ParentDomainRoleId);
		}
		
		/// <summary>
		/// Gets links of type EnumHasValues for which this Enumeration instance is Parent.
		/// DomainRole Id = f84ffb75-e706-4051-bc18-c5d6263e6645.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<EnumHasValues> GetLinksToValues(global::ZalbeRia.Candle.SystemModel.Enumeration parentInstance)
		{
			// Unlike GetValues, this returns the link objects themselves, one per attached value,
			// read-only to the caller.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EnumHasValues>((Microsoft.VisualStudio.Modeling.ModelElement)parentInstance, EnumHasValues.ParentDomainRoleId);
		}
		
		/// <summary>
		/// Gets link of type EnumHasValues for which this EnumValue instance is Value.
		/// DomainRole Id = f84ffb75-e706-4051-bc18-c5d6263e6645.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static EnumHasValues GetLinkToParent(global::ZalbeRia.Candle.SystemModel.EnumValue valueInstance)
		{
			// Gathers every EnumHasValues link in which valueInstance plays the Value role; with
			// that role declared as multiplicity One, a consistent model gives zero or one here.
			System.Collections.Generic.IList<EnumHasValues> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EnumHasValues>((Microsoft.VisualStudio.Modeling.ModelElement)valueInstance, EnumHasValues.ValueDomainRoleId);
			// A value not attached to any enumeration has no link, and this check keeps the code
			// from indexing an empty list.
			if (links.Count == 0)
			{
				// Null here means the value currently has no parent link.
				return null;
			}
			// Should more than one link exist, only the first in the returned order is used and
			// the rest are ignored.
			return links[0];
		}
		
		/// <summary>
		/// Gets collection of EnumHasValues instances between a Parent instance and a Value instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<EnumHasValues> GetLinks(global::ZalbeRia.Candle.SystemModel.Enumeration source, global::ZalbeRia.Candle.SystemModel.EnumValue target)
		{
			// The result starts empty, so an enumeration with no values, or with no link to
			// target, yields an empty read-only collection rather than null.
			System.Collections.Generic.List<EnumHasValues> links = new System.Collections.Generic.List<EnumHasValues>();
			
			// Only the source's links are scanned; the target's own links are never read, so the
			// cost grows with the number of values the enumeration holds.
			System.Collections.Generic.IList<EnumHasValues> sourceLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EnumHasValues>((Microsoft.VisualStudio.Modeling.ModelElement)source, EnumHasValues.ParentDomainRoleId);
			foreach (EnumHasValues link in sourceLinks)
			{
				// Compares by calling Equals on target. For example, with three values of which
				// one is target, exactly one link passes. A null target throws as soon as any link
				// is examined, but not when the source has no links.
				if (target.Equals(link.Value))
				{
					// Every matching link is kept, so two links joining the same pair both appear
					// in the result.
					links.Add(link);
				}
			}
			
			// AsReadOnly wraps the list, so callers cannot add or remove entries through the
			// returned collection.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets EnumHasValues instance between a Parent instance and a Value instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static EnumHasValues GetLink(global::ZalbeRia.Candle.SystemModel.Enumeration source, global::ZalbeRia.Candle.SystemModel.EnumValue target)
		{	
			// Same scan over the source's Parent-role links as GetLinks, but the loop stops at the
			// first match.
			System.Collections.Generic.IList<EnumHasValues> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EnumHasValues>((Microsoft.VisualStudio.Modeling.ModelElement)source, EnumHasValues.ParentDomainRoleId);
			foreach (EnumHasValues link in links)
			{
				// As in GetLinks, Equals is called on target, so a null target throws once the
				// source has at least one link.
				if (target.Equals(link.Value))
				{
					// The first match in the order GetElementLinks returns wins; any later link to
					// the same value is never seen.
					return link;
				}
			}
			
			// Reached when the source has no link to target, including when it holds no values at
			// all.
			return null;
		}

		/// <summary>
		/// DomainRole Id for the Value domain role.
		/// </summary>
		public static readonly System.Guid ValueDomainRoleId = new System.Guid(0xf84ffb75, 0xe706, 0x4051, 0xbc, 0x18, 0xc5, 0xd6, 0x26, 0x3e, 0x66, 0x45);

		#endregion

		#endregion
	}
	#endregion
}
