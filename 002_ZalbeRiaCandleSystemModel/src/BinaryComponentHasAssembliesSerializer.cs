/*
 * Reads the XML for the BinaryComponentHasAssemblies relationship in the Visual Studio modeling
 * framework. Read takes the relationship element, runs the attribute hook, steps into its children
 * and hands the first child it can turn into a DotNetAssembly to ReadTargetRolePlayer, which makes
 * that element the link's target and reads its content. Any child elements left over go through
 * the ReadElements hook, and the ones it does not consume are reported and skipped. Creating the
 * link goes through InternalTryCreateInstance, which matches either this serializer's tag or a tag
 * from a lazily built table of descendant classes. Moniker output and Write are refused, and
 * qualified names come from the BinaryComponent role player.
 */
namespace ZalbeRia.Candle.SystemModel
{
	#region BinaryComponentHasAssembliesSerializer
	/// <summary>
	/// Serializer for the relationship link itself. CreateInstance builds the link with both roles
	/// unfilled, and Read fills only the DotNetAssembly role.
	/// </summary>
	public class BinaryComponentHasAssembliesSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor, domain properties
		/// <summary>
		/// Maps an XML tag name to a non-abstract descendant domain class. It stays null until the
		/// first lookup in InternalTryCreateInstance builds it, and that table is then kept for the
		/// life of this serializer instance.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same idea as derivedClasses, but keyed by each descendant serializer's moniker tag name
		/// and built from all descendants, abstract ones included.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		public BinaryComponentHasAssembliesSerializer() : base() {}
		
		/// <summary>
		/// InternalTryCreateInstance compares the reader's local name against this tag,
		/// case-sensitively, using the current culture.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get { return @"binaryComponentHasAssemblies"; }
		}
		
		/// <summary>
		/// An empty moniker name: ConstructDerivedClassMonikersLookupTable drops descendants whose
		/// moniker tag is empty, and CreateMonikerInstance here throws.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get { return string.Empty; }
		}
		
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get { return string.Empty; }
		}
		#endregion

		#region Serialization/deserialization methods
		/// <summary>
		/// Expects the reader on the relationship's start element. The final Skip runs even after a
		/// reported failure, so the reader always ends past the whole relationship element.
		/// </summary>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null) { throw new global::System.ArgumentNullException(@"serializationContext"); }
			if (element == null) { throw new global::System.ArgumentNullException(@"element"); }
			if (reader == null) { throw new global::System.ArgumentNullException(@"reader"); }
			
			// Attributes must be read while the reader is still on the start element, because
			// SkipToFirstChild moves it off that element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// An empty relationship element has no child to act as the target, so the link is
				// reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// Positions the reader on the first child so that ReadTargetRolePlayer starts
					// at the candidate DotNetAssembly element.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					#region Read target role


					// Must run before ReadElements: the target element is taken from the first
					// matching child, and ReadElements only sees what comes after it.
					ReadTargetRolePlayer(
						serializationContext,
						element,
						reader);

					#endregion


					// Loops while the reader sits on another element. The base ReadElements
					// consumes nothing, so with two extra children each one is reported and
					// skipped in turn; that skip is what moves the loop forward.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// If we make it to here, something bad may have happened. One reason is that we could have malformed XML input.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// We did not have reference element in the source
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"BinaryComponentHasAssemblies");
				}
			}

			// Scan through to the last of the relationship element.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Walks sibling elements until the DotNetAssembly serializer can create an instance from
		/// one; that serializer's TryCreateInstance decides which tags match. Every element before
		/// the match is reported as unexpected and skipped. Only the first match is used.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null) { throw new global::System.ArgumentNullException(@"serializationContext"); }
			if (element == null) { throw new global::System.ArgumentNullException(@"element"); }
			if (reader == null) { throw new global::System.ArgumentNullException(@"reader"); }
			
			Microsoft.VisualStudio.Modeling.ModelElement newTargetElement = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetClassSerializer = serializationContext.Directory.GetSerializer(DotNetAssembly.DomainClassId);
			
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Returns null for a tag the DotNetAssembly serializer does not recognise, which
				// sends control to the report-and-skip code below.
				newTargetElement = targetClassSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (newTargetElement != null)
				{
					// Sets the created element as the link's DotNetAssembly role player, in place
					// of the placeholder that CreateInstance put there.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId, newTargetElement);
					
					// Looks up the serializer by the new element's actual domain class, which may
					// differ from DotNetAssembly, so that the subclass's own content is read too.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newTargetElement.GetDomainClass().Id);
					targetSerializer.Read(serializationContext, newTargetElement, reader);
					
					// Stops after the first target. Any further children go back to the loop in
					// Read.
					break;
				}
				
				// We did not find the DotNetAssembly element
				// If we make it to here, something bad may have happened. One reason is that we could have malformed XML input.
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
			
			// Still null if no child matched, or if the loop ended on failure, end of file or a
			// non-element node; each of these is reported as dangling.
			if (newTargetElement == null)
			{
				// We did not have a DotNetAssembly element in the source
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"BinaryComponentHasAssemblies");
			}
		}
		
		/// <summary>
		/// Hook with an empty base body; Read calls it before moving into the children.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Hook with an empty base body for the children that follow the target. Anything it leaves
		/// on an element is reported and skipped by Read.
		/// </summary>
		protected virtual void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Returns null when the context has already failed, when the reader is not on an element,
		/// or when the tag matches neither XmlTagName nor any descendant tag.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) { throw new global::System.ArgumentNullException(@"serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException(@"reader"); }
			if (partition == null) { throw new global::System.ArgumentNullException(@"partition"); }

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Skips the exact-tag check, so only a descendant's tag can produce a link. The result is
		/// returned as an ElementLink.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) { throw new global::System.ArgumentNullException(@"serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException(@"reader"); }
			if (partition == null) { throw new global::System.ArgumentNullException(@"partition"); }

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Shared by both public creation methods. derivedTypesOnly chooses whether this class's
		/// own tag counts as a match.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement element = null;

			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					string localName = reader.LocalName;

					// Example: a reader on "binaryComponentHasAssemblies" with derivedTypesOnly
					// false creates this class directly. With true, the same tag goes to the
					// descendant table and matches only if a descendant uses that tag.
					if (!derivedTypesOnly && string.Compare(localName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
					{
						element = this.CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// The table is built on first need from the partition's domain data
						// directory and reused by later calls.
						if (derivedClasses == null)
						{
							this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
						if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							// Creation goes through the descendant's own serializer, so the link
							// is created as the descendant class.
							BinaryComponentHasAssembliesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as BinaryComponentHasAssembliesSerializer;
							element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Both roles get placeholder assignments, so the link exists before its role players are
		/// known. ReadTargetRolePlayer later fills the DotNetAssembly role.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			return new global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies(
				partition,
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.BinaryComponentDomainRoleId),
					Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId) });
		}

		/// <summary>
		/// Collects only non-abstract descendants that have a registered serializer and a non-empty
		/// XmlTagName. If two descendants share a tag, Dictionary.Add throws ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			// No descendants means an empty table, so later lookups simply miss and the creation
			// methods return null.
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					global::System.Type derivedType = derivedDomainClass.ImplementationClass;
					if (!derivedType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (xmlSerializer != null)
						{
							string xmlTag = xmlSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								derivedClasses.Add(xmlTag, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		
		#endregion
		
		#region Moniker methods		
		
		/// <summary>
		/// Same dispatch as InternalTryCreateInstance, but on moniker tag names. With the empty
		/// MonikerTagName here, a match normally comes from the descendant table.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) { throw new global::System.ArgumentNullException(@"serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException(@"reader"); }
			if (sourceRolePlayer == null) { throw new global::System.ArgumentNullException(@"sourceRolePlayer"); }
			if (partition == null) { throw new global::System.ArgumentNullException(@"partition"); }
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					
					if (string.Compare(localName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
					{
						moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// Built lazily on the first moniker lookup and reused afterwards.
						if (derivedClassMonikers == null)
						{
							this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						
						Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
						if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							BinaryComponentHasAssembliesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as BinaryComponentHasAssembliesSerializer;
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return moniker;
		}
		
		/// <summary>
		/// Throws NotSupportedException, so this relationship can only produce a moniker through a
		/// descendant serializer that overrides this method.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new global::System.NotSupportedException();	
		}		

		/// <summary>
		/// Unlike ConstructDerivedClassesLookupTable, this does not filter out abstract classes;
		/// only serializers with an empty or null MonikerTagName are left out.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (xmlSerializer != null)
					{
						string xmlTag = xmlSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
							derivedClassMonikers.Add(xmlTag, derivedDomainClass);
						}
					}
				}
			}
		}
		
		#endregion

		#region Serialization methods
		/// <summary>
		/// Writes nothing to the writer. It records a CannotMonikerizeElement message on the
		/// serialization context instead of throwing.
		/// </summary>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "BinaryComponentHasAssemblies");
		}
		
		/// <summary>
		/// Throws NotSupportedException for any element, so links of this relationship cannot be
		/// written through this serializer.
		/// </summary>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new global::System.NotSupportedException();	
		}

		/// <summary>
		/// Empty base hook for writing properties as attributes; nothing in this class calls it.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Empty base hook for writing child elements; nothing in this class calls it.
		/// </summary>
		protected virtual void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		#endregion

		#region Moniker/link qualified names
		/// <summary>
		/// The link takes its qualified name from its BinaryComponent role player, using the
		/// serializer of that player's actual class. It returns an empty string when the link has
		/// no BinaryComponent.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) { throw new global::System.ArgumentNullException(@"directory"); }
			if (element == null) { throw new global::System.ArgumentNullException(@"element"); }

			global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies relationship = element as global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies;
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = relationship.BinaryComponent;

			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerClassSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerClassSerializer.CalculateQualifiedName(directory, rolePlayer);
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Same delegation as CalculateQualifiedName, applied to the moniker qualifier of the
		/// BinaryComponent role player; empty when there is none.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) { throw new global::System.ArgumentNullException(@"directory"); }
			if (element == null) { throw new global::System.ArgumentNullException(@"element"); }

			global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies relationship = element as global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies;
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = relationship.BinaryComponent;

			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerClassSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerClassSerializer.GetMonikerQualifier(directory, rolePlayer);
			}

			return string.Empty;
		}
		#endregion

		#region Serializer behavior methods
		/// <summary>
		/// False: the link carries no id of its own in the XML.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// False: this serializer reports that it does not use the full form for this relationship.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
	}
	#endregion
}
