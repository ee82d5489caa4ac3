/*
 * Reads a DependencyModelHasInstaller relationship link from XML, where the link appears as an
 * inline "installers" element that wraps its Installer target. Read first reads the attributes,
 * then steps into the first child, and ReadTargetRolePlayer creates the Installer, sets it as the
 * link's Installer role player and hands that element to its own serializer. TryCreateInstance and
 * TryCreateMonikerInstance match the current element's local name against this class's tag or
 * against lookup tables of descendant relationship classes, each table built once when first
 * needed. Writing the link, in full or as a moniker, throws or reports an error. The qualified
 * name and moniker qualifier come from the DependencyModel role player.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	
	public class DependencyModelHasInstallerSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps the XML tag names of non-abstract descendants of DependencyModelHasInstaller to
		/// their class info. It stays null until a tag fails to match XmlTagName, and it is then
		/// built once and reused.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Moniker-tag counterpart of derivedClasses, built on first use by
		/// ConstructDerivedClassMonikersLookupTable. Unlike that table, it does not skip abstract
		/// classes.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#region Constructor
		
		public DependencyModelHasInstallerSerializer() : base()
		{
		}
		
		#endregion
		
		/// <summary>
		/// InternalTryCreateInstance compares this name with the reader's local name using a
		/// case-sensitive, current-culture comparison.
		/// </summary>
		public override string XmlTagName
		{[System.Diagnostics.DebuggerStepThrough] get { return "installers"; }}
		
		/// <summary>
		/// An element's local name is never empty, so TryCreateMonikerInstance never matches this
		/// tag and always falls through to the derived-class table.
		/// </summary>
		public override string MonikerTagName
		{[System.Diagnostics.DebuggerStepThrough] get { return String.Empty; }}
		
		public override string MonikerAttributeName
		{[System.Diagnostics.DebuggerStepThrough] get { return String.Empty; }}
		
		
		#region Read
		
		/// <summary>
		/// Expects the reader on the "installers" start tag and a link made by CreateInstance,
		/// whose role players are still placeholders.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Parameter check
			if(serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if(element == null) { throw new ArgumentNullException("element"); }
			if(reader == null) { throw new ArgumentNullException("reader"); }
		
			// Attributes are read while the reader is still on the start tag, because moving to a
			// child leaves the attributes behind.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if(!serializationContext.Result.Failed)
			{
				// An empty element has no child that could supply the Installer, so the link is
				// reported as dangling.
				if(!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements consumes nothing here, so each element left after the target is
					// reported as unexpected and skipped. The loop ends at the closing tag or once
					// a failure is recorded.
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasInstaller");
				}
			}
			// Moves past the closing tag, or past the empty element, so the caller's reader sits
			// on the next sibling even after an error.
			SerializationUtilities.Skip(reader);
		}
		
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Parameter check
			if(serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if(element == null) { throw new ArgumentNullException("element"); }
			if(reader == null) { throw new ArgumentNullException("reader"); }
			ModelElement targetRolePlayer = null;
			// The Installer serializer decides, through TryCreateInstance, whether the current
			// child element yields an Installer.
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(Installer.DomainClassId);
			// Children that yield no Installer are reported and skipped until one does or a
			// non-element node is reached.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Base attempt to create instance.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
		
				if(targetRolePlayer != null)
				{
					// Replaces the placeholder Installer role that CreateInstance assigned.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DependencyModelHasInstaller.InstallerDomainRoleId, targetRolePlayer);
		
					// Call Read on our type, which will dispatch to the most derived type
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					derivedSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first matching child becomes the target; any later elements return
					// to Read's loop.
					break;
				}
				else
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		
			// Reached when no child produced an Installer, for example when every child tag was
			// unrecognised.
			if(targetRolePlayer == null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasInstaller");
			}
		}
		
		
		/// <summary>
		/// Extension hook that reads nothing here, so this relationship carries no attributes or
		/// child elements of its own.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		
		}
		
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		
		}
		
		#endregion
		
		#region TryCreateInstance
		
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Parameter check
			if(serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if(reader == null) { throw new ArgumentNullException("reader"); }
			if(partition == null) { throw new ArgumentNullException("partition"); }
		
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Parameter check
			if(serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if(reader == null) { throw new ArgumentNullException("reader"); }
			if(partition == null) { throw new ArgumentNullException("partition"); }
			// Passing true skips the own-tag match, so only descendant relationship tags can
			// produce an instance.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement newElement = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A case-sensitive match: "installers" creates a link, while "Installers" goes on
				// to the derived-class lookup.
				if(!derivedTypesOnly && (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0))
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else // derived types
				{
					if(this.derivedClasses == null)
					{
						// Build look up table once.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
		
					DomainClassInfo derivedClass;
					// An unknown tag leaves derivedClass null, so null is returned and the caller
					// decides how to report the element.
					this.derivedClasses.TryGetValue(localName, out derivedClass);
					if(derivedClass != null)
					{
						DependencyModelHasInstallerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelHasInstallerSerializer;
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}
		
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Placeholder assignments let the link exist before its role players are known;
			// ReadTargetRolePlayer later fills the Installer role.
			return new DependencyModelHasInstaller(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasInstaller.DependencyModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasInstaller.InstallerDomainRoleId));
		}
		
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Uses the same current-culture comparison as the tag match in
			// InternalTryCreateInstance.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo extendBaseClass = domainDataDirectory.GetDomainClass(DependencyModelHasInstaller.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = extendBaseClass.AllDescendants;
			if(allDerivedClasses != null)
			{
				System.Type type;
				DomainClassXmlSerializer extendSerializer;
				string localName;
				foreach(DomainClassInfo derivedClass in allDerivedClasses)
				{
					type = derivedClass.ImplementationClass;
					// Abstract classes are skipped because they cannot be instantiated from a tag.
					if(!type.IsAbstract)
					{
						extendSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if(extendSerializer != null)
						{
							localName = extendSerializer.XmlTagName;
							// Descendants whose serializer has no tag name can never be matched,
							// so they are left out.
							if(!string.IsNullOrEmpty(localName))
							{
								// Add throws if two descendants share the same tag name.
								this.derivedClasses.Add(localName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		
		#region TryCreateMonikerInstance
		
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Parameter check
			if(serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if(reader == null) { throw new ArgumentNullException("reader"); }
			if(sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
			if(partition == null) { throw new ArgumentNullException("partition"); }
			Moniker retVal = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// This comparison uses the same case-sensitive, current-culture rule as
				// InternalTryCreateInstance.
				if(string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)									
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // derived types
				{
					if(this.derivedClassMonikers == null)
					{
						// Build look up table once.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
		
					DomainClassInfo derivedClass;
					this.derivedClassMonikers.TryGetValue(localName, out derivedClass);
					if(derivedClass != null)
					{
						DependencyModelHasInstallerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelHasInstallerSerializer;
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// Always throws, so a moniker can only be made by a descendant serializer found in
		/// derivedClassMonikers.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The relationship is expected only as an inline element - moniker not supported
			throw new NotSupportedException();
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Every descendant with a non-empty moniker tag is added; a duplicate tag makes Add
			// throw.
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo extendBaseClass = domainDataDirectory.GetDomainClass(DependencyModelHasInstaller.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = extendBaseClass.AllDescendants;
			if(allDerivedClasses != null)
			{
				DomainClassXmlSerializer relationshipSerializer;
				string localName;
				foreach(DomainClassInfo derivedClass in allDerivedClasses)
				{
					relationshipSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if(relationshipSerializer != null)
					{
						localName = relationshipSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(localName))
						{
							this.derivedClassMonikers.Add(localName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		
		#region WriteMoniker
		
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Records an error in the serialization context instead of throwing, and writes
			// nothing to the writer.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DependencyModelHasInstaller");
		}
		#endregion
		
		#region Write
		
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Full-form writing of this link is not supported and always throws.
			throw new NotSupportedException();
		}
		
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		
		}
		
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		
		}
		#endregion
		
		#region Helper methods
		
	
		/// <summary>
		/// The element must be a DependencyModelHasInstaller. Its name is delegated to the
		/// serializer of the DependencyModel role player and is empty when that role player is
		/// unset.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Parameter check
			if(directory == null) { throw new ArgumentNullException("directory"); }
			if(element == null) { throw new ArgumentNullException("element"); }
			
			DependencyModelHasInstaller link = element as DependencyModelHasInstaller;
			ModelElement target = link.DependencyModel;
			if(target != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(target.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, target);
			}
			return String.Empty;
		}
		
		/// <summary>
		/// Follows the same delegation as CalculateQualifiedName, but asks the DependencyModel's
		/// serializer for its moniker qualifier.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Parameter check
			if(directory == null) { throw new ArgumentNullException("directory"); }
			if(element == null) { throw new ArgumentNullException("element"); }
			
			DependencyModelHasInstaller link = element as DependencyModelHasInstaller;
			ModelElement target = link.DependencyModel;
			if(target != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(target.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, target);
			}
			return String.Empty;
		}
		
		/// <summary>
		/// No Id attribute is read or written for this link.
		/// </summary>
		public override bool SerializesId { get { return false; } }
		
		public override bool UsesFullForm { get { return false; } }
		#endregion
	}
}
