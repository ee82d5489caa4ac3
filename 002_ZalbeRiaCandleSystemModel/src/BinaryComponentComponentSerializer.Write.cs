using System;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	public partial class BinaryComponentSerializer : ComponentSerializer
	{
		#region Write

		/// <summary>
		///	Persists a reference to a domain instance.  When implementing a customer serializer,
		/// apply your custom xml serialization behavior in this method.
		/// </summary>
		/// <param name="serializationContext">Context information on the currently-executing
		///  serialization session.</param>
		/// <param name="element">The domain class instantiation to which to create a
		///  moniker reference.</param>
		/// <param name="writer">An XmlWriter that defines the current position in the persistence
		///  stream.</param>
		/// <param name="sourceRolePlayer">The source end of the domain relationship for whom
		///  this method creates a moniker reference as a child element.</param>
		/// <param name="relSerializer">The serializer for the parent domain relationship, which
		///  writes a child element that corresponds to the DomainClass of the element parameter.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			String name = this.CalculateQualifiedName(serializationContext.Directory, element);
			// A reference is written as an empty element whose only content is the element Guid
			// from CalculateQualifiedName.
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, name);
			writer.WriteEndElement();
		}

		/// <summary>
		///	Persists a domain instance.  When implementing a customer serializer, apply your
		///	custom xml serialization behavior in this method.
		/// </summary>
		/// <param name="serializationContext">Context information on the currently-executing
		///  serialization session.</param>
		/// <param name="element">The domain class instantiation to persist.</param>
		/// <param name="writer">An XmlWriter that defines the current position in the persistence
		///  stream.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) requires all four version parts to be set; otherwise it throws
			// ArgumentException.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is written ahead of the other attributes; CreateInstance reads this attribute
			// back to keep the element identity the same across saves.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once writing the attributes has failed, but the end
			// element is still written so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);  // inner elements
			}
			writer.WriteEndElement();
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			BinaryComponent binaryComponent = element as BinaryComponent;
			if (!serializationContext.Result.Failed)
			{
				BinaryComponentSerializer.WriteChildElements(serializationContext, binaryComponent, writer);
			}
		}

		private static void WriteChildElements(SerializationContext serializationContext, BinaryComponent element, XmlWriter writer)
		{
			ReadOnlyCollection<BinaryComponentHasAssemblies> relationshipLinks = BinaryComponentHasAssemblies.GetLinksToAssemblies(element);
			// No "assemblies" element is written when there are no links, and the reader accepts
			// that absence.
			if (!serializationContext.Result.Failed && relationshipLinks.Count > 0)
			{
				writer.WriteStartElement("assemblies");
				// By Domain Model Serializer class precendence, will try nested serializers first, then explict model serializers.

				Type implementationType = typeof(BinaryComponentHasAssemblies); // 1 implemenation of this relationship
				for (int index = 0; index < relationshipLinks.Count; ++index)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					BinaryComponentHasAssemblies link = relationshipLinks[index];
					Type inputType = link.GetType();
					// Derived relationship types are written in explicit form with their own
					// serializer, while the base type is written nested as the assembly element
					// alone; this mirrors the two forms that
					// ReadBinaryComponentHasAssembliesInstances accepts.
					if (implementationType != inputType)
					{
						// Derived relationship: write it with its own serializer.
						DomainClassXmlSerializer modelSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						modelSerializer.Write(serializationContext, link, writer);
					}
					else
					{   // Nested Serializer
						ModelElement assemblyComponent = link.DotNetAssembly;
						DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(assemblyComponent.GetDomainClass().Id);
						nestedSerializer.Write(serializationContext, assemblyComponent, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		///	Returns the XML-qualified name to use when writing a moniker for the specified instance.
		///	For a binary component, this is the element id.
		/// </summary>
		/// <param name="directory">A DomainSerializerDirectory to use for obtaining other
		///  serializers that are required by this serializer.</param>
		/// <param name="element">The DomainModelElement instance for which to calculate a qualified name to
		///  use when writing an XML moniker reference.</param>
		/// <returns>The XML-qualified name to use when writing a moniker reference for the specified
		/// instance.</returns>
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
			
			BinaryComponent instance = element as BinaryComponent;
			// The moniker is the bare Guid in "D" format, matching the normalization in
			// CreateMonikerInstance.
			return ((Guid)instance.Id).ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}


		
		/// <summary>
		///	Returns a missing qualifier for the persisted name.  If the metamodel provides
		///	a meaningful qualifier for new Monikers, use that instead.
		/// </summary>
		/// <param name="directory">A DomainSerializerDirectory to use for obtaining other
		///  serializers that are required by this serializer.</param>
		/// <param name="element">The DomainModelElement instance for which to calculate a qualified name to
		///  use when writing an XML moniker reference.</param>
		/// <returns>The XML-qualified name to use when writing a moniker reference for the specified
		/// instance.</returns>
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

			// Ids are globally unique Guids, so no qualifier is needed to tell references apart.
			return String.Empty;
		}
		#endregion

		
		} // class
	} // namespace
