using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using Microsoft.VisualStudio.Modeling.Shell;


namespace ZalbeRia.Candle.SystemModel
{
	#region ActionLink
	/// <summary>
	///     The following serialization code is used to serialize the domain model: ActionLink.
	///     
	///     These methods handle all aspects of domain model serialization.  For example:
	///     - Attributes are read/written.
	///     - Custom elements are read/written.
	///     - Elements which embed this element (as a nested child element) are read/written.
	///     - Monikers for this element are read/written.
	///     
	///     Ideally, any class-level modifications to serialization behavior should be done in this file.
	///     However, for property-level modifications to serialization behavior, use the extension file:
	///     "SerializationHelper.cs".
	/// </summary>
	public class ActionLinkSerializer : BinaryLinkShapeSerializer
	{
	#region private member variables
		/// <summary>
		/// Built lazily on the first unmatched tag in TryCreateInstance and kept for this
		/// serializer's lifetime. It maps each concrete descendant's XmlTagName to its domain
		/// class, so subclasses of ActionLink saved under their own tag can still be created here.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Built lazily by TryCreateMonikerInstance. It maps a descendant's MonikerTagName to its
		/// domain class. Descendants with an empty moniker tag are left out.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
	#endregion
	
	#region Property overrides
		/// <summary>
		/// Xml tag name to use for this element
		/// </summary>
		public override string XmlTagName { 
			[DebuggerStepThrough]
			get { return "actionLink"; } 
		}
		
		/// <summary>
		/// Xml tag name to use for Moniker element
		/// </summary>
		public override string MonikerTagName { 
			[DebuggerStepThrough]
			get { return string.Empty; } 
		}
		
		/// <summary>
		/// Xml attribute name of the MonikerAttribute (to be defined in the dsl file).
		/// </summary>
		public override string MonikerAttributeName { 
			[DebuggerStepThrough]
			get { return string.Empty; } 
		}
	#endregion

	#region Serializer overrides
		/// <summary>
		///     Reads XML representing "this" domain element from the Xml file.
		///     It is assumed the reader is already positioned on the xml element being read.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			//Validate if any method arguments passed are null.
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			//Now, read this element's properties from an attribute on the current element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
	
			//The current tag might have empty element notation, in which case since
			//we already read all properties from the attribute, we do not need to descend
			//any further in the xml.
			if(!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Moves onto the first child element so the loop below starts on an element, not
				// on whitespace or text.
				SerializationUtilities.SkipToFirstChild(reader);

				// Each pass must consume at least one element or leave the reader off an element.
				// Otherwise this loop would not advance.
				while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// Reads known child elements in sequence. It returns with the reader on the
					// first child it did not recognise, or past the last one.
					ReadElements(serializationContext, element, reader);

					//Validate any remaining elements...
					if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						//This means that the element was not read and processed by any of the Read**
						//helper methods.  Signal a serialization error.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						
						//Skip over this element, as we're done processing it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			
			//Skip past the 'child' element we have read (custom elements are descendants of this).
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		///     Creates a model element "instance" for the xml element passed in.  The xml element
		///     HAS NOT been validated when this method is called.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement retVal = null;

			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				// Exact tag match creates ActionLink itself. Any other tag falls through to the
				// descendant table, and an unknown tag yields null so the caller can try another
				// serializer.
				if(string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table reflects the domain data directory of the first partition seen.
					// Later calls reuse it unchanged.
					if( null == derivedClasses )
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					DomainClassInfo domainClass = null;
					// TryGetValue leaves domainClass null for unknown tags, so retVal stays null
					// and no element is created.
					if(derivedClasses.TryGetValue(xmlTagName, out domainClass) && null != domainClass)
					{
						// The cast assumes every serializer registered for a descendant of
						// ActionLink derives from ActionLinkSerializer, because CreateInstance is
						// protected and can only be reached through this type.
						ActionLinkSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ActionLinkSerializer;
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition); 
					}        			
				}
			}

			// Null means this tag is neither ActionLink nor a known descendant, and the reader has
			// not been moved.
			return retVal;
		}
		
		
		/// <summary>
		///     Creates a model element "instance" for the xml element passed in.  The xml element
		///     HAS NOT been validated when this method is called.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new ActionLink(partition); 
		}
		
		/// <summary>
		/// Gathers the tag name of every non-abstract descendant that has a registered serializer.
		/// The lookup then runs in one step instead of walking the class hierarchy for each tag.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert( null == derivedClasses );
			// Uses the same current-culture comparison as the direct tag check in
			// TryCreateInstance, so both paths treat a tag alike.
			derivedClasses = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass( ActionLink.DomainClassId );
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if( allDescendants != null ) 
			{
				foreach( DomainClassInfo derivedClass in allDescendants ) 
				{
					Type implType = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry even when a
					// serializer is registered for them.
					if ( !implType.IsAbstract )
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if ( derivedSerializer != null )
						{
							string derivedTagName = derivedSerializer.XmlTagName;
							// Descendants with no tag of their own cannot be matched by name and
							// are skipped.
							if( !String.IsNullOrEmpty(derivedTagName) )
							{
								// Dictionary.Add throws ArgumentException when two descendants
								// report the same tag name, so tag names must be unique across the
								// hierarchy.
								derivedClasses.Add( derivedTagName, derivedClass );
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		///     Creates a Moniker object from the xml reader
		/// </summary>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker retVal = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				if(string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on the first call whose tag does not equal MonikerTagName, then
					// reused.
					if( null == derivedClassMonikers )
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					DomainClassInfo domainClass = null;
					if(derivedClassMonikers.TryGetValue(xmlTagName, out domainClass) && null != domainClass)
					{
						ActionLinkSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ActionLinkSerializer;
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		///     Creates a Moniker instance out of an xml Element
		/// </summary>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// This type is written in full and never as a moniker, so any attempt to build a
			// moniker for it throws.
			throw new NotSupportedException();
		}
		 
		/// <summary>
		/// Unlike the instance table, abstract descendants are not filtered out here, because the
		/// key is a moniker tag rather than something to instantiate.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert( null == derivedClassMonikers );
			// Uses the same current-culture comparison as the direct moniker tag check.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass( ActionLink.DomainClassId );
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if( allDescendants != null ) 
			{
				foreach( DomainClassInfo derivedClass in allDescendants ) 
				{							
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if ( derivedSerializer != null )
					{
						string derivedMonikerName = derivedSerializer.MonikerTagName;
						if( !String.IsNullOrEmpty(derivedMonikerName) )
						{
							// Dictionary.Add throws on a duplicate moniker tag name.
							derivedClassMonikers.Add( derivedMonikerName, derivedClass );
						}
					}
				}
			}
		}
		
		/// <summary>
		///     Writes a moniker instance to Xml.  Normally, for elements that can be monikerized
		///     they would be written using the following format:
		///     
		///         &lt;ElementName Id="GUID"/&gt;
		/// 
		///     However for this serializer, Monikers are not used.  Instead, a complete serialization
		///     is done to a physical Xml element beneath the serializer "parent" tag match all instances
		///     of serializers of this type.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="relSerializer",
			Justification="The DSL tools generated code template passes all parameters to extension methods.")]
		public override void WriteMoniker(
			SerializationContext serializationContext, 
			ModelElement element, 
			XmlWriter writer, 
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			//Moniker serialization is not supported.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ActionLink");
		}
		
		/// <summary>
		///     Writes the domain model element tree to Xml.  Note a surrounding tag is NOT
		///     created for us, instead we have to construct one ourselves.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// If the element has been rooted, then elementSettings has the
			//  namespace we want to write the element into
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Writes into the schema namespace only when this element is the document root
				// with a namespace set. A nested element inherits its parent's namespace.
				writer.WriteStartElement(XmlTagName,rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Add the version attribute
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			//Write all properties that are serialized as XML attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			
			//If we have write errors, do not write the elements.
			if(!serializationContext.Result.Failed)
			{
				//Write out elements.
				WriteElements(serializationContext, element, writer);
			}
			
			// Always closes the start tag, even after a failure, so the writer's element nesting
			// stays balanced.
			writer.WriteEndElement();
		}
		
		/// <summary>
		///     Fixup the part of the qname which is provided by this type.
		/// </summary>
		public override string CalculateQualifiedName(
			DomainXmlSerializerDirectory directory, 
			ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
 
			ActionLink relationship = element as ActionLink;
			// Unlike a cast, the "as" yields null when the element is not an ActionLink. The
			// qualified name is then taken from the embedding owner, so a link has no name part of
			// its own.
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(relationship);
			if (null != owner)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.CalculateQualifiedName(directory, owner);
			}
			// An element with no embedding owner gets an empty qualified name.
			return string.Empty;
		}
		
		/// <summary>
		///     Fixup the part of the qname which is provided by this type.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			ActionLink relationship = element as ActionLink;
			// The moniker qualifier is delegated to the embedding owner in the same way as the
			// qualified name.
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(relationship);
			if (null != owner)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.GetMonikerQualifier(directory, owner);
			}
			// An element with no embedding owner gets an empty qualifier.
			return string.Empty;
		}
	#endregion
	}
	#endregion //ActionLink

	#region AssemblyReferencesAssemblyLink
	/// <summary>
	///     The following serialization code is used to serialize the domain model: AssemblyReferencesAssemblyLink.
	///     
	///     These methods handle all aspects of domain model serialization.  For example:
	///     - Attributes are read/written.
	///     - Custom elements are read/written.
	///     - Elements which embed this element (as a nested child element) are read/written.
	///     - Monikers for this element are read/written.
	///     
	///     Ideally, any class-level modifications to serialization behavior should be done in this file.
	///     However, for property-level modifications to serialization behavior, use the extension file:
	///     "SerializationHelper.cs".
	/// </summary>
	public class AssemblyReferencesAssemblyLinkSerializer : BinaryLinkShapeSerializer
	{
	#region private member variables
		/// <summary>
		/// Same as in ActionLinkSerializer. This table maps the XmlTagName of each concrete
		/// descendant of AssemblyReferencesAssemblyLink to its domain class and is built on the
		/// first unmatched tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps each descendant's non-empty MonikerTagName to its domain class and is built lazily
		/// by TryCreateMonikerInstance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
	#endregion
	
	#region Property overrides
		/// <summary>
		/// Xml tag name to use for this element
		/// </summary>
		public override string XmlTagName { 
			[DebuggerStepThrough]
			get { return "assemblyReferencesAssemblyLink"; } 
		}
		
		/// <summary>
		/// Xml tag name to use for Moniker element
		/// </summary>
		public override string MonikerTagName { 
			[DebuggerStepThrough]
			get { return string.Empty; } 
		}
		
		/// <summary>
		/// Xml attribute name of the MonikerAttribute (to be defined in the dsl file).
		/// </summary>
		public override string MonikerAttributeName { 
			[DebuggerStepThrough]
			get { return string.Empty; } 
		}
	#endregion

	#region Serializer overrides
		/// <summary>
		///     Reads XML representing "this" domain element from the Xml file.
		///     It is assumed the reader is already positioned on the xml element being read.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			//Validate if any method arguments passed are null.
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			//Now, read this element's properties from an attribute on the current element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
	
			//The current tag might have empty element notation, in which case since
			//we already read all properties from the attribute, we do not need to descend
			//any further in the xml.
			if(!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				// Each pass must consume an element or leave the reader off an element for this
				// loop to end.
				while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);

					//Validate any remaining elements...
					if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						//This means that the element was not read and processed by any of the Read**
						//helper methods.  Signal a serialization error.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						
						//Skip over this element, as we're done processing it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			
			//Skip past the 'child' element we have read (custom elements are descendants of this).
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		///     Creates a model element "instance" for the xml element passed in.  The xml element
		///     HAS NOT been validated when this method is called.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement retVal = null;

			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				// Exact tag match creates AssemblyReferencesAssemblyLink itself. Other tags go to
				// the descendant table, and unknown tags return null.
				if(string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built from the first partition's domain data directory and
					// reused afterwards.
					if( null == derivedClasses )
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					DomainClassInfo domainClass = null;
					if(derivedClasses.TryGetValue(xmlTagName, out domainClass) && null != domainClass)
					{
						// The cast assumes every descendant's serializer derives from
						// AssemblyReferencesAssemblyLinkSerializer, because CreateInstance is
						// protected.
						AssemblyReferencesAssemblyLinkSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as AssemblyReferencesAssemblyLinkSerializer;
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition); 
					}        			
				}
			}

			// Null tells the caller this tag belongs to neither this type nor a known descendant.
			return retVal;
		}
		
		
		/// <summary>
		///     Creates a model element "instance" for the xml element passed in.  The xml element
		///     HAS NOT been validated when this method is called.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new AssemblyReferencesAssemblyLink(partition); 
		}
		
		/// <summary>
		/// Lists the tag of every non-abstract descendant with a registered serializer.
		/// Dictionary.Add throws if two descendants share a tag.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert( null == derivedClasses );
			derivedClasses = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass( AssemblyReferencesAssemblyLink.DomainClassId );
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if( allDescendants != null ) 
			{
				foreach( DomainClassInfo derivedClass in allDescendants ) 
				{
					Type implType = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated and get no entry.
					if ( !implType.IsAbstract )
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if ( derivedSerializer != null )
						{
							string derivedTagName = derivedSerializer.XmlTagName;
							if( !String.IsNullOrEmpty(derivedTagName) )
							{
								derivedClasses.Add( derivedTagName, derivedClass );
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		///     Creates a Moniker object from the xml reader
		/// </summary>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker retVal = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				if(string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if( null == derivedClassMonikers )
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					DomainClassInfo domainClass = null;
					if(derivedClassMonikers.TryGetValue(xmlTagName, out domainClass) && null != domainClass)
					{
						AssemblyReferencesAssemblyLinkSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as AssemblyReferencesAssemblyLinkSerializer;
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		///     Creates a Moniker instance out of an xml Element
		/// </summary>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// Links of this type are always written in full, never as monikers, so building one
			// from a moniker is rejected.
			throw new NotSupportedException();
		}
		 
		/// <summary>
		/// Abstract descendants are kept here, since the key is a moniker tag and nothing is
		/// instantiated from this table.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert( null == derivedClassMonikers );
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass( AssemblyReferencesAssemblyLink.DomainClassId );
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if( allDescendants != null ) 
			{
				foreach( DomainClassInfo derivedClass in allDescendants ) 
				{							
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if ( derivedSerializer != null )
					{
						string derivedMonikerName = derivedSerializer.MonikerTagName;
						if( !String.IsNullOrEmpty(derivedMonikerName) )
						{
							derivedClassMonikers.Add( derivedMonikerName, derivedClass );
						}
					}
				}
			}
		}
		
		/// <summary>
		///     Writes a moniker instance to Xml.  Normally, for elements that can be monikerized
		///     they would be written using the following format:
		///     
		///         &lt;ElementName Id="GUID"/&gt;
		/// 
		///     However for this serializer, Monikers are not used.  Instead, a complete serialization
		///     is done to a physical Xml element beneath the serializer "parent" tag match all instances
		///     of serializers of this type.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="relSerializer",
			Justification="The DSL tools generated code template passes all parameters to extension methods.")]
		public override void WriteMoniker(
			SerializationContext serializationContext, 
			ModelElement element, 
			XmlWriter writer, 
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			//Moniker serialization is not supported.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AssemblyReferencesAssemblyLink");
		}
		
		/// <summary>
		///     Writes the domain model element tree to Xml.  Note a surrounding tag is NOT
		///     created for us, instead we have to construct one ourselves.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// If the element has been rooted, then elementSettings has the
			//  namespace we want to write the element into
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The schema namespace is used only when this element is written as the root and a
				// namespace is set.
				writer.WriteStartElement(XmlTagName,rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Add the version attribute
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) throws unless the version defines all four parts.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			//Write all properties that are serialized as XML attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			
			//If we have write errors, do not write the elements.
			if(!serializationContext.Result.Failed)
			{
				//Write out elements.
				WriteElements(serializationContext, element, writer);
			}
			
			// Closes the start tag even after a failure so the writer's nesting stays balanced.
			writer.WriteEndElement();
		}
		
		/// <summary>
		///     Fixup the part of the qname which is provided by this type.
		/// </summary>
		public override string CalculateQualifiedName(
			DomainXmlSerializerDirectory directory, 
			ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
 
			AssemblyReferencesAssemblyLink relationship = element as AssemblyReferencesAssemblyLink;
			// Links take their qualified name from the embedding owner. An element that is not
			// this link type, or one with no owner, gets an empty string.
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(relationship);
			if (null != owner)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.CalculateQualifiedName(directory, owner);
			}
			return string.Empty;
		}
		
		/// <summary>
		///     Fixup the part of the qname which is provided by this type.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			AssemblyReferencesAssemblyLink relationship = element as AssemblyReferencesAssemblyLink;
			// The qualifier comes from the embedding owner, and is empty when there is none.
			ModelElement owner = DomainClassInfo.FindEmbeddingElement(relationship);
			if (null != owner)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
				return ownerSerializer.GetMonikerQualifier(directory, owner);
			}
			return string.Empty;
		}
	#endregion
	}
	#endregion //AssemblyReferencesAssemblyLink
}
