#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Diagrams; 
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using IModelElement = Microsoft.VisualStudio.Modeling.ModelElement;
using ShapeElement = Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
#endregion // Using directives

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Serializer for DependencyModelHasPublicationRoot
	/// </summary>
	public class DependencyModelHasPublicationRootSerializer
	:
		global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
	private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
	private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// DependencyModelHasPublicationRootSerializer Constructor
		/// </summary>
		public 	DependencyModelHasPublicationRootSerializer()
		{
		}

		/// <summary>
		/// Returns the XmlTagName of the DependencyModelHasPublicationRoot class
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "dependencyModelHasPublicationRoot";
			}
		}

		/// <summary>
		/// Returns the MonikerTagName for the DependencyModelHasPublicationRoot class.
		/// Relationships do not support monikers, so this method will always return string.Empty.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty; 
			}
		}

		/// <summary>
		/// Returns the MonikerAttributeName for the DependencyModelHasPublicationRoot class.
		/// Relationships do not support monikers, so this method will always return string.Empty.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Deserialize an instance of the DependencyModelHasPublicationRoot
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element to overwrite - may be null.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			#endregion // CheckArguments

			// Attributes are read before the reader moves to the children. Once a failure is
			// recorded, no child parsing is attempted, but the final Skip below still runs.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// The target role player must be the first child. ReadTargetRolePlayer stops
					// after the first element that yields a moniker, leaving the reader on the
					// next sibling.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// After the target role player is consumed, any further elements go to
					// ReadElements. An element it leaves unconsumed is reported and skipped, so
					// the loop always advances and ends at the first non-element node or on
					// failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// This check stops the loop from spinning when ReadElements reads nothing,
						// because ReadElements is empty in this class.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// DependencyModelHasPublicationRoot is an addressable relationship, so report dangling relationships.
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasPublicationRoot");
				}
			}

			// We always have to skip past the end of this element.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Deserialize TargetRolePlayer children
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element to overwrite - may be null.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			#endregion // CheckArguments

			// look for xml elements that represent monikers - the proper types
			global::Microsoft.VisualStudio.Modeling.Moniker rolePlayerMoniker = null;
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerDomainClassSerializer = serializationContext.Directory.GetSerializer(InternalElement.DomainClassId);
			// Elements that do not produce a moniker are reported and skipped one by one until one
			// does. Only the first match is kept, and the loop then exits through the break.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{

				// The moniker is tied to the owning DependencyModel as the source role player. The
				// cast assumes element is a DependencyModelHasPublicationRoot; any other link type
				// would throw InvalidCastException here.
				rolePlayerMoniker = rolePlayerDomainClassSerializer.TryCreateMonikerInstance(serializationContext, reader, ((DependencyModelHasPublicationRoot) element).DependencyModel, DependencyModelHasPublicationRoot.DomainClassId, element.Partition);
				if (rolePlayerMoniker != null)
				{
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker(element as global::Microsoft.VisualStudio.Modeling.ElementLink, DependencyModelHasPublicationRoot.InternalElementDomainRoleId, rolePlayerMoniker);
					// The matched moniker element is skipped after its moniker is recorded, so the
					// reader sits on whatever follows.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}

				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// Dangling relationship - report the problem.
			if (rolePlayerMoniker == null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasPublicationRoot");
			}
		}

		/// <summary>
		/// Populate decorated properties of the DomainClass instance for this element from xml
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element to overwrite - may be null.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		protected virtual void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		
		}

		/// <summary>
		/// Populate decorated classes of the DomainClass instance for this element from xml
		/// OR run custom code of the instance of this element being created
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element to overwrite - may be null.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		protected virtual void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		
		}

		/// <summary>
		/// Try to create an instance of type DependencyModelHasPublicationRoot and its derived types.
		/// Use TryCreateInstance to get a full element tree always starting with root within one (possibly scoped) transaction.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="partition">Partition where new element tree should be placed.</param>
		/// <returns>instance of created element.</returns>
		public override ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			#endregion // CheckArguments

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Create a derived instance of type DependencyModelHasPublicationRoot.
		/// Only used internally, just to support the deserialization of derived types.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="partition">Partition where new element tree should be placed.</param>
		/// <returns>instance of created element.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			#endregion // CheckArguments

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}

		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				// The base tag is matched only when derivedTypesOnly is false.
				// TryCreateDerivedInstance passes true, so that path only ever builds subclasses,
				// never this exact type.
				if (!derivedTypesOnly && string.Compare(xmlTag, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// We may have a derived relationship, so check serializers for derived types.
					if (derivedClasses == null)
					{	
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClasses.TryGetValue(xmlTag, out domainClassInfo) && (domainClassInfo != null))
					{
						// This relies on the derived serializer being a
						// DependencyModelHasPublicationRootSerializer; if the as-cast yields null,
						// the next line throws NullReferenceException.
						DependencyModelHasPublicationRootSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DependencyModelHasPublicationRootSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create a new instance of type DependencyModelHasPublicationRoot.<br/>
		/// - Used by TryCreateInstance<br/>
		/// - Use CreateInstance to get the top level instance<br/>
		/// - This method will internally call CreateInstance on the derived class
		/// Use TryCreateInstance to get a full element tree always starting with root within one (possibly scoped) transaction.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="partition">Partition where new element tree should be placed.</param>
		/// <returns>instance of created element.</returns>
		protected override ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles get placeholder assignments, because the role players are resolved later
			// from monikers. The target is set in ReadTargetRolePlayer through
			// SetRolePlayerMoniker.
			return new DependencyModelHasPublicationRoot(
				partition,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{
					global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasPublicationRoot.DependencyModelDomainRoleId),
					global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasPublicationRoot.InternalElementDomainRoleId)
				});
		}

		/// <summary>
		/// Only concrete descendants that have a serializer with a non-empty XmlTagName are
		/// registered. Two descendants with the same tag make Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DependencyModelHasPublicationRoot.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				Type implementationClass;
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					implementationClass = descendant.ImplementationClass;
					// Abstract descendants are left out because they cannot be instantiated, so
					// their tags never map to a type.
					if (!implementationClass.IsAbstract)
					{
					
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (domainClassXmlSerializer != null)
						{
							string derivedXmlTag = domainClassXmlSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(derivedXmlTag))
							{
								derivedClasses.Add(derivedXmlTag, descendant);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Try to create a moniker instance of type DependencyModelHasPublicationRoot and its derived types.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="sourceRolePlayer">The moniker will have this elementId as the ElementLink.SourceRolePlayerId.</param>
		/// <param name="relDomainClassId">The moniker will have this Guid as the ElementLink.SourceRoleId.</param>
		/// <param name="partition">Partition where new moniker should be placed.</param>
		/// <returns>instance of created Moniker element.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			#endregion // CheckArguments

			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				// MonikerTagName is empty for this relationship, so the direct branch is taken
				// only when LocalName is empty as well. That never happens while the reader is on
				// an Element node, so in practice resolution always goes through the derived
				// table.
				if (global::System.String.Compare(xmlTag, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else 
				{
					// We may have a derived relationship, so check serializers for derived types.
					if (this.derivedClassMonikers == null)
					{	
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTag, out domainClassInfo) && (domainClassInfo != null))
					{
						DependencyModelHasPublicationRootSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DependencyModelHasPublicationRootSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create a new instance of monikerizable element of type DependencyModelHasPublicationRoot.
		/// This method will internally call CreateMonikerInstance on the derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="sourceRolePlayer">The moniker will have this elementId as the ElementLink.SourceRolePlayerId.</param>
		/// <param name="relDomainClassId">The moniker will have this Guid as the ElementLink.SourceRoleId.</param>
		/// <param name="partition">Partition where new moniker should be placed.</param>
		/// <returns>instance of created moniker element.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// This type has no moniker form of its own. A moniker can only come from a derived
			// serializer reached through TryCreateMonikerInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unlike the class table, abstract descendants are not filtered here. Any descendant whose
		/// serializer has a non-empty MonikerTagName is registered, and a duplicate tag throws
		/// ArgumentException.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DependencyModelHasPublicationRoot.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (domainClassXmlSerializer != null)
					{
						string derivedMonikerTag = domainClassXmlSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedMonikerTag))
						{
							derivedClassMonikers.Add(derivedMonikerTag, descendant);
						}
					}
				}
			}
		}
					
		/// <summary>
		/// Serialize decorated classes of the DomainClass instance for this element to xml
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer of the element link.</param>
		/// <param name="relSerializer">relSerializer of the element link.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DependencyModelHasPublicationRoot");
		}

		/// <summary>
		/// Serialize an instance of DependencyModelHasPublicationRoot.
		/// Use Write() to get a full element tree always starting with root.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		/// <param name="rootElementSettings">RootElementSettings used for serialization.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Writing this relationship directly through this serializer is rejected; only reading
			// is handled here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Serialize decorated properties of the DomainClass instance for this element to XmlAttributes
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		protected virtual void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{

		}

		/// <summary>
		/// Write decorated classes of the DomainClass instance for this element to xml
		/// OR Write the instance of this element being saved
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		protected virtual void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		
		}

		/// <summary>
		/// Qualifies an element id.
		/// </summary>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Check Arguments
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			#endregion
			
			// The as-cast yields null for a different element type, and dereferencing
			// DependencyModel would then throw NullReferenceException. Callers must pass a
			// DependencyModelHasPublicationRoot.
			DependencyModelHasPublicationRoot relationship = element as DependencyModelHasPublicationRoot;
			Microsoft.VisualStudio.Modeling.ModelElement owner = relationship.DependencyModel;
			// The link takes its qualified name from its owning DependencyModel. With no owner, an
			// empty string is returned.
			if (owner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.CalculateQualifiedName(directory, owner);
			}

			return string.Empty;
		}

		/// <summary>
		/// Qualifies an element id.
		/// </summary>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override String GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Check Arguments
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			#endregion
			
			DependencyModelHasPublicationRoot relationship = element as DependencyModelHasPublicationRoot;
			// As with CalculateQualifiedName, the moniker qualifier is delegated to the owner's
			// serializer and is empty when the link has no DependencyModel.
			Microsoft.VisualStudio.Modeling.ModelElement owner = relationship.DependencyModel;
			if (owner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.GetMonikerQualifier(directory, owner);
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Qualifies an element id.
		/// </summary>
		/// <param name="messages">Log messages here.</param>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override global::Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::System.Guid domainClassId, string monikerString, global::Microsoft.VisualStudio.Modeling.Store store)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			// An empty moniker string is rejected here with ArgumentNullException as well as a
			// null one, so callers cannot tell the two cases apart from the exception type.
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new global::System.ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new global::System.ArgumentNullException("store");
			}
			#endregion // CheckArguments

			global::Microsoft.VisualStudio.Modeling.MonikerKey key = null;
			// A fully qualified string is used as it stands; only relative strings get the source
			// qualifier prepended, so prefixing an already-qualified string would produce a key
			// that never resolves.
			if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, DependencyModelHasPublicationRoot.DomainClassId, domainClassId, store);
			}
			else
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceElementQualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// A relative moniker is made absolute by prefixing the source element's qualifier
				// and a "/". This is the inverse of the shortening in SerializeReference, so both
				// sides must keep the same separator.
				key = new global::Microsoft.VisualStudio.Modeling.MonikerKey(String.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceElementQualifier, monikerString), DependencyModelHasPublicationRoot.DomainClassId, domainClassId, store);
			}
			return new global::Microsoft.VisualStudio.Modeling.Moniker(key, store);
		}

		/// <summary>
		/// Unqualify a reference to an element.
		/// </summary>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override string SerializeReference(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (targetElement == null)
			{
				throw new global::System.ArgumentNullException("targetElement");
			}
			#endregion // CheckArguments

			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetElementDomainSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			// The qualified name and the moniker qualifier both come from the target's own
			// serializer. The shortening below assumes the qualified name starts with that
			// qualifier followed by one separator character.
			string targetElementQualifiedName = targetElementDomainSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetElementMonikerQualifier = targetElementDomainSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty target qualifier means there is nothing to strip, and the full qualified
			// name is returned unchanged.
			if (!string.IsNullOrEmpty(targetElementMonikerQualifier))
			{
				// get sourceElement qualifier
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceElementDomainSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceElementName = sourceElementDomainSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				
				// if these are the same element then minuse common elements
				if (string.Compare(targetElementMonikerQualifier, sourceElementName, StringComparison.CurrentCulture) == 0)
				{
					// targetElementName = targetElementMonikerQualifier/targetElementName - sourceElementMonikerQualifier
					string simplifiedElementName = targetElementQualifiedName.Substring(targetElementMonikerQualifier.Length + 1);
					// only use this simple name if it is not itself totally qualified
					if (!global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(simplifiedElementName))
					{
						targetElementQualifiedName = simplifiedElementName;
					}
				}
			}
			return targetElementQualifiedName;
		}

		/// <summary>
		/// Is this serializer able to process a serialized id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Returning false means this serializer does not read a serialized id for the
				// element.
				return false;
			}
		}

		/// <summary>
		/// True if serialization needs to use the complete form of the attribute, not relative.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

	}

	/// <summary>
	/// Serializer for AbstractInternalElementShape
	/// </summary>
	public class AbstractInternalElementShapeSerializer
	:
		global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShapeSerializer
	{
	private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
	private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// AbstractInternalElementShapeSerializer Constructor
		/// </summary>
		public 	AbstractInternalElementShapeSerializer()
		{
		}

		/// <summary>
		/// Returns the XmlTagName of the AbstractInternalElementShape class
		/// </summary>
		public override string XmlTagName
		{
			// The abstract shape has no tag of its own. TryCreateInstance therefore only ever
			// resolves derived shapes, and this type is never registered in any derived-tag table.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the MonikerTagName for the AbstractInternalElementShape class.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty; 
			}
		}

		/// <summary>
		/// Returns the MonikerAttributeName for the AbstractInternalElementShape class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Deserialize an instance of the AbstractInternalElementShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element to overwrite - may be null.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// The abstract shape is never read directly; derived shape serializers do the reading.
			throw new global::System.NotSupportedException();
		}
		

		/// <summary>
		/// Try to create an instance of type AbstractInternalElementShape and its derived types.
		/// Use TryCreateInstance to get a full element tree always starting with root within one (possibly scoped) transaction.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="partition">Partition where new element tree should be placed.</param>
		/// <returns>instance of created element.</returns>
		public override ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			#endregion // CheckArguments

			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				// We may have a derived relationship, so check serializers for derived types.
					if (derivedClasses == null)
					{	
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClasses.TryGetValue(xmlTag, out domainClassInfo) && (domainClassInfo != null))
					{
						// This relies on every concrete derived shape serializer deriving from
						// AbstractInternalElementShapeSerializer; a null cast result throws on the
						// next line.
						AbstractInternalElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as AbstractInternalElementShapeSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
			}
			return element;
		}

		/// <summary>
		/// Create a new instance of type AbstractInternalElementShape.<br/>
		/// - Used by TryCreateInstance<br/>
		/// - Use CreateInstance to get the top level instance<br/>
		/// - This method will internally call CreateInstance on the derived class
		/// Use TryCreateInstance to get a full element tree always starting with root within one (possibly scoped) transaction.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="partition">Partition where new element tree should be placed.</param>
		/// <returns>instance of created element.</returns>
		protected override ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Reached only when a derived serializer fails to override CreateInstance, since the
			// abstract shape itself is never constructed.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(AbstractInternalElementShape.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				Type implementationClass;
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					implementationClass = descendant.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
					
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (domainClassXmlSerializer != null)
						{
							string derivedXmlTag = domainClassXmlSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(derivedXmlTag))
							{
								derivedClasses.Add(derivedXmlTag, descendant);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Try to create a moniker instance of type AbstractInternalElementShape and its derived types.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="sourceRolePlayer">The moniker will have this elementId as the ElementLink.SourceRolePlayerId.</param>
		/// <param name="relDomainClassId">The moniker will have this Guid as the ElementLink.SourceRoleId.</param>
		/// <param name="partition">Partition where new moniker should be placed.</param>
		/// <returns>instance of created Moniker element.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check Arguments
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			#endregion // CheckArguments

			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				// We may have a derived relationship, so check serializers for derived types.
					if (this.derivedClassMonikers == null)
					{	
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTag, out domainClassInfo) && (domainClassInfo != null))
					{
						AbstractInternalElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as AbstractInternalElementShapeSerializer;
						// The call dispatches virtually, so the derived serializer's
						// CreateMonikerInstance runs. When a derived serializer does not override
						// it, the base body below runs with the derived serializer's
						// MonikerAttributeName.
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
			}
			return moniker;
		}

		/// <summary>
		/// Create a new instance of monikerizable element of type AbstractInternalElementShape.
		/// This method will internally call CreateMonikerInstance on the derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized version from.</param>
		/// <param name="sourceRolePlayer">The moniker will have this elementId as the ElementLink.SourceRolePlayerId.</param>
		/// <param name="relDomainClassId">The moniker will have this Guid as the ElementLink.SourceRoleId.</param>
		/// <param name="partition">Partition where new moniker should be placed.</param>
		/// <returns>instance of created moniker element.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute must parse as a Guid. A missing or empty value is reported as a
			// missing moniker and yields null rather than an exception.
			string monikerString = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// Called on this base class, MonikerAttributeName is empty, so reader.GetAttribute is
			// asked for an attribute with an empty name; a derived serializer is expected to
			// supply a real name.
			if (String.IsNullOrEmpty(monikerString))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				// The parsed Guid is written back in "D" form, for example 8-4-4-4-12 hex digits
				// with hyphens. Any brace or no-hyphen spelling therefore produces the same key
				// that CalculateQualifiedName produces from the shape's Id.
				global::System.Guid monikerId = new global::System.Guid(monikerString);
				monikerString = monikerId.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				// Here the source role comes from relDomainClassId and the target class is the
				// abstract shape. Argument order matters: MonikerizeReference above passes its own
				// class id first instead.
				global::Microsoft.VisualStudio.Modeling.Moniker retVal = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, relDomainClassId, AbstractInternalElementShape.DomainClassId, partition.Store), partition.Store);
				retVal.Location = serializationContext.Location;
				// Line and column are recorded only when the reader exposes IXmlLineInfo, so
				// resolution errors can point back into the file.
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					retVal.Line = lineInfo.LineNumber;
					retVal.Column = lineInfo.LinePosition;
				}
				return retVal;
			}
			catch (global::System.FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
				return null;
			}
			catch (global::System.OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(AbstractInternalElementShape.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (domainClassXmlSerializer != null)
					{
						string derivedMonikerTag = domainClassXmlSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedMonikerTag))
						{
							derivedClassMonikers.Add(derivedMonikerTag, descendant);
						}
					}
				}
			}
		}
					
		/// <summary>
		/// Serialize decorated classes of the DomainClass instance for this element to xml
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer of the element link.</param>
		/// <param name="relSerializer">relSerializer of the element link.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AbstractInternalElementShape");
		}

		/// <summary>
		/// Serialize an instance of AbstractInternalElementShape.
		/// Use Write() to get a full element tree always starting with root.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized version to.</param>
		/// <param name="rootElementSettings">RootElementSettings used for serialization.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Qualifies an element id.
		/// </summary>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Check Arguments
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			#endregion
			
			AbstractInternalElementShape entity = element as AbstractInternalElementShape;

			// A shape is qualified by its element Id alone in "D" Guid form, matching the form
			// that CreateMonikerInstance normalizes to.
			return entity.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Qualifies an element id.
		/// </summary>
		/// <param name="element">Element to be workspaceQualified.</param>
		public override String GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Check Arguments
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			#endregion
			
			// The shape has no qualifier, so SerializeReference never shortens a reference whose
			// target is a shape.
			return string.Empty;
		}
		
	}
}
