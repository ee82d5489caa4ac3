/*
 * Reads and writes an Association relationship as XML through the modeling framework's
 * relationship serializer base class. Reading runs in a fixed order: attributes first, then the
 * target moniker as the first child element, then the "dependencyProperties" and "foreignKeys"
 * wrapper elements. Writing follows the same order: the start tag with Id, the attributes, the
 * target moniker, and then the child collections. Two lookup tables map the XML tag names of
 * descendant classes to their class info. Each table is built on its first miss and then reused.
 * Most steps first check serializationContext.Result.Failed, so once an error is recorded the
 * remaining work is skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// This class never assigns the source role of an Association: Read sets only the target role's
	/// moniker, and the source stays the placeholder created in CreateInstance.
	/// </summary>
	public class AssociationSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps the XML tag names of non-abstract descendants of Association to their class info;
		/// null until InternalTryCreateInstance first meets a tag other than its own.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag names of descendants to their class info, abstract descendants
		/// included; null until TryCreateMonikerInstance first meets a tag other than its own.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Static properties
		/// <summary>
		/// The element name compared in InternalTryCreateInstance and emitted by Write.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "association"; }
		}

		/// <summary>
		/// The element name matched by TryCreateMonikerInstance and emitted by WriteMoniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "associationMoniker"; }
		}

		/// <summary>
		/// Names the attribute holding the GUID inside a moniker element; CreateInstance and Write
		/// use the literal "Id" instead, which has the same text.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion //Static properties

		#region Read methods

		/// <summary>
		/// Read a xml into an element
		///
		/// The function throws ArgumentNullException if:
		/// 1. serializationContext is null.
		/// 2. element is null.
		/// 3. reader is null.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization.</param>
		/// <param name="element">The element.</param>
		/// <param name="reader">The reader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check for null references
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
			#endregion //Check for null references

			// read element properties from XML attributes 
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Attributes were read while the reader still sat on the start tag, because
			// GetAttribute needs that position; only after that does the reader move into the
			// children.
			if (!serializationContext.Result.Failed)
			{
				// An empty association element cannot contain the target moniker, so it is
				// reported as dangling and nothing else is read.
				if (!reader.IsEmptyElement)
				{
					// When called, reader is on the first node within element
					SerializationUtilities.SkipToFirstChild(reader);
					// The first child must be the target moniker; ReadTargetRolePlayer reports and
					// skips any element in front of it, so such elements are lost.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// ReadElements returns on the first child it does not recognize; that child is
					// reported and skipped, and the loop tries again. An unknown element between
					// known wrappers therefore does not end reading, and the loop stops at the end
					// tag or on failure.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
				}
			}

			// Moves the reader past the association element so the caller continues at the next
			// sibling; it runs even when reading failed or the element was dangling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Looks for the target role player's moniker among the children, parsed by the Entity
		/// serializer against the link's Source. It takes the first moniker it recognizes, reports
		/// and skips every element before it, and reports a dangling relationship if none is found.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check for null references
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
			#endregion Check for null references

			Moniker rpMoniker = null;
			// The target is resolved through the Entity serializer, so the accepted moniker tags
			// are those known to that serializer and to its table of derived classes.
			DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The explicit cast requires element to be an Association; any other type throws
				// InvalidCastException here.
				rpMoniker = classSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Association)element).Source, Association.DomainClassId, element.Partition);

				if (rpMoniker != null)
				{
					// The role receives a moniker rather than an element, so the target is
					// identified only by the key built from the moniker's Id.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Association.TargetDomainRoleId, rpMoniker);
					// Moves past the moniker element so that Read's loop starts on the following
					// sibling.
					SerializationUtilities.Skip(reader);

					// we need to read only one element, and we are done
					break;
				}

				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}

			// rpMoniker is still null when the loop ended on a non-element node, at EOF, or after
			// a failure, before any moniker was found.
			if (rpMoniker == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
			}
		}

		/// <summary>
		/// Reads properties of relationship from XML attributes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element which properties will be read</param>
		/// <param name="reader">Reader parsing the Xml tree</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Association link = element as Association;

			// Each attribute is optional, and a missing attribute leaves the property as the new
			// Association holds it. A value that cannot be converted is reported through
			// IgnoredPropertyValue and the property is left unchanged. The Failed check in front
			// of each block skips the remaining attributes once an earlier step has failed.
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("xmlName");

				if (attributeValue != null)
				{
					string tempresult;
					// The raw value is XML-unescaped before it is converted to the property type.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.XmlName = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "xmlName", typeof (System.String), attributeValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("sourceRoleName");

				if (attributeValue != null)
				{
					string tempresult;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.SourceRoleName = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceRoleName", typeof (System.String), attributeValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("targetRoleName");

				if (attributeValue != null)
				{
					string tempresult;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.TargetRoleName = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetRoleName", typeof (System.String), attributeValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("targetMultiplicity");

				if (attributeValue != null)
				{
					Multiplicity tempresult;
					// Same pattern for an enum property: TryGetValue converts the unescaped text
					// to Multiplicity, and text it cannot convert falls into the else branch.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.TargetMultiplicity = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetMultiplicity", typeof (Multiplicity), attributeValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("sourceMultiplicity");

				if (attributeValue != null)
				{
					Multiplicity tempresult;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.SourceMultiplicity = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceMultiplicity", typeof (Multiplicity), attributeValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string attributeValue = reader.GetAttribute("sort");

				if (attributeValue != null)
				{
					// The sort attribute is converted to AssociationSort in the same way; an
					// unconvertible value is reported and ignored.
					AssociationSort tempresult;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(attributeValue), out tempresult))
					{
						link.Sort = (tempresult);
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sort", typeof (AssociationSort), attributeValue);
					}
				}
			}
		}

		/// <summary>
		/// Hands over to ReadChildElements only when the reader is on an element. It returns with
		/// the reader on the first child that is not a known wrapper, which Read then reports and
		/// skips.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Association link = element as Association;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, link, reader);
			}
		}

		/// <summary>
		/// Reads child elements of specified relationship
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, Association element, XmlReader reader)
		{
			// Read "dependencyProperties" elements wrapper
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Known wrappers are consumed and the loop continues; any other tag breaks out and
				// leaves the reader on it. The wrappers may come in any order and may repeat, for
				// example "foreignKeys" before "dependencyProperties".
				switch (reader.LocalName)
				{
					case "dependencyProperties":
					{
						// An empty wrapper has no children to read, so it is only skipped.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							continue;
						}

						// When called reader is on the actual element
						SerializationUtilities.SkipToFirstChild(reader);

						// Returns with the reader on the wrapper's end tag, or wherever a failure
						// stopped it.
						ReadAssociationHasPropertiesInstances(serializationContext, element, reader);

						// Moves past the wrapper's end tag before the next sibling is examined.
						SerializationUtilities.Skip(reader);
						continue;
					}

					case "foreignKeys":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);

							ReadAssociationHasForeignKeysInstances(serializationContext, element, reader);

							SerializationUtilities.Skip(reader);
						}

						continue;
					}
				}

				break;
			}
		}

		/// <summary>
		/// Each child is either a DependencyProperty written in short form, whose link is implied,
		/// or a relationship element written in full form. Elements that match neither are skipped
		/// without any message, which guarantees that the loop advances.
		/// </summary>
		private static void ReadAssociationHasPropertiesInstances(SerializationContext serializationContext, Association element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer tagInlineSerializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
				DependencyProperty newElement = tagInlineSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyProperty;

				if (newElement != null)
				{
					#region Create new "DependencyProperty" instance
					// Adding the new element to the Association's role collection links it to this
					// association.
					element.DependencyProperties.Add(newElement);

					// Uses the serializer of the created element's actual domain class, so a
					// derived property type reads its own extra attributes.
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					classSerializer.Read(serializationContext, newElement, reader);

					#endregion //Create new instance
				}
				else
				{
					#region Create new AssociationHasProperties instance

					Type baseType = typeof (AssociationHasProperties);
					DomainRelationshipXmlSerializer classSerializer = (serializationContext.Directory.GetSerializer(AssociationHasProperties.DomainClassId) as DomainRelationshipXmlSerializer);
					AssociationHasProperties newRelationship = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as AssociationHasProperties;

					if (newRelationship != null)
					{
						// The base link type is accepted in full form but reported, because Write
						// emits that exact type in short form.
						if (newRelationship.GetType() == baseType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof (AssociationHasProperties));
						}

						// Only the association side of the new link is assigned here, before the
						// link's own serializer reads the rest of its element.
						DomainRoleInfo.SetRolePlayer(newRelationship, AssociationHasProperties.AssociationDomainRoleId, element);

						DomainClassXmlSerializer newElementSerializer = serializationContext.Directory.GetSerializer(newRelationship.GetDomainClass().Id);
						newElementSerializer.Read(serializationContext, newRelationship, reader);
					}
					else
					{
						// The element is neither a property nor a link, so it is passed over
						// without any message.
						SerializationUtilities.Skip(reader);
					}

					#endregion //Create new instance
				}
			}
		}

		/// <summary>
		/// Mirrors ReadAssociationHasPropertiesInstances for ForeignKey elements and the
		/// AssociationHasForeignKeys links, including both the short-form and full-form branches.
		/// </summary>
		private static void ReadAssociationHasForeignKeysInstances(SerializationContext serializationContext, Association element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer tagInlineSerializer = serializationContext.Directory.GetSerializer(ForeignKey.DomainClassId);
				ForeignKey newElement = tagInlineSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ForeignKey;

				if (newElement != null)
				{
					#region Create new "ForeignKey" instance
					element.ForeignKeys.Add(newElement);

					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					classSerializer.Read(serializationContext, newElement, reader);

					#endregion //Create new instance
				}
				else
				{
					#region Create new AssociationHasForeignKeys instance

					Type baseType = typeof (AssociationHasForeignKeys);
					DomainRelationshipXmlSerializer classSerializer = (serializationContext.Directory.GetSerializer(AssociationHasForeignKeys.DomainClassId) as DomainRelationshipXmlSerializer);
					AssociationHasForeignKeys newRelationship = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as AssociationHasForeignKeys;

					if (newRelationship != null)
					{
						if (newRelationship.GetType() == baseType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof (AssociationHasForeignKeys));
						}

						DomainRoleInfo.SetRolePlayer(newRelationship, AssociationHasForeignKeys.AssociationDomainRoleId, element);

						DomainClassXmlSerializer newElementSerializer = serializationContext.Directory.GetSerializer(newRelationship.GetDomainClass().Id);
						newElementSerializer.Read(serializationContext, newRelationship, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}

					#endregion //Create new instance
				}
			}
		}

		/// <summary>
		/// The function throws ArgumentNullException if:
		/// 1. serializationContext is null.
		/// 2. reader is null.
		/// 3. partition is null.
		/// </summary>
		/// <returns>Returns null if the reader is positioned on an unknown node or is at EOF.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check for null references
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
			#endregion Check for null references

			// Passing false accepts this serializer's own "association" tag as well as the tags of
			// descendant classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false /*= create only for the major element of this serializer.*/);
		}

		/// <summary>
		/// The function throws ArgumentNullException if:
		/// 1. serializationContext is null.
		/// 2. reader is null.
		/// 3. partition is null.
		/// </summary>
		/// <returns>Returns null if the reader is positioned on an unknown node or is at EOF.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check for null references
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
			#endregion Check for null references

			// Passing true ignores the own tag and creates only descendant types, cast to
			// ElementLink.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true /*= create only for the derived types of this serializer.*/) as ElementLink;
		}

		/// <summary>
		/// Returns null on failure, at EOF, off an element, or when the tag is unknown. For
		/// example, "association" with derivedTypesOnly false is created here, while a tag
		/// registered by a descendant's serializer is created by that serializer's CreateInstance.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// The comparison follows current-culture rules, matching the comparer of the
				// lookup table used below.
				if (!derivedTypesOnly && String.Compare(elementName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first tag that does not match the own tag and is
					// reused on every later call.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClasses.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// A descendant's registered serializer must derive from
						// AssociationSerializer; otherwise the cast yields null and the next call
						// fails.
						AssociationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationSerializer;
						result = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Builds an Association with placeholder assignments for both roles and its Id taken from
		/// the "Id" attribute. A missing Id gets a fresh GUID plus a MissingId warning. A malformed
		/// Id such as "abc" causes FormatException, is reported as an invalid value, and null is
		/// returned.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string attValue = reader.GetAttribute("Id");

			try
			{
				Guid id;
				if (attValue == null)
				{
					id = Guid.NewGuid();
					// Only issue the warning if we need to successfully deserialize!
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(attValue);
				}

				// The placeholders let the link exist before either role player is known;
				// ReadTargetRolePlayer later attaches the target's moniker.
				return new Association
				(
					partition,
					new[] {RoleAssignment.CreatePlaceholderRoleAssignment(Association.SourceDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(Association.TargetDomainRoleId)},
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof (System.Guid), attValue);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof (System.Guid), attValue);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof (System.Guid), attValue);
			}

			return null;
		}

		/// <summary>
		/// Walks all descendants of Association and skips abstract classes, classes with no
		/// serializer, and classes whose XmlTagName is empty. Dictionary.Add throws
		/// ArgumentException if two descendants register the same tag, so those tags must be
		/// unique.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Uses the current-culture comparer so lookups agree with the current-culture compare
			// used for the own tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClassInfo = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = thisClassInfo.AllDescendants;

			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type derivedClassImpClass = derivedClass.ImplementationClass;

					if (!derivedClassImpClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = (serializationContext.Directory.GetSerializer(derivedClass.Id));

						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;

							if (!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the same dispatch to moniker tags. The own MonikerTagName is always tried first,
		/// and other tags are looked up in the table of descendant moniker tags.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check for null references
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
			#endregion //Check for null references

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				if (String.Compare(elementName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on the first tag that does not match the own moniker tag and reused
					// afterwards.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// As in instance creation, the descendant's serializer must be an
						// AssociationSerializer for this call to work.
						AssociationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationSerializer;
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Turns the moniker element into a Moniker keyed by the GUID in its Id attribute. A
		/// missing attribute is reported and null returned; an unparsable one is reported as an
		/// invalid Guid and null returned.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string attValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (attValue == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid id = new Guid(attValue);
				// Rewrites the parsed GUID in "D" form (lowercase, hyphenated, no braces), so an
				// id written with braces or uppercase letters yields the same key text that
				// CalculateQualifiedName produces.
				attValue = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalized id, the relationship class id passed in, and
				// Association's class id, within the partition's store.
				Moniker moniker = new Moniker(new MonikerKey(attValue, relDomainClassId, Association.DomainClassId, partition.Store), partition.Store);
				// Records the file location of the reference on the moniker, plus line and column
				// when the reader can supply them.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				// Readers that do not implement IXmlLineInfo leave Line and Column unset.
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof (System.Guid), attValue);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof (System.Guid), attValue);
			}

			return null;
		}

		/// <summary>
		/// Unlike the instance table, this one does not skip abstract descendants. Descendants with
		/// no serializer or an empty MonikerTagName are left out, and a duplicate tag makes Add
		/// throw.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClassInfo = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = thisClassInfo.AllDescendants;

			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;

						if (!string.IsNullOrEmpty(xmlTagName))
						{
							this.derivedClassMonikers.Add(xmlTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion //Read methods

		#region Write methods
		/// <summary>
		/// Writes a single empty element carrying the association's GUID, which
		/// CreateMonikerInstance parses back. sourceRolePlayer and relSerializer are only checked
		/// for null.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check for null references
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
			#endregion //Check for null references

			// CalculateQualifiedName returns the bare "D"-formatted Id, with no qualifier prefix.
			string strValue = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, strValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The function throws ArgumentNullException if:
		/// 1. serializationContext is null.
		/// 2. element is null.
		/// 3. writer is null.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check for null references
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
			#endregion //Check for null references

			// The element is put in a namespace only when the settings supply a non-empty target
			// namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is always written in "D" form, which CreateInstance parses back into the
			// element's identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// The attributes must be written before any child element, because XmlWriter cannot
			// add attributes once content has started.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Only the target is written, as a moniker produced by the target's own serializer
			// with this serializer passed as the relationship serializer; no source role is
			// written.
			Association link = element as Association;
			{
				ModelElement rp = link.Target;
				DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(rp.GetDomainClass().Id);
				classSerializer.WriteMoniker(serializationContext, rp, writer, link.Source, this);
			}

			// The child collections are skipped once writing has failed, but the element is still
			// closed below.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes properties of relationship with XML attributes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element which properties will be written</param>
		/// <param name="writer">Xml Writer</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// String properties are written only when non-empty. An enum property is omitted when
			// its text equals the default name, unless WriteOptionalPropertiesWithDefaultValue is
			// set. For example, a Sort whose text is "Normal" produces no attribute, and on read
			// the missing attribute leaves Sort as the new Association holds it.
			Association link = element as Association;

			if (!serializationContext.Result.Failed)
			{
				System.String propValue = link.XmlName;

				// The Failed check is repeated after the property read; null and empty strings
				// produce no attribute.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValue))
				{
					writer.WriteAttributeString("xmlName", propValue);
				}
			}

			if (!serializationContext.Result.Failed)
			{
				System.String propValue = link.SourceRoleName;

				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValue))
				{
					writer.WriteAttributeString("sourceRoleName", propValue);
				}
			}

			if (!serializationContext.Result.Failed)
			{
				System.String propValue = link.TargetRoleName;

				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValue))
				{
					writer.WriteAttributeString("targetRoleName", propValue);
				}
			}

			if (!serializationContext.Result.Failed)
			{
				Multiplicity propValue = link.TargetMultiplicity;
				// GetString turns the enum into its text, which is then compared ordinally with
				// the default name "NotApplicable".
				string strValue = SerializationUtilities.GetString(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(strValue, "NotApplicable") != 0)
					{
						writer.WriteAttributeString("targetMultiplicity", strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				Multiplicity propValue = link.SourceMultiplicity;
				// For the source side the omitted default is "ZeroOne" rather than the target's
				// "NotApplicable".
				string strValue = SerializationUtilities.GetString(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(strValue, "ZeroOne") != 0)
					{
						writer.WriteAttributeString("sourceMultiplicity", strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				AssociationSort propValue = link.Sort;
				// Sort follows the same rule, with "Normal" as the value that is left out.
				string strValue = SerializationUtilities.GetString(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(strValue, "Normal") != 0)
					{
						writer.WriteAttributeString("sort", strValue);
					}
				}
			}
		}

		/// <summary>
		/// Writes the child collections only while no failure is recorded; the overridable hook is
		/// the counterpart of ReadElements.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Association link = element as Association;

			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, link, writer);
			}
		}

		/// <summary>
		/// Writes properties of relationship with subelements
		/// </summary>
		/// <remarks>DependencyProperties is an element collection so newly created element must be:
		/// 1. wrapped with "dependencyProperties" element
		/// </remarks>
		private static void WriteChildElements(SerializationContext serializationContext, Association element, XmlWriter writer)
		{
			{
				// The wrapper is written only when at least one link exists, so an empty
				// collection produces no element; the reader accepts both an absent wrapper and an
				// empty one.
				ReadOnlyCollection<AssociationHasProperties> linkSet = AssociationHasProperties.GetLinksToDependencyProperties(element);

				if (!serializationContext.Result.Failed && linkSet.Count > 0)
				{
					#region Write DependencyProperties instances
					writer.WriteStartElement("dependencyProperties");

					Type shortFormType = typeof (AssociationHasProperties);
					foreach (AssociationHasProperties link in linkSet)
					{
						// Stopping on failure still reaches the WriteEndElement below, so the
						// wrapper is closed before the method returns.
						if (serializationContext.Result.Failed)
						{
							break;
						}

						// Links of a derived relationship type are written in full by their own
						// serializer. The exact base type is written in short form as just the
						// DependencyProperty element. These two forms match the two branches of
						// ReadAssociationHasPropertiesInstances.
						if (link.GetType() != shortFormType)
						{
							DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(((ModelElement)link).GetDomainClass().Id);
							classSerializer.Write(serializationContext, link, writer);
						}
						else
						{
							ModelElement childElement = link.DependencyProperty;
							DomainClassXmlSerializer childClassSerializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
							childClassSerializer.Write(serializationContext, childElement, writer);
						}
					}

					writer.WriteEndElement();
					#endregion //Write instances
				}
			}

			{
				// Same scheme for foreign keys: an "foreignKeys" wrapper only when links exist,
				// and short form for the exact base link type.
				ReadOnlyCollection<AssociationHasForeignKeys> linkSet = AssociationHasForeignKeys.GetLinksToForeignKeys(element);

				if (!serializationContext.Result.Failed && linkSet.Count > 0)
				{
					#region Write ForeignKeys instances
					writer.WriteStartElement("foreignKeys");

					Type shortFormType = typeof (AssociationHasForeignKeys);
					foreach (AssociationHasForeignKeys link in linkSet)
					{
						if (serializationContext.Result.Failed)
						{
							break;
						}

						// A derived AssociationHasForeignKeys is written in full; the base type
						// writes only the ForeignKey element.
						if (link.GetType() != shortFormType)
						{
							DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(((ModelElement)link).GetDomainClass().Id);
							classSerializer.Write(serializationContext, link, writer);
						}
						else
						{
							ModelElement childElement = link.ForeignKey;
							DomainClassXmlSerializer childClassSerializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
							childClassSerializer.Write(serializationContext, childElement, writer);
						}
					}

					writer.WriteEndElement();
					#endregion //Write instances
				}
			}
		}
		#endregion //Write Methods

		#region CalculateQualifiedName method
		/// <summary>
		/// The qualified name is just the association's own GUID in "D" form, with nothing
		/// prepended, consistent with the empty qualifier below.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check for null references
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion Check for null references

			Association link = element as Association;

			return link.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion //CalculateQualifiedName

		#region GetMonikerQualifier method

		/// <summary>
		/// Associations carry no qualifier, so monikers that point at them consist of the bare
		/// GUID.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check for null references
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion Check for null references

			return string.Empty;
		}
		#endregion //GetMonikerQualifier

		#region MonikerizeReference method
		/// <summary>
		/// A fully qualified string is used as the key unchanged. Otherwise it is prefixed with the
		/// source element's qualifier and a slash: qualifier "M" and moniker "x" give "M/x". An
		/// empty moniker string is rejected with ArgumentNullException, the same as null.
		/// </summary>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			#region Check for null references
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			#endregion Check for null references

			MonikerKey mKey = null;

			// Checks whether the moniker string is already fully qualified, in which case the
			// source's qualifier is not added.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				mKey = new MonikerKey(monikerString, Association.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = classSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				mKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), Association.DomainClassId, domainClassId, store);
			}

			return new Moniker(mKey, store);
		}
		#endregion //MonikerizeReference

		#region SerializeReference method

		/// <summary>
		/// Produces the reference text for targetElement from the qualified name its own serializer
		/// computes. If the target and source share the same non-empty qualifier, the "qualifier/"
		/// prefix is removed: qualifier "M" with name "M/x" gives "x". The prefix is kept when the
		/// shortened text would itself look fully qualified.
		/// </summary>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			#region Check for null references
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (targetElement == null)
			{
				throw new ArgumentNullException("targetElement");
			}
			#endregion Check for null references

			DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string monikerString = classSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			// then check to strip out the model qualifier
			string qualifier = classSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(qualifier))
			{
				DomainClassXmlSerializer sourceClassSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceClassSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (string.Compare(qualifier, sourceQualifier, System.StringComparison.CurrentCulture) == 0)
				{
					// Assumes the qualified name starts with the qualifier plus one separator
					// character, which the Length + 1 offset removes.
					string stripMonikerString = monikerString.Substring(qualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(stripMonikerString))
					{
						monikerString = stripMonikerString;
					}
				}
			}
			return monikerString;
		}
		#endregion //SerializeReference

		#region XMLHelperMethods
		/// <summary>
		/// Indicates that reference to this element type requires the
		/// full tag name to distinguish them from other container classes
		/// in the qualified name
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Consistent with Write, which always emits the Id attribute.
				return true;
			}
		}

		/// <summary>
		///This serializer serializes elements of known type
		///and only exception are derived classes, therefore it must use full serialization format.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Consistent with Read and Write, where the association element wraps its target
				// moniker and child collections.
				return true;
			}
		}
		#endregion //XMLHelperMethods
	}
}
