using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.CodeDom.Compiler;
using ZalbeRia.Candle.SystemModel.Dependencies;

namespace ZalbeRia.Candle.SystemModel
{
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.BinaryComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("c3cff247-3982-4cc3-843b-dce42bb76c6f")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.BinaryComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class BinaryComponent : Component, IHasReferences
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="store">In which Store instance to create the new model element.</param>
		/// <param name="propertyAssignments">Initial values for properties of the model element.</param>
		public BinaryComponent(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.  
		/// </summary>
		/// <param name="partition">In which Partition instance to create the new model element.</param>
		/// <param name="propertyAssignments">Initial values for properties of the model element.</param>
		public BinaryComponent(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Must stay equal to the GUID in the DomainObjectId attribute above, since both identify
		/// this domain class. The new modifier hides the identifier inherited from Component.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xc3cff247, 0x3982, 0x4cc3, 0x84, 0x3b, 0xdc, 0xe4, 0x2b, 0xb7, 0x6c, 0x6f);
		#endregion


		#region Opposite roles: Assemblies
		/// <summary>
		/// The set of associated DotNetAssembly instances. There are no restrictions on this collection.
		/// Opposite role: BinaryComponent
		/// </summary>
		public virtual LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly> Assemblies
		{
			[DebuggerStepThrough]
			get
			{
				// A new wrapper is built on each get. It exposes this element's
				// BinaryComponentHasAssemblies links, so Add and Remove on it change the model.
				return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly>(this, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.BinaryComponentDomainRoleId);
			}
		}
		#endregion

		#region Merge method override (generate code stub to handle domain-specific logic)
		/// <summary>
		/// OnMerging override. 
		/// Indicates which elements can be merged with this instance during deserialization and binding. 
		/// </summary>
		/// <param name="rootElement">ProtoElementBase for the root element of the elements being deserialized. 
		/// It is assumed that this prototype instance will merge with 'this'. </param>
		/// <param name="elementGroupPrototype">The element graph being bound and deserialized.</param>
		/// <returns>
		/// <list type="bullets">
		/// Possible return values
		/// <item>'true' to indicate that the current instance can merge all the elements represented by the prototype graph elements that it connects to by embedding relationships. 
		/// <list type="bullets">
		/// <item>If 'true' is returned, the underlying deserialization logic will check for the same 
		/// condition on all objects connected by embedding relationship to the current prototype instance.If 
		/// any connected prototype instance returns 'false,' the deserialization will be abandoned and the 
		/// domain elements will be created independently and then composite domain relationships 
		/// will be created. </item>
		/// </list>
		/// </item>
		/// <item>'false' to indicate that the current instance can potentially merge the defining 
		/// preopposite element with 'this' during deserialization, but the decision will be 
		/// made depending on other conditions in the prototype graph.</item>
		/// </list>
		/// </returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}
			// Specify the list of merges in domainclass-merges in .dsl file
			if (rootElement != null)
			{
				DomainClassInfo rootClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// IsDerivedFrom also accepts subclasses of DotNetAssembly, so they can be dropped
				// here too.
				if (rootClass.IsDerivedFrom(DotNetAssembly.DomainClassId))
				{
					return true;
				}
			}
			// Roots that are not assemblies fall back to the base class rules.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// OnMergeRelate override. 
		/// Allows a domain-specific class to specify how to relate two elements during merging. It can also be used to set properties that depend on other
		/// elements being connected.
		/// </summary>
		/// <param name="sourceElement">The model element to be related to this element.</param>
		/// <param name="elementGroup">For information only, do not relate elements through this parameter: instead call ModelElement.LinkTo.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			DotNetAssembly assembly = sourceElement as DotNetAssembly;
			if (assembly != null)
			{
				// Adding through the role collection creates the embedding link that
				// MergeDisconnect later deletes.
				this.Assemblies.Add(assembly);
				return;
			}
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// OnMergeDisconnect override. 
		/// Allows domain-specific classes to specify how to break apart sets of merged elements during persistence. 
		/// </summary>
		/// <param name="sourceElement">The "other" instance to disconnect from this instance.</param>
		/// <example>
		/// This implementation should remove the connecting relationship instance.
		/// </example>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			DotNetAssembly assembly = sourceElement as DotNetAssembly;
			if (assembly != null)
			{
				// GetLinks returns every link between this pair, so duplicate links are all
				// removed.
				foreach (ElementLink link in ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.GetLinks(this, assembly))
				{
					// The role ids passed to Delete stop the deletion from propagating through
					// either end, so only the link goes and the component and the assembly both
					// survive.
					link.Delete(new Guid[] { ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.BinaryComponentDomainRoleId, ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId });
				}
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#endregion

		#region Custom Code
        /// <summary>
        /// Returns the public ports as NamedElement.
        /// </summary>
        public List<NamedElement> PublicPorts
        {
            get
            {
                // A fresh list on each call, so changing it does not change the model.
                List<NamedElement> ports = new List<NamedElement>();
                // Only public assemblies count as ports. Those with any other visibility stay in
                // Assemblies but are not listed.
                foreach (global::ZalbeRia.Candle.SystemModel.DotNetAssembly assembly in Assemblies)
                    if (assembly.Visibility == Visibility.Public)
                        ports.Add(assembly);
                return ports;
            }
        }

		/// <summary>Get all references of this component.</summary>
		public IEnumerable<ReferenceItem> GetReferences(ReferenceContext context)
		{
			// For compilation only the assemblies accepted by context.CheckPort are returned.
			// Other scopes ignore ports, and any scope not tested here yields nothing.
			if(context.Scope == ReferenceScope.Compilation)
				foreach (DotNetAssembly assembly in this.Assemblies)
                    if(context.CheckPort(assembly.Id))
                        yield return new ReferenceItem(this, assembly, context.IsExternal);

            // Compilation is not tested here, so no assembly is yielded twice for one context.
            if (context.Scope == ReferenceScope.Runtime || context.Scope == ReferenceScope.Publish || context.Scope == ReferenceScope.All)
                foreach (DotNetAssembly assembly in this.Assemblies)
                    yield return new ReferenceItem(this, assembly, context.IsExternal);
		}
	
		/// <summary>Finds the corresponding model element of the assembly.</summary>
		internal DotNetAssembly FindDotNetAssemblyModelFromAssembly(AssemblyName assemblyName)
		{
			// The full name carries name, version, culture and public key token. Matching uses
			// exact, case-sensitive string equality, so a different version does not match.
			string fullName = assemblyName.FullName;
			foreach (DotNetAssembly assembly in this.Assemblies)
				if (assembly.FullName == fullName)
					return assembly;
			// The first match wins. Null means no assembly of this component matches.
			return null;
		}
		#endregion
	}
}
