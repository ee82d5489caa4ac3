using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;



namespace ZalbeRia.Candle.SystemModel
{
  /// <summary>
  /// Serializer for the LayerHasClassImplementations link. It only reads: Write throws, and
  /// WriteMoniker just reports that the link cannot be referenced by moniker. Both lookup tables
  /// are built lazily and then cached on the instance.
  /// </summary>
  public class LayerHasClassImplementationsSerializer : DomainRelationshipXmlSerializer
  {
    public LayerHasClassImplementationsSerializer()
      :
      base()
    {
    }

    #region Serialization Read
    /// <doc>
    /// <summary>Reads the begin/end XML tag representing the instance of the relationship.</summary>
    /// <remarks>No SerializationUtilities.Skip is done after the read operation.</remarks>
    /// </doc>
    public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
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
      
      ReadPropertiesFromAttributes(serializationContext, element, reader);
      
      if (!serializationContext.Result.Failed)
      {
        if (!reader.IsEmptyElement)
        {
          SerializationUtilities.SkipToFirstChild(reader);

          // The first child must be the target class implementation. Only after that are any
          // remaining elements handed to ReadElements.
          ReadTargetRolePlayer(serializationContext, element, reader);

          // ReadElements is empty here, so each leftover child element is reported as unexpected
          // and skipped. The loop stops at the end tag, at end of file, or once the result has
          // failed.
          while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
          {
	          ReadElements(serializationContext, element, reader);
	          
	          if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
	          {
		          CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
		          SerializationUtilities.Skip(reader);
	          }
          }
        }
        else
        {
          // An empty element such as <layerHasClassImplementations/> carries no target, so the
          // link is reported as dangling.
          CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerHasClassImplementations");
        }
      }
      
      // This skip runs on every path, including a failed read or an empty element. It moves the
      // reader past the whole link element so the caller resumes at the next sibling. Removing it
      // would leave the reader inside the link.
      SerializationUtilities.Skip(reader);
    }
    
    /// <summary>Deserializes the serialization representation of the role plaayer for a role.</summary>
    protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
    {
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

      ModelElement targetRolePlayer = null;
      DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(ClassImplementation.DomainClassId);
      // Elements that no ClassImplementation serializer accepts are reported and skipped one at a
      // time. The first element that is accepted becomes the target, and the loop ends.
      while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {
        targetRolePlayer = domainClassSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
        if (targetRolePlayer != null)
        {
          // The role player is assigned before the target's own Read runs, so the link is complete
          // even if that read later fails partway. The layer side is not set here; it stays a
          // placeholder from CreateInstance.
          DomainRoleInfo.SetRolePlayer(element as ElementLink, LayerHasClassImplementations.ClassImplementationDomainRoleId, targetRolePlayer);
          // The serializer is chosen by the created element's actual domain class, which may be a
          // subclass of ClassImplementation. It is not the serializer used for TryCreateInstance.
          DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
          elementSerializer.Read(serializationContext, targetRolePlayer, reader);
          break;
        }
		
        CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
        SerializationUtilities.Skip(reader);
      }

      // This is also reached when the loop ends on a failed result, end of file or an end tag
      // before any target was created. In each of those cases a dangling-relationship message is
      // added.
      if (targetRolePlayer == null)
      {
        CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerHasClassImplementations");
      }
    }

    /// <summary>Reads the begin/end XML tag representing the instance of the domain class. Overridden rules are allowed to use this functionality for their custom XML parsing behaviors.</summary>
    /// <remarks>Read of domain properties are done in this method. Parsing of any relationship elements (role players) are done in ReadReferences method. Nested domain class elements are parsed in the ReadChildren method.</remarks>
    protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
    }

    /// <summary>Reads the begin/end XML tag representing the instance of the domain class. Overridden rules are allowed to use this functionality for their custom XML parsing behaviors.</summary>
    /// <remarks>Read of domain properties are done in this method. Parsing of any relationship elements (role players) are done in ReadReferences method. Nested domain class elements are parsed in the ReadChildren method.</remarks>
    protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
    }
    #endregion

    #region Deserialization
    /// <summary>
    /// Reads the XML element and create instance of domain class.
    /// </summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="reader">XmlReader pointed at Xml node.</param>
    /// <param name="partition">Partition of the element being created.</param>
    /// <returns>ModelElement representing the instance created.</returns>
    public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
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

      return InternalTryCreateInstance(serializationContext, reader, partition, false);
    }

    /// <summary>
    /// Reads the XML element and create instance of an Element derived from the parent DomainClass of LayerHasClassImplementations
    /// </summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="reader">XmlReader pointed at Xml node.</param>
    /// <param name="partition">Partition of the element being created.</param>
    /// <returns>ElementLink representing the instance created.</returns>
    public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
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

      return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
    }

    private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
    {
      ModelElement newElement = null;
      //If reader element and XmlTagName for LayerHasClassImplementations match, then create 
      //instance of LayerHasClassImplementations, else if XML tag corresponds to that of
      //derived classes, then create instance of the derived class.
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {
        String elementName = reader.LocalName;
        // The tag match is case-sensitive and culture-sensitive. "LayerHasClassImplementations"
        // would not match "layerHasClassImplementations" and would fall through to the
        // derived-class lookup.
        if ( !derivedTypesOnly && String.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
        {
          newElement = CreateInstance(serializationContext, reader, partition);
        }
        else
        {
          // The table is built on the first tag that does not match and is reused afterward.
          // Derived classes registered later are never picked up by this instance.
          if (this.derivedClasses == null)
          {
            ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
          }

          DomainClassInfo domainClass = null;
          // Unknown tags give null rather than an error, so callers decide how to report them.
          if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
          {
            LayerHasClassImplementationsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as LayerHasClassImplementationsSerializer;
            newElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
          }
        }
      }

      return newElement;
    }

    /// <summary>
    /// Actually create the instance for the XML element being passed. Handles placeholder roles if need be.
    /// </summary>
    /// <param name="serializationContext">Serialization context for current serialization</param>
    /// <param name="reader">XmlReader pointed at Xml node</param>
    /// <param name="partition">Partition of the element being created.</param>
    /// <returns>ModelElement representing the instance created.</returns>
    protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      // Both roles start as placeholders. ReadTargetRolePlayer fills the class implementation
      // role, and the layer role is expected to be supplied by whoever reads the enclosing layer.
      return new LayerHasClassImplementations(partition,
        RoleAssignment.CreatePlaceholderRoleAssignment(LayerHasClassImplementations.LayerDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(LayerHasClassImplementations.ClassImplementationDomainRoleId)
      );
    }

    /// <summary>
    /// Prepares a lookup table for derived classes. This method is called only when a non-LayerHasClassImplementations element is found.
    /// </summary>
    /// <param name="serializationContext">Serialization context for current serialization</param>
    /// <param name="domainDataDirectory">domainDataDirectory for current partition</param>
    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // The comparer matches the culture-sensitive comparison used for the base tag name.
      this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      // Get all derived [concrete] LayerHasClassImplementations domain classes. Build them in derivedClasses. This is used 
      // during deserialization to automatically create instances of derived classes.
      DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(LayerHasClassImplementations.DomainClassId);
      ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = baseDomainClass.AllDescendants;

      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
        {
          // If it is abstract class do not create instance [ It can not be serialized ].
          Type type = derivedDomainClass.ImplementationClass;
          // Abstract descendants are skipped because they cannot be instantiated.
          if (type.IsAbstract)
          {
            //It is abstract class so ignore.
            continue;
          }

          DomainClassXmlSerializer domainSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
          if (domainSerializer != null)
          {
            String derivedClassName = domainSerializer.XmlTagName;
            // Serializers with no tag name are left out. Add throws if two descendants share a tag
            // name.
            if (!String.IsNullOrEmpty(derivedClassName))
            {
              this.derivedClasses.Add(derivedClassName, derivedDomainClass);
            }
          }
        }
      }
    }
    #endregion

    #region Moniker Deserialization
    /// <summary>Reads the XML element and creates an instance of the Moniker for this class</summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="reader">XmlReader pointed at Xml node.</param>
    /// <param name="partition">Partition of the element being created.</param>
    /// <param name="sourceRolePlayer">The source role player corresponding to this relationship.</param>
    /// <param name="relDomainClassId">The class id of the relationship to be instantiated.</param>
    /// <returns>Moniker representing the instance created. If a moniker of the specified MonikerTagName or an XML tag corresponding to that of derived classes is not found, null is returned.</returns>
    public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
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

      Moniker moniker = null;
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {      
        string monikerName = reader.LocalName;
        // MonikerTagName is empty, so only an element with an empty local name would take this
        // branch. Even then, CreateMonikerInstance throws NotSupportedException.
        if (String.Compare(monikerName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
        {
          moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
        else
        {
          if (derivedClassMonikers == null)
            ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

          DomainClassInfo monikerElementDomainClass = null;
          if (derivedClassMonikers.TryGetValue(monikerName, out monikerElementDomainClass) && monikerElementDomainClass != null)
          {
            LayerHasClassImplementationsSerializer monikerElementSerializer = serializationContext.Directory.GetSerializer(monikerElementDomainClass.Id) as LayerHasClassImplementationsSerializer;
            moniker = monikerElementSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
          }
        }
      }

      return moniker;
    }

    /// <summary>Creates an instance of the moniker for this class</summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="reader">XmlReader pointed at Xml node.</param>
    /// <param name="partition">Partition of the element being created.</param>
    /// <param name="sourceRolePlayer">The source role player corresponding to this relationship.</param>
    /// <param name="relDomainClassId">The class id of the relationship to be instantiated.</param>
    /// <returns>Never returns; monikers are not supported for this relationship.</returns>
    protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Prepares a lookup table monikers for derived element. Used when a moniker other than the parent DomainClass is
    /// passed to the TryCreateMonikerInstance method.
    /// </summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="domainDataDirectory">DomainDataDirectory for current partition</param>
    private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // Unlike the element table, this table does not skip abstract descendants. It relies only on
      // each serializer exposing a non-empty moniker tag name.
      this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      // Get all derived LayerHasClassImplementations domain classes. Build them in derivedClassMonikers. This is used 
      // during deserialization to automatically create monikers of derived classes.
      DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(LayerHasClassImplementations.DomainClassId);
      ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = baseDomainClass.AllDescendants;

      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
        {
          DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
          if (elementSerializer != null)
          {
            String derivedClassMonikerName = elementSerializer.MonikerTagName;
            if (!String.IsNullOrEmpty(derivedClassMonikerName))
            {
              // A duplicate moniker tag name among descendants makes Add throw.
              this.derivedClassMonikers.Add(derivedClassMonikerName, derivedDomainClass);
            }
          }
        }
      }
    }
    #endregion

    #region Serialization Write
    public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
    {
      // Links of this kind have no moniker form, so referencing one is reported through the
      // serialization messages rather than thrown.
      CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "LayerHasClassImplementations");
    }

    /// <summary>Writing the relationship directly is not supported.</summary>
    /// <param name="serializationContext">Serialization context for current serialization.</param>
    /// <param name="element">Instance of the relationship to be serialized.</param>
    /// <param name="writer">XmlWriter pointed at current Xml node.</param>
    /// <param name="rootElementSettings">Write settings for the element.</param>
    public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
    {
      throw new NotSupportedException();
    }
    
    /// <summary>Writes the domain properties of the class as attributes to Xml if applicable.</summary>
    protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
    }

    /// <summary>Writes domain properties of the class as elements to Xml if applicable.</summary>
    protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
    }
    #endregion

    #region ISerializationMappable Implementation
    public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
    {
      if (directory == null)
      {
        throw new ArgumentNullException("directory");
      }
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }

      // The qualified name is taken from the layer at the source end, not from the link itself. If
      // the layer is not set, the name is an empty string. A non-LayerHasClassImplementations
      // element makes rel null and throws here.
      LayerHasClassImplementations rel = element as LayerHasClassImplementations;
      ModelElement roleplayer = rel.Layer;
      if (roleplayer != null)
      {
        DomainClassXmlSerializer serializer = directory.GetSerializer(roleplayer.GetDomainClass().Id);
        return serializer.CalculateQualifiedName(directory, roleplayer);
      }
      
      return String.Empty;
    }

    public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
    {
      if (directory == null)
      {
        throw new ArgumentNullException("directory");
      }
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }

      // The same rule applies here: the moniker qualifier comes from the layer, and a missing
      // layer gives an empty string.
      LayerHasClassImplementations rel = element as LayerHasClassImplementations;
      ModelElement roleplayer = rel.Layer;
      if (roleplayer != null)
      {
        DomainClassXmlSerializer serializer = directory.GetSerializer(roleplayer.GetDomainClass().Id);
        return serializer.GetMonikerQualifier(directory, roleplayer);
      }
            
      return String.Empty;
    }

    /// <summary>
    /// No Id attribute is written or expected for this link, which matches it having no moniker.
    /// </summary>
    public override bool SerializesId
    {
      get { return false; }
    }

    /// <summary>
    /// The short form is used, meaning the target element sits directly inside the link element
    /// with no role wrapper.
    /// </summary>
    public override bool UsesFullForm
    {
      get { return false; }
    }

    /// <summary>
    /// This must match the saved tag exactly, including its lowercase first letter, because
    /// InternalTryCreateInstance compares it case-sensitively.
    /// </summary>
    public override string XmlTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return "layerHasClassImplementations"; }
    }

    public override String MonikerAttributeName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return String.Empty; }
    }

    public override string MonikerTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return String.Empty; }
    }

    #endregion

    #region Member variables

    /// <summary>
    /// These tables map XML tag names and moniker tag names to concrete descendant domain classes.
    /// Each one is null until its first use.
    /// </summary>
    private Dictionary<String, DomainClassInfo> derivedClasses;
    private Dictionary<String, DomainClassInfo> derivedClassMonikers;
    #endregion
  }
}
