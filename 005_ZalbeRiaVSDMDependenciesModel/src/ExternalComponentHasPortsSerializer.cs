using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Navigation;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Helper class for serializing and deserializing instances of the relationship
	/// <see cref="ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts">ExternalComponentHasPorts</see>.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class ExternalComponentHasPortsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor, domain model reflection
		/// <summary>
		/// Default constructor. 
		/// </summary>
		public ExternalComponentHasPortsSerializer()
			: base()
		{
		}
		#endregion

		#region Helper methods
		
		
		/// <summary>
		/// Maps element tag names to concrete derived classes. It is null until first needed.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps moniker tag names to derived classes. It is null until first needed.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region DomainRelationshipXmlSerializer Members

	    /// <summary>
	    /// Returns the default XML tag name for elements serialized using this serializer.
	    /// </summary>
	    public override string XmlTagName
	    {
            [DebuggerStepThrough]
	        get
	        {
	            // This is the element name matched case-sensitively in InternalTryCreateInstance.
	            // Renaming it changes which saved files can be read.
	            return @"externalComponentHasPorts";
	        }
	    }

        /// <summary>
        /// Returns the default XML tag name for monikers for instances serialized using this serializer. 
        /// Value is String.Empty if element serializer cannot be serialized using monikers.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                // An empty tag means instances of this link cannot be written or read by moniker.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the default XML attribute name for the moniker or reference ID. 
        /// Value is String.Empty if element serializer cannot be serialized using monikers.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                // Kept empty for the same reason as MonikerTagName.
                return string.Empty;
            }
        }
        
		/// <summary>
		/// Deserializes the specified relationship from the XmlReader.
		/// </summary>
		/// <exception cref="ArgumentNullException"><para><paramref name="serializationContext"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="element"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="reader"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading attributes has already failed, the children are not read, but the element
			// is still skipped below.
			if (!serializationContext.Result.Failed)
			{
				// An empty tag such as <externalComponentHasPorts/> cannot hold the port element,
				// so it goes straight to the dangling-relationship report.
				if (!reader.IsEmptyElement)
				{
					// Move to the first child element
					// (Verifies that the element has opening and closing tags; no dangling empty tags.)
					SerializationUtilities.SkipToFirstChild(reader);
					
					// The link's only child element is the port itself, so the target role player
					// is read first; any child elements after it go to ReadElements, and ones it
					// leaves unread are reported and skipped.
					ReadTargetRolePlayer(serializationContext, element, reader);
    
					// The loop stops at the first non-element node, which is normally this link's
					// closing tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// ReadElements reads nothing here, so any element left after the port
							// is reported and then skipped. Without the skip the loop would spin
							// on the same element.
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					} 
				}
				else
				{
					// Don't see any enclosed elements, so report the error.
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"ExternalComponentHasPorts");
				}
			}
			
			// Skip to the next tag (consume this element's closing tag). Cannot call ReadEndTag directly in case
			// an error occured in child elements and reader is at EOF. 
			// If the next tag is also a closing tag, the than the client (the stream reader) will simply skip it. 
			SerializationUtilities.Skip(reader);
		}

        /// <summary>
        /// Read target role player from last child element.
        /// </summary> 
        /// <remarks>
        /// if not found, then produce an error.
        /// </remarks>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
        	if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
				
			ModelElement targetRolePlayer = null;
			// The port serializer is fetched once and used to test each child element in turn.
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(ExternalComponentPort.DomainClassId);

			// Read in serialized content to determine type of linked element
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The port serializer decides from the element's tag whether it can build an
				// instance. A null result means this child is not a port, so it is reported and
				// skipped, and the loop tries the next sibling.
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// The port role is set before the port's own content is read, so the port
					// already belongs to this link while its properties and children are loaded.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ExternalComponentHasPorts.PortDomainRoleId, targetRolePlayer);
					// The serializer is looked up by the created element's actual class, which may
					// be a subclass of ExternalComponentPort, so a derived port reads its own
					// content and not only the base port's.
					DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					targetRolePlayerSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first port found is taken; any further children are left for the
					// loop in Read.
					break;
				}
				else
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// This is reached when every child was skipped, the reader hit the end, or a failure
			// stopped the loop. In each case the link has no port and is reported as dangling.
			if (targetRolePlayer == null)
			{
				// No target found, produce an error.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"ExternalComponentHasPorts");
			}
		}

		/// <summary>
		/// Deserializes properties from attributes.
		/// Override to customize how properties are deserialized.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		
		/// <summary>
		/// Deserializes elements of the current instance of ExternalComponentHasPorts from the XmlReader
		/// Override to customize how nested elements in the XML content are deserialized.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Attempt to create an instance of the relationship using the name of the XML element.
		/// </summary>
		/// <returns>An instance of the ExternalComponentHasPorts if it was created; otherwise null.</returns>
		/// <exception cref="ArgumentNullException"><para><paramref name="serializationContext"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="partition"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="reader"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arguments are validated")]
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
        	if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");		
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }
        
		/// <summary>
		/// Attempt to create an instance of the relationship using the name of the XML element.
		/// </summary>
		/// <returns>An instance of the ExternalComponentHasPorts if it was created; otherwise null.</returns>
		/// <exception cref="ArgumentNullException"><para><paramref name="serializationContext"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="partition"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="reader"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arguments are validated")]
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
        	if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");		
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }
        
		/// <summary>
		/// Attempt to create an instance of the relationship using the name of the XML element.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement result = null;
		
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
		
				// The tag is compared case-sensitively under the current culture. This must agree
				// with the comparer of the derived-class table built below.
				if (!derivedTypesOnly && string.Compare(tag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance of ExternalComponentHasPorts
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Create instance of derived type. 
					if (this.derivedClasses == null)
					{
						// The table is built once per serializer instance, on first use, and then
						// reused for every later tag.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
				
					DomainClassInfo domainClass = null;
					// ValidatedGetValue throws an exception when return value is null. 
					// Use dictionary.TryGetValue directly.
					if (this.derivedClasses.TryGetValue(tag, out domainClass) && domainClass != null)
					{
						// Verify support for ExternalComponentHasPortsSerializer in custom serializer classes. 
						ExternalComponentHasPortsSerializer s = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalComponentHasPortsSerializer;
                         // Creation is passed to the derived class's own serializer, so a subclass
                         // link gets its own CreateInstance and not this base one.
                         result = s.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Create an instance of ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts using the specified serialization context, xml reader, and partition.
		/// </summary>
		/// <remarks>This method should only be called by the code generated serializer types derived from ExternalComponentHasPortsSerializer.</remarks>
		/// <returns>The newly created instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. The port end is filled in by ReadTargetRolePlayer,
			// and the component end is expected to come from the enclosing context.
			return new ExternalComponentHasPorts(partition, 
				new RoleAssignment[]{
					 RoleAssignment.CreatePlaceholderRoleAssignment(ExternalComponentHasPorts.ExternalComponentDomainRoleId)
					,RoleAssignment.CreatePlaceholderRoleAssignment(ExternalComponentHasPorts.PortDomainRoleId)
            	});
		}
		
		/// <summary>
		/// This maps each XML tag name to the concrete subclass of ExternalComponentHasPorts that
		/// uses it. It is empty when there are no such subclasses.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalComponentHasPorts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type classType = descendant.ImplementationClass;
					
					// Skip abstract classes
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(descendant.Id);
						if (s != null)
						{
							string xmlTagName = s.XmlTagName;
							// Serializers with no tag name cannot be matched against an element
							// and are left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws if two descendants share a tag name, so
								// each tag must map to exactly one class.
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Attempt to create a moniker instance using the name of the XML element.
		/// </summary>
		/// <returns>An instance of a moniker if it was created; otherwise null.</returns>
		/// <exception cref="ArgumentNullException"><para><paramref name="serializationContext"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="sourceRolePlayer"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="partition"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="reader"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arguments are validated")]
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");
				
			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;

				// MonikerTagName is empty here, and an element's LocalName is never empty. This
				// branch is only taken by a serializer that overrides the tag.
				if (string.Compare(tag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// In this class CreateMonikerInstance always throws NotSupportedException,
					// because this link is never written by reference.
					moniker = (Moniker)this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Create instance of derived type. 
					if (this.derivedClassMonikers == null)
					{
						// Built once on first use, like the element-tag table. Abstract
						// descendants are kept here, unlike in that table.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClass = null;
					// ValidatedGetValue throws an exception when return value is null. 
					// Use dictionary.TryGetValue directly.
					if (this.derivedClassMonikers.TryGetValue(tag, out domainClass) && domainClass != null)
					{
						 ExternalComponentHasPortsSerializer s = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalComponentHasPortsSerializer;
						 moniker = (Moniker)s.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create an instance of ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPortsMoniker using the specified serialization context, xml reader, and partition.
		/// </summary>
		/// <remarks>This method should only be called by the code generated serializer types derived from ExternalComponentHasPortsSerializer.</remarks>
		/// <returns>The newly created instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Monikers are not supported for this link; reading one as a reference fails here.
			throw new NotSupportedException();
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalComponentHasPorts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(descendant.Id);
					if (s != null)
					{
						string monikerTagName = s.MonikerTagName;
						// An empty moniker tag marks a class that cannot be referenced by moniker.
						// Because this serializer returns an empty tag, this class itself is never
						// added.
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}

        /// <summary>
        /// This method handles rendering relationships, which cannot have monikers by definition and so ignore the call to WriteMoniker(..).
        /// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
			// No moniker is written. The attempt is reported through the serialization context
			// instead, so saving goes on and the error is recorded there.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, @"ExternalComponentHasPorts");
        }

        /// <summary>
        /// Serializes the specified element to the XmlWriter.
        /// </summary>
        /// <exception cref="NotSupportedException">Always thrown; this relationship is not written directly.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
        	// Writing the link itself is refused. Any code path that reaches this method while
        	// saving will throw.
        	throw new NotSupportedException();
        }

		/// <summary>
		/// Serializes properties as attributes. 
		/// Override to customize how properties are serialized.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

        /// <summary>
        /// Serializes nested elements of the current instance of ExternalComponentHasPorts to the XmlWriter in a custom way.
		/// Override to customize how nested elements are serialized in the XML content.
        /// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

        /// <summary>
        /// Returns true if this serializer has custom serialization for IDs. 
		/// Override to indicate that this serializer has custom serialization for the element ID and require QualifiedName 
		/// and if the relationship supports monikerization that the MonikerTagName and MonikerAttributeName properties 
		/// also be overridden as needed.
        /// </summary>
        public override bool SerializesId { get { return false; } }

		/// <summary>
		/// <para>UsesFullForm returns true if the relationship uses the full form (i.e. simulation 
		/// of the actual root element of the relationship). Derived types in forward declaration 
		/// scenarios must override this and return false.</para>
		/// </summary>
		public override bool UsesFullForm { get { return false; } }

		/// <summary>
		/// Calculates a relationship qualified name based upon the endpoints.
		/// </summary>
		/// <exception cref="ArgumentNullException"><para><paramref name="directory"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="element"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arguments are validated")]
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			// The link's name is taken from its component. For example, a link whose component has
			// qualified name "A" also gets "A", so all links from one component share one name.
			ExternalComponentHasPorts link = element as ExternalComponentHasPorts;
			ModelElement externalComponent = link.ExternalComponent;
			if (externalComponent != null)
			{
				DomainClassXmlSerializer s = directory.GetSerializer(externalComponent.GetDomainClass().Id);
				return s.CalculateQualifiedName(directory, externalComponent);
			}
			// A link with no component yet gets an empty name and not an exception.
			return string.Empty;
        }
        
        /// <summary>
        /// Returns the moniker qualifier for the relationship that is used when serializing the moniker.
        /// The moniker of the relationship is composed first by its role name, then followed by an optional qualifier. 
        /// When writing a relationship moniker, a moniker serializer calls this method to obtain a moniker qualifier 
        /// string from the element being monikerized. 
        /// If the relationship requires a qualifier of some kind, e.g. in the case of a navigable relationship for which 
        /// the owner must implement a weak reference scheme for legacy reasons (see ElementContainsElementsSerializer 
        /// for sample code to generate such a qualifier), then this method must be overridden and must return the qualifier
        /// based on the element being monikerized.
        /// </summary>
		/// <exception cref="ArgumentNullException"><para><paramref name="directory"/> is a null reference (<b>Nothing</b> in VB).</para>
		/// <para>-or-</para>
		/// <para><paramref name="element"/> is a null reference (<b>Nothing</b> in VB).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "arguments are validated")]
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			// Like the qualified name, the moniker qualifier is taken from the component's
			// serializer.
			ExternalComponentHasPorts link = element as ExternalComponentHasPorts;
			ModelElement externalComponent = link.ExternalComponent;
			if (externalComponent != null)
			{
				DomainClassXmlSerializer s = directory.GetSerializer(externalComponent.GetDomainClass().Id);
				return s.GetMonikerQualifier(directory, externalComponent);
			}
			// If there is no component, the qualifier is an empty string.
			return string.Empty;
        }
        
		#endregion
}
}
