using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	public partial class BinaryComponentSerializer : ComponentSerializer
	{
		#region Read

		/// <summary>
		/// Reads the attributes and XML child elements for the specified domain class instance, and
		/// initializes the specified domain instance with the serialized property values found.
		/// When implementing a custom serializer, apply your custom xml serialization behavior in
		/// this method.
		/// </summary>
		/// <param name="serializationContext">Context information on the currently-executing
		///  serialization session.</param>
		/// <param name="element">The domain instantiation to initialize with values from the persistence
		///  store.</param>
		/// <param name="reader">An XmlReader that defines the current position in the persistence
		///  stream.</param>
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

			// Attributes are read before children, so a failure while reading attributes stops any
			// child element from being read.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// If serializationContext is not below the Fail threshold, and the element
				// is not empty, then read the child elements.
				SerializationUtilities.SkipToFirstChild(reader);
				// ReadElements must consume every element it recognizes; anything still positioned
				// on an element afterwards is reported as unexpected and skipped, which keeps the
				// loop moving forward.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Always called, even for an empty element or after a failure, so the reader leaves
			// this element no matter what happened inside it.
			SerializationUtilities.Skip(reader);  // skip by local name ignoring whitespace
		}

		/// <summary> 
		/// This is called from Read() when the normal traversal of xsd requires reading model relationships or elements.  Requirement: overrides
		/// must consume all input related to themselves if the base has been called.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base reads its own children first; the reader must then sit on the "assemblies"
			// element for it to be picked up here.
			base.ReadElements(serializationContext, element, reader);
			BinaryComponent binaryComponent = element as BinaryComponent;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				BinaryComponentSerializer.ReadChildElements(serializationContext, binaryComponent, reader);
			}
		}
		private static void ReadChildElements(SerializationContext serializationContext, BinaryComponent element, XmlReader reader)
		 {
			// Determine whether to read the DomainRelationship element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element &&
				string.Compare(reader.LocalName, "assemblies", StringComparison.CurrentCulture) == 0)
			{
				// An empty "assemblies" element has no children to step into; Skip below still
				// moves the reader past it.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadBinaryComponentHasAssembliesInstances(serializationContext, element, reader);
				}
				SerializationUtilities.Skip(reader);
			}
		}
		
		private static void ReadBinaryComponentHasAssembliesInstances(SerializationContext serializationContext, BinaryComponent element, XmlReader reader)
		{
			// Each pass either creates an instance that reads itself or skips the element, so the
			// loop always advances on the reader.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// While there are serialized instances of the BinaryComponentHasAssemblies domain class to create, 
				// continue to read children in the current flow.  Note that TryCreateInstance can handle either
				// nested or non-nested constructions.

				// Assume nested association - use DotNetAssembly as set up in BinaryComponentHasAssemblies.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DotNetAssembly.DomainClassId);

				// A nested form is tried first, where the assembly element sits directly inside
				// "assemblies"; the explicit relationship form is tried only when that gives no
				// instance.
				DotNetAssembly targetInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DotNetAssembly;
				if (targetInstance != null)
				{
					// Found "nested" relationship.
					element.Assemblies.Add(targetInstance);
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetInstance.GetDomainClass().Id);
					// The serializer is looked up by the created instance's actual class, so a
					// derived assembly type is read with its own serializer.
					targetSerializer.Read(serializationContext, targetInstance, reader);
				}
				else
				{
					// No nested relationship instances found on serializer class DotNetAssembly.
					// Try to read an explicit relationship instance instead.
					Type expected = typeof(BinaryComponentHasAssemblies);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(BinaryComponentHasAssemblies.DomainClassId) as DomainRelationshipXmlSerializer;
					BinaryComponentHasAssemblies relationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as BinaryComponentHasAssemblies;
					if (relationship != null)
					{
						// Found "inline" relationship.
						if (expected == relationship.GetType())
						{
							// An explicit link of exactly the base relationship type is still
							// read, but a message is raised because the short nested form is
							// expected for it.
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(BinaryComponentHasAssemblies));
						}

						// Resolving "directionless" relationships - the code must set the source (i.e. parent
						// side) of the relationship, which is the current binary component.
						DomainRoleInfo.SetRolePlayer(relationship, BinaryComponentHasAssemblies.BinaryComponentDomainRoleId, element);

						// Read the relationship itself.
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
						targetSerializer.Read(serializationContext, relationship, reader);
					}
					else
					{
						// There is no matching accepted code to process the incoming token, skip to the next

						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance from the current xml element, either of this class or of a derived class
		/// matched by its xml tag name.
		/// </summary>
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once per serializer instance and reused for every later
					// unmatched tag.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derived = null;
					// A tag that matches neither this class nor any derived class returns null,
					// letting callers try a different form.
					if (derivedClasses.TryGetValue(localName, out derived) && derived != null)
					{
						BinaryComponentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id) as BinaryComponentSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
				
		/// <summary>
		/// Create a domain instance based solely on attributes at the level of the
		/// current instance..
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id is not fatal: a fresh Guid is assigned and a message is recorded,
				// so references made to the old id will not resolve.
				if (idString == null)
				{
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idString);
				}
					
			
				return new BinaryComponent(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
				
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			
			return null;
		}

		/// <summary>
		/// Builds the lookup table of the concrete derived classes by their xml tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(BinaryComponent.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = baseInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo info in descendants)
				{
					Type implementationClass = info.ImplementationClass;
					// Abstract classes cannot be instantiated from a tag, so only concrete
					// descendants are mapped.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							String xmlTagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws if two descendants share a tag name.
								derivedClasses.Add(xmlTagName, info);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker from the current xml element, either for this class or for a derived class
		/// matched by its moniker tag name.
		/// </summary>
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
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derived = null;
					if (derivedClassMonikers.TryGetValue(localName, out derived) && derived != null)
					{
						BinaryComponentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id) as BinaryComponentSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute gives null here and is reported before any Guid parsing is
			// attempted.
			String monikerText = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerText == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(monikerText);
				// The id is written back in the canonical "D" form so it matches the key that
				// CalculateQualifiedName produces when saving; for example, an id read in braces
				// becomes the bare hyphenated form.
				monikerText = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(monikerText, relDomainClassId, BinaryComponent.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
			
				// Line and column are recorded only when the reader supports IXmlLineInfo, so
				// unresolved-reference messages can point into the file.
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerText);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerText);
				return null;
			}
		}

		/// <summary>
		/// Builds the lookup table of the derived classes by their moniker tag name.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(BinaryComponent.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = baseInfo.AllDescendants;
			if (descendants != null)
			{
				// Abstract descendants are not filtered out here, because a reference may name an
				// element by any type in the hierarchy.
				foreach (DomainClassInfo info in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						String monikerTagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}


	#endregion
	}

}
