using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace ZalbeRia.VSDM.DependenciesModel
{
	#region DependencyModelHasInstaller domain relationship

	/// <summary>
	/// DomainRelationship DependencyModelHasInstaller.
	/// </summary>
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("32f36ade-639c-475e-95ff-c069da2aa41e")]
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding = true)]
	public class DependencyModelHasInstaller : ElementLink
	{
		#region Constructor

		/// <summary>
		/// DependencyModelHasInstaller domain relationship constructor.
		/// </summary>
		public DependencyModelHasInstaller(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.Installer target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment[] { new RoleAssignment(DependencyModelDomainRoleId, source),
				new RoleAssignment(InstallerDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		///  DependencyModelHasInstaller domain relationship constructor.
		/// </summary>
		public DependencyModelHasInstaller(Store store, params RoleAssignment[] roleAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		///  DependencyModelHasInstaller domain relationship constructor.
		/// </summary>
		public DependencyModelHasInstaller(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		///  DependencyModelHasInstaller domain relationship constructor.
		/// </summary>
		public DependencyModelHasInstaller(Partition partition, params RoleAssignment[] roleAssignments) : base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///  DependencyModelHasInstaller domain relationship constructor.
		/// </summary>
		public DependencyModelHasInstaller(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region Domain Properties
		/// <summary>
		/// DomainClass Id for DependencyModelHasInstaller.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x32f36ade, 0x639c, 0x475e, 0x95, 0xff, 0xc0, 0x69, 0xda, 0x2a, 0xa4, 0x1e); 

		#endregion
		#region Navigation properties
		#endregion
		#region Role Players

		/// <summary>
		/// Source domain role Id for DependencyModelHasInstaller.
		/// </summary>
		public static readonly Guid DependencyModelDomainRoleId = new Guid(0x03d4a8c1, 0xedbe, 0x4d49, 0xa9, 0xd9, 0xa4, 0x84, 0x2f, 0x95, 0xc7, 0x6b);

		/// <summary>
		/// Source role DependencyModel, multiplicity ZeroMany.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Installers", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/DependencyModel.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/DependencyModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/DependencyModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("03d4a8c1-edbe-4d49-a9d9-a4842f95c76b")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.DependencyModel DependencyModel
		{
			[DebuggerStepThrough]
			get
			{
				// The cast throws InvalidCastException if the stored role player is not a
				// DependencyModel.
				return (global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)(DomainRoleInfo.GetRolePlayer(this, DependencyModelDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// This changes which element plays the source role on this existing link rather
				// than creating a new link.
				DomainRoleInfo.SetRolePlayer(this, DependencyModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Source domain role accessor method for DependencyModelHasInstaller.
		/// </summary>
		/// <param name="element">Installer instance whose DependencyModel is to be retrieved.</param>
		[DebuggerStepThrough]
		public static global::ZalbeRia.VSDM.DependenciesModel.DependencyModel GetDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.Installer element)
		{
			// The element is looked up through the Installer role, so the result is the
			// DependencyModel at the other end. The as cast gives null when there is none.
			return DomainRoleInfo.GetLinkedElement(element, InstallerDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.DependencyModel;
		}

		/// <summary>
		/// Source domain role modification method for DependencyModelHasInstaller.
		/// </summary>
		/// <param name="element">Installer instance whose DependencyModel is to be modified.</param>
		/// <param name="newDependencyModel"></param>
		[DebuggerStepThrough]
		public static void SetDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.Installer element, global::ZalbeRia.VSDM.DependenciesModel.DependencyModel newDependencyModel)
		{
			// The installer is addressed through its own Installer role, and newDependencyModel
			// becomes the player at the opposite DependencyModel role.
			DomainRoleInfo.SetLinkedElement(element, InstallerDomainRoleId, newDependencyModel);
		}


		/// <summary>
		/// Target domain role Id for DependencyModelHasInstaller.
		/// </summary>
		public static readonly Guid InstallerDomainRoleId = new Guid(0x6bd9de54, 0x7eed, 0x4f4b, 0xa8, 0x33, 0x0b, 0x28, 0x99, 0xc3, 0x41, 0x6a);
		#endregion
		#region Role
		/// <summary>
		/// Target role Installer, multiplicity One.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "DependencyModel", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/Installer.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/Installer.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller/Installer.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("6bd9de54-7eed-4f4b-a833-0b2899c3416a")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.Installer Installer
		{
			[DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.VSDM.DependenciesModel.Installer)(DomainRoleInfo.GetRolePlayer(this, InstallerDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// The Installer role carries PropagatesDelete and PropagatesCopy, so the installer
				// assigned here is deleted and copied along with this embedding link.
				DomainRoleInfo.SetRolePlayer(this, InstallerDomainRoleId, value);
			}
		}
		#endregion

		#region GetInstallers(DependencyModel element)

		/// <summary>
		/// Source role accessor for DependencyModelHasInstaller.
		/// </summary>
		/// <param name="element">DependencyModel instance whose target roles are to be retrieved.</param>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Installer> GetInstallers(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel element)
		{
			// The element is passed in its own role, the DependencyModel source role, so the
			// collection yields the installers at the opposite end.
			return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Installer>(element, DependencyModelDomainRoleId);
		}
		#endregion

		#region GetLinksToInstallers(DependencyModel element)
		/// <summary>
		/// Gets the DependencyModelHasInstaller links whose source is the given DependencyModel.
		/// </summary>
		/// <param name="dependencyModelInstance">The element for which to return the relationships.</param>
		/// <returns>Collection containing all instances of DependencyModelHasInstaller with dependencyModelInstance as source.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DependencyModelHasInstaller> GetLinksToInstallers(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel dependencyModelInstance)
		{
			// This returns every link in which the given model plays the DependencyModel role, one
			// per installer it embeds.
			return DomainRoleInfo.GetElementLinks<DependencyModelHasInstaller>(dependencyModelInstance, DependencyModelDomainRoleId);
		}
		#endregion
		#region GetLinkToDependencyModel(Installer element)
		/// <summary>
		/// Gets the DependencyModelHasInstaller link whose target is the given Installer.
		/// </summary>
		/// <param name="installerInstance">The element for which to return the relationship.</param>
		/// <returns>The first DependencyModelHasInstaller with installerInstance as target, or null if there is none.</returns>
		[DebuggerStepThrough]
		public static DependencyModelHasInstaller GetLinkToDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.Installer installerInstance)
		{
			// The Installer role has multiplicity One, so an installer normally has at most one
			// such link. If several exist, only the first is returned, and none yields null.
			IList<DependencyModelHasInstaller> links = DomainRoleInfo.GetElementLinks<DependencyModelHasInstaller>(installerInstance, InstallerDomainRoleId);
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		#endregion
		#region GetLinks(DependencyModel, Installer) method

		/// <summary>
		/// Gets the DependencyModelHasInstaller links between the given DependencyModel and Installer.
		/// </summary>
		/// <param name="source">The source end of DependencyModelHasInstaller relationships to match.</param>
		/// <param name="target">The target end of DependencyModelHasInstaller relationships to match.</param>
		/// <returns>Collection containing all instances of DependencyModelHasInstaller between source and target.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DependencyModelHasInstaller> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.Installer target)
		{
			// A fresh list is built on every call. The read-only collection returned is a snapshot
			// and does not reflect links added or removed afterwards.
			List<DependencyModelHasInstaller> returnCollection = new List<DependencyModelHasInstaller>();
			IList<DependencyModelHasInstaller> links = DomainRoleInfo.GetElementLinks<DependencyModelHasInstaller>(source, DependencyModelDomainRoleId);
			foreach (DependencyModelHasInstaller link in links)
			{
				// target is dereferenced for every link, so a null target throws
				// NullReferenceException once any link exists. With no links, an empty collection
				// comes back without touching target.
				if (target.Equals(link.Installer))
				{
					returnCollection.Add(link);
				}
			}
			return returnCollection.AsReadOnly();
		}
		#endregion
		#region GetLink(DependencyModel, Installer) method

		/// <summary>
		/// Gets the first DependencyModelHasInstaller link between the given DependencyModel and Installer.
		/// </summary>
		/// <param name="source">The source end of DependencyModelHasInstaller relationships to match.</param>
		/// <param name="target">The target end of DependencyModelHasInstaller relationships to match.</param>
		/// <returns>DependencyModelHasInstaller instance between source and target, or null if there is none.</returns>
		[DebuggerStepThrough]
		public static DependencyModelHasInstaller GetLink(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.Installer target)
		{
			IList<DependencyModelHasInstaller> links = DomainRoleInfo.GetElementLinks<DependencyModelHasInstaller>(source, DependencyModelDomainRoleId);
			foreach (DependencyModelHasInstaller link in links)
			{
				// This returns the first match in the order GetElementLinks yields the links, or
				// null when none match. A null target throws once any link is visited.
				if (target.Equals(link.Installer))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion // DependencyModelHasInstaller DomainRelationship

	#region ProjectReference domain relationship

	/// <summary>
	/// DomainRelationship ProjectReference.
	/// </summary>
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("dc30ba66-5105-433c-a2ac-71c5ce1788f2")]
	[CLSCompliant(true)]
	[DomainRelationship]
	public class ProjectReference : Reference
	{
		#region Constructor

		/// <summary>
		/// ProjectReference domain relationship constructor.
		/// </summary>
		public ProjectReference(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement source, global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment[] { new RoleAssignment(ReferencedByDomainRoleId, source),
				new RoleAssignment(ReferenceDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		///  ProjectReference domain relationship constructor.
		/// </summary>
		public ProjectReference(Store store, params RoleAssignment[] roleAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		///  ProjectReference domain relationship constructor.
		/// </summary>
		public ProjectReference(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		///  ProjectReference domain relationship constructor.
		/// </summary>
		public ProjectReference(Partition partition, params RoleAssignment[] roleAssignments) : base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///  ProjectReference domain relationship constructor.
		/// </summary>
		public ProjectReference(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region Domain Properties
		/// <summary>
		/// DomainClass Id for ProjectReference.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xdc30ba66, 0x5105, 0x433c, 0xa2, 0xac, 0x71, 0xc5, 0xce, 0x17, 0x88, 0xf2); 

		#endregion
		#region Navigation properties
		#endregion
		#region Role Players

		/// <summary>
		/// Source domain role Id for ProjectReference.
		/// </summary>
		public static readonly Guid ReferencedByDomainRoleId = new Guid(0x7ee67c2a, 0xdbd7, 0x481a, 0x8d, 0x95, 0x62, 0x73, 0xcf, 0x68, 0xec, 0xed);
		#endregion
		#region Role
		/// <summary>
		/// Multiplicity for role ReferencedBy (target role References): ZeroMany.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "References", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.ProjectReference/ReferencedBy.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/ReferencedBy.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/ReferencedBy.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("7ee67c2a-dbd7-481a-8d95-6273cf68eced")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement ReferencedBy
		{
			[DebuggerStepThrough]
			get
			{
				// The cast throws InvalidCastException if the stored role player is not a
				// VSProjectElement.
				return (global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement)(DomainRoleInfo.GetRolePlayer(this, ReferencedByDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ReferencedByDomainRoleId, value);
			}
		}
		#endregion

		#region GetReferences(VSProjectElement element)

		/// <summary>
		/// Source role accessor for ProjectReference.
		/// </summary>
		/// <param name="element">VSProjectElement instance whose target roles are to be retrieved.</param>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement> GetReferences(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement element)
		{
			// The element is passed in the source role ReferencedBy, so the collection yields the
			// projects this element references.
			return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement>(element, ReferencedByDomainRoleId);
		}
		/// <summary>
		/// Gets/sets ReferenceSource, inherited from Reference
		/// </summary>
		public override global::ZalbeRia.VSDM.DependenciesModel.InternalElement ReferenceSource
		{
			[DebuggerStepThrough]
			get
			{
				// ReferenceSource is the source role ReferencedBy seen through the Reference base
				// type, so both names read and write the same role player.
				return this.ReferencedBy;
			}
			[DebuggerStepThrough]
			set
			{
				// Casting through object lets any InternalElement value compile here. At run time,
				// a value that is not a VSProjectElement throws InvalidCastException, and null is
				// passed on as is.
				this.ReferencedBy = (global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement)(object)value;
			}
		}

		/// <summary>
		/// Target domain role Id for ProjectReference.
		/// </summary>
		public static readonly Guid ReferenceDomainRoleId = new Guid(0xa4f7fb4b, 0x80ea, 0x47fc, 0xa6, 0x1e, 0x83, 0xf6, 0x79, 0x29, 0x8c, 0x12);
		#endregion
		#region Role
		/// <summary>
		/// Multiplicity for role Reference (target role ReferencedBy): ZeroMany.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ReferencedBy", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.ProjectReference/Reference.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/Reference.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/Reference.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("a4f7fb4b-80ea-47fc-a61e-83f679298c12")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement Reference
		{
			[DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement)(DomainRoleInfo.GetRolePlayer(this, ReferenceDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ReferenceDomainRoleId, value);
			}
		}
		#endregion

		#region GetReferencedBy(VSProjectElement element)

		/// <summary>
		/// Target role accessor for ProjectReference.
		/// </summary>
		/// <param name="element">VSProjectElement instance whose source roles are to be retrieved.</param>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement> GetReferencedBy(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement element)
		{
			// Here the element is passed in the target role Reference, so the collection yields
			// the projects that reference it, not the ones it references.
			return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement>(element, ReferenceDomainRoleId);
		}
		/// <summary>
		/// Gets/sets ReferenceTarget, inherited from Reference
		/// </summary>
		public override global::ZalbeRia.VSDM.DependenciesModel.Element ReferenceTarget
		{
			[DebuggerStepThrough]
			get
			{
				// ReferenceTarget is the target role Reference seen through the base type, so both
				// names read and write the same role player.
				return this.Reference;
			}
			[DebuggerStepThrough]
			set
			{
				// As with ReferenceSource, a value that is not a VSProjectElement throws
				// InvalidCastException here, and null is passed on unchanged.
				this.Reference = (global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement)(object)value;
			}
		}
		#endregion

		#region InternalsVisible domain property code

		/// <summary>
		/// InternalsVisible domain property Id.
		/// </summary>
		public static readonly Guid InternalsVisibleDomainPropertyId = new Guid(0x453f410a, 0xfd1b, 0x4012, 0xb4, 0x1e, 0xdb, 0x11, 0x78, 0x28, 0x62, 0x34);
		
		/// <summary>
		/// This field starts as false. In the code shown, only
		/// InternalsVisiblePropertyHandler.SetValue writes it.
		/// </summary>
		private bool internalsVisiblePropertyStorage;
		/// <summary>
		/// Gets or sets the InternalsVisible domain property of this ProjectReference.
		/// </summary>
		[DomainObjectId("453f410a-fd1b-4012-b41e-db1178286234")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/InternalsVisible.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ProjectReference/InternalsVisible.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public bool InternalsVisible
		{
			[DebuggerStepThrough]
			get
			{
				return this.internalsVisiblePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Writes always go through the singleton handler so that the change notifications
				// fire. The getter reads the field directly and raises nothing.
				global::ZalbeRia.VSDM.DependenciesModel.ProjectReference.InternalsVisiblePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// InternalsVisible domain property value handler.
		/// </summary>
		internal sealed class InternalsVisiblePropertyHandler : DomainPropertyValueHandler<ProjectReference, bool>
		{
			/// <summary>
			/// The constructor is private, so Instance is the only handler object and all writes
			/// share it.
			/// </summary>
			private InternalsVisiblePropertyHandler() {}
			
			/// <summary>
			/// A singleton InternalsVisible domain property value handler instance.
			/// </summary>
			public static readonly InternalsVisiblePropertyHandler Instance = new InternalsVisiblePropertyHandler();

			/// <summary>
			/// Returns domain property identifier for InternalsVisible domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return InternalsVisibleDomainPropertyId;
				}
			}
			/// <summary>
			/// Gets InternalsVisible domain property value for the specified ProjectReference instance.
			/// </summary>
			/// <param name="element">The ProjectReference instance for which the InternalsVisible domain property value is to be returned.</param>
			/// <returns>InternalsVisible domain property value.</returns>
			public sealed override bool GetValue(ProjectReference element)
			{
				// A null element throws ArgumentNullException before the field is read.
				if (element == null) throw new ArgumentNullException("element");
				return element.internalsVisiblePropertyStorage;
			}
			/// <summary>
			/// Sets new InternalsVisible domain property value for the specified ProjectReference instance.
			/// </summary>
			/// <param name="element">The ProjectReference instance for which the InternalsVisible domain property value is to be set.</param>
			/// <param name="newValue">The new InternalsVisible domain property value.</param>
			public sealed override void SetValue(ProjectReference element, bool newValue)
			{
				// A null element is rejected here, before any notification is raised or the field
				// is touched.
				if (element == null) throw new ArgumentNullException("element");
				// Only a real change goes further. Assigning the value already stored raises
				// neither ValueChanging nor ValueChanged, so nothing is reported for it.
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// ValueChanging runs while the field still holds oldValue, and ValueChanged
					// runs after it holds newValue. Moving the assignment above or below both
					// calls would let handlers see the wrong stored value.
					ValueChanging(element, oldValue, newValue);
					element.internalsVisiblePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#region GetLinksToReferences(VSProjectElement element)
		/// <summary>
		/// Gets the ProjectReference links whose source is the given VSProjectElement.
		/// </summary>
		/// <param name="referencedByInstance">The element for which to return the relationships.</param>
		/// <returns>Collection containing all instances of ProjectReference with referencedByInstance as source.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<ProjectReference> GetLinksToReferences(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement referencedByInstance)
		{
			// These are the links in which the given element plays ReferencedBy, that is, its
			// outgoing references.
			return DomainRoleInfo.GetElementLinks<ProjectReference>(referencedByInstance, ReferencedByDomainRoleId);
		}
		#endregion
		#region GetLinksToReferencedBy(VSProjectElement element)
		/// <summary>
		/// Gets the ProjectReference links whose target is the given VSProjectElement.
		/// </summary>
		/// <param name="referenceInstance">The element for which to return the relationships.</param>
		/// <returns>Collection containing all instances of ProjectReference with referenceInstance as target.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<ProjectReference> GetLinksToReferencedBy(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement referenceInstance)
		{
			// These are the links in which the given element plays Reference, that is, the
			// references pointing to it.
			return DomainRoleInfo.GetElementLinks<ProjectReference>(referenceInstance, ReferenceDomainRoleId);
		}
		#endregion
		#region GetLinks(VSProjectElement, VSProjectElement) method

		/// <summary>
		/// Gets the ProjectReference links between the given source and target VSProjectElement.
		/// </summary>
		/// <param name="source">The source end of ProjectReference relationships to match.</param>
		/// <param name="target">The target end of ProjectReference relationships to match.</param>
		/// <returns>Collection containing all instances of ProjectReference between source and target.</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<ProjectReference> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement source, global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement target)
		{
			// A fresh list is built on every call, so the returned collection does not follow
			// later changes to the model.
			List<ProjectReference> returnCollection = new List<ProjectReference>();
			// Only links where source plays ReferencedBy are scanned. A link running from target
			// back to source is not matched, because direction matters.
			IList<ProjectReference> links = DomainRoleInfo.GetElementLinks<ProjectReference>(source, ReferencedByDomainRoleId);
			foreach (ProjectReference link in links)
			{
				// A null target throws NullReferenceException as soon as source has at least one
				// outgoing link. With none, the result is empty.
				if (target.Equals(link.Reference))
				{
					returnCollection.Add(link);
				}
			}
			return returnCollection.AsReadOnly();
		}
		#endregion
		#region GetLink(VSProjectElement, VSProjectElement) method

		/// <summary>
		/// Gets the first ProjectReference link between the given source and target VSProjectElement.
		/// </summary>
		/// <param name="source">The source end of ProjectReference relationships to match.</param>
		/// <param name="target">The target end of ProjectReference relationships to match.</param>
		/// <returns>ProjectReference instance between source and target, or null if there is none.</returns>
		[DebuggerStepThrough]
		public static ProjectReference GetLink(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement source, global::ZalbeRia.VSDM.DependenciesModel.VSProjectElement target)
		{
			IList<ProjectReference> links = DomainRoleInfo.GetElementLinks<ProjectReference>(source, ReferencedByDomainRoleId);
			// Direction matters here as in GetLinks. A link whose ReferencedBy is target and whose
			// Reference is source is not found.
			foreach (ProjectReference link in links)
			{
				// Only the first matching link is returned, so a second reference between the same
				// two projects is not seen here.
				if (target.Equals(link.Reference))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion // ProjectReference DomainRelationship

}
