using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ZalbeRia.Candle.SystemModel
{
	#region Relationship Serializer AppWorkflowLayerHasScenariosSerializer
	/// <summary>
	/// Serializes AppWorkflowLayerHasScenarios instances.
	/// For use by this domain model.
	/// </summary>
	public class AppWorkflowLayerHasScenariosSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Filled on first use by ConstructDerivedClassesLookupTable. It maps an element tag to the
		/// concrete descendant class that should be created for it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Filled on first use by ConstructDerivedClassMonikersLookupTable. It maps a moniker tag
		/// to the descendant class that owns it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// AppWorkflowLayerHasScenariosSerializer Constructor.
		/// </summary>
		public AppWorkflowLayerHasScenariosSerializer()
			: base()
		{
			// Nothing specific here.
		}
		#endregion

		#region Serializer Methods
		/// <summary>
		/// Gets the xml tag name used when serializing relationship instances.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "appWorkflowLayerHasScenarios"; }
		}
		
		/// <summary>
		/// Gets the xml tag name for the relationship monikers 
		/// </summary>
		public override string MonikerTagName
		{
			// Empty because the link has no moniker form.
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the attribute name for relationship monikers 
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Read information and create a model element relationship link.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The ModelElement to read.</param>
		/// <param name="reader">The reader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// read the element as an attribute based element
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once attribute reading has failed, no children are read; the closing Skip still runs
			// so the caller's reader stays positioned after this element.
			if(!serializationContext.Result.Failed)
			{
				// read the sub-objects
				if (!reader.IsEmptyElement)
				{
					// skip the relationship tag to get to the sub-element tag
					SerializationUtilities.SkipToFirstChild(reader);
			
					// handle the role players
					ReadTargetRolePlayer(serializationContext, element, reader);
					
					// After the target role player, only ReadElements may consume further child
					// elements. Anything it leaves behind is reported and skipped one element at a
					// time. The loop stops as soon as the result has failed, and the final Skip
					// below then moves past the whole relationship element.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) // if we fail use the base to pop
					{
						ReadElements(serializationContext, element, reader);
						
						// Without this skip an element ReadElements did not consume would stay
						// under the reader and the loop would never advance.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) // if we fail use the base to pop
						{
							// An unknown child is only a logged message, not a failure, so loading
							// continues with the rest of the link.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else	// have no children, just hook it up
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AppWorkflowLayerHasScenarios");
			}
			
			// skip over the closing tag
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the targetRolePlayer for the relationship 
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			
			ModelElement targetRolePlayer = null;
			
			// get the serializer for the target role player - this will supply us with the correct dispatching behavior
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(Scenario.DomainClassId);			
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) // if we fail use the base to pop
			{
				// TryCreateInstance returns null for any element that is not a Scenario tag or a
				// tag of a registered derived class, and leaves the reader where it was.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition); // this will read the element			
		
				// the relationship is responsible for connecting the source and target role players
				if (targetRolePlayer != null)
				{
					// make the connection
					DomainRoleInfo.SetRolePlayer(element as ElementLink, AppWorkflowLayerHasScenarios.ScenarioDomainRoleId, targetRolePlayer);
					
					// trigger the serializer to deserialize the target role player children
					DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					// The Scenario's own serializer reads its attributes and children here, so the
					// reader leaves this call past the Scenario's closing tag.
					monikerSerializer.Read(serializationContext, targetRolePlayer, reader);

					// Only the first element that yields a Scenario becomes the target role
					// player; any later siblings are left for the loop in Read, which reports them
					// as unexpected.
					break;	// done, get back up to the relationship so the relationship serializer can clean up afterwards
				}
				else
				{									
					// An element that no Scenario serializer recognises is logged and skipped so
					// the loop can try the next sibling instead of stopping on it.
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}			
			
			// if no targetRolePlayer was found, put a message in the log
			if (targetRolePlayer == null)
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AppWorkflowLayerHasScenarios");				
		}

		/// <summary>
		/// Sets the attributes (properties) on the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement that is to be assigned the property values.</param>
		/// <param name="reader">XmlReader that contains the serialized values to be applied to the element.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// nothing to do for default generated code
		}

		/// <summary>
		/// Sets the elements (domain properties) on the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement that is to be assigned the property values.</param>
		/// <param name="reader">XmlReader that contains the serialized values to be applied to the element.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// nothing to do for default generated code
		}
		
		/// <summary>
		/// Returns the appropriate instance of AppWorkflowLayerHasScenarios.
		/// For use by external extensions.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition to use for creating instances.</param>
		/// <returns>ModelElement indicating that an instance has been created.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// delegate to internal method
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Returns the appropriate derived instance
		/// for use by base classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition to use for creating instances.</param>
		/// <returns>ElementLink indicating that an instance has been created.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// delegate to the internal method
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		/// <summary>
		/// Internal worker method to delegate to.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition to use for creating instances.</param>
		/// <param name="derivedTypesOnly">Flag for only looking for derived types</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement retVal = null;
			
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// see if this is a tag of interest
				string readerLocalName = reader.LocalName;
				// Only a nested relationship element with this exact tag creates this class
				// itself. When derivedTypesOnly is true, even a matching tag is sent to the
				// derived lookup, so the base class is never created for it.
				if (!derivedTypesOnly && string.Compare(readerLocalName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// lazy create the lookup dictionaries
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// look in the derived list - one hash lookup validates that it is a tag of interest and which derived type of interest
					DomainClassInfo derivedInfo;
					// The lookup holds only concrete descendants whose serializer has a non-empty
					// tag, so an unknown tag leaves retVal null rather than throwing.
					if (derivedClasses.TryGetValue(readerLocalName, out derivedInfo) && derivedInfo != null)
					{
						// The derived class's own serializer creates the instance, so any override
						// of CreateInstance in a subclass is respected.
						AppWorkflowLayerHasScenariosSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedInfo.Id) as AppWorkflowLayerHasScenariosSerializer;
						retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Creates an instance of AppWorkflowLayerHasScenarios with placeholder role players.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// calculate the role players
			RoleAssignment[] rolePlayers = new RoleAssignment[] {
				RoleAssignment.CreatePlaceholderRoleAssignment(AppWorkflowLayerHasScenarios.LayerDomainRoleId),		// get customized dispatching
				RoleAssignment.CreatePlaceholderRoleAssignment(AppWorkflowLayerHasScenarios.ScenarioDomainRoleId), };		// get customized dispatching
			
			// Both roles start as placeholders. The Scenario role is set in ReadTargetRolePlayer,
			// while the Layer role is left to the code that reads the enclosing layer element.
			return new AppWorkflowLayerHasScenarios(partition, rolePlayers);
		}
		
		/// <summary>
		/// This does lazy construction of a lookup table that makes it much faster.
		/// The problem is that for each derived class the serializer has, the class info has to be navigated up to check if it is a derived type.
		/// Worst case the navigation has to go all the way up to the root.  This is an expensive way to route since it is done many times.
		/// The lookup works by navigating to the root once, getting all derived types, and then querying the directory for the serializers registered for each.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Directory to use for getting the domain class of interest.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tags are compared with the current culture, matching the string.Compare in
			// InternalTryCreateInstance. Two descendants registering the same tag would make Add
			// throw.
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
				
			// walk all derived types and build the derived serializer array
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(AppWorkflowLayerHasScenarios.DomainClassId);
			// AllDescendants covers every level below this relationship class, not just direct
			// subclasses, so one pass registers the whole hierarchy.
			ReadOnlyCollection<DomainClassInfo> derived = domainClassInfo.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derived)
				{
					// skip serializers that are of abstract types or don't register
					Type subRelAssemblyClass = derivedClassInfo.ImplementationClass;
					// Abstract descendants cannot be instantiated, so their tags are never made
					// routable.
					if (!subRelAssemblyClass.IsAbstract)
					{
						DomainClassXmlSerializer candidateRel = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						
						if (candidateRel != null)
						{
							string tag = candidateRel.XmlTagName;
							// A serializer with an empty tag is left out, since an empty key could
							// never match an element name.
							if (!string.IsNullOrEmpty(tag))
								derivedClasses.Add(tag, derivedClassInfo);								
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the appropriate instance of AppWorkflowLayerHasScenariosMoniker.
		/// For use by external extensions.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The relationship domain class.</param>
		/// <param name="partition">The partition that this moniker is operating in.</param>
		/// <returns>Moniker indicating that an instance has been created.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
						
			Moniker retVal = null;
			
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// see if this is a tag of interest
				string readerLocalName = reader.LocalName;
				// MonikerTagName is empty, and an element's local name is never empty, so this
				// branch cannot match. Moniker creation always falls to the derived table.
				if (string.Compare(readerLocalName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// lazy create the lookup dictionaries
					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					// look in the derived list - one hash lookup validates that it is a tag of interest and which derived type of interest
					DomainClassInfo monikerClassInfo;
					if (derivedClassMonikers.TryGetValue(readerLocalName, out monikerClassInfo) && monikerClassInfo != null)
					{
						AppWorkflowLayerHasScenariosSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(monikerClassInfo.Id) as AppWorkflowLayerHasScenariosSerializer;
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		/// This object will never be accessed polymorphically so the base class should not create instances.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// shouldn't be here, but just in case we are, explicitly not support monikers
			throw new NotSupportedException();
		}

		/// <summary>
		/// This does lazy construction of a lookup table that makes it much faster.
		/// The problem is that for each derived class the serializer has, the class info has to be navigated up to check if it is a derived type.
		/// Worst case the navigation has to go all the way up to the root.  This is an expensive way to route since it is done many times.
		/// The lookup works by navigating to the root once, getting all derived types, and then querying the directory for the serializers registered for each.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Directory to use for getting the domain class of interest.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
				
			// walk all derived types and build the derived serializer array
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(AppWorkflowLayerHasScenarios.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derived = domainClassInfo.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derived)
				{
					DomainClassXmlSerializer candidateRel = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					
					if (candidateRel != null)
					{
						string tag = candidateRel.MonikerTagName;
						// Descendants with an empty moniker tag are skipped, so with this class
						// alone the moniker table stays empty and TryCreateMonikerInstance returns
						// null.
						if (!string.IsNullOrEmpty(tag))
							derivedClassMonikers.Add(tag, derivedClassInfo);								
					}
				}
			}
		}

		/// <summary>
		/// Register why the reference could not be serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being referenced.</param>
		/// <param name="writer">Writer being used for the serialization.</param>
		/// <param name="sourceRolePlayer">The source role player for this usage.</param>
		/// <param name="relSerializer">A DomainRelationshipInfo instance that can serialize the relationship type referencing element.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// The link is always written nested and never referenced by name, so a request to
			// write it as a moniker only records a message and writes nothing.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext,  "AppWorkflowLayerHasScenarios");
		}

		/// <summary>
		/// Saves an instance of AppWorkflowLayerHasScenarios to the given XmlWriter.
		/// For use by external extensions.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">The writer to serialize to.</param>
		/// <param name="rootElementSettings">Settings to use when serializing a root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// shouldn't be here, but just in case we are, explicitly not support relationships as root elements
			throw new NotSupportedException();			
		}
		
		/// <summary>
		/// Gets the attributes (properties) from the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement that is to be assigned the property values.</param>
		/// <param name="writer">XmlWriter that the serialized values will be written to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// nothing to do for default generated code
		}

		/// <summary>
		/// Gets the elements (domain properties) from the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement that is to be assigned the property values.</param>
		/// <param name="writer">XmlWriter that the serialized values will be written to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// nothing to do for default generated code
		}

		/// <summary>
		/// Override the default to incorporate the parent element into the qualified name
		/// </summary>
		/// <param name="directory">Directory serializer to get auxillary serializers from.</param>
		/// <param name="element">The element being serialized.</param>
		/// <returns>The qualified name to be serialized.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			AppWorkflowLayerHasScenarios link = element as AppWorkflowLayerHasScenarios;
			// The qualified name is taken from the owning layer, because the link itself is never
			// referenced by name. If element is not an AppWorkflowLayerHasScenarios, link is null
			// and this line throws.
			ModelElement deOfInterest = link.Layer;
			
			if (deOfInterest != null)
			{
				DomainClassXmlSerializer nestedSerializer = directory.GetSerializer(deOfInterest.GetDomainClass().Id);
				return nestedSerializer.CalculateQualifiedName(directory, deOfInterest);
			}

			// A link whose layer is not yet set has no qualifier, so an empty name is returned.
			return string.Empty;
		}
		
		/// <summary>
		/// Get the parent element's moniker qualifier to incorporate
		/// </summary>
		/// <param name="directory">Directory serializer to get auxillary serializers from.</param>
		/// <param name="element">The element being serialized.</param>
		/// <returns>The moniker ready to write.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			AppWorkflowLayerHasScenarios link = element as AppWorkflowLayerHasScenarios;
			// The moniker qualifier comes from the layer in the same way as
			// CalculateQualifiedName, which keeps the two values consistent.
			ModelElement deOfInterest = link.Layer;
			
			if (deOfInterest != null)
			{
				DomainClassXmlSerializer nestedSerializer = directory.GetSerializer(deOfInterest.GetDomainClass().Id);
				return nestedSerializer.GetMonikerQualifier(directory, deOfInterest);
			}

			return string.Empty;
		}

		/// <summary>
		/// Serializes the relationship id, if any, that would be emitted along with the serialized element
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No id is written for the link, so it cannot be the target of a reference when
				// loaded back.
				return false;
			}
		}
		
		/// <summary>
		/// Serializes as a nested element form
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// False means the short nested form: the Scenario element sits directly under the
				// relationship tag, which is the layout Read expects.
				return false;
			}
		}
		#endregion
	}
	#endregion
}
