using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer PackageSerializer for DomainClass Package.
	/// </summary>
	public class PackageSerializer : CandleElementSerializer
	{
		#region Fields
		/// <summary>
		/// These tables map tag name to class and are built lazily on first lookup. They are null
		/// until then.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Constructor
		/// <summary>
		/// PackageSerializer Constructor
		/// </summary>
		public PackageSerializer()
			: base()
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// The name of the xml element to which this class is bound.
		/// </summary>
		/// <value>The tag name.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag must stay in step with the XML files already written, because the
				// reader matches it exactly.
				return "package";
			}
		}
		/// <summary>
		/// The name of the xml element to which this class expects to see a Moniker attribute.
		/// </summary>
		/// <value>The tag name.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reference elements use this tag, and it must not clash with any descendant
				// class's moniker tag.
				return "packageMoniker";
			}
		}
		/// <summary>
		/// The name of the attribute expected to contain monikers.
		/// </summary>
		/// <value>The tag name.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The same attribute name holds the element's own id on write and the target id in
				// a reference.
				return "Id";
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reads XML for one instance of the domain-specific element into an existing ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read.</param>
		/// <param name="element">ModelElement into which to read (deserialize). Should not be null.</param>
		/// <param name="reader">XmlReader that is expected to be correctly positioned.</param>
		public override void Read(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			#endregion // Check for null arguments
			
			// Read properties from XML attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// If the element is not an empty element
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// SkipToFirstChild moves the reader past the opening tag, so that the loop sees
				// the children rather than the package element itself.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// The loop keeps going while the reader sits on a child element. ReadElements
				// consumes the children it knows, and anything left at the same position is
				// reported as unexpected and skipped, so the loop always advances and cannot spin
				// on one element.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					// Read any child elements
					ReadElements(serializationContext, element, reader);
					// And if that failed to move the reader, do it now
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
			// Advance the reader before leaving
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Called when it is time to read any child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case,
		/// processing may fail, and you should not trust any cross references exposed through the serialization context's SerializerDirectory property.</param>
		/// <param name="element">ModelElement into which to read (deserialize). Should not be null.</param>
		/// <param name="reader">XmlReader that is positioned at the parent element (or immediately before any child members). Child XML elements are not automatically handled by this class,
		/// and so this is the place to expect and handle child XML elements. Overriders should handle each element instance they expect, and ignore those that are not expected.
		/// However, if an element is recognized but not expected, an appropriate message should be posted. Ideally, this method should not
		/// exit with the reader pointing to a child element.</param>
		protected override void ReadElements(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Base members are read first, then the "types" collection. This order must match
			// WriteElements, because each step only looks at the element the reader currently sits
			// on.
			base.ReadElements(serializationContext, element, reader);
			Package packageIfAny = element as Package;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, packageIfAny, reader);
			}
		}
		/// <summary>
		/// Called to handle reader child elements in ReadElements method.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Package element, System.Xml.XmlReader reader)
		{
			// Only a "types" element is handled here. Any other child is left for Read to report
			// as unexpected. Tag matching uses a culture-sensitive comparison, the same as in the
			// lookup tables.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element && System.String.Compare(reader.LocalName, "types", System.StringComparison.CurrentCulture) == 0)
			{
				// An empty <types/> holds no data types. It is skipped as a whole, because
				// SkipToFirstChild expects content and an end tag.
				if (reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				} 
				else
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					ReadPackageHasTypesInstances(serializationContext, element, reader);
					// After the children are read, the reader sits on the "types" end tag, and
					// this call moves past it.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}
		/// <summary>
		/// Called to handle reader child elements of type PackageHasTypesInstances
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		private static void ReadPackageHasTypesInstances(SerializationContext serializationContext, Package element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The data type is tried first, then a full link element. An element that matches
				// neither is skipped without a message, so unknown children of "types" are dropped
				// silently. Each branch ends with continue, so exactly one of the three paths
				// consumes the current element.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializerDomainClassDataType = serializationContext.Directory.GetSerializer(DataType.DomainClassId);
				DataType childDomainClassInstance = serializerDomainClassDataType.TryCreateInstance(serializationContext, reader, element.Partition) as DataType;
				if (childDomainClassInstance != null)
				{
					// The type is attached to the package before its own serializer reads it.
					// While its attributes and children are being read, it already belongs to the
					// package in the store.
					element.Types.Add(childDomainClassInstance);
					// Get the serialzier for the specific domain class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childDomainClassInstance.GetDomainClass().Id);
					childSerializer.Read(serializationContext, childDomainClassInstance, reader);
					continue;
				}
				System.Type fullHookRelInstanceType = typeof(PackageHasTypes);
				Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer serializerFullHookRelPackageHasTypes = serializationContext.Directory.GetSerializer(PackageHasTypes.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				PackageHasTypes relInstance = serializerFullHookRelPackageHasTypes.TryCreateInstance(serializationContext, reader, element.Partition) as PackageHasTypes;
				if (relInstance != null)
				{
					// An exact PackageHasTypes link read here means the file used the long form,
					// with the link element wrapping the data type. That form is still accepted,
					// but a message is posted because this serializer writes the short form, where
					// the data type sits directly under "types". Links of a subclass of
					// PackageHasTypes are read without that message.
					if (fullHookRelInstanceType == relInstance.GetType())
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PackageHasTypes));
					}
					// In the long form the link element names only the data type. The package role
					// is set here from the enclosing element before the link's contents are read.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relInstance, PackageHasTypes.PackageDomainRoleId, element);
					// Get the serializer for the specific class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
					childSerializer.Read(serializationContext, relInstance, reader);
					continue;
				}
				
				// Didn't match a child class, eat the element and move on
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
		}
		/// <summary>
		/// If the classes are in a model hierarchy, there might be multiple possible root nodes that can
		/// occur, so try to create a ModelElement instance from an XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read the rerence.</param>
		/// <param name="partition">Partition in which to assign instantiated ModelElement or Link instance.</param>
		/// <returns>A ModelElement or Link or null if a created instance cannot be assigned to this serializer's directory element.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			#endregion
			
			Microsoft.VisualStudio.Modeling.ModelElement retVal = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only the exact "package" tag creates a Package here. Any other tag is looked up
				// among the tags of concrete descendant classes. If neither matches, null is
				// returned so that the caller can try other serializers.
				if (System.String.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// The XmlTagName for this class is the correct tag name so create the instance
					// otherwise the XmlTagName is not the right tag so only create instances of derived classes
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}	
				else
				{
					// If the lookup table does not yet exists, construct one now
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Now, the element best not be the xmlTagName for the base.
					Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = null;
					// Tags that are missing from the table leave retVal null. This is the normal
					// answer for an element of another class, and no message is posted for it.
					if (this.derivedClasses.TryGetValue(localName, out elementClass))
					{
						// The name matches one of our matching classes, so this is not an error.
						// Get the serializer for the derived class and create the instance.
						if (elementClass != null)
						{
							PackageSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(elementClass.Id) as PackageSerializer;
							retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);	
						}
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Create a ModelElement, ElementLink, or ElementGroup to assign to this Xml element node.
		/// This is called by deserialization routines when an Xml element node is first encountered.
		/// It does not initialize nor take as inputs any attribute elements. The model element is later initialized with the CandleElementSerializer.ReadAttributes method.
		/// </summary>
		/// <param name="serializationContext">Serialization context. In the case of errors, you may mark the Result property as failed, in which case processing may fail.</param>
		/// <param name="reader">XmlReader from which to read the element. The serializer may not leave the reader pointing to a null element (the serializer must trim any excess Xml).</param>
		/// <param name="partition">Partition to receive the newly created element.</param>
		/// <returns>A ModelElement, ElementLink or ElementGroup or null if the Xml element node does not refer to a legitimate instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idStr = reader.GetAttribute("Id");
			try
			{
				System.Guid idValue;
				if (idStr == null)
				{
					// If the Id attribute is missing, the package still loads with a fresh Guid
					// and a warning is posted. References to it from elsewhere in the file cannot
					// resolve, because the new id appears nowhere in the file.
					idValue = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
				}
				else
				{
					idValue = new System.Guid(idStr);
				}
				// The id is assigned when the element is created rather than afterwards, so
				// monikers that point at this id can be matched against the element.
				return new Package(partition, 
					new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idValue));
			}
			catch (System.ArgumentNullException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr); }
			catch (System.FormatException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr); }
			catch (System.OverflowException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr); }
			return null;
		}
		/// <summary>
		/// Construct the lookup table used to find derived classes related to the class that this 
		/// serializer is bound to based on Xml element name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to get the class info from.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Create the class name to DomainClassInfo lookup table
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Add all the nonabstract derived classes to the lookup table to get their serializers
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Package.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in allDescendants)
				{
					System.Type implClass = classInfo.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML. Classes whose serializer has no tag, or an empty one, are left out
					// too. For that reason bare data types never enter this table.
					if (implClass.IsAbstract)
						continue;
					// Get the serializer for the child class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (childSerializer != null)
					{
						string xmlTagName = childSerializer.XmlTagName;
						if (!System.String.IsNullOrEmpty(xmlTagName))
						{
							// Dictionary.Add throws when two concrete descendants declare the same
							// tag, so tags must be unique across the whole hierarchy.
							this.derivedClasses.Add(xmlTagName, classInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Try to create a Moniker instance for an Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read</param>
		/// <param name="sourceRolePlayer">The model element to use as the role player for a link to this element.</param>
		/// <param name="relDomainClassId">The DomainClassId for the relationship that can be made between this moniker and sourceRolePlayer based on the relative place in the hierarchy.</param>
		/// <param name="partition">Partition to receive the newly created element.</param>
		/// <returns>A valid Moniker instance or null if a Moniker instance does not belong here.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			#endregion
			
			Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The exact "packageMoniker" tag creates a moniker here. Other tags are looked up
				// among the moniker tags of descendant classes, and null is returned when none
				// matches.
				if (System.String.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// The MonikerTagName for this class is the correct tag name so create the instance
					// otherwise the MonikerTagName is not the right tag so only create instances of derived classes
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// If the lookup table does not yet exists, construct one now
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Now, the element best not be the MonikerTagName for the base.
					Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out elementClass))
					{
						// The name matches one of our matching classes, so this is not an error.
						// Get the serializer for the derived class and create the instance.
						if (elementClass != null)
						{
							PackageSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(elementClass.Id) as PackageSerializer;
							retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);	
						}
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Called by the serialization code when it needs to create a moniker element from an element node in the XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read.</param>
		/// <param name="sourceRolePlayer">The model element to use as the role player for a link to this element.</param>
		/// <param name="relDomainClassId">The DomainClassId for the relationship that can be made between this moniker and sourceRolePlayer based on the relative place in the hierarchy.</param>
		/// <param name="partition">The partition to put the Moniker instance in.</param>
		/// <returns>A Moniker.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A missing attribute gives null, which is reported as a missing moniker. An attribute
			// that is present but not a Guid is reported as an invalid value.
			string idstr = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (idstr == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				System.Guid element = new System.Guid(idstr);
				// Prepare the string as well, to make sure it's formatted the same way as we do it.
				idstr = element.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Microsoft.VisualStudio.Modeling.Moniker newMoniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idstr, relDomainClassId, Package.DomainClassId, partition.Store), partition.Store);
				// The file location, line and column are stored on the moniker so that a reference
				// that cannot be resolved can be reported at its place in the file. Line
				// information exists only when the reader implements IXmlLineInfo.
				newMoniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo monikerAttributeXmlLineInfo = reader as System.Xml.IXmlLineInfo;
				if (monikerAttributeXmlLineInfo != null)
				{
					newMoniker.Line = monikerAttributeXmlLineInfo.LineNumber;
					newMoniker.Column = monikerAttributeXmlLineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (System.FormatException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idstr); return null; }
			catch (System.OverflowException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idstr); return null; }
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Create the class name to DomainClassInfo lookup table
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Add all the nonabstract derived classes to the lookup table to get their serializers
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Package.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				// Unlike the element table, abstract classes are not filtered out here. A
				// reference may point to any subclass, because a moniker only records an id and
				// does not create an element.
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in allDescendants)
				{
					// Get the serializer for the child class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (childSerializer != null)
					{
						string xmlTagName = childSerializer.MonikerTagName;
						if (!System.String.IsNullOrEmpty(xmlTagName))
						{
							// As with the element table, a duplicate moniker tag among descendants
							// makes Add throw.
							this.derivedClassMonikers.Add(xmlTagName, classInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Called when it is time to write a moniker version of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case, you must not write any Xml.
		/// In cases of warning in which the serializer can choose not to write out some Xml, you may call MessageTreatedAsWarning on the result property, and continue writing Xml.
		/// However, reference warning situations should be handled by ReferenceSerializers, not ElementSerializers.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter positioned correctly for a monikerized element to be written out.</param>
		/// <param name="sourceRolePlayer">The Model Element that contains the relationship that is being serialized. Elements that can participate in this relationship can test whether they should moniker themselves.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer for the underlying link. Elements that can participate in this relationship may use the DomainRelationshipXmlSerizlier to determine if they should moniker themselves.</param>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new System.ArgumentNullException("relSerializer");
			}
			string qname = this.CalculateQualifiedName(serializationContext.Directory, element);
			// A reference is written as <packageMoniker Id="..."/>, with the qualified name as the
			// Id. CreateMonikerInstance reads that attribute back under the same name.
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qname);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes XML for an elements of the custom-point class.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case, you must not write any Xml.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter from which to write.</param>
		/// <param name="rootElementSettings">RootElemenSettings to customize the Xml.</param>
		public override void Write(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			#endregion
			#region Write element opening element tag
			if ((rootElementSettings != null) && (!System.String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))
			{
				// with a target namespace, write an empty namespace on the root element tag
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			// if the root element settings is non-null and its serialize version property
			// is set, get the version number and add it as an attribute
			if ((rootElementSettings != null) && (rootElementSettings.Version != null ))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // Write the version number to four places
			}
			// Id is written before the other property attributes and in the same "D" form that
			// monikers use, so references written elsewhere match this value when the file is read
			// back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			#endregion // Write element opening element tag
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Write out the child elements
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			#region Write the element closing tag and clean up
			// Miscellaneous clean up
			writer.WriteEndElement();
			#endregion
		}
		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case you should not write any Xml.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter positioned immediately before the parent element to write.</param>
		protected override void WriteElements(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// Base members are written first, then the "types" collection, in the same order in
			// which ReadElements expects them.
			base.WriteElements(serializationContext, element, writer);
			Package packageIfAny = element as Package;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, packageIfAny, writer);
			}
		}

		/// <summary>
		/// Write Packag child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case you should not write any Xml.</param>
		/// <param name="element">Package.</param>
		/// <param name="writer">XmlWriter positioned immediately before the parent element to write.</param>
		private static void WriteChildElements(SerializationContext serializationContext, Package element, System.Xml.XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<PackageHasTypes> links = PackageHasTypes.GetLinksToTypes(element);
			// The "types" wrapper is written only when at least one link exists, so a package with
			// no data types writes no empty <types/>. The reader accepts both.
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				writer.WriteStartElement("types");
				System.Type fullLinkType = typeof(PackageHasTypes);
				foreach (PackageHasTypes link in links)
				{
					// Once any child write fails, the remaining links are not written, but the
					// "types" end tag is still written so that the XML stays well formed.
					if (serializationContext.Result.Failed) { break; }
					// Links of the exact PackageHasTypes class are written in short form: only the
					// target data type is written, and the link is rebuilt from its position when
					// read back. Links of a subclass may carry data of their own, so the link
					// serializer writes them in full. This split must match the reading order in
					// ReadPackageHasTypesInstances.
					if (link.GetType() != fullLinkType)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					} 
					else
					{
						Microsoft.VisualStudio.Modeling.ModelElement childInstance = link.TypeModel;
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
						serializer.Write(serializationContext, childInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Returns a string that can be appended to a DomainXmlSerializerDirectory's QualifiedName, to make it unique with respect to other elements that it needs to resolve.
		/// For some elements, the directory's QualifiedName is already sufficient to make the element completely unique. Other elements may be uniquely identified by a property name, or other attribute.
		/// </summary>
		/// <param name="directory">DSL's SerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>A string that can be appended to a DomainXmlSerializerDirectory.QualifiedName with no intervening separators, to make it complete and unique from all other elements of this type. Should never return null.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			Package tmpPackage = element as Package;
			// The qualified name is the package id alone in "D" form, for example
			// "0f8fad5b-d9cb-469f-a165-70867728950e". GetMonikerQualifier adds nothing to it, so a
			// reference resolves by id only, and the package name plays no part.
			return tmpPackage.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns a string that can be combined to uniquely identify a Package.
		/// For some elements, the directory's QualifiedName is already sufficient to make the element completely unique. Other elements may be uniquely identified by a property name, or other attribute.
		/// </summary>
		/// <param name="directory">DSL's SerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>A string that can be combined with QualifiedName to resolve the monikers for this element.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");
			// The qualifier is empty because the Guid alone already identifies the package.
			return System.String.Empty;
		}
		#endregion
	}
	/// <summary>
	/// Serializer DataTypeSerializer for DomainClass DataType.
	/// </summary>
	public class DataTypeSerializer : TypeMemberSerializer
	{
		#region Fields
		/// <summary>
		/// These tables map tag name to class for DataType descendants and are built lazily on
		/// first lookup.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Constructor
		/// <summary>
		/// DataTypeSerializer Constructor
		/// </summary>
		public DataTypeSerializer()
			: base()
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// The name of the xml element to which this class is bound.
		/// </summary>
		/// <value>The tag name.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty tag means no XML element ever maps to a bare DataType. The lookup
				// tables skip empty tags, so a DataType instance can only come from a concrete
				// subclass with a tag of its own.
				return System.String.Empty;
			}
		}
		/// <summary>
		/// The name of the xml element to which this class expects to see a Moniker attribute.
		/// </summary>
		/// <value>The tag name.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty moniker tag keeps DataType out of every moniker lookup table, so
				// DataType cannot be referenced by a moniker tag of its own.
				return System.String.Empty;
			}
		}
		/// <summary>
		/// The name of the attribute expected to contain monikers.
		/// </summary>
		/// <value>The tag name.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// There is no moniker attribute name for DataType. This matches WriteMoniker,
				// which refuses to write a reference.
				return System.String.Empty;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reads XML for one instance of the domain-specific element into an existing ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read.</param>
		/// <param name="element">ModelElement into which to read (deserialize). Should not be null.</param>
		/// <param name="reader">XmlReader that is expected to be correctly positioned.</param>
		public override void Read(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// A bare DataType is never read directly. Each concrete subclass is read through its
			// own serializer, which the Package reader picks by the element's domain class.
			throw new System.NotSupportedException();
		}
		#region Virtual Methods
		/// <summary>
		/// If the classes are in a model hierarchy, there might be multiple possible root nodes that can
		/// occur, so try to create a ModelElement instance from an XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read the rerence.</param>
		/// <param name="partition">Partition in which to assign instantiated ModelElement or Link instance.</param>
		/// <returns>A ModelElement or Link or null if a created instance cannot be assigned to this serializer's directory element.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			#endregion
			
			Microsoft.VisualStudio.Modeling.ModelElement retVal = null;
			
			// There is no tag of its own to match, so every element is looked up among concrete
			// descendant tags only. An unknown tag returns null, which lets
			// ReadPackageHasTypesInstances try the link form next.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// If the lookup table does not yet exists, construct one now
				if (this.derivedClasses == null)
				{
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				// Now, the element best not be the xmlTagName for the base.
				Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = null;
				if (this.derivedClasses.TryGetValue(localName, out elementClass))
				{
					// The name matches one of our matching classes, so this is not an error.
					// Get the serializer for the derived class and create the instance.
					if (elementClass != null)
					{
						DataTypeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(elementClass.Id) as DataTypeSerializer;
						retVal = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);	
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Create a ModelElement, ElementLink, or ElementGroup to assign to this Xml element node.
		/// This is called by deserialization routines when an Xml element node is first encountered.
		/// It does not initialize nor take as inputs any attribute elements. The model element is later initialized with the CandleElementSerializer.ReadAttributes method.
		/// </summary>
		/// <param name="serializationContext">Serialization context. In the case of errors, you may mark the Result property as failed, in which case processing may fail.</param>
		/// <param name="reader">XmlReader from which to read the element. The serializer may not leave the reader pointing to a null element (the serializer must trim any excess Xml).</param>
		/// <param name="partition">Partition to receive the newly created element.</param>
		/// <returns>A ModelElement, ElementLink or ElementGroup or null if the Xml element node does not refer to a legitimate instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Instances are created only by the serializers of concrete subclasses, through the
			// derived lookup in TryCreateInstance.
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Construct the lookup table used to find derived classes related to the class that this 
		/// serializer is bound to based on Xml element name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to get the class info from.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Create the class name to DomainClassInfo lookup table
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Add all the nonabstract derived classes to the lookup table to get their serializers
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DataType.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in allDescendants)
				{
					System.Type implClass = classInfo.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (implClass.IsAbstract)
						continue;
					// Get the serializer for the child class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (childSerializer != null)
					{
						string xmlTagName = childSerializer.XmlTagName;
						if (!System.String.IsNullOrEmpty(xmlTagName))
						{
							// Add throws if two concrete DataType descendants share a tag.
							this.derivedClasses.Add(xmlTagName, classInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Try to create a Moniker instance for an Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read</param>
		/// <param name="sourceRolePlayer">The model element to use as the role player for a link to this element.</param>
		/// <param name="relDomainClassId">The DomainClassId for the relationship that can be made between this moniker and sourceRolePlayer based on the relative place in the hierarchy.</param>
		/// <param name="partition">Partition to receive the newly created element.</param>
		/// <returns>A valid Moniker instance or null if a Moniker instance does not belong here.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Check for null arguments
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			#endregion
			
			Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// If the lookup table does not yet exists, construct one now
				if (this.derivedClassMonikers == null)
				{
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				// Now, the element best not be the MonikerTagName for the base.
				Microsoft.VisualStudio.Modeling.DomainClassInfo elementClass = null;
				// Only descendant moniker tags are matched here, because DataType declares none of
				// its own.
				if (this.derivedClassMonikers.TryGetValue(localName, out elementClass))
				{
					// The name matches one of our matching classes, so this is not an error.
					// Get the serializer for the derived class and create the instance.
					if (elementClass != null)
					{
						DataTypeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(elementClass.Id) as DataTypeSerializer;
						retVal = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);	
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Called by the serialization code when it needs to create a moniker element from an element node in the XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed.</param>
		/// <param name="reader">XmlReader from which to read.</param>
		/// <param name="sourceRolePlayer">The model element to use as the role player for a link to this element.</param>
		/// <param name="relDomainClassId">The DomainClassId for the relationship that can be made between this moniker and sourceRolePlayer based on the relative place in the hierarchy.</param>
		/// <param name="partition">The partition to put the Moniker instance in.</param>
		/// <returns>A Moniker.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idstr = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (idstr == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				System.Guid element = new System.Guid(idstr);
				// Prepare the string as well, to make sure it's formatted the same way as we do it.
				idstr = element.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Microsoft.VisualStudio.Modeling.Moniker newMoniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(idstr, relDomainClassId, DataType.DomainClassId, partition.Store), partition.Store);
				newMoniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo monikerAttributeXmlLineInfo = reader as System.Xml.IXmlLineInfo;
				if (monikerAttributeXmlLineInfo != null)
				{
					newMoniker.Line = monikerAttributeXmlLineInfo.LineNumber;
					newMoniker.Column = monikerAttributeXmlLineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (System.FormatException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idstr); return null; }
			catch (System.OverflowException) { CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idstr); return null; }
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Create the class name to DomainClassInfo lookup table
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Add all the nonabstract derived classes to the lookup table to get their serializers
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DataType.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo in allDescendants)
				{
					// Get the serializer for the child class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (childSerializer != null)
					{
						string xmlTagName = childSerializer.MonikerTagName;
						if (!System.String.IsNullOrEmpty(xmlTagName))
						{
							// Add throws if two DataType descendants share a moniker tag.
							this.derivedClassMonikers.Add(xmlTagName, classInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Called when it is time to write a moniker version of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case, you must not write any Xml.
		/// In cases of warning in which the serializer can choose not to write out some Xml, you may call MessageTreatedAsWarning on the result property, and continue writing Xml.
		/// However, reference warning situations should be handled by ReferenceSerializers, not ElementSerializers.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter positioned correctly for a monikerized element to be written out.</param>
		/// <param name="sourceRolePlayer">The Model Element that contains the relationship that is being serialized. Elements that can participate in this relationship can test whether they should moniker themselves.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer for the underlying link. Elements that can participate in this relationship may use the DomainRelationshipXmlSerizlier to determine if they should moniker themselves.</param>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// A reference to a DataType cannot be written. A message is posted through the
			// serialization context, and no XML is written.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataType");
		}
		/// <summary>
		/// Writes XML for an elements of the custom-point class.
		/// </summary>
		/// <param name="serializationContext">Serialization context that is passed to the read. In case of errors, you may mark the Result property as failed, in which case, you must not write any Xml.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter from which to write.</param>
		/// <param name="rootElementSettings">RootElemenSettings to customize the Xml.</param>
		public override void Write(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// A bare DataType is never written. WriteChildElements always picks the serializer of
			// the element's concrete domain class.
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Returns a string that can be appended to a DomainXmlSerializerDirectory's QualifiedName, to make it unique with respect to other elements that it needs to resolve.
		/// For some elements, the directory's QualifiedName is already sufficient to make the element completely unique. Other elements may be uniquely identified by a property name, or other attribute.
		/// </summary>
		/// <param name="directory">DSL's SerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>A string that can be appended to a DomainXmlSerializerDirectory.QualifiedName with no intervening separators, to make it complete and unique from all other elements of this type. Should never return null.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			DataType tmpDataType = element as DataType;
			// The qualified name is the Guid in "D" form, the same form used when a moniker key is
			// built.
			return tmpDataType.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns a string that can be combined to uniquely identify a DataType.
		/// For some elements, the directory's QualifiedName is already sufficient to make the element completely unique. Other elements may be uniquely identified by a property name, or other attribute.
		/// </summary>
		/// <param name="directory">DSL's SerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>A string that can be combined with QualifiedName to resolve the monikers for this element.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");
			// The qualifier is empty because the Guid alone identifies the element.
			return System.String.Empty;
		}
		#endregion
		#endregion
	}
}
