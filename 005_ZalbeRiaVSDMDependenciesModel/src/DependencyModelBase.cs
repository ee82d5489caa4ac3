/*
 * Defines the abstract base element of a dependency model for the Visual Studio modeling
 * framework. It holds ten scalar properties, four relationships (internal elements, external
 * elements, installers and a publication root), the rules for merging element groups into it, and
 * one validation method. Each scalar property keeps its value in a private field that the getter
 * reads directly. Every property setter hands the write to a shared nested handler, which ignores
 * equal values and calls the base handler's ValueChanging and ValueChanged hooks around the field
 * assignment. The relationship properties have no fields and read or write links in the store
 * through role ids. CanMerge, MergeRelate and MergeDisconnect use the same three element types to
 * decide what may be attached, how it is linked and how it is unlinked.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;


#pragma warning disable 1591

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// There are no comments for DslDefinition.DependencyModelBase in the schema.
	/// </summary>
	[CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d799ec2a-ebed-4cb8-ae36-1685a5ad3f05")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	public abstract class DependencyModelBase : Microsoft.VisualStudio.Modeling.ModelElement
	{

		/// <summary>
		/// DomainClass Id for DependencyModelBase, which does not have a baseclass.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new Guid(0xd799ec2a, 0xebed, 0x4cb8, 0xae, 0x36, 0x16, 0x85, 0xa5, 0xad, 0x3f, 0x05);

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected DependencyModelBase(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Custom code
		/// <summary>
		/// Validate for moniker ambiguity.  This may be overridden in subclasses with relationships to other elements that contain forward references by moniker.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Custom)]
		protected virtual void ValidateMonikerAmbiguity(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The check is skipped while the top-level transaction is serializing. The && matters:
			// CurrentTransaction is only read when TransactionActive is true, so outside any
			// transaction the check always runs instead of failing on a missing transaction.
			if (this.Store.TransactionActive && this.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.IsSerializing)
			{
				// If we are in the middle of deserialization, all of the monikers that this element and its children reference
				// have already been loaded.
				return;
			}

			// The dictionary is keyed by domain model id, not by element class. Each element below
			// is therefore matched to the resolver of the domain model that defines its class,
			// which need not be the domain model of this element.
			IDictionary<Guid, IMonikerResolver> monikerResolvers = VisualStudioDependenciesManagerSerializationHelper.Instance.GetMonikerResolvers(this.Store);
			// The scan covers every element in the store's element directory, not only this
			// element and the elements linked to it. A single call therefore checks every moniker
			// the resolvers see, whichever model element triggered validation.
			foreach (ModelElement element in this.Store.ElementDirectory.AllElements)
			{
				Guid resolverId = element.GetDomainClass().DomainModel.Id;
				IMonikerResolver resolver = null;
				// Elements whose domain model has no entry, or has a null entry, are passed over.
				// TryGetValue leaves resolver null when the key is missing, so the null test
				// covers both cases with one condition.
				if (monikerResolvers.TryGetValue(resolverId, out resolver) && resolver != null)
				{
					// Only resolvers that are SimpleMonikerResolver instances take part. Any other
					// IMonikerResolver in the dictionary is neither fed elements here nor disposed
					// after the loop.
					SimpleMonikerResolver simpleResolver = resolver as SimpleMonikerResolver;
					if (simpleResolver != null)
					{
						try
						{
							// Each element is handed to the resolver in turn. A clash is not a
							// return value; it surfaces as an AmbiguousMonikerException that
							// carries the moniker and another element.
							simpleResolver.ProcessAddedElement(element);
						}
						catch (AmbiguousMonikerException ambEx)
						{
							// The error is logged and the loop goes on, so all clashes are
							// reported in one validation run rather than only the first. The
							// resource message is filled with the moniker, the name of the element
							// being processed and the name of the exception's element. The log
							// entry uses the code AmbiguousMoniker and points at this model and at
							// the exception's element. Any other exception type is not caught: it
							// leaves the method before the resolvers are disposed.
							context.LogError(String.Format(CultureInfo.CurrentCulture, VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), ambEx.Moniker, SerializationUtilities.GetElementName(element), SerializationUtilities.GetElementName(ambEx.Element)), "AmbiguousMoniker", this, ambEx.Element);
						}
					}
				}
			}
			// Disposal waits until every element in the store has been processed, so each simple
			// resolver is used for the whole scan and then released. Resolvers of other types are
			// left untouched.
			foreach (IMonikerResolver resolver in monikerResolvers.Values)
			{
				SimpleMonikerResolver simpleResolver = resolver as SimpleMonikerResolver;
				if (simpleResolver != null)
				{
					simpleResolver.Dispose();
				}
			}
			// Emptying the dictionary drops its references to the resolvers that were just
			// disposed.
			monikerResolvers.Clear();
		}
		#endregion
		#region FullName Property
		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xeb7ef745, 0xe034, 0x42a4, 0xb4, 0x34, 0xd8, 0x38, 0x87, 0xdb, 0x23, 0xb0);

		/// <summary>
		/// Storage for NamePropertyStorage
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Name
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Name.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("eb7ef745-e034-42a4-b434-d83887db23b0")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Name.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public string Name
		{
			// The getter returns the backing field as is, with no store lookup. Name also carries
			// the ElementName attribute, which marks it as the element's name property for the
			// modeling framework. DebuggerStepThrough makes the debugger step over these small
			// accessors.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the shared handler so that the equality check and both change
				// hooks apply. Assigning namePropertyStorage directly would skip all three.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// NamePropertyHandler.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			/// <summary>
			/// The private constructor together with the static Instance field gives one shared
			/// handler per property. Each DependencyModelBase passes itself as the element
			/// argument, so the handler keeps no per-element state and one instance serves every
			/// element.
			/// </summary>
			private NamePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns the same Guid that the DomainObjectId attribute on Name spells out,
					// which ties this handler to the Name domain property.
					return DependencyModelBase.NameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Name domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				// A null element is rejected before the field is read. The Name getter never needs
				// this check because it reads its own field on this.
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Name domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				// The current value is read through GetValue so that the comparison uses exactly
				// what the getter would return. For strings, != compares contents, so assigning an
				// equal string, even a different instance, leaves everything unchanged and raises
				// no hooks.
				string oldValue = this.GetValue(element);
				// Example: Name holds "A". Setting "A" does nothing. Setting "B" calls
				// ValueChanging with "A" and "B", stores "B", then calls ValueChanged with "A" and
				// "B". Setting null while the field holds the empty string counts as a change and
				// stores null.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the field write and ValueChanged runs after it, so
					// the base hooks see the old value in the field first and the new value
					// second. Keep the assignment between the two calls when changing any of these
					// handlers.
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region Version Property
		/// <summary>
		/// Version domain property Id.
		/// </summary>
		public static readonly global::System.Guid VersionDomainPropertyId = new global::System.Guid(0x1a3761cd, 0x22b0, 0x4eed, 0x8f, 0xf8, 0x32, 0x82, 0x0d, 0x7c, 0xe5, 0x92);

		/// <summary>
		/// Storage for VersionPropertyStorage
		/// </summary>
		private string versionPropertyStorage = "1.0.0.0";

		/// <summary>
		/// Version
		/// </summary>
		[global::System.ComponentModel.DefaultValue("1.0.0.0")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Version.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("1a3761cd-22b0-4eed-8ff8-32820d7ce592")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Version.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string Version
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.versionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The handler stores the string as given with no format check, so any text, the
				// empty string or null is accepted as a version.
				VersionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// VersionPropertyHandler.
		/// </summary>
		internal sealed class VersionPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			private VersionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.VersionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Version domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.versionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Version domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				// Same pattern as Name: equal strings are ignored, and otherwise the old and new
				// values go to both hooks around the field write.
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.versionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region Description Property
		/// <summary>
		/// Description domain property Id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x3ed9f24f, 0x05e5, 0x41e3, 0x93, 0x9b, 0x3e, 0xdb, 0x82, 0xaf, 0x5a, 0x68);

		/// <summary>
		/// Storage for DescriptionPropertyStorage
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// Description
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Description.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("3ed9f24f-05e5-41e3-939b-3edb82af5a68")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Description.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// descriptionPropertyStorage starts as the empty string, so readers get "" rather
				// than null until some value, possibly null, is assigned.
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DescriptionPropertyHandler.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			private DescriptionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.DescriptionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Description domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Description domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				// Like the other string handlers, this one rejects a null element but accepts a
				// null value.
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region RepositoryPath Property
		/// <summary>
		/// RepositoryPath domain property Id.
		/// </summary>
		public static readonly global::System.Guid RepositoryPathDomainPropertyId = new global::System.Guid(0x61f28b97, 0x7965, 0x4f06, 0xb8, 0x17, 0xcb, 0x85, 0x71, 0x04, 0x7a, 0x21);

		/// <summary>
		/// Storage for RepositoryPathPropertyStorage
		/// </summary>
		private string repositoryPathPropertyStorage = string.Empty;

		/// <summary>
		/// RepositoryPath
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("61f28b97-7965-4f06-b817-cb8571047a21")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/RepositoryPath.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/RepositoryPath.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string RepositoryPath
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// RepositoryPath is held as a plain string that starts empty. Neither this getter
				// nor its handler checks or normalizes the path.
				return this.repositoryPathPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				RepositoryPathPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// RepositoryPathPropertyHandler.
		/// </summary>
		internal sealed class RepositoryPathPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			private RepositoryPathPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly RepositoryPathPropertyHandler Instance = new RepositoryPathPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.RepositoryPathDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the RepositoryPath domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.repositoryPathPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the RepositoryPath domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// The path is only stored here; nothing in this class reads it back except the
					// getter and GetValue.
					element.repositoryPathPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region DocUrl Property
		/// <summary>
		/// DocUrl domain property Id.
		/// </summary>
		public static readonly global::System.Guid DocUrlDomainPropertyId = new global::System.Guid(0x76907f43, 0x595d, 0x4edd, 0xb7, 0x7c, 0x92, 0x0b, 0xaa, 0xf2, 0xb4, 0x14);

		/// <summary>
		/// Storage for DocUrlPropertyStorage
		/// </summary>
		private string docUrlPropertyStorage = string.Empty;

		/// <summary>
		/// DocUrl
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("76907f43-595d-4edd-b77c-920baaf2b414")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/DocUrl.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/DocUrl.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string DocUrl
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// DocUrl is kept exactly as assigned and starts empty. No URL parsing or
				// validation happens in the getter or the handler.
				return this.docUrlPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DocUrlPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DocUrlPropertyHandler.
		/// </summary>
		internal sealed class DocUrlPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			private DocUrlPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly DocUrlPropertyHandler Instance = new DocUrlPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.DocUrlDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the DocUrl domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.docUrlPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the DocUrl domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.docUrlPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region Kind Property
		/// <summary>
		/// Kind domain property Id.
		/// </summary>
		public static readonly global::System.Guid KindDomainPropertyId = new global::System.Guid(0xeab47130, 0x3fe7, 0x4ec0, 0xb7, 0x77, 0xbc, 0x3c, 0xe2, 0x79, 0x4b, 0xd2);

		/// <summary>
		/// Storage for KindPropertyStorage
		/// </summary>
		private global::ZalbeRia.VSDM.DependenciesModel.ComponentKind kindPropertyStorage;

		/// <summary>
		/// Kind
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("eab47130-3fe7-4ec0-b777-bc3ce2794bd2")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Kind.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Kind.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public global::ZalbeRia.VSDM.DependenciesModel.ComponentKind Kind
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// kindPropertyStorage has no initializer and no DefaultValue attribute, so a new
				// element holds default(ComponentKind), the value whose underlying number is zero.
				return this.kindPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				KindPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// KindPropertyHandler.
		/// </summary>
		internal sealed class KindPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, global::ZalbeRia.VSDM.DependenciesModel.ComponentKind>
		{

			private KindPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly KindPropertyHandler Instance = new KindPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.KindDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Kind domain property.
			/// </summary>
			public sealed override global::ZalbeRia.VSDM.DependenciesModel.ComponentKind GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.kindPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Kind domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, global::ZalbeRia.VSDM.DependenciesModel.ComponentKind newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				global::ZalbeRia.VSDM.DependenciesModel.ComponentKind oldValue = this.GetValue(element);
				// Enum values compare by their underlying numbers, so the hooks fire only when the
				// number actually differs.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.kindPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region Visibility Property
		/// <summary>
		/// Visibility domain property Id.
		/// </summary>
		public static readonly global::System.Guid VisibilityDomainPropertyId = new global::System.Guid(0xa198080d, 0xcb12, 0x42a4, 0xa9, 0x31, 0x7b, 0xb5, 0x3c, 0x5a, 0x39, 0xa8);

		/// <summary>
		/// Storage for VisibilityPropertyStorage
		/// </summary>
		private global::ZalbeRia.VSDM.DependenciesModel.Visibility visibilityPropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<Visibility>("Public");

		/// <summary>
		/// There are no comments for Visibility in the schema.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::ZalbeRia.VSDM.DependenciesModel.Visibility), "Public")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Visibility.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a198080d-cb12-42a4-a931-7bb53c5a39a8")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Visibility.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public global::ZalbeRia.VSDM.DependenciesModel.Visibility Visibility
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// visibilityPropertyStorage is initialized by converting the text Public with
				// SerializationUtilities.GetValue, which matches the DefaultValue attribute that
				// also names Public. This conversion runs as a field initializer for each new
				// element.
				return this.visibilityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				VisibilityPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// VisibilityPropertyHandler.
		/// </summary>
		internal sealed class VisibilityPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, global::ZalbeRia.VSDM.DependenciesModel.Visibility>
		{

			private VisibilityPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly VisibilityPropertyHandler Instance = new VisibilityPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.VisibilityDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Visibility domain property.
			/// </summary>
			public sealed override global::ZalbeRia.VSDM.DependenciesModel.Visibility GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.visibilityPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Visibility domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, global::ZalbeRia.VSDM.DependenciesModel.Visibility newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				global::ZalbeRia.VSDM.DependenciesModel.Visibility oldValue = this.GetValue(element);
				// Assigning the value the element already holds, including the initial Public
				// value, is ignored without calling any hook.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.visibilityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region ModelVersion Property
		/// <summary>
		/// ModelVersion domain property Id.
		/// </summary>
		public static readonly global::System.Guid ModelVersionDomainPropertyId = new global::System.Guid(0xc9e468d7, 0x1235, 0x4543, 0xa8, 0x5b, 0x63, 0x12, 0xf3, 0xc7, 0x56, 0xb6);

		/// <summary>
		/// Storage for ModelVersionPropertyStorage
		/// </summary>
		private int modelVersionPropertyStorage = -1;

		/// <summary>
		/// There are no comments for ModelVersion in the schema.
		/// </summary>
		[global::System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c9e468d7-1235-4543-a85b-6312f3c756b6")]
		[global::System.ComponentModel.DefaultValue(-1)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/ModelVersion.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/ModelVersion.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public int ModelVersion
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// modelVersionPropertyStorage starts at -1, matching DefaultValue(-1).
				// ReadOnly(true) only affects designers such as a property grid; the public setter
				// below still accepts any int, negative values included.
				return this.modelVersionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				ModelVersionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// ModelVersionPropertyHandler.
		/// </summary>
		internal sealed class ModelVersionPropertyHandler : DomainPropertyValueHandler<DependencyModelBase, int>
		{

			private ModelVersionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly ModelVersionPropertyHandler Instance = new ModelVersionPropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.ModelVersionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the ModelVersion domain property.
			/// </summary>
			public sealed override int GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.modelVersionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the ModelVersion domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, int newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				int oldValue = this.GetValue(element);
				// Example: ModelVersion holds -1. Setting 3 calls ValueChanging with -1 and 3,
				// stores 3 and calls ValueChanged with -1 and 3. Setting 3 again does nothing.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.modelVersionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region Template Property
		/// <summary>
		/// Template domain property Id.
		/// </summary>
		public static readonly global::System.Guid TemplateDomainPropertyId = new global::System.Guid(0xe2ded157, 0x7ba7, 0x4e6e, 0xb0, 0x45, 0xd6, 0xc5, 0xf6, 0xfe, 0x3e, 0xee);

		/// <summary>
		/// Storage for TemplatePropertyStorage
		/// </summary>
		private bool templatePropertyStorage;

		/// <summary>
		/// There are no comments for Template in the schema.
		/// </summary>
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Template.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("e2ded157-7ba7-4e6e-b045-d6c5f6fe3eee")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/Template.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public bool Template
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// templatePropertyStorage starts false. The property is hidden from browsing,
				// marked read-only for designers and has an internal setter, so only code in this
				// assembly can change it.
				return this.templatePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			internal set
			{
				// The internal setter still goes through the handler, so changes made inside the
				// assembly raise the same hooks as the public properties do.
				TemplatePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// TemplatePropertyHandler.
		/// </summary>
		internal sealed class TemplatePropertyHandler : DomainPropertyValueHandler<DependencyModelBase, bool>
		{

			private TemplatePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly TemplatePropertyHandler Instance = new TemplatePropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.TemplateDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the Template domain property.
			/// </summary>
			public sealed override bool GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.templatePropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the Template domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, bool newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.templatePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region DefaultNamespace Property
		/// <summary>
		/// DefaultNamespace domain property Id.
		/// </summary>
		public static readonly global::System.Guid DefaultNamespaceDomainPropertyId = new global::System.Guid(0xa108c498, 0x0006, 0x4317, 0x8d, 0x7f, 0x7f, 0x8f, 0xdb, 0xeb, 0x9b, 0xe8);

		/// <summary>
		/// Storage for DefaultNamespacePropertyStorage
		/// </summary>
		private string defaultNamespacePropertyStorage = string.Empty;

		/// <summary>
		/// DefaultNamespace
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.CategoryResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/DefaultNamespace.Category", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a108c498-0006-4317-8d7f-7f8fdbeb9be8")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/DefaultNamespace.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModel/DefaultNamespace.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string DefaultNamespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// DefaultNamespace starts empty. It is the only scalar property here with a
				// CategoryResource attribute, which places it in a named category in property
				// displays.
				return this.defaultNamespacePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DefaultNamespacePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DefaultNamespacePropertyHandler.
		/// </summary>
		internal sealed class DefaultNamespacePropertyHandler : DomainPropertyValueHandler<DependencyModelBase, string>
		{

			private DefaultNamespacePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Property handler instance
			/// </summary>
			public static readonly DefaultNamespacePropertyHandler Instance = new DefaultNamespacePropertyHandler();

			/// <summary>
			/// Identifies the underlying domain property that this handler implements
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DependencyModelBase.DefaultNamespaceDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value of the DefaultNamespace domain property.
			/// </summary>
			public sealed override string GetValue(DependencyModelBase element)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				return element.defaultNamespacePropertyStorage;
			}
			
			/// <summary>
			/// Sets the value of the DefaultNamespace domain property.
			/// </summary>
			public sealed override void SetValue(DependencyModelBase element, string newValue)
			{
				if ((object)element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// Stored without checking that the text is a valid namespace.
					element.defaultNamespacePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		} 
		#endregion
		#region InternalElements Property

		/// <summary>
		/// InternalElements.
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement> InternalElements
		{
			
			[DebuggerStepThrough]
			get
			{
				// There is no backing field. Each access builds a new LinkedElementCollection from
				// this element and the model-side role id of DependencyModelHasInternalElements,
				// and MergeRelate adds to a collection obtained this way.
				return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement>(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.DependencyModelDomainRoleId);
			}
		} 
		#endregion
		#region ExternalElements Property

		/// <summary>
		/// ExternalElements.
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.ExternalElement> ExternalElements
		{
			
			[DebuggerStepThrough]
			get
			{
				// Like InternalElements, this collection is rebuilt on every access, here from the
				// model-side role of DependencyModelHasExternalElements.
				return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.ExternalElement>(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId);
			}
		} 
		#endregion
		#region Installers Property

		/// <summary>
		/// Installers.
		/// </summary>
		public virtual Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Installer> Installers
		{
			
			[DebuggerStepThrough]
			get
			{
				// Installers reads the DependencyModelHasInstaller relationship from this
				// element's role, building a fresh collection object on every access.
				return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Installer>(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.DependencyModelDomainRoleId);
			}
		} 
		#endregion
		#region PublicationRoot Property

		/// <summary>
		/// PublicationRoot.
		/// </summary>
		public virtual global::ZalbeRia.VSDM.DependenciesModel.InternalElement PublicationRoot
		{
			
			[DebuggerStepThrough]
			get
			{
				// Reads the single element linked through DependencyModelHasPublicationRoot. The
				// as cast yields null when there is no link or when the linked element is not an
				// InternalElement, so callers must handle null.
				return DomainRoleInfo.GetLinkedElement(this, DependencyModelHasPublicationRoot.DependencyModelDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.InternalElement;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The value is passed to SetLinkedElement with this element's role id, so the root
				// is held by a link in the store, not by a field of this class.
				DomainRoleInfo.SetLinkedElement(this, DependencyModelHasPublicationRoot.DependencyModelDomainRoleId, value);
			}
		} 
		#endregion

        #region Merge Customization
        /// <summary>
        /// Determines if the model element can be merged with the specified element prototype
        /// </summary>
        /// <param name="rootElement">The root element being deserialized</param>
        /// <param name="elementGroupPrototype">The prototype element group that the model element is being merged with</param>
        /// <returns>True if the model element can be merged; otherwise, false</returns>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is rejected at once, even when rootElement is null and the base
			// class would decide.
			if ((object)elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			// With no root element the class tests are skipped and the decision falls to
			// base.CanMerge.
			if ((object)rootElement != null)
			{
				// The root's domain class is looked up by its DomainClassId in the data directory
				// of this element's partition.
				DomainClassInfo rootClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Example: a root whose class derives from ExternalElement fails the Installer
				// test, passes the next one and returns true. A root of an unrelated class falls
				// through all three tests to base.CanMerge. Because every test returns true, their
				// order does not change the result.
				if (rootClass.IsDerivedFrom(global::ZalbeRia.VSDM.DependenciesModel.Installer.DomainClassId))
				{
					return true;
				}
				if (rootClass.IsDerivedFrom(global::ZalbeRia.VSDM.DependenciesModel.ExternalElement.DomainClassId))
				{
					return true;
				}
				if (rootClass.IsDerivedFrom(global::ZalbeRia.VSDM.DependenciesModel.InternalElement.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		} 

        /// <summary>
        /// Merges the model element with the elementGroupPrototype by connecting the model element to sourceElement
        /// </summary>
        /// <param name="sourceElement">The counterpart to the model element that is used as the merge point with the model element</param>
        /// <param name="elementGroup"></param>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// A null source is rejected. The type tests below run in the order Installer,
			// ExternalElement, InternalElement, and each returns right after its Add, so a source
			// element is linked into one collection only.
			if ((object)sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			#region Relationship Installers of type Installers
			global::ZalbeRia.VSDM.DependenciesModel.Installer linkedElement1 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.Installer;
			if (linkedElement1 != null)
			{
				// Add on the Installers collection links the installer to this model through
				// DependencyModelHasInstaller.
				this.Installers.Add(linkedElement1);
				return;
			} 
			#endregion
			#region Relationship ExternalElements of type ExternalElements
			global::ZalbeRia.VSDM.DependenciesModel.ExternalElement linkedElement2 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.ExternalElement;
			if (linkedElement2 != null)
			{
				this.ExternalElements.Add(linkedElement2);
				return;
			} 
			#endregion
			#region Relationship InternalElements of type InternalElements
			global::ZalbeRia.VSDM.DependenciesModel.InternalElement linkedElement3 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.InternalElement;
			if (linkedElement3 != null)
			{
				this.InternalElements.Add(linkedElement3);
				return;
			} 
			#endregion
			// Source elements of any other type are left to the base class's merge logic.
			base.MergeRelate(sourceElement, elementGroup);
		}

        /// <summary>
        /// Disconnects the model element from the sourceElement
        /// </summary>
        /// <param name="sourceElement">Merge point counterpart to the model element</param>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// Mirrors MergeRelate: the same type tests in the same order decide whose links are
			// removed, and any other type goes to base.MergeDisconnect.
			if ((object)sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			#region Relationship Installers of type Installers
			global::ZalbeRia.VSDM.DependenciesModel.Installer linkedElement1 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.Installer;
			if (linkedElement1 != null)
			{
				// The explicit cast requires this instance to be a DependencyModel. Any other
				// concrete subclass of DependencyModelBase would throw InvalidCastException here.
				// Each link that GetLinks returns for this pair is deleted, so more than one link
				// between the two elements is removed as well.
				foreach (ElementLink link in global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.GetLinks((global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)this, linkedElement1))
				{
					// Delete receives both role ids of DependencyModelHasInstaller, the model side
					// and the installer side.
					link.Delete(new global::System.Guid[]{global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.DependencyModelDomainRoleId, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInstaller.InstallerDomainRoleId});
				}
				// Returning here keeps the later type tests and the base call from running once
				// the installer case has been handled.
				return;
			}
			#endregion
			#region Relationship ExternalElements of type ExternalElements
			global::ZalbeRia.VSDM.DependenciesModel.ExternalElement linkedElement2 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.ExternalElement;
			if (linkedElement2 != null)
			{
				// Same handling for an ExternalElement: every DependencyModelHasExternalElements
				// link between this model and the source is deleted, and both role ids are passed
				// to Delete.
				foreach (ElementLink link in global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.GetLinks((global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)this, linkedElement2))
				{
					link.Delete(new global::System.Guid[]{global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId});
				}
				return;
			}
			#endregion
			#region Relationship InternalElements of type InternalElements
			global::ZalbeRia.VSDM.DependenciesModel.InternalElement linkedElement3 = sourceElement as global::ZalbeRia.VSDM.DependenciesModel.InternalElement;
			if (linkedElement3 != null)
			{
				// Same handling for an InternalElement through DependencyModelHasInternalElements.
				// This also needs this instance to be a DependencyModel.
				foreach (ElementLink link in global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.GetLinks((global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)this, linkedElement3))
				{
					link.Delete(new global::System.Guid[]{global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.DependencyModelDomainRoleId, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.InternalElementDomainRoleId});
				}
				return;
			}
			#endregion
			// Reached only when the source is none of the three linked types.
			base.MergeDisconnect(sourceElement);
		} 
		#endregion
	}
}
#pragma warning restore 1591
