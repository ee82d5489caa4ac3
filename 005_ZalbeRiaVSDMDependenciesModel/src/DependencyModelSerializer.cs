using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
  #region DependencyModelSerializer class

  /// <summary>
  /// Serializer for DependencyModel
  /// </summary>
  public class DependencyModelSerializer : DependencyModelSerializerBase
  {
    #region Constructor

    /// <summary>
    /// DependencyModelSerializer constructor
    /// </summary>
    public DependencyModelSerializer() : base()
    {
    }

    #endregion
  }

  #endregion

  #region ElementSerializer class

  /// <summary>
  /// Serializer for Element
  /// </summary>
  public class ElementSerializer : DomainClassXmlSerializer
  {
    #region Fields

    private Dictionary<string, DomainClassInfo> derivedClasses;
    private Dictionary<string, DomainClassInfo> derivedClassMonikers;

    #endregion

    #region DomainClassXmlSerializer members

    #region XmlTagName

    /// <summary>
    /// The XML tag name that is to be used for this class.
    /// </summary>
    public override string XmlTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        // An empty tag keeps this class out of any tag lookup table built from its serializer.
        return string.Empty;
      }
    }

    #endregion

    #region MonikerTagName

    /// <summary>
    /// The tag name to be used when this class is being marshaled as a moniker.
    /// </summary>
    public override string MonikerTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        // An empty moniker tag keeps this class out of moniker lookup tables.
        return string.Empty;
      }
    }

    #endregion

    #region MonikerAttributeName

    /// <summary>
    /// The attribute name to be used when this class is being marshaled as a moniker.
    /// </summary>
    public override string MonikerAttributeName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        // The same empty name is passed to GetAttribute when reading a reference id.
        return string.Empty;
      }
    }

    #endregion

    #region Read

    /// <summary>
    /// Reads the serialized representation of an element into the specified element.
    /// </summary>
    /// <param name="serializationContext">The context to be used during deserialization.</param>
    /// <param name="element">The element to be deserialized.</param>
    /// <param name="reader">The reader to read the XML serialized data from. This does not call reader.Read.</param>
    public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      // Whole-element reading is not supported here. Only the attribute and nested-element helpers
      // below do any reading.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Reads all properties that are serialized as XML attributes.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement instance to be populated with data.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      Element modelElement = element as Element;
      // After an earlier failure no attributes are read. An absent name attribute leaves Name as
      // it is.
      if (serializationContext.Result.Failed)
      {
        return;
      }
      string nameAttributeValue = reader.GetAttribute("name");
      if (nameAttributeValue != null)
      {
        string valueName;
        if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(nameAttributeValue), out valueName))
        {
          modelElement.Name = valueName;
        }
        else
        {
          // A value that cannot be converted is reported and ignored, and Name keeps its previous
          // value.
          VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(System.String), nameAttributeValue);
        }
      }
    }

    /// <summary>
    /// Reads nested elements of the ModelElement from the XML stream.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement instance to be populated.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    /// <remarks>Processing should stop after reading the closing tag of the current element.</remarks>
    protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
    }

    #endregion

    #region TryCreateInstance

    /// <summary>
    /// Tries to create an instance of a domain class that matches the name of the XML element in the Xml stream, checks whether the instance to be created belongs to the given Partition if the domain class corresponding to the XML element exists otherwise returns null.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">The reader.</param>
    /// <param name="partition">The partition that this instance will be created for.</param>
    /// <returns>An instance of a domain class that matches the name of the XML element in the Xml stream if the DomainClassXmlSerializer was not able to create an instance.</returns>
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

      ModelElement element = null;
      // Nothing is created after an earlier failure, at end of input, or when the reader is not on
      // an element start. In each case null is returned.
      if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
      {
        string localName = reader.LocalName;

        // Construct a lookup table of derived classes keyed by their XML tag names
        // if such a lookup table doesn't exist.
        if (null == this.derivedClasses)
        {
          this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
        }

        // Find a derived class of the currently processed domain class that has
        // the determined XML tag name.
        DomainClassInfo derivedClass = null;
        // A tag with no matching derived class gives null, leaving the caller to decide what to do
        // with the unknown element.
        if (this.derivedClasses.TryGetValue(localName, out derivedClass) && null != derivedClass)
        {
          ElementSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ElementSerializer;

          // Create an instance of the derived class.
          element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
        }
      }

      return element;
    }

    #endregion

    #region CreateInstance

    /// <summary>
    /// Create an instance of the given element, this create call gets called only for non-relationship types.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    /// <param name="partition">The partition to create the instance in.</param>
    /// <returns>Newly create element.</returns>
    /// <remarks>If an instance cannot be created for some
    /// reason, such as ElementType of XmlElementSerializer is abstract, this
    /// method should return null.</remarks>
    protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Constructs a lookup table of derived classes keyed by their XML tag names.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="domainDataDirectory">The domain data directory to use for discovering the compiled in domain meta data.</param>
    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // Only non-abstract descendants of Element are added, since only they can be instantiated. A
      // descendant whose serializer has no XML tag cannot be matched by any element name. Add
      // throws if two descendants share the same tag.
      this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Element.DomainClassId);
      System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedClass in derivedDomainClasses)
        {
          Type derivedClrType = derivedClass.ImplementationClass;
          if (!derivedClrType.IsAbstract)
          {
            DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
            if (null != derivedClassSerializer)
            {
              string derivedClassXmlTag = derivedClassSerializer.XmlTagName;
              if (!string.IsNullOrEmpty(derivedClassXmlTag))
              {
                this.derivedClasses.Add(derivedClassXmlTag, derivedClass);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Tries to create an instance of a domain class that matches the name of the XML element in the Xml stream, checks whether the instance to be created belongs to the given Partition if the domain class corresponding to the XML element exists otherwise returns null.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">The reader.</param>
    /// <param name="sourceRolePlayer">The source role player for the relationship being created.</param>
    /// <param name="relDomainClassId">Domain class identifier for the relationship being created.</param>
    /// <param name="partition">Partition that the sourceRolePlayer belongs to.</param>
    /// <returns>An instance of the domain class that matches the XML element name in the XML stream if the DomainClassXmlSerializer was not able to create an instance.</returns>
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
      if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
      {
        string localName = reader.LocalName;

        // Construct a lookup table of derived classes keyed by their moniker tag names
        // if such a lookup table doesn't exist.
        if (null == this.derivedClassMonikers)
        {
          this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
        }

        // Find a derived class of the currently processed domain class that has
        // the determined moniker tag name.
        DomainClassInfo derivedClass = null;
        // A tag that names no derived class gives a null moniker.
        if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && null != derivedClass)
        {
          ElementSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ElementSerializer;

          // Create a moniker of the derived class.
          moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
      }

      return moniker;
    }

    /// <summary>
    /// Create a moniker of the given element.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    /// <param name="sourceRolePlayer">Direct embedding parent of this element.</param>
    /// <param name="relDomainClassId">Relationship in which this element is being moniker.</param>
    /// <param name="partition">Partition that this element is being moniker in.</param>
    /// <returns>Newly create moniker.</returns>
    /// <remarks>If a moniker cannot be created for some
    /// reason, this method should return null.</remarks>
    protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      string id = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
      // A missing or empty id attribute is reported as a missing moniker, and no moniker is
      // created for this reference.
      if (string.IsNullOrEmpty(id))
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
        return null;
      }

      try
      {
        Guid mk = new Guid(id);
        // The id is rewritten in the "D" form, 32 hex digits in five hyphenated groups (36
        // characters), whatever form it was read in. A braced id or a plain 32-digit id therefore
        // gives the same moniker key. This is also the form CalculateQualifiedName produces, so
        // references and element names are compared as equal strings.
        id = mk.ToString("D", CultureInfo.CurrentCulture);
        // The key ties the id to the relationship being read and to Element as the target class.
        // The moniker is resolved against the store later, not here.
        Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, Element.DomainClassId, partition.Store), partition.Store);

        // The source location, and the line and column when the reader supplies them, are kept on
        // the moniker. An unresolved reference can then be reported at its place in the file.
        moniker.Location = serializationContext.Location;
        IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
        if (null != xmlLineInfo)
        {
          moniker.Line = xmlLineInfo.LineNumber;
          moniker.Column = xmlLineInfo.LinePosition;
        }

        return moniker;
      }
      catch (FormatException)
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
        return null;
      }
      catch (OverflowException)
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
        return null;
      }
    }

    /// <summary>
    /// Constructs a lookup table of derived classes keyed by their moniker tag names.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="domainDataDirectory">The domain data directory to use for discovering the compiled in domain meta data.</param>
    private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // Unlike the instance table, this one keeps abstract descendants too, because a reference
      // may name any type that has a moniker tag. Descendants with an empty moniker tag are left
      // out. Add throws on a duplicate tag.
      this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Element.DomainClassId);
      System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedClass in derivedDomainClasses)
        {
          DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
          if (null != derivedClassSerializer)
          {
            string derivedClassMonikerTag = derivedClassSerializer.MonikerTagName;
            if (!string.IsNullOrEmpty(derivedClassMonikerTag))
            {
              this.derivedClassMonikers.Add(derivedClassMonikerTag, derivedClass);
            }
          }
        }
      }
    }

    #endregion

    #region WriteMoniker

    /// <summary>
    /// Writes moniker of the given element.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement to write.</param>
    /// <param name="writer">XmlWriter to use to write the element.</param>
    /// <param name="sourceRolePlayer">Source role player of the relationship instance.</param>
    /// <param name="relSerializer">Relationship class meta data.</param>
    public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
    {
      // No reference is written for this class. The attempt is only reported on the context.
      VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Element");
    }

    #endregion

    #region Write

    /// <summary>
    /// Writes serialized representation of the element to the specified writer.
    /// </summary>
    /// <param name="serializationContext">The context to be used during serialization.</param>
    /// <param name="element">The element to be serialized.</param>
    /// <param name="writer">The writer to use to write the element.</param>
    /// <param name="rootElementSettings">Root element setting if the element being written is a root element.</param>
    public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
    {
      // Whole-element writing is not supported here. Only the attribute and nested-element helpers
      // below do any writing.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Writes all properties that are serialized as XML attributes.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement to write.</param>
    /// <param name="writer">Writer to use to write ModelElement.</param>
    protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
      Element modelElement = element as Element;
      if (serializationContext.Result.Failed)
      {
        return;
      }
      string nameAttributeValue = modelElement.Name;
      // An empty or null name writes no attribute, and reading that back leaves Name unchanged.
      if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(nameAttributeValue))
      {
        writer.WriteAttributeString("name", nameAttributeValue);
      }
    }

    /// <summary>
    /// Writes nested elements of the ModelElement to the XML stream.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement to write.</param>
    /// <param name="writer">Writer to use to write ModelElement.</param>
    protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
    }
    #endregion

    #region CalculateQualifiedName
    /// <summary>
    /// Calculates a qualified name to the element from its identifier.
    /// </summary>
    /// <param name="directory">Serializer directory.</param>
    /// <param name="element">Element for which the qualified name is being calculated.</param>
    /// <returns>A string indicating the qualified name of the given element.</returns>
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
      Element modelElement = element as Element;
      // The "D" form matches the key built when a reference is read, so both sides of a lookup
      // agree.
      return modelElement.Id.ToString("D", CultureInfo.CurrentCulture);
    }

    #endregion

    #region GetMonikerQualifier
    /// <summary>
    /// Gets the qualifier that needs to be prepensed to moniker reference to marshal it successfully.
    /// </summary>
    /// <param name="directory">Serializer directory.</param>
    /// <param name="element">Element for which the qualified name is being calculated.</param>
    /// <returns>A string indicating the qualifier.</returns>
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
      // The qualifier is empty, so a reference consists of the bare id.
      return string.Empty;
    }
    #endregion
    #endregion
  }

  #endregion

  #region ExternalElementSerializer class

  /// <summary>
  /// Serializer for ExternalElement
  /// </summary>
  public class ExternalElementSerializer : ElementSerializer
  {
    #region Fields

    /// <summary>
    /// These tables are separate from the private tables in ElementSerializer and are filled from
    /// ExternalElement descendants only.
    /// </summary>
    private Dictionary<string, DomainClassInfo> derivedClasses;
    private Dictionary<string, DomainClassInfo> derivedClassMonikers;

    #endregion

    #region DomainClassXmlSerializer members

    #region XmlTagName

    /// <summary>
    /// The XML tag name that is to be used for this class.
    /// </summary>
    public override string XmlTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return string.Empty;
      }
    }

    #endregion

    #region MonikerTagName

    /// <summary>
    /// The tag name to be used when this class is being marshaled as a moniker.
    /// </summary>
    public override string MonikerTagName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return string.Empty;
      }
    }

    #endregion

    #region MonikerAttributeName

    /// <summary>
    /// The attribute name to be used when this class is being marshaled as a moniker.
    /// </summary>
    public override string MonikerAttributeName
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return string.Empty;
      }
    }

    #endregion

    #region Read

    /// <summary>
    /// Reads the serialized representation of an element into the specified element.
    /// </summary>
    /// <param name="serializationContext">The context to be used during deserialization.</param>
    /// <param name="element">The element to be deserialized.</param>
    /// <param name="reader">The reader to read the XML serialized data from. This does not call reader.Read.</param>
    public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      throw new NotSupportedException();
    }

    #endregion

    #region TryCreateInstance

    /// <summary>
    /// Tries to create an instance of a domain class that matches the name of the XML element in the Xml stream, checks whether the instance to be created belongs to the given Partition if the domain class corresponding to the XML element exists otherwise returns null.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">The reader.</param>
    /// <param name="partition">The partition that this instance will be created for.</param>
    /// <returns>An instance of a domain class that matches the name of the XML element in the Xml stream if the DomainClassXmlSerializer was not able to create an instance.</returns>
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

      ModelElement element = null;
      // Nothing is created after an earlier failure, at end of input, or off an element start. The
      // result is then null.
      if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
      {
        string localName = reader.LocalName;

        // Construct a lookup table of derived classes keyed by their XML tag names
        // if such a lookup table doesn't exist.
        if (null == this.derivedClasses)
        {
          this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
        }

        // Find a derived class of the currently processed domain class that has
        // the determined XML tag name.
        DomainClassInfo derivedClass = null;
        // A tag not in the table gives null.
        if (this.derivedClasses.TryGetValue(localName, out derivedClass) && null != derivedClass)
        {
          ExternalElementSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ExternalElementSerializer;

          // Create an instance of the derived class.
          element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
        }
      }

      return element;
    }

    #endregion

    #region CreateInstance

    /// <summary>
    /// Create an instance of the given element, this create call gets called only for non-relationship types.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    /// <param name="partition">The partition to create the instance in.</param>
    /// <returns>Newly create element.</returns>
    /// <remarks>If an instance cannot be created for some
    /// reason, such as ElementType of XmlElementSerializer is abstract, this
    /// method should return null.</remarks>
    protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Constructs a lookup table of derived classes keyed by their XML tag names.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="domainDataDirectory">The domain data directory to use for discovering the compiled in domain meta data.</param>
    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // The table is built from the descendants of ExternalElement, not Element, so only those
      // subclasses are matched here. Abstract classes and classes with an empty tag are skipped,
      // and a duplicate tag makes Add throw.
      this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalElement.DomainClassId);
      System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedClass in derivedDomainClasses)
        {
          Type derivedClrType = derivedClass.ImplementationClass;
          if (!derivedClrType.IsAbstract)
          {
            DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
            if (null != derivedClassSerializer)
            {
              string derivedClassXmlTag = derivedClassSerializer.XmlTagName;
              if (!string.IsNullOrEmpty(derivedClassXmlTag))
              {
                this.derivedClasses.Add(derivedClassXmlTag, derivedClass);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Tries to create an instance of a domain class that matches the name of the XML element in the Xml stream, checks whether the instance to be created belongs to the given Partition if the domain class corresponding to the XML element exists otherwise returns null.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">The reader.</param>
    /// <param name="sourceRolePlayer">The source role player for the relationship being created.</param>
    /// <param name="relDomainClassId">Domain class identifier for the relationship being created.</param>
    /// <param name="partition">Partition that the sourceRolePlayer belongs to.</param>
    /// <returns>An instance of the domain class that matches the XML element name in the XML stream if the DomainClassXmlSerializer was not able to create an instance.</returns>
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
      if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
      {
        string localName = reader.LocalName;

        // Construct a lookup table of derived classes keyed by their moniker tag names
        // if such a lookup table doesn't exist.
        if (null == this.derivedClassMonikers)
        {
          this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
        }

        // Find a derived class of the currently processed domain class that has
        // the determined moniker tag name.
        DomainClassInfo derivedClass = null;
        // An unknown tag yields a null moniker.
        if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && null != derivedClass)
        {
          ExternalElementSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ExternalElementSerializer;

          // Create a moniker of the derived class.
          moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
      }

      return moniker;
    }

    /// <summary>
    /// Create a moniker of the given element.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Reader that provides serialized data.</param>
    /// <param name="sourceRolePlayer">Direct embedding parent of this element.</param>
    /// <param name="relDomainClassId">Relationship in which this element is being moniker.</param>
    /// <param name="partition">Partition that this element is being moniker in.</param>
    /// <returns>Newly create moniker.</returns>
    /// <remarks>If a moniker cannot be created for some
    /// reason, this method should return null.</remarks>
    protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      string id = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
      // A missing or empty id attribute is reported as a missing moniker, and null is returned.
      if (string.IsNullOrEmpty(id))
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
        return null;
      }

      try
      {
        Guid mk = new Guid(id);
        // The id is rewritten in the "D" form, 36 characters with hyphens, whatever form it was
        // read in. This matches the form CalculateQualifiedName returns for ExternalElement, so a
        // reference written in any accepted Guid form still finds its element.
        id = mk.ToString("D", CultureInfo.CurrentCulture);
        Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, ExternalElement.DomainClassId, partition.Store), partition.Store);

        // The location, and the line and column when the reader can report them, let a later
        // resolution failure point back into the file.
        moniker.Location = serializationContext.Location;
        IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
        if (null != xmlLineInfo)
        {
          moniker.Line = xmlLineInfo.LineNumber;
          moniker.Column = xmlLineInfo.LinePosition;
        }

        return moniker;
      }
      catch (FormatException)
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
        return null;
      }
      catch (OverflowException)
      {
        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
        return null;
      }
    }

    /// <summary>
    /// Constructs a lookup table of derived classes keyed by their moniker tag names.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="domainDataDirectory">The domain data directory to use for discovering the compiled in domain meta data.</param>
    private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      // Descendants of ExternalElement, abstract ones included, are keyed by their moniker tag.
      // Empty tags are skipped, and a repeated tag makes Add throw.
      this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

      DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ExternalElement.DomainClassId);
      System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo derivedClass in derivedDomainClasses)
        {
          DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
          if (null != derivedClassSerializer)
          {
            string derivedClassMonikerTag = derivedClassSerializer.MonikerTagName;
            if (!string.IsNullOrEmpty(derivedClassMonikerTag))
            {
              this.derivedClassMonikers.Add(derivedClassMonikerTag, derivedClass);
            }
          }
        }
      }
    }

    #endregion

    #region WriteMoniker

    /// <summary>
    /// Writes moniker of the given element.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">ModelElement to write.</param>
    /// <param name="writer">XmlWriter to use to write the element.</param>
    /// <param name="sourceRolePlayer">Source role player of the relationship instance.</param>
    /// <param name="relSerializer">Relationship class meta data.</param>
    public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
    {
      // No reference is written for ExternalElement, only a message on the context.
      VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ExternalElement");
    }

    #endregion

    #region Write

    /// <summary>
    /// Writes serialized representation of the element to the specified writer.
    /// </summary>
    /// <param name="serializationContext">The context to be used during serialization.</param>
    /// <param name="element">The element to be serialized.</param>
    /// <param name="writer">The writer to use to write the element.</param>
    /// <param name="rootElementSettings">Root element setting if the element being written is a root element.</param>
    public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
    {
      throw new NotSupportedException();
    }

    #endregion

    #region CalculateQualifiedName
    /// <summary>
    /// Calculates a qualified name to the element from its identifier.
    /// </summary>
    /// <param name="directory">Serializer directory.</param>
    /// <param name="element">Element for which the qualified name is being calculated.</param>
    /// <returns>A string indicating the qualified name of the given element.</returns>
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
      ExternalElement modelElement = element as ExternalElement;
      // The same "D" form is used as when reading references, so lookups match.
      return modelElement.Id.ToString("D", CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Gets the qualifier that needs to be prepensed to moniker reference to marshal it successfully.
    /// </summary>
    /// <param name="directory">Serializer directory.</param>
    /// <param name="element">Element for which the qualified name is being calculated.</param>
    /// <returns>A string indicating the qualifier.</returns>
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
      // An empty qualifier means references carry only the id.
      return string.Empty;
    }
    #endregion
    #endregion
  }

  #endregion
}
