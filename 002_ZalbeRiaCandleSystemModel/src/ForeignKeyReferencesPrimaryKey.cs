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
	/// DomainRelationship ForeignKeyReferencesPrimaryKey.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("f0238ad9-0d54-4338-a97e-892a7b6b616b")]
	[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliantAttribute(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	public class ForeignKeyReferencesPrimaryKey : DslModeling::ElementLink
	{
		#region Constructor
		/// <summary>
		/// ForeignKeyReferencesPrimaryKey domain relationship constructor.
		/// </summary>
		/// <param name="source">ForeignKey that plays source role source of Foreign key references primary key relationship.</param>
		/// <param name="target">Property that plays target role target of Foreign key references primary key relationship.</param>
		public ForeignKeyReferencesPrimaryKey(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target) : 
				base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId, target)}, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesPrimaryKey domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		public ForeignKeyReferencesPrimaryKey(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesPrimaryKey domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		/// <param name="propertyAssignments">Property assignments to create relationship.</param>
		public ForeignKeyReferencesPrimaryKey(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesPrimaryKey domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		public ForeignKeyReferencesPrimaryKey(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ForeignKeyReferencesPrimaryKey domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element will be created.</param>
		/// <param name="roleAssignments">Role assignments to create relationship.</param>
		/// <param name="propertyAssignments">Property assignments to create relationship.</param>
		public ForeignKeyReferencesPrimaryKey(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Static domain relationship information
		
		/// <summary>
		/// Domain Class Id for ForeignKeyReferencesPrimaryKey.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf0238ad9, 0x0d54, 0x4338, 0xa9, 0x7e, 0x89, 0x2a, 0x7b, 0x6b, 0x61, 0x6b);
		/// <summary>
		/// Domain Role Id for ForeignKeyReferencesPrimaryKey.ForeignKey.
		/// </summary>
		public static readonly global::System.Guid ForeignKeyDomainRoleId = new global::System.Guid(0xe82680e9, 0x4192, 0x493e, 0x91, 0xdd, 0xe1, 0xb4, 0x42, 0x1c, 0xf, 0x19);
		/// <summary>
		/// Domain Role Id for ForeignKeyReferencesPrimaryKey.Property.
		/// </summary>
		public static readonly global::System.Guid PropertyDomainRoleId = new global::System.Guid(0x80590438, 0x39bb, 0x4f15, 0x8f, 0xfd, 0x9b, 0xe6, 0x5, 0xdc, 0xdb, 0x91);
		#endregion
		#region Role instance accessors
		
		/// <summary>
		/// Gets or sets the ForeignKeyReferencesPrimaryKey.ForeignKey instance.
		/// </summary>
		/// <value>ForeignKey instance.</value>
		[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/ForeignKey.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/ForeignKey.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(DslModeling::DomainRoleOrder.Source, PropertyName="PrimaryKey", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/ForeignKey.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e82680e9-4192-493e-91dd-e1b4421c0f19")]
		public virtual global::ZalbeRia.Candle.SystemModel.ForeignKey ForeignKey
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the source role player. The cast fails if that player is not a ForeignKey.
				return (global::ZalbeRia.Candle.SystemModel.ForeignKey)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This moves this existing link to another ForeignKey. It does not create a new
				// link, and it must run inside a store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the ForeignKey instances linked to the specified Property instance.
		/// </summary>
		/// <returns>LinkedElementCollection of ForeignKey instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static DslModeling::LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey> GetForeignKeys(global::ZalbeRia.Candle.SystemModel.Property element)
		{
			// This is a live collection of every ForeignKey that names this Property as its
			// primary key, not a copy.
			return new DslModeling::LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey>(
				element,
				PropertyDomainRoleId);
		}
		
		/// <summary>
		/// Gets or sets the ForeignKeyReferencesPrimaryKey.Property instance.
		/// </summary>
		/// <value>Property instance.</value>
		[DslDesign::DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/Property.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/Property.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(DslModeling::DomainRoleOrder.Target, PropertyName="ForeignKeys", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey/Property.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("80590438-39bb-4f15-8ffd-9be605dcdb91")]
		public virtual global::ZalbeRia.Candle.SystemModel.Property Property
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target role player, which is the referenced primary-key Property.
				return (global::ZalbeRia.Candle.SystemModel.Property)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points the link to another Property. The previous Property no longer
				// lists this foreign key.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the PrimaryKey from a ForeignKey.
		/// </summary>
		/// <param name="element">ForeignKey</param>
		/// <returns>Property</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Property GetPrimaryKey(global::ZalbeRia.Candle.SystemModel.ForeignKey element)
		{
			// Passing the ForeignKey role id returns the opposite player, which is the primary-key
			// Property. The "as" cast gives null when no link exists.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Property;
		}

		/// <summary>
		/// Sets the PrimaryKey on a ForeignKey.
		/// </summary>
		/// <param name="element">ForeignKey</param>
		/// <param name="newProperty">Property</param>
		/// <returns>void</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPrimaryKey(global::ZalbeRia.Candle.SystemModel.ForeignKey element, global::ZalbeRia.Candle.SystemModel.Property newProperty)
		{
			// Because the ForeignKey role is One, this sets the foreign key's single PrimaryKey
			// link and does not add a second one. The same Property may still be the primary key
			// for many foreign keys.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, newProperty);
		}

		#endregion
		#region Find link methods
		
		/// <summary>
		/// Gets the ForeignKeyReferencesPrimaryKey relationship from the ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRole opposite role.
		/// </summary>
		/// <param name="foreignKeyInstance">ForeignKey instance to act as base for opposite direction look up.</param>
		/// <returns>ForeignKeyReferencesPrimaryKey relationship that contains the specified player.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ForeignKeyReferencesPrimaryKey GetLinkToPrimaryKey(global::ZalbeRia.Candle.SystemModel.ForeignKey foreignKeyInstance)
		{
			// Find the links in which this foreign key plays the source role. That role has
			// multiplicity One, so normally there is at most one. An empty list is mapped to null
			// on the next line instead of being indexed.
			System.Collections.Generic.IList<ForeignKeyReferencesPrimaryKey> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesPrimaryKey>(foreignKeyInstance, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId);
			// Only the first link is returned. A foreign key with no primary-key link gives null,
			// so callers must check for it.
			return (links.Count == 0) ? null : links[0];
		}
		/// <summary>
		/// Gets ForeignKeyReferencesPrimaryKey relationships from the Property.ForeignKeysDomainRole opposite role.
		/// </summary>
		/// <param name="propertyInstance">Property instance to act as base for opposite direction look up.</param>
		/// <returns>ReadOnlyCollection of ForeignKeyReferencesPrimaryKey relationship that contains the specified player.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey> GetLinksToForeignKeys(global::ZalbeRia.Candle.SystemModel.Property propertyInstance)
		{
			// Returns every link targeting this Property. The role is ZeroMany, so an empty result
			// is valid.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesPrimaryKey>(propertyInstance, ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId);
		}
		/// <summary>
		/// Gets ForeignKeyReferencesPrimaryKey that has specified source and target combination.  This method requires a linear search
		/// of the extent of relationships.
		/// </summary>
		/// <param name="source">ForeignKey that plays the ForeignKeyDomainRole role on the relationship.</param>
		/// <param name="target">Property that plays the PropertyDomainRole role on the relationship.</param>
		/// <returns>ReadOnlyCollection of ForeignKeyReferencesPrimaryKey that contains the specified source and target combination.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey> GetLinks(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			// The result is a new list built by scanning the source's links. The read-only wrapper
			// is a snapshot and does not follow later changes to the links.
			System.Collections.Generic.List<ForeignKeyReferencesPrimaryKey> list = new System.Collections.Generic.List<ForeignKeyReferencesPrimaryKey>();
			System.Collections.Generic.IList<ForeignKeyReferencesPrimaryKey> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesPrimaryKey>(source, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId);
			foreach (ForeignKeyReferencesPrimaryKey link in links)
			{
				// The call is made on target, so a null target throws NullReferenceException, but
				// only when the source has at least one link. With none, an empty collection comes
				// back.
				if (target.Equals(link.Property))
				{
					list.Add(link);
				}
			}
			return list.AsReadOnly();
		}
		/// <summary>
		/// Gets ForeignKeyReferencesPrimaryKey that has specified source and target combination.  This method requires a linear search
		/// of the extent of relationships.
		/// </summary>
		/// <param name="source">ForeignKey that plays the ForeignKeyDomainRole role on the relationship.</param>
		/// <param name="target">Property that plays the PropertyDomainRole role on the relationship.</param>
		/// <returns>ForeignKeyReferencesPrimaryKey that matches the specified source and target combination or <see langword="null"/> if specified combination not found.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ForeignKeyReferencesPrimaryKey GetLink(global::ZalbeRia.Candle.SystemModel.ForeignKey source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			System.Collections.Generic.IList<ForeignKeyReferencesPrimaryKey> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesPrimaryKey>(source, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId);
			foreach (ForeignKeyReferencesPrimaryKey link in links)
			{
				// Same null rule as GetLinks. The first link whose Property equals target is
				// returned and any later matches are skipped.
				if (target.Equals(link.Property))
				{
					return link;
				}
			}
			// Null means the source is not linked to target, or has no primary-key link at all.
			return null;
		}
		#endregion
	}
}
