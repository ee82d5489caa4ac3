#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	using DslDiagramsDesign = global::Microsoft.VisualStudio.Modeling.Diagrams.Design;

	/// <summary>
	/// The serialization behavior for CandleSerializationBehavior XML Serialization.
	/// </summary>
	public abstract class CandleSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		#region Constructor
		/// <summary>
		/// CandleSerializationBehavior XML Serialization Behavior
		/// </summary>
		protected CandleSerializationBehaviorBase()
		{
		}
		#endregion
		#region Serializer Directory
		/// <summary>
		/// Shared by every instance of every subclass, because it is static on this abstract class.
		/// It is null until the first read of AllSerializers fills it, and it is never reset
		/// afterwards. The instance that reads it first decides which custom entries it holds;
		/// CustomSerializerTypes on instances that come later is never read.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes = null;
		/// <summary>
		/// Custom serializer types for this behavior. Override this property
		/// if you want to add new serializer for a new extension.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			// The debugger steps over this getter. The base value is null, which AllSerializers
			// treats as zero custom entries. An override returns extra directory entries, which
			// are appended after all built-in ones.
			[System.Diagnostics.DebuggerStepThrough]
			get { return null; }
		}

		/// <summary>
		/// Association between XMLSerializer and the correspondent DomainClass. <seealso cref="DomainClassXmlSerializer"/>
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			// Builds the list on the first call only. Every call, first or later, returns a
			// read-only view over that one shared list.
			get
			{
				// A non-null list means an earlier call already filled it, so the whole table
				// below is skipped and CustomSerializerTypes is not consulted again.
				if (serializerTypes == null)
				{
					// Read once into a local, so the virtual property is called a single time and
					// the count and the appended contents come from the same returned collection.
					ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customSerializerTypes = this.CustomSerializerTypes;
					// A null custom collection counts as zero, so the capacity below and the
					// AddRange guard both work without a null check of their own; with the base
					// property, which returns null, count is 0.
					int count = (customSerializerTypes == null) ? 0 : customSerializerTypes.Count;
					// 111 is the number of built-in Add calls that follow, so with count extra
					// entries the list never has to grow. For example, with 3 custom entries the
					// capacity is 114 and exactly 114 items are added.
					serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(111 + count);
					// Each entry pairs a domain class id with the Type of the serializer for that
					// class. Only the Type is recorded; no serializer object is created in this
					// getter. CandleModel is the first entry.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.CandleModel.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.CandleModelSerializer)
						)
					);

					// Entries are written out one per class, with no loop or reflection. Adding a
					// domain class, shape or link therefore means adding an Add call here; raising
					// 111 to match keeps the capacity exact, and leaving it unchanged only lets
					// the list grow once.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.SoftwareComponent.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.SoftwareComponentSerializer)
						)
					);

					// When a directory has no serializer for a class, CanBeMonikerized below
					// answers false for that class and CalculateQualifiedName gives an empty
					// string for its elements.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.NamedElement.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.NamedElementSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.BusinessLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.BusinessLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataAccessLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataAccessLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.PresentationLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PresentationLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.CandleElement.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.CandleElementSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.TypeMember.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.TypeMemberSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Argument.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ArgumentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Operation.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.OperationSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Package.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PackageSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataType.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataTypeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Property.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PropertySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalComponent.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalComponentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DependencyProperty.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DependencyPropertySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalPublicPortSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Enumeration.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EnumerationSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Scenario.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.UIView.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.UIViewSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DotNetAssembly.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DotNetAssemblySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AbstractLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AbstractLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Entity.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EntitySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EnumValue.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EnumValueSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Artifact.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ArtifactSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.BinaryComponent.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.BinaryComponentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerPackage.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerPackageSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ConfigurationPart.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ConfigurationPartSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ForeignKey.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ForeignKeySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.TypeWithOperations.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.TypeWithOperationsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ServiceContract.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ServiceContractSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.InterfaceLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.InterfaceLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Component.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ComponentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Layer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.SoftwareLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.SoftwareLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassImplementation.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassImplementationSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Process.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ProcessSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalServiceContract.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalServiceContractSerializer)
						)
					);

					// Most entries from here up to Generalization are types whose names join two
					// element names, such as OperationHasArguments. They are registered the same
					// way as the classes above: one id to one serializer Type.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.OperationHasArguments.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.OperationHasArgumentsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.PackageHasTypes.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PackageHasTypesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataLayerHasPackages.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataLayerHasPackagesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Association.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssociationSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponentsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioHasUIViewSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenariosSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Action.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ActionSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EnumHasValues.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EnumHasValuesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EntityHasProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EntityHasPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ElementHasDependencyPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssembliesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssociationHasPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ActionHasDependencyPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeysSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesProperty.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPropertySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKey.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ForeignKeyReferencesPrimaryKeySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperationsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ModelRootHasComponentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalServiceReference.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerHasArtifactsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContractsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayersSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayersSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssembliesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackagesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementationsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Implementation.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ImplementationSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntitySerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayerSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerHasConfigurationPartsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPortsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContractsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassUsesOperations.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyPropertiesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponentSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EntityHasSubClassesSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.Generalization.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.GeneralizationSerializer)
						)
					);

					// From here the entries cover shapes. For many of them the id is read through
					// a type whose name ends in Base, here SoftwareComponentShapeBase, while the
					// serializer type name drops that suffix.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.SoftwareComponentShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.SoftwareComponentShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.BusinessLayerShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.BusinessLayerShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataAccessLayerShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataAccessLayerShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.PresentationLayerShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PresentationLayerShapeSerializer)
						)
					);

					// DataLayerShape, like PackageShape, EnumTypeShape and several others below,
					// gives its id through the type itself, with no Base suffix. Each name is used
					// exactly as it is declared.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataLayerShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataLayerShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.PackageShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.PackageShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalPublicPortShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalPublicPortShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EntityShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EntityShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.EnumTypeShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.EnumTypeShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ScenarioShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.UiViewShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.UiViewShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.UIWorkflowLayerShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayerShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DotnetAssemblyShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DotnetAssemblyShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.BinaryComponentShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.BinaryComponentShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.LayerPackageShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.LayerPackageShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.InterfaceLayerShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.InterfaceLayerShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ServiceContractShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ServiceContractShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassImplementationShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassImplementationShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ProcessShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ProcessShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalServiceContractShapeBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalServiceContractShapeSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ScenarioThumbnailShape.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioThumbnailShapeSerializer)
						)
					);

					// Entries from here are links, such as AssociationLinkBase, registered like
					// the shapes. Some read their id through a Base type, and others, like
					// ActionLink next, do not.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AssociationLinkBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssociationLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ActionLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ActionLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblyLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblyLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ImplementationLinkBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ImplementationLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ClassUsesOperationLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ClassUsesOperationLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ScenarioUsesContractsLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContractsLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponentLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponentLinkSerializer)
						)
					);

					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.GeneralizationLink.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.GeneralizationLinkSerializer)
						)
					);

					// The diagram type is the 111th and last built-in entry, which is the count
					// used for the starting capacity above. Custom entries can only come after it.
					serializerTypes.Add(
						new DomainXmlSerializerDirectoryEntry(
							global::ZalbeRia.Candle.SystemModel.ComponentModelDiagramBase.DomainClassId,
							typeof(global::ZalbeRia.Candle.SystemModel.ComponentModelDiagramSerializer)
						)
					);

					// Custom entries are appended after all built-in ones and are not checked
					// against them. A custom entry for an id already listed above leaves both
					// entries in the list; how that pair is treated depends on whoever reads
					// AllSerializers.
					if(count > 0)
					{
						// count > 0 implies customSerializerTypes is non-null here, so AddRange
						// always receives a real collection.
						serializerTypes.AddRange(customSerializerTypes);
					}
				}
				// AsReadOnly wraps the shared list without copying it, so callers cannot add or
				// remove entries through the result. Each call creates a new wrapper around the
				// same list.
				return serializerTypes.AsReadOnly();
			}
		}
		#endregion
	}
}
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using Microsoft.VisualStudio.Modeling;
	using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Custom serialization behavior for resolving Monikers.
	/// </summary>
	public class CandleSerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		// Directory is used to get ClassXmlSerializers that can give us more information
		// about moniker resolution.
		private DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Constructor
		/// </summary>
		public CandleSerializationBehaviorMonikerResolver(DslModeling::Store store, DomainXmlSerializerDirectory directory)
			: base(store)
		{
			// Every lookup below goes through the directory, so a null argument fails here, at
			// construction, rather than later during moniker resolution.
			if (directory == null)
			{
				// The exception carries the constructor's own parameter name, so the message
				// points at the argument that was null.
				throw new ArgumentNullException("directory");
			}
			// Stored for the resolver's whole lifetime and never replaced. Each lookup reads the
			// directory as it stands at the time of that call.
			this.directory = directory;
		}

		#region Overrides of SimpleMonikerResolver

		/// <summary>
		/// Test to see whether a domainClassInfo can be monikerized
		/// </summary>
		/// <param name="domainClassInfo">domain class</param>
		/// <returns>Whether or not it can be serialized</returns>
		protected override bool CanBeMonikerized(DslModeling::DomainClassInfo domainClassInfo)
		{
			// Answers false instead of throwing when the resolver is disposed or an argument is
			// null. A disposed resolver therefore treats every class as not monikerizable.
			if (this.IsDisposed ||
				directory == null ||
				domainClassInfo == null)
			{
				return false;
			}

			// The serializer is found by the class's domain class id, the same kind of id the
			// entries in AllSerializers are keyed by.
			DslModeling::DomainClassXmlSerializer serializer = directory.GetSerializer(domainClassInfo.Id);
			// A class can be referred to by moniker only when it has a serializer and that
			// serializer names a non-empty moniker tag. A serializer whose MonikerTagName is null
			// or "" gives false, and so does a class with no serializer at all.
			return (serializer != null && !string.IsNullOrEmpty(serializer.MonikerTagName));
		}

		/// <summary>
		/// Calculate the qualified name for a given modelelement
		/// </summary>
		/// <param name="modelElement">element</param>
		/// <returns>Qualified name</returns>
		protected override string CalculateQualifiedName(DslModeling::ModelElement modelElement)
		{
			// A disposed resolver or a null element yields an empty name rather than an exception.
			// This matches the false answer CanBeMonikerized gives in the same cases.
			if (this.IsDisposed ||
				directory == null ||
				modelElement == null)
			{
				return String.Empty;
			}

			// Empty is also the result when the directory finds no serializer for the element's
			// class.
			string qualifiedName = string.Empty;

			// The lookup uses the element's runtime domain class from GetDomainClass, not a
			// declared type, so an instance of a subclass is named by that subclass's own
			// serializer when one is registered.
			DslModeling::DomainClassXmlSerializer serializer = directory.GetSerializer(modelElement.GetDomainClass().Id);
			if (serializer != null)
			{
				// The serializer receives the directory as well as the element. Whatever string it
				// returns, including null or empty, is passed back unchanged.
				qualifiedName = serializer.CalculateQualifiedName(directory, modelElement);
			}
			return qualifiedName;
		}

		/// <summary>
		/// On an unresolved moniker
		/// </summary>
		/// <param name="serializationResult">serialization results</param>
		/// <param name="moniker">moniker that wasn't resolved</param>
		protected override void OnUnresolvedMoniker(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			// If we don't have a serialization result then don't try and report anything as we have nowhere to report errors to.
			if (serializationResult != null)
			{
				// The message helper records the unresolved moniker on the serialization result.
				// Unlike the two handlers below, this override does not call the base method.
				CandleSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// On a moniker resolving that resolves to the same link instance that has already been imported.
		/// </summary>
		/// <param name="serializationResult">Serialization results.</param>
		/// <param name="moniker">Moniker that was resolved.</param>
		protected override void OnMonikerResolvedToDuplicateLink(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			// If we don't have a serialization result then don't try and report anything as we have nowhere to report errors to.
			if (serializationResult != null)
			{
				// The duplicate link is reported first, before the base handling.
				CandleSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}

			// The base handling runs in every case, including when no result was given and nothing
			// was reported.
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}

		/// <summary>
		/// On a ambiguous moniker
		/// </summary>
		/// <param name="context">Context</param>
		/// <param name="moniker">moniker that wasn't resolved</param>
		/// <param name="element1">first element</param>
		/// <param name="element2">second element</param>
		protected override void OnAmbiguousMoniker(DslModeling::SerializationContext context, string moniker, DslModeling::ModelElement element1, DslModeling::ModelElement element2)
		{
			// If we don't have a context then don't try and report anything as we have nowhere to report errors to.
			if (context != null)
			{
				// The message is given both elements that the same moniker matched, so the report
				// can show which two clash.
				CandleSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}

			// The base method is called whether or not a context was present.
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}

		/// <summary>
		/// The message text for an unresolved moniker exception
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			// The text is looked up by the resource name CannotOpenDocument on every read, using
			// the current UI culture. ResourceManager.GetString returns null when no resource has
			// that name.
			[System.Diagnostics.DebuggerStepThrough]
			get { return CandleSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); }
		}

		#endregion
	}
}
#pragma warning restore 1591
