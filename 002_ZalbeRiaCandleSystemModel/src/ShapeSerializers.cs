//------------------------------------------------------------------------------
// Serializers of the Candle shapes, connectors and diagram that the serializer directory
// (Serializer.8.cs) names. The stand-in base serializers
// read and write the shape's own data (bounds, subject, nested shapes, connector ends); each
// class here gives its tags, creates its shape from the "Id" attribute and its moniker, in the
// way of DataLayerShapeSerializer.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>Id and moniker reading shared by the Candle serializers below.</summary>
	internal static class CandleSerializerHelper
	{
		/// <summary>The Id attribute of the element; a new one when missing; null when invalid.</summary>
		internal static Guid? ReadId(SerializationContext serializationContext, XmlReader reader)
		{
			// GetAttribute gives null only when the attribute is absent; an empty value counts as
			// present and fails the Guid parse below.
			string attributeValue = reader.GetAttribute("Id");
			if (attributeValue == null)
			{
				// A missing Id is not fatal. A fresh Guid is reported as a warning and used, so
				// the shape still loads, and a file without Ids gets new ones on each load.
				Guid newId = Guid.NewGuid();
				CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				return newId;
			}
			try
			{
				// The Guid constructor takes the usual text forms, with or without hyphens, braces
				// or parentheses; other text throws.
				return new Guid(attributeValue);
			}
			catch (FormatException)
			{
				// A malformed Id is reported as an error and null is returned, which makes each
				// CreateInstance in this file create no element for this XML node.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), attributeValue);
			}
			catch (OverflowException)
			{
				// Overflow in the hexadecimal-group form ends the same way as a format error.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), attributeValue);
			}
			return null;
		}

		/// <summary>A moniker on the Id held in the moniker attribute, with the reader's position.</summary>
		internal static Moniker CreateIdMoniker(SerializationContext serializationContext, XmlReader reader, string attributeName, Guid relDomainClassId, Guid domainClassId, Partition partition)
		{
			// The attribute text is unescaped from XML before it is parsed as a Guid.
			string attributeValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(attributeName));
			if (attributeValue == null)
			{
				// Without the attribute no target can be named, so the error is reported and no
				// moniker is made.
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, attributeName);
				return null;
			}
			try
			{
				// Puts the Id in "D" form (hyphenated groups, lower case), so a reference written
				// with braces or capitals gives the same text as CalculateQualifiedName builds
				// from the element's Id.
				attributeValue = new Guid(attributeValue).ToString("D", CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				// Text that is not a Guid gives an error and no moniker, so the reference is not
				// resolved.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, attributeName, typeof(Guid), attributeValue);
				return null;
			}
			// The key joins the normalized Id with the relationship and target domain class ids,
			// so it can later be matched against an element whose qualified name is the same Id
			// text.
			Moniker moniker = new Moniker(new MonikerKey(attributeValue, relDomainClassId, domainClassId, partition.Store), partition.Store);
			// Location, line and column are kept on the moniker because it is resolved after the
			// reader has moved on; UnresolvedMoniker and MonikerResolvedToDuplicateLink report
			// from them.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				// Without IXmlLineInfo the moniker's line and column are left as they were.
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}
	}

	/// <summary>
	/// Serializer for SoftwareComponentShape.
	/// </summary>
	public class SoftwareComponentShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// DebuggerStepThrough keeps the debugger from stepping into these constant getters. The
		/// element is read and written under softwareComponentShape, and references to it use
		/// softwareComponentShapeMoniker.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "softwareComponentShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "softwareComponentShapeMoniker"; } }
		/// <summary>
		/// References carry the target's Id in an attribute also named Id, which CreateIdMoniker
		/// reads.
		/// </summary>
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		/// <summary>
		/// The Id is written with the shape, so ReadId finds it on load and the new shape takes it.
		/// </summary>
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// Returns null, creating nothing, when ReadId rejects the Id; a missing Id still gives a
		/// shape with a new Guid.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			// The Id is passed in a PropertyAssignment at construction, since an element's Id
			// cannot be changed once it exists.
			return id == null ? null : new SoftwareComponentShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		/// <summary>
		/// sourceRolePlayer is not used: the moniker depends only on the attribute, the
		/// relationship and SoftwareComponentShape as target class.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, SoftwareComponentShape.DomainClassId, partition);
		}

		/// <summary>
		/// The qualified name is the shape's Id in "D" form, the same text CreateIdMoniker builds
		/// from a reference, so references resolve by Id alone; directory is not consulted.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for PackageShape.
	/// </summary>
	public class PackageShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags packageShape and packageShapeMoniker; like the component shape, this is read as a
		/// node shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "packageShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "packageShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// A rejected Id gives null and no PackageShape; a missing one gives a PackageShape with a
		/// fresh Guid.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new PackageShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The key names PackageShape as the target class, next to the Id and the relationship.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, PackageShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The Id is unique as a Guid, so the bare Id needs no parent path to stand for the
			// package shape in the file.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ExternalPublicPortShape.
	/// </summary>
	public class ExternalPublicPortShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags externalPublicPortShape and externalPublicPortShapeMoniker; the Id attribute again
		/// serves both the element and references to it.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalPublicPortShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalPublicPortShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// An ExternalPublicPortShape is only made when ReadId returns a value, which it does for a
		/// valid or a missing Id.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ExternalPublicPortShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key uses ExternalPublicPortShape.DomainClassId as its target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ExternalPublicPortShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The name is the same "D"-form text that CreateIdMoniker makes from an Id attribute,
			// so the two match.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for EnumTypeShape.
	/// </summary>
	public class EnumTypeShapeSerializer : CompartmentShapeSerializer
	{
		/// <summary>
		/// Tags enumTypeShape and enumTypeShapeMoniker. This one derives from
		/// CompartmentShapeSerializer rather than NodeShapeSerializer, while its Id handling is the
		/// same.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "enumTypeShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "enumTypeShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The new EnumTypeShape takes the Id from ReadId; a malformed Id gives null and no shape.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new EnumTypeShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The target class in the key is EnumTypeShape.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, EnumTypeShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Qualified by Id alone, as in the other serializers here.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ScenarioShape.
	/// </summary>
	public class ScenarioShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags scenarioShape and scenarioShapeMoniker, with the Id attribute for both.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// ReadId decides: a valid Id is kept, a missing one is replaced by a new Guid with a
		/// warning, a malformed one gives null.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ScenarioShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// References resolve against ScenarioShape as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ScenarioShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The same Id text that a scenarioShapeMoniker reference carries after normalization.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for UIWorkflowLayerShape.
	/// </summary>
	public class UIWorkflowLayerShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Only the first letter of the class name is lowered, so the tags read
		/// uIWorkflowLayerShape and uIWorkflowLayerShapeMoniker; files must use that exact
		/// spelling, as XML names are case sensitive.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "uIWorkflowLayerShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "uIWorkflowLayerShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The UIWorkflowLayerShape is built with the Id from ReadId, or not at all when it is
		/// malformed.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new UIWorkflowLayerShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key names UIWorkflowLayerShape as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, UIWorkflowLayerShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The "D" form matches the text that CreateIdMoniker makes from the reference
			// attribute.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for DotnetAssemblyShape.
	/// </summary>
	public class DotnetAssemblyShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags dotnetAssemblyShape and dotnetAssemblyShapeMoniker, read as a node shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dotnetAssemblyShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dotnetAssemblyShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// As for the other shapes, a null from ReadId means no DotnetAssemblyShape is made.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new DotnetAssemblyShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The target class in the key is DotnetAssemblyShape.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, DotnetAssemblyShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The shape's Id in "D" form, lower case with hyphens, is its qualified name.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for BinaryComponentShape.
	/// </summary>
	public class BinaryComponentShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags binaryComponentShape and binaryComponentShapeMoniker, read as a node shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "binaryComponentShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "binaryComponentShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The BinaryComponentShape gets the Id from the file, or a new Guid when the attribute is
		/// missing.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new BinaryComponentShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key names BinaryComponentShape as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, BinaryComponentShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Named by Id, so a reference written with braces or capitals still matches after
			// CreateIdMoniker normalizes it.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ClassImplementationShape.
	/// </summary>
	public class ClassImplementationShapeSerializer : CompartmentShapeSerializer
	{
		/// <summary>
		/// Tags classImplementationShape and classImplementationShapeMoniker; this is the second
		/// serializer here built on CompartmentShapeSerializer, next to the enum type shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classImplementationShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classImplementationShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// A rejected Id gives null and no ClassImplementationShape.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ClassImplementationShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// References resolve against ClassImplementationShape as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ClassImplementationShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The qualified name is the Id in "D" form.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ExternalServiceContractShape.
	/// </summary>
	public class ExternalServiceContractShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags externalServiceContractShape and externalServiceContractShapeMoniker, read as a
		/// node shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalServiceContractShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalServiceContractShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// ReadId supplies the Id of the ExternalServiceContractShape, a new Guid when it is
		/// missing, or null when it is malformed.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ExternalServiceContractShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The target class in the moniker's key is ExternalServiceContractShape.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ExternalServiceContractShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The "D" form of the Id is the text that references to this shape are matched on.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ScenarioThumbnailShape.
	/// </summary>
	public class ScenarioThumbnailShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Tags scenarioThumbnailShape and scenarioThumbnailShapeMoniker; a shape of its own, apart
		/// from scenarioShape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioThumbnailShape"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioThumbnailShapeMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The ScenarioThumbnailShape is made only when ReadId returns an Id.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ScenarioThumbnailShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The key names ScenarioThumbnailShape, so it differs from a scenarioShape reference
			// even with the same Id text.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ScenarioThumbnailShape.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The qualified name is the Id in "D" form.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for AssociationLink.
	/// </summary>
	public class AssociationLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// The first connector serializer here: it derives from BinaryLinkShapeSerializer, with
		/// tags associationLink and associationLinkMoniker.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "associationLink"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "associationLinkMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// Connectors are made from their Id like the node shapes; a malformed Id gives null and no
		/// AssociationLink.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new AssociationLink(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key names AssociationLink as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, AssociationLink.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Connectors too are qualified by their Id alone, in "D" form.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ClassUsesOperationLink.
	/// </summary>
	public class ClassUsesOperationLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Tags classUsesOperationLink and classUsesOperationLinkMoniker, read as a binary link
		/// shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classUsesOperationLink"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classUsesOperationLinkMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// A missing Id gives the ClassUsesOperationLink a new Guid with a warning; a malformed one
		/// gives null.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ClassUsesOperationLink(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// References resolve against ClassUsesOperationLink as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ClassUsesOperationLink.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The "D"-form Id is the text that references to this link are matched on.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ScenarioUsesContractsLink.
	/// </summary>
	public class ScenarioUsesContractsLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Tags scenarioUsesContractsLink and scenarioUsesContractsLinkMoniker, read as a binary
		/// link shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioUsesContractsLink"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioUsesContractsLinkMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The ScenarioUsesContractsLink takes the Id from ReadId, or is not made at all.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ScenarioUsesContractsLink(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key names ScenarioUsesContractsLink as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ScenarioUsesContractsLink.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Qualified by the Id in "D" form.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for DataLayerReferencesExternalComponentLink.
	/// </summary>
	public class DataLayerReferencesExternalComponentLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Tags dataLayerReferencesExternalComponentLink and
		/// dataLayerReferencesExternalComponentLinkMoniker, read as a binary link shape.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dataLayerReferencesExternalComponentLink"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "dataLayerReferencesExternalComponentLinkMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// A rejected Id gives null and no DataLayerReferencesExternalComponentLink.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new DataLayerReferencesExternalComponentLink(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The target class in the key is DataLayerReferencesExternalComponentLink.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, DataLayerReferencesExternalComponentLink.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The Id in "D" form is the qualified name, which keeps references short despite the
			// long tag.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for GeneralizationLink.
	/// </summary>
	public class GeneralizationLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Tags generalizationLink and generalizationLinkMoniker, the last of the binary link
		/// shapes here.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "generalizationLink"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "generalizationLinkMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The GeneralizationLink is built with the Id from ReadId; a malformed Id gives null.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new GeneralizationLink(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker's key names GeneralizationLink as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, GeneralizationLink.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Qualified by the Id in "D" form.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Serializer for ComponentModelDiagram.
	/// </summary>
	public class ComponentModelDiagramSerializer : DiagramSerializer
	{
		/// <summary>
		/// The diagram itself, on DiagramSerializer, with tags componentModelDiagram and
		/// componentModelDiagramMoniker.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "componentModelDiagram"; } }
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "componentModelDiagramMoniker"; } }
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// The ComponentModelDiagram is made like the shapes, from the Id attribute; a malformed Id
		/// gives null and no diagram for this node.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : new ComponentModelDiagram(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value));
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// References to the diagram resolve against ComponentModelDiagram as target class.
			return CandleSerializerHelper.CreateIdMoniker(serializationContext, reader, this.MonikerAttributeName, relDomainClassId, ComponentModelDiagram.DomainClassId, partition);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// The diagram too is named by its Id in "D" form, like every serializer in this file.
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}
	}
}
