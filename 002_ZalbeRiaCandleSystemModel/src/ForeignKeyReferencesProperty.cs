using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
using DslDiagramsDesign = global::Microsoft.VisualStudio.Modeling.Diagrams.Design;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using SysDesign = global::System.Design;
using SysWinForms = global::System.Windows.Forms;
using DslDocData = global::Microsoft.VisualStudio.Modeling.Shell.DocData;
using DslShell = global::Microsoft.VisualStudio.Modeling.Shell;
using DslValidation = global::Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship ForeignKeyReferencesProperty.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("33738785-17a6-4ed7-a604-3ffa48a87c7e")]
	[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliantAttribute(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	public class ForeignKeyReferencesProperty : DslModeling::ElementLink
	{
		#region Constructor
		/// <summary>
		/// ForeignKeyReferencesProperty domain relationship constructor.
		/// </summary>
		/// <param name="source">ForeignKey that plays source role source of Foreign Key references property relationship.</param>
		/// <param name="target">Property that plays target role target of Foreign Key references property relationship.</param>
		public ForeignKeyReferencesProperty(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target) : 
				base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesProperty.PropertyDomainRoleId, target)}, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesProperty domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		public ForeignKeyReferencesProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesProperty domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		/// <param name="propertyAssignments">Property assignments to create relationship.</param>
		public ForeignKeyReferencesProperty(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesProperty domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		public ForeignKeyReferencesProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesProperty domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		/// <param name="propertyAssignments">Property assignments to create relationship.</param>
		public ForeignKeyReferencesProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Static domain relationship information
		
		/// <summary>
		/// Domain Class Id for ForeignKeyReferencesProperty.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x33738785, 0x17a6, 0x4ed7, 0xa6, 0x04, 0x3f, 0xfa, 0x48, 0xa8, 0x7c, 0x7e);
		/// <summary>
		/// Domain Role Id for ForeignKeyReferencesProperty.ForeignKey.
		/// </summary>
		public static readonly global::System.Guid ForeignKeyDomainRoleId = new global::System.Guid(0x55f9e3d6, 0xcc51, 0x4cf3, 0xad, 0x24, 0x7c, 0xeb, 0x36, 0x36, 0x2a, 0x85);
		/// <summary>
		/// Domain Role Id for ForeignKeyReferencesProperty.Property.
		/// </summary>
		public static readonly global::System.Guid PropertyDomainRoleId = new global::System.Guid(0x63387a3a, 0xaef7, 0x4285, 0xb1, 0x4, 0x9c, 0x5, 0xee, 0xce, 0xb, 0x9c);
		#endregion
		#region Role instance accessors
		
		/// <summary>
		/// Gets or sets the ForeignKeyReferencesProperty.ForeignKey instance.
		/// </summary>
		/// <value>ForeignKey instance.</value>
		[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/ForeignKey.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/ForeignKey.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(DslModeling::DomainRoleOrder.Source, PropertyName="Column", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/ForeignKey.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("55f9e3d6-cc51-4cf3-ad24-7ceb36362a85")]
		public virtual global::ZalbeRia.Candle.SystemModel.ForeignKey ForeignKey
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads whichever element plays the source role on this link. The cast fails if
				// that player is not a ForeignKey.
				return (global::ZalbeRia.Candle.SystemModel.ForeignKey)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points this existing link at another ForeignKey. It does not create a
				// new link. Like any store change, it must run inside a transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the ForeignKey instances linked to the specified Property instance.
		/// </summary>
		/// <returns>LinkedElementCollection of ForeignKey instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DslModeling::LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey> GetForeignKeys(global::ZalbeRia.Candle.SystemModel.Property element)
		{
			// This is a live LinkedElementCollection keyed on the Property role, not a copy. It
			// lists every ForeignKey that references this Property as its column, and it reflects
			// later changes to those links.
			return new DslModeling::LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey>(
				element,
				PropertyDomainRoleId);
		}
		
		/// <summary>
		/// Gets or sets the ForeignKeyReferencesProperty.Property instance.
		/// </summary>
		/// <value>Property instance.</value>
		[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/Property.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/Property.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(DslModeling::DomainRoleOrder.Target, PropertyName="ForeignKeys", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty/Property.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("63387a3a-aef7-4285-b104-9c05eece0b9c")]
		public virtual global::ZalbeRia.Candle.SystemModel.Property Property
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target role player. This is the column the foreign key refers to.
				return (global::ZalbeRia.Candle.SystemModel.Property)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ForeignKeyReferencesProperty.PropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points the link to another Property. The old Property loses this foreign
				// key from its ForeignKeys collection.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ForeignKeyReferencesProperty.PropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the Column from a ForeignKey.
		/// </summary>
		/// <param name="element">ForeignKey</param>
		/// <returns>Property</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Property GetColumn(global::ZalbeRia.Candle.SystemModel.ForeignKey element)
		{
			// GetLinkedElement is given the ForeignKey role id, so it returns the player of the
			// opposite role, which is the referenced Property. The "as" cast yields null when
			// nothing is linked, so callers must check for null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Property;
		}

		/// <summary>
		/// Sets the Column on a ForeignKey.
		/// </summary>
		/// <param name="element">ForeignKey</param>
		/// <param name="newProperty">Property</param>
		/// <returns>void</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetColumn(global::ZalbeRia.Candle.SystemModel.ForeignKey element, global::ZalbeRia.Candle.SystemModel.Property newProperty)
		{
			// The ForeignKey role has multiplicity One, so this sets the foreign key's single
			// Column link rather than adding a second one. The Property end allows zero to many
			// foreign keys, so the same Property may back many foreign keys.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, newProperty);
		}

		#endregion
		#region Find link methods
		
		/// <summary>
		/// Gets the ForeignKeyReferencesProperty relationship from the ForeignKeyReferencesProperty.ForeignKeyDomainRole opposite role.
		/// </summary>
		/// <param name="foreignKeyInstance">ForeignKey instance to act as base for opposite direction look up.</param>
		/// <returns>ForeignKeyReferencesProperty relationship that contains the specified player.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ForeignKeyReferencesProperty GetLinkToColumn(global::ZalbeRia.Candle.SystemModel.ForeignKey foreignKeyInstance)
		{
			// Find the links in which this foreign key plays the source role. That role has
			// multiplicity One, so normally there is at most one such link. The next line turns an
			// empty result into null rather than indexing into an empty list.
			System.Collections.Generic.IList<ForeignKeyReferencesProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesProperty>(foreignKeyInstance, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId);
			// If the store ever holds more than one link for this foreign key, only the first one
			// returned is used and the rest are ignored. Callers must check for null, because a
			// foreign key with no column link gives an empty list here.
			return (links.Count == 0) ? null : links[0];
		}
		/// <summary>
		/// Gets ForeignKeyReferencesProperty relationships from the Property.ForeignKeysDomainRole opposite role.
		/// </summary>
		/// <param name="propertyInstance">Property instance to act as base for opposite direction look up.</param>
		/// <returns>ReadOnlyCollection of ForeignKeyReferencesProperty relationship that contains the specified player.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty> GetLinksToForeignKeys(global::ZalbeRia.Candle.SystemModel.Property propertyInstance)
		{
			// Returns every link in which this Property is the target. The Property role is
			// ZeroMany, so an empty collection is normal.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesProperty>(propertyInstance, ForeignKeyReferencesProperty.PropertyDomainRoleId);
		}
		/// <summary>
		/// Gets ForeignKeyReferencesProperty that has specified source and target combination.  This method requires a linear search
		/// of the extent of relationships.
		/// </summary>
		/// <param name="source">ForeignKey that plays the ForeignKeyDomainRole role on the relationship.</param>
		/// <param name="target">Property that plays the PropertyDomainRole role on the relationship.</param>
		/// <returns>ReadOnlyCollection of ForeignKeyReferencesProperty that contains the specified source and target combination.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty> GetLinks(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			// This is a fresh list filled by a linear scan of the source's links. The read-only
			// wrapper returned from it is a snapshot, so links added or removed later do not show
			// up in it.
			System.Collections.Generic.List<ForeignKeyReferencesProperty> list = new System.Collections.Generic.List<ForeignKeyReferencesProperty>();
			System.Collections.Generic.IList<ForeignKeyReferencesProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesProperty>(source, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId);
			foreach (ForeignKeyReferencesProperty link in links)
			{
				// The call is made on target, not on link.Property. A null target therefore throws
				// NullReferenceException here, but only once at least one link exists. With no
				// links the loop body never runs and an empty collection is returned instead.
				if (target.Equals(link.Property))
				{
					list.Add(link);
				}
			}
			return list.AsReadOnly();
		}
		/// <summary>
		/// Gets ForeignKeyReferencesProperty that has specified source and target combination.  This method requires a linear search
		/// of the extent of relationships.
		/// </summary>
		/// <param name="source">ForeignKey that plays the ForeignKeyDomainRole role on the relationship.</param>
		/// <param name="target">Property that plays the PropertyDomainRole role on the relationship.</param>
		/// <returns>ForeignKeyReferencesProperty that matches the specified source and target combination or <see langword="null"/> if specified combination not found.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ForeignKeyReferencesProperty GetLink(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			System.Collections.Generic.IList<ForeignKeyReferencesProperty> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesProperty>(source, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId);
			foreach (ForeignKeyReferencesProperty link in links)
			{
				// The same null rule applies as in GetLinks. A null target throws only if the
				// source has at least one link. Matching uses Equals on the target element, so the
				// first link whose Property equals it is returned.
				if (target.Equals(link.Property))
				{
					return link;
				}
			}
			// Reached when the source has no link to target, including when it has no links at
			// all. Callers must treat null as "not linked", not as an error.
			return null;
		}
		#endregion
	}
}
