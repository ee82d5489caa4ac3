namespace ZalbeRia.Candle.SystemModel {
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	
	/// <summary>
	/// Serializer for UIView
	/// </summary>
	public class UIViewSerializer : CandleElementSerializer {
		
		#region Member Variables
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
		
		#region Constructor
		/// <summary>
		/// UIViewSerializer Constructor
		/// </summary>
		public UIViewSerializer() {
		}
		#endregion
		
		#region XML Serialization methods
		
		/// <summary>
		/// Return the XML tag name for UIView
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return "uiView"; } }
		
		/// <summary>
		/// Return the XML tag name for UIViewMoniker
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return "uiViewMoniker"; } }
		
		/// <summary>
		/// Return the Moniker attribute name for UIView
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Id"; } }
		
		/// <summary>
		/// UIView Read method
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Model element instance being read.</param>
		/// <param name="reader">XmlReader</param>
		/// <exception cref="ArgumentNullException">serializationContext or element or reader is a null reference (Nothing in Visual Basic).</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			#region Contract
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (reader == null) throw new ArgumentNullException("reader");
			#endregion
			
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// An empty element has no children, so child reading is skipped; the final Skip below
			// still moves past the start tag in both cases.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement) {
				SerializationUtilities.SkipToFirstChild(reader);
				
				// Each pass lets ReadElements consume the children it knows. If an element is
				// still current afterwards, it is reported as unexpected and skipped so the loop
				// advances and cannot spin on the same node.
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
					ReadElements(serializationContext, element, reader);
					
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			
			// Leaves the reader positioned after this element's end tag, so the caller's loop sees
			// the next sibling. Removing it would make the caller reread this element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads all properties from XML to UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Model element instance being read.</param>
		/// <param name="reader">XmlReader</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			UIView instance = element as UIView;
			
			if (!serializationContext.Result.Failed) {
				string value = reader.GetAttribute("description");
				
				if (value != null) {
					string objectValue;
					
					// The attribute is unescaped before conversion. A value that cannot be
					// converted is reported and ignored rather than failing the whole read, so
					// Description keeps its prior value.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out objectValue)) {
						instance.Description = objectValue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(System.String), value);
					}
				}
			}
		}
		
		/// <summary>
		/// Reads all child elements from XML to UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Model element instance being read.</param>
		/// <param name="reader">XmlReader</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			base.ReadElements(serializationContext, element, reader);
			UIView instance = element as UIView;
			
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element)) {
				ReadChildElements(serializationContext, instance, reader);
			}
		}
		
		/// <summary>
		/// Read child elements of UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">UIView instance being read.</param>
		/// <param name="reader">XmlReader</param>
		private static void ReadChildElements(SerializationContext serializationContext, UIView element, XmlReader reader)	{
			// The container tag is compared using the current culture. Only a "viewTargets"
			// element is consumed here; any other element is left for the caller to report as
			// unexpected.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && string.Compare(reader.LocalName, "viewTargets", StringComparison.CurrentCulture) == 0) {
				if (reader.IsEmptyElement) {
					SerializationUtilities.Skip(reader);
				} else {
					// Steps inside the container so ReadActionInstances starts on the first action
					// element. The Skip that follows then moves past the container's end tag.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadActionInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}
		
		/// <summary>
		/// Read instances of Action
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">UIView instance being read.</param>
		/// <param name="reader">XmlReader</param>
		private static void ReadActionInstances(SerializationContext serializationContext, UIView element, XmlReader reader)	{
			// Reads the action elements one by one until the container ends or the read fails.
			// Every branch either reads the element fully or skips it, so each pass moves the
			// reader forward.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Action.DomainClassId);
				Action viewTargetsInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Action;
				
				if (viewTargetsInstance != null) {
					// Relationship has instance representation
					DomainRoleInfo.SetRolePlayer(viewTargetsInstance, Action.ViewSourceDomainRoleId, element);
					// Looks up the serializer from the instance's runtime class, so a derived
					// action type is read by its own serializer rather than the base one.
					DomainClassXmlSerializer actionSerializer = serializationContext.Directory.GetSerializer(viewTargetsInstance.GetDomainClass().Id);
					actionSerializer.Read(serializationContext, viewTargetsInstance, reader);
				} else {
					// Relationship only has moniker
					DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(UIView.DomainClassId);
					// Runs only when the element is not a full action. It tries to read it as a
					// view moniker, which is the short form naming only the target view.
					Moniker viewTargetsMoniker = relSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Action.DomainClassId, element.Partition);
					
					if (viewTargetsMoniker != null) {
						CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Action));
						
						// The short form is reported but still accepted. An action is built from
						// this view to the moniker target, which is resolved later, and the
						// element is then skipped.
						new Action(element.Partition, new RoleAssignment(Action.ViewSourceDomainRoleId, element), new RoleAssignment(Action.ViewTargetDomainRoleId, viewTargetsMoniker));
						SerializationUtilities.Skip(reader);
					} else {
						// The element is neither a full action nor a moniker, so it is dropped
						// silently and reading goes on with the next sibling.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Tries to create an instance of UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <exception cref="ArgumentNullException">serializationContext or reader or partition is a null reference (Nothing in Visual Basic).</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			#region Contract
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			
			ModelElement instance = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				string localName = reader.LocalName;
				
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0) {
					instance = CreateInstance(serializationContext, reader, partition);
				} else {
					// See if its a derived type
					if (derivedClasses == null) {
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo domainClass = null;
					// An unknown tag returns null, so the caller can try another interpretation of
					// the same element.
					if (derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null) {
						UIViewSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as UIViewSerializer;
						// Delegates to the derived serializer so the element is created with its
						// concrete domain class, not as a plain UIView.
						instance = serializer.CreateInstance(serializationContext, reader, partition);
						return instance;
					}
				}
			}
			
			return instance;
		}
		
		/// <summary>
		/// Creates an instance of UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			string id = reader.GetAttribute("Id");
			
			try {
				Guid guid;
				
				// A missing Id is not an error: a fresh Guid is assigned and a message records
				// which one was used. Loading the same file twice therefore gives the element
				// different ids.
				if (id == null) {
					guid = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				} else {
					guid = new Guid(id);
				}
				
				return new UIView(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			} catch(ArgumentNullException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			} catch(FormatException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			} catch(OverflowException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			
			return null;
		}
		
		/// <summary>
		/// Constructs a lookup table of derived classes to their appropriate XmlSerializer
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(UIView.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = classInfo.AllDescendants;
			
			if (derivedClassInfos != null) {
				foreach(DomainClassInfo derivedClassInfo in derivedClassInfos) {
					Type implementationClass = derivedClassInfo.ImplementationClass;
					
					// Abstract classes are left out because no element can be created for them.
					// Only concrete classes that have a non-empty tag name are listed.
					if (!implementationClass.IsAbstract) {
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						
						if (serializer != null) {
							string xmlTagName = serializer.XmlTagName;
							
							if (!string.IsNullOrEmpty(xmlTagName)) {
								// Dictionary.Add throws if two derived serializers report the same
								// tag name.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Tries to create an instance of UIViewMoniker
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The model element which plays the source role of the relationship.</param>
		/// <param name="relDomainClassId">Guid of the relationship</param>
		/// <param name="partition">Partition</param>
		/// <exception cref="ArgumentNullException">serializationContext or reader or sourceRolePlayer or partition is a null reference (Nothing in Visual Basic).</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			#region Contract
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			
			Moniker instance = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				string localName = reader.LocalName;
				
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0) {
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				} else {
					// See if its a derived type
					if (derivedClassMonikers == null) {
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null) {
						UIViewSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as UIViewSerializer;
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						return instance;
					}
				}
			}
			
			return instance;
		}
		
		/// <summary>
		/// Creates an instance of UIViewMoniker
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The model element which plays the source role of the relationship.</param>
		/// <param name="relDomainClassId">Guid of the relationship</param>
		/// <param name="partition">Partition</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			
			// If attribute is missing, report it
			if (value == null) {
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			
			try {
				Guid guid = new Guid(value);
				// Normalises the moniker text to the hyphenated "D" form so it matches the key
				// written by CalculateQualifiedName. For example, "{0A1B...}" in braces and the
				// same Guid without braces both resolve to the same view.
				value = guid.ToString("D", CultureInfo.CurrentCulture);
				Moniker instance = new Moniker(new MonikerKey(value, relDomainClassId, UIView.DomainClassId, partition.Store), partition.Store);
				// Location and line info are stored so that an unresolved reference can later be
				// reported against its place in the file.
				instance.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				
				if (lineInfo != null) {
					instance.Line = lineInfo.LineNumber;
					instance.Column = lineInfo.LinePosition;
				}
				
				return instance;
			} catch(FormatException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), value);
				return null;
			} catch(OverflowException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), value);
				return null;
			}
		}
		
		/// <summary>
		/// Constructs a lookup table of derived classes to their appropriate XmlSerializer
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(UIView.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = classInfo.AllDescendants;
			
			if (derivedClassInfos != null) {
				foreach(DomainClassInfo derivedClassInfo in derivedClassInfos) {
					// Unlike the element table, abstract classes are kept here, because a
					// reference may name any descendant's moniker tag.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					
					if (serializer != null) {
						string tagName = serializer.MonikerTagName;
						
						if (!string.IsNullOrEmpty(tagName)) {
							derivedClassMonikers.Add(tagName, derivedClassInfo);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// WriteMoniker method for UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">XmlWriter</param>		
		/// <param name="sourceRolePlayer">The model element which plays the source role of the relationship.</param>
		/// <param name="relSerializer">Serializer that calls this method.</param>
		/// <exception cref="ArgumentNullException">serializationContext or element or writer or sourceRolePlayer or relSerializer is a null reference (Nothing in Visual Basic).</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			#region Contract
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			#endregion
			
			// The moniker holds only the element's Guid, so references stay valid when the view is
			// renamed.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write method for UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="rootElementSettings">RootElementSettings</param>
		/// <exception cref="ArgumentNullException">serializationContext or element or writer is a null reference (Nothing in Visual Basic).</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			#region Contract
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			#endregion
			
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			} else {
				writer.WriteStartElement(XmlTagName);
			}
			
			if (rootElementSettings != null && rootElementSettings.Version != null) {
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			
			// The Id is written before the other attributes so that CreateInstance can recreate
			// the element with the same identity when the file is read back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			
			if (!serializationContext.Result.Failed) {
				WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write all properties of UIView as XmlAttributes
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">XmlWriter</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			UIView instance = element as UIView;
			
			if (!serializationContext.Result.Failed) {
				string description = instance.Description;
				
				// An empty description is not written. Reading a file without the attribute leaves
				// Description unset, so the round trip does not restore the difference between
				// null and empty.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(description)) {
					writer.WriteAttributeString("description", description);
				}
			}
		}
		
		/// <summary>
		/// Write all properties of UIView as child elements
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">XmlWriter</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			base.WriteElements(serializationContext, element, writer);
			UIView instance = element as UIView;
			
			if (!serializationContext.Result.Failed) {
				WriteChildElements(serializationContext, instance, writer);
			}
		}
		
		/// <summary>
		/// Write child elements of UIView
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">UIView element.</param>
		/// <param name="writer">XmlWriter</param>
		private static void WriteChildElements(SerializationContext serializationContext, UIView element, XmlWriter writer) {
			ReadOnlyCollection<Action> links = Action.GetLinksToViewTargets(element);
			
			// The "viewTargets" container is written only when there is at least one link, so a
			// view without actions has no empty child element.
			if (!serializationContext.Result.Failed && links.Count > 0) {
				writer.WriteStartElement("viewTargets");
				
				foreach(Action childInstance in links) {
					// Stops at the first failure; the container is still closed so the XML stays
					// well-formed.
					if (serializationContext.Result.Failed) break;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					serializer.Write(serializationContext, childInstance, writer);
				}
				writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Calculates a qualified name for UIView
		/// </summary>
		/// <param name="directory">Directory which contains XmlSerializer for element's children.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <exception cref="ArgumentNullException">directory or element is a null reference (Nothing in Visual Basic).</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			#region Contract
			if (directory == null) throw new ArgumentNullException("directory");
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			
			UIView instance = element as UIView;
			
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Returns a qualifier for the given UIView element.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <exception cref="ArgumentNullException">directory or element is a null reference (Nothing in Visual Basic).</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			#region Contract
			if (directory == null) throw new ArgumentNullException("directory");
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			// Views are identified by Guid alone, so no qualifier is needed to make a moniker
			// unique.
			return string.Empty;
		}
		#endregion
	}
}
