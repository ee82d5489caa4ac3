//------------------------------------------------------------------------------
// Serializers of two Candle domain classes that the serializer directory (Serializer.8.cs)
// names: DependencyProperty (the strategy values every
// element and link keeps in "dependencyProperties") and UIWorkflowLayer (a layer with its
// scenarios), in the way of PresentationLayerSerializer.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using ZalbeRia.Candle.SystemModel.Strategies;

	/// <summary>
	/// Serializer for DependencyProperty: name, strategy id and value as attributes.
	/// </summary>
	public class DependencyPropertySerializer : DomainClassXmlSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dependencyProperty"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dependencyPropertyMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// CandleSerializerHelper.ReadId supplies the element's Id. When it gives no id, no
			// DependencyProperty is created and null goes back to the caller. Otherwise the new
			// element keeps that id, so monikers written elsewhere with the same Id resolve to it.
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new DependencyProperty(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A reference to a DependencyProperty is read from the moniker element's "Id"
			// attribute and resolved against the DependencyProperty domain class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, DependencyProperty.DomainClassId, partition);
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each attribute is optional. A missing one leaves the matching property at whatever
			// value the new element already has.
			DependencyProperty instance = (DependencyProperty)element;
			string name = reader.GetAttribute("name");
			if (name != null)
			{
				instance.Name = SerializationUtilities.UnescapeXmlString(name);
			}
			string strategyId = reader.GetAttribute("strategyId");
			if (strategyId != null)
			{
				instance.StrategyId = SerializationUtilities.UnescapeXmlString(strategyId);
			}
			string value = reader.GetAttribute("value");
			if (value != null)
			{
				// The value is read back as plain text into a fresh DependencyPropertyValue,
				// whatever form it had when it was written.
				DependencyPropertyValue propertyValue = new DependencyPropertyValue();
				propertyValue.Value = SerializationUtilities.UnescapeXmlString(value);
				instance.Value = propertyValue;
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DependencyProperty instance = (DependencyProperty)element;
			// Null or empty Name and StrategyId are left out of the XML, so a round trip turns an
			// empty string into an unset property.
			if (!string.IsNullOrEmpty(instance.Name))
			{
				writer.WriteAttributeString("name", instance.Name);
			}
			if (!string.IsNullOrEmpty(instance.StrategyId))
			{
				writer.WriteAttributeString("strategyId", instance.StrategyId);
			}
			// ToString gives the string form of a value set through SetValue too, which leaves Value.Value empty.
			if (instance.Value != null && instance.Value.ToString() != null)
			{
				writer.WriteAttributeString("value", instance.Value.ToString());
			}
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The qualified name is the Guid in "D" form: 32 hex digits in hyphen-separated groups
			// of 8-4-4-4-12. This is the same text the Id attribute holds.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for UIWorkflowLayer: a layer whose scenarios are written in "scenarios".
	/// </summary>
	public class UIWorkflowLayerSerializer : LayerSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "uiWorkflowLayer"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "uiWorkflowLayerMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// This follows the same pattern as the DependencyProperty serializer: no id means no
			// layer, and otherwise the layer keeps the id from the XML.
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new UIWorkflowLayer(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, UIWorkflowLayer.DomainClassId, partition);
		}

		/// <summary>Reads attributes, then the child elements (LayerSerializer itself only throws here).</summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Attributes are read while the reader still sits on the start tag; after that it
			// moves into the children.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// ReadElements reads the children it knows, in order. Any element it leaves at the
				// current position is reported as unexpected and skipped. Without that skip the
				// loop would stop advancing.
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
			// This moves the reader past the layer's end tag, or past the whole element when it is
			// empty, so the caller continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Writes the element with its Id, attributes and child elements, as PresentationLayerSerializer does.</summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The schema namespace and dslVersion are written only when settings are passed, that
			// is, when the layer is written as a root element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written, so a layer read back keeps the same Guid and monikers to
			// it still resolve.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Once serialization has failed, no child elements are written, but the end tag still
			// closes the element.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>Writes a reference as the layer's Id (LayerSerializer itself refuses).</summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			writer.WriteStartElement(MonikerTagName);
			// The moniker is an empty element whose "Id" attribute holds CalculateQualifiedName's
			// result, the value CreateMonikerInstance reads back.
			writer.WriteAttributeString(MonikerAttributeName, CalculateQualifiedName(serializationContext.Directory, element));
			writer.WriteEndElement();
		}

		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class consumes the layer's own child elements first. "scenarios" is looked
			// for only after them, matching the order WriteElements uses.
			base.ReadElements(serializationContext, element, reader);
			UIWorkflowLayer layer = (UIWorkflowLayer)element;
			// The name is compared case-sensitively. If the element is absent or has another name,
			// nothing is consumed and the caller's loop handles the current element.
			if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element || string.Compare(reader.LocalName, "scenarios", StringComparison.CurrentCulture) != 0)
			{
				return;
			}
			// An empty <scenarios/> has no children and no end tag, so it is skipped as a whole.
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Scenario.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				Scenario scenario = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Scenario;
				if (scenario != null)
				{
					// Each scenario joins the layer before its own serializer reads its content,
					// so the scenario is already part of the model while its children are read.
					layer.Scenarios.Add(scenario);
					serializationContext.Directory.GetSerializer(scenario.GetDomainClass().Id).Read(serializationContext, scenario, reader);
				}
				else
				{
					// A child that the Scenario serializer cannot create is reported and skipped,
					// and reading goes on with the next child.
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// This skips the </scenarios> end tag.
			SerializationUtilities.Skip(reader);
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			UIWorkflowLayer layer = (UIWorkflowLayer)element;
			// A layer without scenarios writes no "scenarios" element at all, which the reader
			// accepts because that element is optional.
			if (serializationContext.Result.Failed || layer.Scenarios.Count == 0)
			{
				return;
			}
			writer.WriteStartElement("scenarios");
			foreach (Scenario scenario in layer.Scenarios)
			{
				// Each scenario is written by the serializer of its own domain class, so a class
				// derived from Scenario uses its own serializer.
				serializationContext.Directory.GetSerializer(scenario.GetDomainClass().Id).Write(serializationContext, scenario, writer);
			}
			writer.WriteEndElement();
		}
	}
}
