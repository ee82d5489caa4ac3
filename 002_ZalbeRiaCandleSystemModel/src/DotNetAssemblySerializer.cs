namespace ZalbeRia.Candle.SystemModel
{
	#region DotNetAssemblySerializer

	/// <summary>
	/// Serializer for the .NET Assembly model element.
	/// </summary>
	public class DotNetAssemblySerializer : global::ZalbeRia.Candle.SystemModel.AbstractLayerSerializer
	{
		/// <summary>
		/// Lookup table of the derived classes by XML tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of the derived classes by moniker tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#region Constructor

		
		/// <summary>
		/// DotNetAssemblySerializer Constructor.
		/// </summary>
		public DotNetAssemblySerializer()
			: base()
		{		
		}
		#endregion
		#region XmlConstantDeclarations

		/// <summary>
		/// XML Schema tag name constant declaration.
		/// </summary>
		public override string XmlTagName
		{
			// This tag is matched when reading and written by Write. Changing it stops existing
			// files from being recognised.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "dotNetAssembly"; }
		}

		/// <summary>
		/// Moniker XML tag name constant declaration.
		/// </summary>
		public override string MonikerTagName
		{
			// This tag is matched in TryCreateMonikerInstance and written by WriteMoniker. The two
			// must stay equal for monikers to round-trip.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "dotNetAssemblyMoniker"; }
		}

		/// <summary>
		/// Moniker XML attribute name constant declaration.
		/// </summary>
		public override string MonikerAttributeName
		{
			// The moniker attribute has the same name as the element's own Id attribute, and both
			// hold the same GUID.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion
		#region Serialization methods

		/// <summary>
		/// Called when [each] ModelElement (aka domain instance) is being deserialized.  
		/// If invoked directly, use the ModelElement that should be updated with the serialized state.
		/// </summary>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// All three arguments are required. A failed context after the attribute read skips
			// child reading, but the element is still skipped below.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			

			// Attributes must be read while the reader is still on this element's start tag.
			// SkipToFirstChild below moves it past them, after which GetAttribute would see a
			// child instead.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// After this call the reader is on the first child node, or past the element
					// if it has no element children.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader); // BaseClass

					// Each pass lets ReadElements consume the children it recognises. If the
					// reader still sits on an element afterwards, nothing claimed it, so it is
					// reported and skipped. Without that skip the loop would revisit the same
					// element and never advance.
					while ((false == serializationContext.Result.Failed) &&
						(false == reader.EOF) &&
						(global::System.Xml.XmlNodeType.Element == reader.NodeType))
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							global::System.Xml.XmlNodeType.Element == reader.NodeType)
						{
							global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);	// Skip the unexpected element
						}
					}
				}
			}
			// Skip the entire DotNetAssembly section or the <DotNetAssembly/>
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}


		/// <summary>
		/// Method that can read the properties of the class from its XML 
		/// serialized form into its deserialized (in memory) form.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance.</param>
		/// <param name="reader">XmlReader positioned at the startelement 
		/// of this domain class.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{

			// The base class reads its own attributes first. Each block below is guarded by
			// Failed, so once a failure is recorded, the remaining attributes are left unread.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::ZalbeRia.Candle.SystemModel.DotNetAssembly instanceOfDotNetAssembly = element as global::ZalbeRia.Candle.SystemModel.DotNetAssembly;

			if (!serializationContext.Result.Failed)
			{
				// Read FullName
				string attrValueOfFullName = reader.GetAttribute("fullName");
				// An absent attribute leaves the property at its current value. A value that
				// cannot be converted is reported as ignored and likewise leaves the property
				// unchanged.
				if (attrValueOfFullName != null)
				{
					string testValueOfFullName;
					// The value is unescaped before conversion, mirroring the escaping applied
					// when it was written.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attrValueOfFullName), out testValueOfFullName))
					{
						instanceOfDotNetAssembly.FullName = testValueOfFullName;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader,
							"fullName", typeof(string), attrValueOfFullName);

					}

				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Read IsInGac
				string attrValueOfIsInGac = reader.GetAttribute("isInGac");
				if (attrValueOfIsInGac != null)
				{
					bool testValueOfIsInGac;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<bool>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attrValueOfIsInGac), out testValueOfIsInGac))
					{
						instanceOfDotNetAssembly.IsInGac = testValueOfIsInGac;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader,
							"isInGac", typeof(bool), attrValueOfIsInGac);

					}

				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Read Version
				string attrValueOfVersion = reader.GetAttribute("version");
				if (attrValueOfVersion != null)
				{
					global::ZalbeRia.Candle.SystemModel.VersionInfo testValueOfVersion;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::ZalbeRia.Candle.SystemModel.VersionInfo>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attrValueOfVersion), out testValueOfVersion))
					{
						instanceOfDotNetAssembly.Version = testValueOfVersion;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader,
							"version", typeof(global::ZalbeRia.Candle.SystemModel.VersionInfo), attrValueOfVersion);

					}

				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Read InitialLocation
				string attrValueOfInitialLocation = reader.GetAttribute("initialLocation");
				if (attrValueOfInitialLocation != null)
				{
					string testValueOfInitialLocation;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attrValueOfInitialLocation), out testValueOfInitialLocation))
					{
						instanceOfDotNetAssembly.InitialLocation = testValueOfInitialLocation;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader,
							"initialLocation", typeof(string), attrValueOfInitialLocation);

					}

				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Read Visibility
				string attrValueOfVisibility = reader.GetAttribute("visibility");
				if (attrValueOfVisibility != null)
				{
					global::ZalbeRia.Candle.SystemModel.Visibility testValueOfVisibility;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<global::ZalbeRia.Candle.SystemModel.Visibility>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attrValueOfVisibility), out testValueOfVisibility))
					{
						instanceOfDotNetAssembly.Visibility = testValueOfVisibility;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader,
							"visibility", typeof(global::ZalbeRia.Candle.SystemModel.Visibility), attrValueOfVisibility);

					}

				}
			}
		}


		/// <summary>
		/// Subclasses must implement this method to read the serialized elements.
		/// The code-generated version of this method processes child elements that
		/// represent child model elements (not other types of child elements).
		/// The generated implementation can be overridden in a partial class
		/// if extra read logic is required for child elements.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="reader">XML reader for input.</param>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{

			// Base-class children come first in the element, so they are read before this class's
			// own children.
			base.ReadElements(serializationContext, element, reader);
			global::ZalbeRia.Candle.SystemModel.DotNetAssembly instanceOfDotNetAssembly = element as global::ZalbeRia.Candle.SystemModel.DotNetAssembly;
			// Child reading happens only while the reader is on an element start. At an end tag or
			// EOF there is nothing left to read.
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				global::System.Xml.XmlNodeType.Element == reader.NodeType)
			{
				ReadChildElements(serializationContext, instanceOfDotNetAssembly, reader);
			}
		}

		/// <summary>
		/// Reads the (role) child elements.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="reader">XML reader for input.</param>
		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ZalbeRia.Candle.SystemModel.DotNetAssembly element, global::System.Xml.XmlReader reader)
		{
			// Read internalAssemblyReferences
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				global::System.Xml.XmlNodeType.Element == reader.NodeType &&
				0 == string.Compare(reader.LocalName, "internalAssemblyReferences", global::System.StringComparison.CurrentCulture))
			{
				// An empty wrapper such as <internalAssemblyReferences/> has no children. Skipping
				// it is all that is needed.
				if (reader.IsEmptyElement)
				{
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
				else
				{
					// Step into the wrapper, read every link inside it, then skip its end tag so
					// the reader lands on the next sibling.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);	// LocalElementName
					ReadAssemblyReferencesAssembliesInstances(serializationContext, element, reader);
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);	// Skip the LocalElementName
				}
			}
		}

		/// <summary>
		/// Reads the roleplayers.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="reader">Xml Reader providing input data.</param>
		private static void ReadAssemblyReferencesAssembliesInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ZalbeRia.Candle.SystemModel.DotNetAssembly element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				global::System.Xml.XmlNodeType.Element == reader.NodeType)
			{
				// Ask the XmlSerializer serializing AssemblyReferencesAssemblies to create
				// the ModelElement.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.DomainClassId);
				// This returns null when the current element is not a full-form link, for example
				// a moniker tag or an unknown tag. In that case the moniker branch below is tried.
				global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies instanceOfAssemblyReferencesAssemblies = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies;

				// Have the serializer for this element read it.
				if (instanceOfAssemblyReferencesAssemblies != null)
				{
					// We always read the source rolepayer even if embedded because it is not
					// easy to look at the first child element to figure out whether or not
					// it is our element or a moniker. (If it is our element...we've read it already
					// and now need to read its other child elements.)
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(
						instanceOfAssemblyReferencesAssemblies, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId, element);
					// Look up the serializer by the created instance's actual class, which may be
					// a class derived from AssemblyReferencesAssemblies with extra content to
					// read.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(instanceOfAssemblyReferencesAssemblies.GetDomainClass().Id);
					s.Read(serializationContext, instanceOfAssemblyReferencesAssemblies, reader);
				}
				else
				{
					// Don't have an instance - try moniker
					// Now create the moniker.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(global::ZalbeRia.Candle.SystemModel.DotNetAssembly.DomainClassId);
					global::Microsoft.VisualStudio.Modeling.Moniker m = sourceSerializer.TryCreateMonikerInstance(serializationContext, reader, element,
						global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.DomainClassId, element.Partition);
					// A moniker here still yields a link: its target is this element and its
					// source is the moniker, left to be resolved against the real assembly later.
					// The warning is issued because this relationship is expected in full form,
					// not as a moniker.
					if (m != null)
					{
						// Monikers are not written for embedded elements
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies));
						// Since we don't want to fixup the rolepayer and don't have a propagated link already existing
						// in the state of the element, we cannot go down the Read path where the roleassignment is
						// already provided. We have to manually create the instance of AssemblyReferencesAssemblies
						// despite the fact that we're trying a bit hard to let its serializer read it instead.
						new global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId, m));
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						// Do our best to recover. Skip this element and continue.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Create an instance of this ModelElement from the XmlReader. 
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="reader">XML reader used for input.</param>
		/// <param name="partition">Partition into which the fallback instance will be created. The deserialized
		/// element may have a different partition.</param>
		/// <returns>ModelElement instance or null if unable to create or find given the data.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Null arguments are rejected up front. A failed context, a reader at EOF, or a reader
			// not on an element start returns null instead.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			global::Microsoft.VisualStudio.Modeling.ModelElement newInstance = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				global::System.Xml.XmlNodeType.Element == reader.NodeType)
			{
				string xmlElementName = reader.LocalName;
				// The tag for this exact class creates the instance directly. Any other tag is
				// looked up among the concrete descendants. An unknown tag returns null, leaving
				// it to the caller to report or skip.
				if (0 == string.Compare(xmlElementName, this.XmlTagName, global::System.StringComparison.CurrentCulture))
				{
					newInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built on the first tag that does not match and then kept
					// for the life of this serializer instance. Descendants registered afterwards
					// are not picked up.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo info = null;
					if (derivedClasses.TryGetValue(xmlElementName, out info))
					{
						if (info != null)
						{
							// Get the serializer for this derived class
							global::ZalbeRia.Candle.SystemModel.DotNetAssemblySerializer derivedSerializer =
								serializationContext.Directory.GetSerializer(info.Id) as global::ZalbeRia.Candle.SystemModel.DotNetAssemblySerializer;
							// The derived serializer's CreateInstance is used so that the created
							// element has the derived type, not DotNetAssembly.
							newInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return newInstance;
		}

		/// <summary>
		/// CreateInstance method for this DomainClass.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="reader">XmlReader used to read the input.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Created element instance.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idStr = reader.GetAttribute("Id");
			try
			{
				System.Guid idAsGuid;
				// With no Id attribute, the element still gets created under a fresh Guid and a
				// warning is logged. Any moniker in the file that referred to its intended Id will
				// then find nothing.
				if (idStr == null)
				{
					idAsGuid = global::System.Guid.NewGuid();
					global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idAsGuid);
				}
				else
				{
					// The Guid constructor throws FormatException or OverflowException for
					// malformed text. The catches below turn those into an InvalidPropertyValue
					// message and a null result instead of an exception.
					idAsGuid = new global::System.Guid(idStr);
				}
				return new global::ZalbeRia.Candle.SystemModel.DotNetAssembly(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idAsGuid));
			}
			catch (global::System.ArgumentNullException ane)
			{
				ane.GetType();
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
			}
			catch (global::System.FormatException fe)
			{
				fe.GetType();
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
			}
			catch (global::System.OverflowException oe)
			{
				oe.GetType();
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
			}
			// Only reached after one of the catches: the element is not created, and the caller
			// sees null.
			return null;
		}

		/// <summary>
		/// Construct a lookup table of all classes that could be represented
		/// by this XML tag.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// This comparer matches the culture-sensitive comparison used for this class's own tag
			// in TryCreateInstance.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.DotNetAssembly.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassList = baseInfo.AllDescendants;
			if (derivedClassList != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo info in derivedClassList)
				{
					global::System.Type t = info.ImplementationClass;
					// Abstract descendants are left out because no instance can be created for
					// them.
					if (!t.IsAbstract)
					{
						// Get the serializer for this
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
							serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string xmlTag = serializer.XmlTagName;
							// Descendants whose serializer has no XML tag cannot appear as
							// elements, so they get no entry.
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Add the Xml tag to the dictionary
								derivedClasses.Add(xmlTag, info);
							}
						}
					}
				}
			}
		}
		#region Monikers

		#region TryCreateMonikerInstance

		/// <summary>
		/// TryCreateMonikerInstance
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="reader">XmlReader providing input.</param>
		/// <param name="sourceRolePlayer">The source</param>
		/// <param name="relDomainClassId">The relationship this moniker is for</param>
		/// <param name="partition">Partition</param>
		/// <returns>Moniker or null if it cannot create an instance.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::System.Xml.XmlReader reader,
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			global::System.Guid relDomainClassId,
			global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			// A moniker stays null unless the reader is on an element start and the context has
			// not failed.
			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				global::System.Xml.XmlNodeType.Element == reader.NodeType)
			{
				string xmlElementName = reader.LocalName;
				if (0 == string.Compare(xmlElementName, this.MonikerTagName, global::System.StringComparison.CurrentCulture))
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo info = null;
					// Works like TryCreateInstance, but matches moniker tags and returns a moniker
					// instead of an element.
					if (derivedClassMonikers.TryGetValue(xmlElementName, out info))
					{
						if (info != null)
						{
							// Get the serializer for this derived class
							global::ZalbeRia.Candle.SystemModel.DotNetAssemblySerializer derivedSerializer =
								serializationContext.Directory.GetSerializer(info.Id) as global::ZalbeRia.Candle.SystemModel.DotNetAssemblySerializer;
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// CreateMonikerInstance method for this DomainClass.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="reader">XmlReader providing input.</param>
		/// <param name="sourceRolePlayer">The source</param>
		/// <param name="relDomainClassId">The relationship this moniker is for</param>
		/// <param name="partition">Partition</param>
		/// <returns></returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute name comes from MonikerAttributeName, the same property WriteMoniker
			// uses when writing.
			string monikerStr = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A missing Id is reported and yields no moniker. The caller then skips the element.
			if (monikerStr == null)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing and re-emitting in "D" form normalises the key. An Id written with
				// braces or in upper case still becomes the lower-case, hyphenated 36-character
				// form that CalculateQualifiedName produces. Without this, such a moniker would
				// not match the element it names.
				System.Guid monikerAsGuid = new global::System.Guid(monikerStr);
				monikerStr = monikerAsGuid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerStr, relDomainClassId, global::ZalbeRia.Candle.SystemModel.DotNetAssembly.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are kept only when the reader can supply them. They let a
				// moniker that cannot be resolved later be reported at its position in the file.
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (global::System.FormatException fe)
			{
				fe.GetType();
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerStr);
			}
			catch (global::System.OverflowException oe)
			{
				oe.GetType();
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerStr);
			}
			return null;
		}

		/// <summary>
		/// Construct a lookup table to find all monikers that could be represented
		/// by the current XML tag.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The table uses culture-sensitive comparison, the same comparison used when matching
			// tags in TryCreateMonikerInstance.
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.DotNetAssembly.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassList = baseInfo.AllDescendants;
			if (derivedClassList != null)
			{
				// Unlike the instance table, abstract descendants are not filtered out here. Every
				// descendant whose serializer has a moniker tag gets an entry.
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo info in derivedClassList)
				{
					// Get the serializer for this
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
						serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string xmlTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
							// Add the Xml tag to the dictionary
							derivedClassMonikers.Add(xmlTag, info);
						}
					}
				}
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Writes the moniker.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="writer">XmlWriter providing input.</param>
		/// <param name="sourceRolePlayer">The RolePlayer providing the association.</param>
		/// <param name="relSerializer">The XmlSerializer that handles the relationship this
		/// moniker refers to.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Every argument is required, even though only the directory and element feed the
			// moniker text.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new global::System.ArgumentNullException("relSerializer");
			}

			// The moniker is the element's Id as a GUID string. It is written as
			// <dotNetAssemblyMoniker Id="..."/>, the shape that CreateMonikerInstance reads back.
			string monikerStr = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerStr);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Called when [each] ModelElement (aka domain instance) is being serialized.  
		/// If invoked directly, use the ModelElement that should be serialized.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			// Write the Xml Element for the domain element
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The namespace is written only when a non-empty target namespace is supplied.
				// Otherwise the element is written without one.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				 writer.WriteStartElement(this.XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is written in "D" form, which is the form CreateInstance parses and
			// CalculateQualifiedName returns.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are written only if the attributes were written without a recorded
			// failure.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement(); // Write end of this Xml element.
		}


		/// <summary>
		/// This method is called to serialize only the properties of the element. 
		/// This method can not write child elements (ex: role properties or embedded elements)
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="writer">Xml Writer to write the serialized data.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{

			// The base class writes its attributes before this class adds its own.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::ZalbeRia.Candle.SystemModel.DotNetAssembly instanceOfDotNetAssembly = element as global::ZalbeRia.Candle.SystemModel.DotNetAssembly;



			if (!serializationContext.Result.Failed)
			{
				string propValueOfFullName = instanceOfDotNetAssembly.FullName;
				// FullName is written only when it is non-empty. A null or empty value produces no
				// attribute, and reading it back leaves the property at its default.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValueOfFullName))
				{
					writer.WriteAttributeString("fullName", propValueOfFullName);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// IsInGac, Version and Visibility are always written, converted through GetString.
				// A conversion failure recorded in the context suppresses the attribute.
				bool propValueOfIsInGac = instanceOfDotNetAssembly.IsInGac;
				string propValueAsStringOfIsInGac = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<bool>(serializationContext, propValueOfIsInGac);

				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("isInGac", propValueAsStringOfIsInGac);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::ZalbeRia.Candle.SystemModel.VersionInfo propValueOfVersion = instanceOfDotNetAssembly.Version;
				string propValueAsStringOfVersion = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<global::ZalbeRia.Candle.SystemModel.VersionInfo>(serializationContext, propValueOfVersion);

				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("version", propValueAsStringOfVersion);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string propValueOfInitialLocation = instanceOfDotNetAssembly.InitialLocation;
				// Like FullName, InitialLocation is omitted when null or empty.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValueOfInitialLocation))
				{
					writer.WriteAttributeString("initialLocation", propValueOfInitialLocation);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::ZalbeRia.Candle.SystemModel.Visibility propValueOfVisibility = instanceOfDotNetAssembly.Visibility;
				string propValueAsStringOfVisibility = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<global::ZalbeRia.Candle.SystemModel.Visibility>(serializationContext, propValueOfVisibility);

				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("visibility", propValueAsStringOfVisibility);
				}
			}

		}


		/// <summary>
		/// Subclasses must implement this method to write the appropriate serialized
		/// DomainClass element (root or embedded).
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="writer">Xml Writer to write the serialized data.</param>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{

			// Base-class children are written first, the same order in which ReadElements reads
			// them back.
			base.WriteElements(serializationContext, element, writer);
			global::ZalbeRia.Candle.SystemModel.DotNetAssembly instanceOfDotNetAssembly = element as global::ZalbeRia.Candle.SystemModel.DotNetAssembly;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instanceOfDotNetAssembly, writer);
			}
		}


		/// <summary>
		/// Write out the outgoing embedding relationship child
		/// elements.
		/// </summary>
		/// <param name="serializationContext">Context used for any serialization activities. 
		/// Includes the Deserialization Directory to be used.</param>
		/// <param name="element">Element involved with serialization.</param>
		/// <param name="writer">XmlWriter for output.</param>
		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ZalbeRia.Candle.SystemModel.DotNetAssembly element, global::System.Xml.XmlWriter writer)
		{
			// Write internalAssemblyReferences
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> ral1 = global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.GetLinksToInternalAssemblyReferences(element);
			// The wrapper element is written only when at least one link exists, so an assembly
			// without references produces no internalAssemblyReferences element.
			if (!serializationContext.Result.Failed &&
				ral1.Count > 0)
			{
				// The wrapper name written here is the one ReadChildElements looks for.
				writer.WriteStartElement("internalAssemblyReferences");
				foreach (global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies e1 in ral1)
				{
					// Writing stops at the first failure, but the wrapper's end tag is still
					// written below, keeping the XML well-formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					else
					{
						// Each link is written by the serializer of its actual class, which may be
						// a derived relationship class.
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(e1.GetDomainClass().Id);
						s.Write(serializationContext, e1, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		#region QualifiedName

		/// <summary>
		/// Calculates and returns the unique qualified name for the ModelElement instance passed.
		/// </summary>
		/// <param name="directory">Xml Serializer Directory.</param>
		/// <param name="element">ModelElement instance for which to calculate the qualified name.</param>
		/// <returns>Qualified Name string.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Both arguments are required even though only the element's Id is used.
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// Qualified name will end up being the GUID.
			// Will always produce unique names without going outside the current element context.
			global::ZalbeRia.Candle.SystemModel.DotNetAssembly instanceOfDotNetAssembly = element as global::ZalbeRia.Candle.SystemModel.DotNetAssembly;
			// Because the qualified name is the element's Id, it is unique without looking at
			// parents or siblings. It uses the same "D" form that CreateMonikerInstance normalises
			// to, so written monikers resolve on reading.
			string qName = instanceOfDotNetAssembly.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
			return qName;
		}

		/// <summary>
		/// Call this method to get the moniker qualifier string.
		/// </summary>
		/// <param name="directory">Directory</param>
		/// <param name="element">ModelElement</param>
		/// <returns>Moniker Qualifier string</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Arguments are checked for consistency with other serializers even though neither
			// affects the result.
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// Monikers for this class carry no qualifier, so the GUID alone identifies the target.
			return string.Empty;
		}
		#endregion
		#endregion
	}
	#endregion

}
