// Stand-in for the DSL modeling SDK (not served by any registry): design-time attributes whose text comes from the
// resources of a domain model.
using System;
using System.ComponentModel;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling.Design
{
	/// <summary>Looks a string up in the named resources of the assembly of a type; the key itself when absent.</summary>
	internal static class ResourceText
	{
		internal static string Get(string key, Type resourceType, string resourceName)
		{
			try
			{
				string text = new ResourceManager(resourceName, resourceType.Assembly).GetString(key);
				if (text != null) return text;
			}
			catch (MissingManifestResourceException)
			{
			}
			return key;
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		private readonly string key, resourceName;
		private readonly Type resourceType;
		private string text;

		public DisplayNameResourceAttribute(string displayNameKey, Type resourceType, string resourceName)
		{
			key = displayNameKey; this.resourceType = resourceType; this.resourceName = resourceName;
		}

		public override string DisplayName
		{
			get { return text ?? (text = ResourceText.Get(key, resourceType, resourceName)); }
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		private readonly string key, resourceName;
		private readonly Type resourceType;
		private string text;

		public DescriptionResourceAttribute(string descriptionKey, Type resourceType, string resourceName)
		{
			key = descriptionKey; this.resourceType = resourceType; this.resourceName = resourceName;
		}

		public override string Description
		{
			get { return text ?? (text = ResourceText.Get(key, resourceType, resourceName)); }
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class CategoryResourceAttribute : CategoryAttribute
	{
		private readonly string key, resourceName;
		private readonly Type resourceType;

		public CategoryResourceAttribute(string categoryKey, Type resourceType, string resourceName) : base(categoryKey)
		{
			key = categoryKey; this.resourceType = resourceType; this.resourceName = resourceName;
		}

		protected override string GetLocalizedString(string value)
		{
			return ResourceText.Get(key, resourceType, resourceName);
		}
	}

	/// <summary>Design-time helpers; the parts only name the class.</summary>
	public static class DesignUtility
	{
	}
}
