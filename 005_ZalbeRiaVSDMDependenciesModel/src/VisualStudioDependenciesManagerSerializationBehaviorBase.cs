/*
 * Supplies the table that pairs each domain class id of the model with the serializer type used to
 * read and write it as XML. AllSerializers builds that table once, on its first read, from a fixed
 * set of built-in entries followed by any entries a derived class returns from
 * CustomSerializerTypes. The table lives in a static field shared by every instance. Later reads
 * get a read-only view over that same list, so the custom entries returned on the first read are
 * the ones that stay.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// The base class for the behavior needed to (de)serialize VisualStudioDependenciesManager domain model. 
	/// </summary>
	public abstract class VisualStudioDependenciesManagerSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VisualStudioDependenciesManagerSerializationBehaviorBase"/> class. 
		/// </summary>
		protected VisualStudioDependenciesManagerSerializationBehaviorBase()
			: base()
		{
		}

		#region Properties

		/// <summary>
		/// Gets an array of domain class ids and associated serializer types that should be added to the serialization directory.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			// Returns null here, which the AllSerializers getter treats as zero custom entries; a
			// derived class can override this to append its own id and serializer pairs after the
			// built-in ones.
			get
			{
				return null;
			}
		}

        /// <summary>
        /// Stores an array of domain class ids and associated serializer types to add to the serialization directory.
        /// </summary>
        private static List<DomainXmlSerializerDirectoryEntry> serializerTypes = null;

        /// <summary>
		/// Gets an array of domain class ids and associated serializer types that should be added to the serialization directory.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
			    // The null check means the list is built only on the first read of the static
			    // field; every later call, from any instance, skips straight to returning the
			    // existing list.
			    if (serializerTypes == null)
			    {
			        ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customList = this.CustomSerializerTypes;
			        // customCount both sizes the list and decides whether AddRange runs below;
			        // when CustomSerializerTypes gives null it is 0, so the capacity is exactly
			        // 33.
			        int customCount = (customList != null) ? customList.Count : 0;

			        // Create the full list
			        // We know exactly how many serializers there are. Set the List initial capacity.
			        serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(33 + customCount);

														// Each entry maps a domain class id to the
														// serializer type for it; for several classes the id
														// is taken from a type ending in Base while the
														// serializer name has no Base. There are 33 entries
														// here, matching the fixed part of the capacity
														// above, so that capacity stays exact only if the
														// constant changes along with the entries.
														serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependencyModelBase.DomainClassId, typeof(DependencyModelSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalElement.DomainClassId, typeof(ExternalElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalComponentBase.DomainClassId, typeof(ExternalComponentSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ArtifactElement.DomainClassId, typeof(ArtifactElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VSProjectElementBase.DomainClassId, typeof(VSProjectElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InternalElement.DomainClassId, typeof(InternalElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Element.DomainClassId, typeof(ElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(AssemblyElement.DomainClassId, typeof(AssemblyElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalComponentPort.DomainClassId, typeof(ExternalComponentPortSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VSWebSiteElement.DomainClassId, typeof(VSWebSiteElementSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Installer.DomainClassId, typeof(InstallerSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(SubModel.DomainClassId, typeof(SubModelSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalComponentHasPorts.DomainClassId, typeof(ExternalComponentHasPortsSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependencyModelHasInternalElements.DomainClassId, typeof(DependencyModelHasInternalElementsSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependencyModelHasExternalElements.DomainClassId, typeof(DependencyModelHasExternalElementsSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Reference.DomainClassId, typeof(ReferenceSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependencyModelHasInstaller.DomainClassId, typeof(DependencyModelHasInstallerSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ProjectReference.DomainClassId, typeof(ProjectReferenceSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(SubModelReference.DomainClassId, typeof(SubModelReferenceSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependencyModelHasPublicationRoot.DomainClassId, typeof(DependencyModelHasPublicationRootSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VSProjectShapeBase.DomainClassId, typeof(VSProjectShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(AssemblyElementShapeBase.DomainClassId, typeof(AssemblyElementShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VSWebSiteElementShape.DomainClassId, typeof(VSWebSiteElementShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(AbstractInternalElementShape.DomainClassId, typeof(AbstractInternalElementShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InstallerShape.DomainClassId, typeof(InstallerShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalComponentShapeBase.DomainClassId, typeof(ExternalComponentShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(SubModelShape.DomainClassId, typeof(SubModelShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalComponentPortShape.DomainClassId, typeof(ExternalComponentPortShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ArtifactShapeBase.DomainClassId, typeof(ArtifactShapeSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ReferenceLinkBase.DomainClassId, typeof(ReferenceLinkSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(SubModelReferenceLink.DomainClassId, typeof(SubModelReferenceLinkSerializer)));
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(SingleReferenceLink.DomainClassId, typeof(SingleReferenceLinkSerializer)));
								// The diagram is keyed by the id on DependenciesModelDiagramBase
								// and served by DependenciesModelDiagramSerializer, the concrete
								// subclass of DependenciesModelDiagramSerializerBase that reads
								// and writes the diagram element and its autoLayout attribute.
								serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DependenciesModelDiagramBase.DomainClassId, typeof(DependenciesModelDiagramSerializer)));
							
			        // Add the custom serializers
			        if (customCount > 0) serializerTypes.AddRange(customList);
			    }
				// AsReadOnly wraps the shared list without copying it, so callers cannot add or
				// remove entries through the returned collection, and each call gets a new wrapper
				// over the same entries.
				return serializerTypes.AsReadOnly();
			}
		}
		#endregion //Properties
	}
}
