/*
 * Reads web site elements under the tags "webSite" and "webSiteMoniker", inheriting the rest of
 * its behaviour from VSProjectElementSerializer. When a file is loaded, CreateInstance turns the
 * element's Id attribute into a new VSWebSiteElement in the given partition. CreateMonikerInstance
 * turns a moniker attribute into a Moniker for later resolution. A missing or bad value is
 * recorded through the serialization messages class rather than thrown, and the method then
 * returns null.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Provides serialization services for the VSWebSiteElement domain class: a project element
	/// written under its own tag.
	/// </summary>
	public class VSWebSiteElementSerializer : VSProjectElementSerializer
	{
		/// <summary>
		/// Gets the XML tag name of a web site element.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "webSite"; }
		}

		/// <summary>
		/// Gets the moniker tag name of a web site element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "webSiteMoniker"; }
		}

		/// <summary>
		/// Creates a new VSWebSiteElement with the Id read from the reader.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing attribute gives null, which the empty check below treats the same as an
			// empty string.
			string instanceId = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// With no Id, a fresh Guid is made and a warning recorded, so the element still
				// loads, but with a new identity.
				if (String.IsNullOrEmpty(instanceId))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Text that is not a Guid throws FormatException or OverflowException; both
					// are caught below and reported as errors.
					id = new Guid(instanceId);
				}
				// Passing the Id as a property assignment makes the element keep the Id read from
				// the file.
				return new VSWebSiteElement(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			// Reached only after a parse error has been reported; the caller gets no element.
			return null;
		}

		/// <summary>
		/// Creates a moniker to a VSWebSiteElement.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker attribute value is unescaped from XML before it is checked and parsed.
			string instanceId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (String.IsNullOrEmpty(instanceId))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Rewrites the Guid in "D" form, so that a braced form such as "{...}" becomes the
				// plain hyphenated 36-character text and the key has one spelling whatever was
				// written.
				instanceId = new Guid(instanceId).ToString("D", CultureInfo.CurrentCulture);
				// The key ties the Id to the relationship being read and to the VSWebSiteElement
				// class.
				Moniker moniker = new Moniker(new MonikerKey(instanceId, relDomainClassId, VSWebSiteElement.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are set only when the reader tracks positions; UnresolvedMoniker
				// messages later report them.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				// instanceId still holds the unescaped input here, because the parse threw before
				// it was reassigned, so the message shows the text as it was read.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), instanceId);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), instanceId);
				return null;
			}
		}
	}
}
