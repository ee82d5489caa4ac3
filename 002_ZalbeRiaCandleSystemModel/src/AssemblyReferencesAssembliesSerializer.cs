namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Globalization;
	using System.Xml;
	using Microsoft.Win32;

	using Microsoft.VisualStudio.Modeling;
	using ZalbeRia.Candle.SystemModel.Dependencies;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	#region AssemblyReferencesAssembliesSerializer
	/// <summary>
	/// Serializer AssemblyReferencesAssembliesSerializer for DomainRelationship AssemblyReferencesAssemblies.
	/// </summary>
	public class AssemblyReferencesAssembliesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Xml serialization names for classes derived from
		/// AssemblyReferencesAssemblies
		/// <summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#region Constructor

		/// <summary>
		/// AssemblyReferencesAssembliesSerializer Constructor
		/// </summary>
		public AssemblyReferencesAssembliesSerializer()
			: base()
		{
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Serializer XmlTagName
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "assemblyReferencesAssemblies"; } }
		/// <summary>
		/// Serializer MonikerTagName
		/// </summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }
		/// <summary>
		/// Serializer MonikerAttributeName
		/// </summary>
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }
		#endregion //Properties

		#region element reading
		/// <summary>
		/// Read the element.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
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
				// An empty element has no child to name the source assembly, so the link would
				// lack a role player.
				if (!reader.IsEmptyElement)
				{
					// The role player element must come first inside this element;
					// ReadTargetRolePlayer consumes it before any other child is read.
					SerializationUtilities.SkipToFirstChild(reader);

					// read the rolePlayers
					ReadTargetRolePlayer(serializationContext, element, reader);

					// read until we find an unexpected xml element
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// read the elements.
						ReadElements(serializationContext, element, reader);

						// unexpected xml element; skip it and continue reading
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Anything ReadElements leaves unread is reported and skipped rather
							// than failing the load, and the loop goes on with the next sibling.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An element link can't exist without its roles so we need to let the user know that something was wrong
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AssemblyReferencesAssemblies");
				}
			} // if (!serializationContext.Result.Failed)

			// Always runs, even after a failure or a dangling link, so the reader leaves this
			// element and the caller can go on with its siblings.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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

			Moniker sourceRolePlayerMoniker = null;

			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DotNetAssembly.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Only the first element that yields a moniker becomes the source role player;
				// every element before it is reported as unexpected and skipped, and anything
				// after it is left for the caller's loop in Read.
				if ((sourceRolePlayerMoniker = serializer.TryCreateMonikerInstance(serializationContext,
					reader, ((AssemblyReferencesAssemblies)element).TargetAssembly,
					AssemblyReferencesAssemblies.DomainClassId, element.Partition)) != null)
				{
					// The moniker is recorded on the placeholder source role set up by
					// CreateInstance and is resolved later, so the referenced assembly need not be
					// loaded yet.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId, sourceRolePlayerMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}

				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);

			}

			// Reached when no element produced a moniker, including when the loop stopped early
			// because the result had already failed.
			if (sourceRolePlayerMoniker == null)
			{
				// An element link can't exist without its roles so we need to let the user know that something was wrong
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "AssemblyReferencesAssemblies");
			}
		}
		/// <summary>
		/// Read all of the attributes in the element and determines if this object is derived.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// reader is currently on the Element start tag.
			AssemblyReferencesAssemblies instance = element as AssemblyReferencesAssemblies;

			if (!serializationContext.Result.Failed)
			{
				// A missing scope attribute leaves the scope as the instance already has it.
				string value = reader.GetAttribute("scope");
				if (value != null)
				{
					ReferenceScope unescaped;
					// A value that cannot be turned into a ReferenceScope is reported as ignored,
					// and reading goes on without failing.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out unescaped))
					{
						// The argument is expected to be an AssemblyReferencesAssemblies; any
						// other type makes the cast null and this throws.
						instance.Scope = unescaped;
					}
					else
					{
						// We got an unexpected data value, so we let the user know that this data value will be ignored
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "scope", typeof(ReferenceScope), value);
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Try to create an instance of AssemblyReferencesAssemblies.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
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
		/// Try to create an instance of a DomainClass that is derived from AssemblyReferencesAssemblies.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The tag of this class itself is accepted only when derived types are not asked
				// for; TryCreateDerivedInstance always goes to the derived lookup table.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else // either we're looking at derived classes, or None of the parent's tags matched
				{
					// Construct the tag->DomainClassInfo hastable if it's not already constructed.
					if (derivedClasses == null)
					{
						// The table is built once per serializer instance on first use and reused
						// on later reads.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;
					// A tag unknown to this class and its descendants leaves the result null, so
					// the caller can try another serializer.
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo))
					{
						if (derivedClassInfo != null)
						{
							// we found a derived class, so just call its serializer
							AssemblyReferencesAssembliesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssemblyReferencesAssembliesSerializer;

							// The serializer is found by the derived class id and is expected to
							// derive from this one; a different type would make the cast null
							// here.
							newElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create and wire up a new instance of AssemblyReferencesAssemblies.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the source is filled in from its moniker while
			// reading, as shown in ReadTargetRolePlayer.
			return new AssemblyReferencesAssemblies(partition, new RoleAssignment[]{
				RoleAssignment.CreatePlaceholderRoleAssignment(AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId)});
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo parentClassInfo = domainDataDirectory.GetDomainClass(AssemblyReferencesAssemblies.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = parentClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo childClassInfo in allDescendants)
				{
					Type implementationClass = childClassInfo.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be
					// created.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
						if (childSerializer != null)
						{
							string xmlTagName = childSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two descendants declare the same tag name, so tag
								// names must be unique among non-abstract descendants.
								derivedClasses.Add(xmlTagName, childClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion // element reading

		#region Moniker reading

		/// <summary>
		/// Try to create a moniker instance at the given xml reader.
		/// <summary>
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

			Moniker newMoniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty here, and an element's local name is never empty, so
				// this branch is not taken for this class and only derived moniker tags can match.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // either we're looking at derived classes, or None of the parent's tags matched
				{
					// Construct the tag->DomainClassInfo hastable if it's not already constructed.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo))
					{
						if (derivedClassInfo != null)
						{
							AssemblyReferencesAssembliesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssemblyReferencesAssembliesSerializer;
							newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return newMoniker;
		}


		/// <summary>
		/// Create a monkier from the given xml reader.
		/// <summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The AssemblyReferencesAssemblies element has no content to create a moniker from.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo parentClassInfo = domainDataDirectory.GetDomainClass(AssemblyReferencesAssemblies.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = parentClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo childClassInfo in allDescendants)
				{
					DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (childSerializer != null)
					{
						string xmlTagName = childSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Unlike the element table, abstract descendants are kept here;
							// duplicate tags throw just as in the element table.
							derivedClassMonikers.Add(xmlTagName, childClassInfo);
						}
					}
				}
			}
		}
		#endregion // Moniker reading

		#region Xml Writing

		/// <summary>
		/// Writes a monkier for AssemblyReferencesAssemblies.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		/// <param name="sourceRolePlayer"></param>
		/// <param name="relSerializer"></param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// DomainRelationship AssemblyReferencesAssemblies has no monikers, DomainRelationships do not allow this.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AssemblyReferencesAssemblies");
		}
		/// <summary>
		/// Write the given element for the given writer.
		/// </summary>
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

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Serialize the current dsl version.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // 4 = MAX_PARTS
			}

			// write the properties as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);

			AssemblyReferencesAssemblies instance = element as AssemblyReferencesAssemblies;

			// Write the first rolePlayer moniker
			ModelElement rolePlayer = instance.SourceAssembly;
			// The moniker is written by the serializer of the source assembly's own domain class,
			// so a derived assembly class controls its own moniker format.
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
			// Only the source role player is written; the target is the element that holds this
			// link in the file, so it is not repeated.
			rolePlayerSerializer.WriteMoniker(serializationContext, rolePlayer, writer, instance.TargetAssembly, this);

			// Nested elements are skipped after a failure, but the end tag is still written so the
			// XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement(); // end of element
		}
		/// <summary>
		/// Write all of the attributes for this element.  This may include derived attributes.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			AssemblyReferencesAssemblies instance = element as AssemblyReferencesAssemblies;
			if (!serializationContext.Result.Failed)
			{
				ReferenceScope scope = instance.Scope;
				string serializedscope = SerializationUtilities.GetString(serializationContext, scope);

				// The attribute is left out entirely when converting the scope fails, rather than
				// writing a partial value.
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("scope", serializedscope);
				}
			}
		}
		
		/// <summary>
		/// Serializes the nested elements of this element.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion // Xml Writing

		#region Serialization helper functions
		/// <summary>
		/// Calculate the fully qualified serialized Name for the given element.  This must be fully qualified with all dependent serializers to fill in
		/// the qualifier.
		/// <summary>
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

			AssemblyReferencesAssemblies instance = element as AssemblyReferencesAssemblies;

			// Names come from the target assembly; a link without a target yields an empty string.
			ModelElement rolePlayer = instance.TargetAssembly;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Get the portion of the name that should exist to the left of the '/' in a moniker.
		/// <summary>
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

			AssemblyReferencesAssemblies instance = element as AssemblyReferencesAssemblies;

			// Same rule as CalculateQualifiedName: the qualifier is the target assembly's, or
			// empty when there is none.
			ModelElement rolePlayer = instance.TargetAssembly;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Take in a string that represents the monikerized name for a role player, and return a moniker for it.
		/// Since this metod is never called for relationships we just leave a do nothing method.
		/// <summary>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}

			// An empty moniker string is rejected together with null, so both raise
			// ArgumentNullException.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}

			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			// Create a full MonikerKey for the rolePlayer.
			MonikerKey monikerKey = null;
			// A fully qualified string is used as is; any other string is treated as relative to
			// the source element and becomes "qualifier/monikerString", so "name" under qualifier
			// "q" resolves as "q/name".
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// The Moniker is already fully qualified so we just need to create it
				monikerKey = new MonikerKey(monikerString, AssemblyReferencesAssemblies.DomainClassId, domainClassId, store);
			}
			else
			{
				// Get the qualifier for the source element and prepend the qualifier to the monikerString
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string e1QName = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", e1QName, monikerString),
					AssemblyReferencesAssemblies.DomainClassId, domainClassId, store);
			}

			return new Moniker(monikerKey, store);
		}
		/// <summary>
		/// Serializes the given target element to the correct string form given any serialization context information in the
		/// serializationContext, and the current partition into which the serialization is occuring ("reference relativeness"
		/// such as qualified/unqualified names).
		/// <summary>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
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

			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string tQName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string tMonikerQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// With an empty target qualifier nothing can be shortened, so the fully qualified
			// target name is returned.
			if (!string.IsNullOrEmpty(tMonikerQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sMonikerQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (string.Compare(tMonikerQualifier, sMonikerQualifier, StringComparison.CurrentCulture) == 0)
				{
					// When source and target share a moniker qualifier, the shared prefix and its
					// '/' are cut off, so "q/name" becomes "name"; the short form is kept only if
					// what remains does not itself read as fully qualified, otherwise the full
					// name is written.
					string truncatedName = tQName.Substring(tMonikerQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(truncatedName))
					{
						tQName = truncatedName;
					}
				}
			}

			return tQName;
		}
		/// <summary>
		/// Indicates that this reference relationship should serialize the ID for the target of the reference if this is true, otherwise it will usually write
		/// a qualified name.
		/// <summary>
		public override bool SerializesId { get { return false; } }

		/// <summary>
		/// Indicates that a link to an element (cross-reference) must include the full qualifier for the element.
		/// </summary>
		public override bool UsesFullForm { get { return true; } }
		#endregion // Serialization helper functions
	}    
	#endregion
}
