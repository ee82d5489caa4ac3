/*
 * Maps model elements, domain roles and domain properties to help keywords held in one string
 * dictionary, returning string.Empty when no key matches. Each lookup calls the virtual Initialize
 * while the dictionary is still null; the base Initialize only installs an empty dictionary.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Help keyword lookup specific to DependenciesModel.
	/// </summary>
	public abstract class VisualStudioDependenciesManagerHelpKeywordHelperBase
	{
		/// <summary>
		/// Stays null until Initialize or the HelpKeywords getter creates it. If the getter is read
		/// before any lookup, the field is already non-null, so the lookups never call Initialize.
		/// </summary>
		private Dictionary<string, string> helpKeywords = null;
		protected VisualStudioDependenciesManagerHelpKeywordHelperBase()
		{ }

		protected virtual void Initialize()
		{
			this.helpKeywords = new Dictionary<string, string>(0);
		}

		protected System.Collections.Generic.IDictionary<string, string> HelpKeywords
		{
			get
			{
			    if (this.helpKeywords == null)
                {
					this.helpKeywords = new Dictionary<string, string>(10);
                }
				return this.helpKeywords;
			}
		}

		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			if (modelElement == null)
			{
				throw new ArgumentNullException("modelElement");
			}
		    if (this.helpKeywords == null)
		    {
		        this.Initialize();
		    }
		    string helpKeyword;
			// The key is the element's runtime type full name, so an instance of a subclass does
			// not match an entry made for its base class.
			return helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword)
				? helpKeyword
				: string.Empty;
		}

		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			if (domainRole == null)
			{
				throw new ArgumentNullException("domainRole");
			}
		    if (this.helpKeywords == null)
		    {
		        this.Initialize();
		    }
		    string helpKeyword;
			// The key is the relationship's implementation class full name, a slash, then the role
			// name, for example "Ns.Rel/Source".
			return helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword)
				? helpKeyword
				: string.Empty;
		}

		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null)
			{
				throw new ArgumentNullException("domainProperty");
			}
		    if (this.helpKeywords == null)
		    {
		        this.Initialize();
		    }
		    string helpKeyword;
			// Uses the same slash format, with the owning domain class in front of the property
			// name.
			return helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword)
				? helpKeyword
				: string.Empty;
		}
	}
}
