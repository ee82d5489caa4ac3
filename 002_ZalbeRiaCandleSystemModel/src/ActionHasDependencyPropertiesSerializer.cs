using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region Serializer classes
	/// <summary>
	/// Serializer ActionHasDependencyPropertiesSerializer for DomainRelationship ActionHasDependencyProperties.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability","CA1506:AvoidExcessiveClassCoupling",Justification="Generated code.")]
	public class ActionHasDependencyPropertiesSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// ActionHasDependencyPropertiesSerializer Constructor
		/// </summary>
		public ActionHasDependencyPropertiesSerializer()
			: base()
		{
		}
		#endregion
		#region Data members
		/// <summary>
		/// This maps element tag names to concrete descendant classes. It stays null until the
		/// first lookup that misses this class's own tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses = null;
		/// <summary>
		/// This maps moniker tag names to descendant classes and is filled lazily in the same way.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;
		#endregion
		#region Custom code region

		#region Custom read methods
		#endregion

		#region Custom write methods
		#endregion
		#endregion

		#region XmlTagName and MonikerTagName
		/// <summary>
		/// The name of the XML element used to serialize instances of ActionHasDependencyProperties
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "actionHasDependencyProperties"; }
		}
		/// <summary>
		/// The name of the moniker element for instances of ActionHasDependencyProperties.  Returns string.Empty if there is no moniker XML element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		/// <summary>
		/// The name of the moniker attribute for instances of ActionHasDependencyProperties.  Returns string.Empty if there is no moniker attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion
	
		#region Read region
		#region Read method
		/// <summary>
		/// Reads an instance of element <see cref="ActionHasDependencyProperties"/> from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read.</param>
		/// <param name="reader">Reader to be read from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> or <paramref name="element"/> is null.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			#endregion
			// Attributes are read first. Any failure they record stops all child processing, but
			// the element is still skipped below so the parent reader stays in step.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Process if no errors occurred while processing the properties.
			if (!serializationContext.Result.Failed)
			{
				// First, process child elements if this instance is not an empty element.
				if (!reader.IsEmptyElement)
				{
					// This moves the reader onto the first child, so that the target reader starts
					// at an element node and not at the link's own start tag.
					SerializationUtilities.SkipToFirstChild(reader);
					// The target role player has to be read before other child elements, because
					// it is expected as the first child and ReadTargetRolePlayer consumes it.
					// ReadElements then sees only what follows it.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Now, process any nested child elements.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						(reader.NodeType == XmlNodeType.Element))
					{
						// ReadElements is empty here, so every element left after the target falls
						// through to the unexpected-element branch below. An override that reads
						// children must move the reader past them, or they will be reported too.
						ReadElements(serializationContext, element, reader);
			
						// If the read pointer didn't move, (like in the case of an unrecognized XML node), skip this element.
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							(reader.NodeType == XmlNodeType.Element))
						{
							// Without this skip an unrecognised element would never move the
							// reader, and the loop would spin on the same node forever.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing link element has no target child, so it cannot be rebuilt and
					// is reported as a dangling relationship instead of failing the load.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ActionHasDependencyProperties");
				}
			}
			//Move past this xml element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Reads one relationship that references this element and plays a target relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read.</param>
		/// <param name="reader">Reader to be read from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> or <paramref name="element"/> is null.</exception>
		[SuppressMessage("Microsoft.Maintainability","CA1502:AvoidExcessiveComplexity",Justification="Generated code.")]
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			#endregion
			ModelElement linkedElement = null;
		
			// This serializer for the target class is fetched once and reused for each candidate
			// child element.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
			while (!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))
			{
				// A null result means this element cannot be turned into a dependency property;
				// the element is reported and skipped, and the loop tries the next sibling.
				linkedElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (linkedElement != null)
				{
					// The link was created with placeholder role players, so the dependency
					// property must be bound here before it is read; reading first would leave the
					// link with an unresolved target role.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ActionHasDependencyProperties.DependencyPropertyDomainRoleId, linkedElement);				
					// The target is read with the serializer for its actual class, which may be a
					// subclass of DependencyProperty, rather than with the base serializer fetched
					// above.
					DomainClassXmlSerializer linkedElementSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
					linkedElementSerializer.Read(serializationContext, linkedElement, reader);
					// Only the first creatable child becomes the target. Any further element
					// children are left for the loop in Read, which reports and skips each one.
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// This also fires when the loop ended without any element, for example on reaching the
			// parent's end tag or after a failure in the context, so an empty link body is
			// reported as dangling.
			if (linkedElement == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ActionHasDependencyProperties");
			}
		}
		/// <summary>
		/// Reads the properties for element <see cref="ActionHasDependencyProperties"/>, and sets them onto the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read.</param>
		/// <param name="reader">Reader to be read from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>Reads child elements of <see cref="ActionHasDependencyProperties"/>, and sets them onto the element.    /// This method does not consume the final EndElement in a case where one is expected.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read.</param>
		/// <param name="reader">Reader to be read from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion
		#region TryCreateInstance methods
		/// <summary>
		/// Attempts to create an instance of domain class <see cref="ActionHasDependencyProperties"/> using the information contained in the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <returns>An instance of the element being read, or null if the element instance cannot be created.</returns>
		/// <exception cref="ArgumentNullException"> If <paramref name="serializationContext"/>, <paramref name="reader"/>, or <paramref name="partition"/>, is null </exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			#endregion
			// The flag false allows this class itself as well as any derived class to be created.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Tries to create a derived instance from the provided XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <returns>An instance of the element being read, or null if the element instance cannot be created.</returns>
		/// <exception cref="ArgumentNullException">
		/// If <paramref name="serializationContext"/>, <paramref name="reader"/>, or <paramref name="partition"/>, is null</exception>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			#endregion
			// The flag true restricts creation to descendants of this class. The cast gives null
			// when the created element is not an ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		/// <summary>
		/// Attempts to create an instance of either domain class <see cref="ActionHasDependencyProperties"/> or any of its
		/// derived classes using the information contained in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <param name="derivedTypesOnly">If true, prohibits the <paramref name="reader"/> from returning a
		/// ActionHasDependencyProperties. If false, allows the <paramref name="reader"/> to return a ActionHasDependencyProperties</param>
		/// <returns>An instance of the element being read, or null if the element instance cannot be created.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
				// The tag match uses current-culture comparison and is case-sensitive. With
				// derivedTypesOnly set, even an exact match on this class's own tag is sent to the
				// derived-class lookup.
				if (!derivedTypesOnly && String.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on first use and then kept for the life of
					// this serializer instance. Later changes to the domain model are not seen.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
			
					DomainClassInfo domainClass = null;
					// Only tags of non-abstract descendants that have a serializer with a
					// non-empty tag are in the table. An unknown tag leaves element null, so the
					// caller treats the node as not belonging to this relationship.
					if (derivedClasses.TryGetValue(xmlTagName, out domainClass) && domainClass != null)
					{
							ActionHasDependencyPropertiesSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ActionHasDependencyPropertiesSerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <returns>An instance of the element being read.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders because the role players are not known until the
			// child XML has been read. ReadTargetRolePlayer fills the dependency property role.
			return new ActionHasDependencyProperties(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(ActionHasDependencyProperties.ActionDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(ActionHasDependencyProperties.DependencyPropertyDomainRoleId));
		}
		/// <summary>
		/// Populates a lookup table with element names and their domain classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Build lookup table.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ActionHasDependencyProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					Type derivedType = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (!(derivedType.IsAbstract))
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedXmlTag = derivedSerializer.XmlTagName;
							// Descendants with no element tag cannot be matched by name, so they
							// are not added.
							if (!string.IsNullOrEmpty(derivedXmlTag))
							{
								// Dictionary.Add throws if two descendants share the same tag, so
								// tag names must be unique across the hierarchy.
								derivedClasses.Add(derivedXmlTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region TryCreateMonikerInstance methods
		/// <summary>
		/// Attempts to create an instance of domain class <see cref="ActionHasDependencyProperties"/> from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="sourceRolePlayer"> The relationship's source rolePlayer.</param>
		/// <param name="relDomainClassId">The relationship's domain class Id.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <returns>An instance of the element being read, or null if the element instance cannot be created.</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="sourceRolePlayer"/> is null </exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			#endregion
	
			Moniker linkMoniker = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				(reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
	
				// MonikerTagName is empty for this class, so a reader element never matches here
				// and only the derived-class moniker table below can produce a moniker.
				if (String.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					linkMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(xmlTagName, out domainClass) && domainClass != null)
					{
							ActionHasDependencyPropertiesSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ActionHasDependencyPropertiesSerializer;
						linkMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return linkMoniker;
		}
		/// <summary>
		/// Create an instance of the value of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="sourceRolePlayer">The relationship's source rolePlayer.</param>
		/// <param name="relDomainClassId">The relationship's domain class Id.</param>
		/// <param name="partition">The partition in which to create the new element.</param>
		/// <returns>An instance of the element being read.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship has no moniker form. Any call that reaches this point throws.
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Populates a lookup table with element names and their domain classes.
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Build lookup table.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ActionHasDependencyProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedMonikerTag = derivedSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(derivedMonikerTag))
						{
							// As with the element table, a duplicate moniker tag among descendants
							// makes Add throw.
							derivedClassMonikers.Add(derivedMonikerTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#endregion

		#region Write region
		#region WriteMoniker method
		/// <summary>
		/// Unsupported.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a moniker for this link is reported as an error in the serialization context
			// and writes nothing, so the load or save carries on with the failure recorded.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ActionHasDependencyProperties");
		}
		#endregion
		#region Write method
		/// <summary>
		/// This relationship cannot be a root element.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The link is always written nested under its action, never as a document root, so a
			// root write is refused.
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Writes the properties for element <see cref="ActionHasDependencyProperties" /> using element attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to be written to.  The writer should be positioned before the start element tag.
		/// The writer should not be closed by this method.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		/// <summary>
		/// Writes out child elements for element <see cref="ActionHasDependencyProperties" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to be written to.  The writer should be positioned at the end of the
		/// start element tag. The writer should not be closed by this method.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion
		#region CalculateQualifiedName method
		/// <summary>
		/// Calculate a string identifier for the ActionHasDependencyProperties domain relationship.
		/// </summary>
		/// <param name="directory">The XML serialization directory for the new instance.</param>
		/// <param name="element">The element to calculate the id for. Guaranteed not to be null.</param>
		/// <returns>The qualified name of the action, or an empty string.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			
			ActionHasDependencyProperties link = element as ActionHasDependencyProperties;
			// The qualified name of the link is the qualified name of its owning action. Two links
			// from the same action therefore get the same name.
			ModelElement target = link.Action;
			if (target != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(target.GetDomainClass().Id);
				return sourceSerializer.CalculateQualifiedName(directory, target);
			}
			// A link with no action yet, for example one still holding a placeholder, gets an
			// empty name.
			return string.Empty;
		}
		#endregion
		#region GetMonikerQualifier method
		/// <summary>
		/// Calculate a string qualifier for the ActionHasDependencyProperties domain relationship, taken from the action.
		/// </summary>
		/// <param name="directory">The XML serialization directory for the new instance.</param>
		/// <param name="element">The element to calculate the id for. Guaranteed not to be null.</param>
		/// <returns>The moniker qualifier of the action, or an empty string.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			
			ActionHasDependencyProperties link = element as ActionHasDependencyProperties;
			// The qualifier is taken from the action as well, so it follows the action's
			// serializer and not any property of the link.
			ModelElement target = link.Action;
			if (target != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(target.GetDomainClass().Id);
				return sourceSerializer.GetMonikerQualifier(directory, target);
			}
			// With no action an empty qualifier is returned and no exception is raised.
			return string.Empty;
		}
		#endregion
		#region SerializesId & UsesFullForm properties
		/// <summary>
		/// Instances for domain class ActionHasDependencyProperties do not serialize their ids
		/// </summary>
		public override bool SerializesId
		{
			// The link carries no id attribute, so it cannot be the target of an id-based
			// reference.
			get { return false; }
		}
		/// <summary>
		/// This serializer does not use full form.
		/// </summary>
		public override bool UsesFullForm
		{
			// The link is written in short form, with the target nested directly under the link
			// element.
			get { return false; }
		}
		#endregion
		#endregion
	}
	#endregion
}
