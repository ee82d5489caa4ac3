// Stand-in for the DSL modeling SDK (not served by any registry): the property grid descriptors of elements (one
// property per domain property, read and written through the store) and the toolbox item of a designer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Microsoft.VisualStudio.Modeling.Design
{
	/// <summary>Describes an element to the property grid by its domain properties.</summary>
	public class ElementTypeDescriptor : CustomTypeDescriptor
	{
		private readonly ModelElement modelElement;

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement) : base(parent)
		{
			modelElement = selectedElement;
		}

		public ElementTypeDescriptor(ModelElement selectedElement) : this(null, selectedElement) { }

		public ModelElement ModelElement { get { return modelElement; } }

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(new Attribute[0]);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			if (modelElement != null)
			{
				foreach (DomainPropertyInfo property in modelElement.GetDomainClass().AllDomainProperties)
				{
					Attribute[] propertyAttributes = GetDomainPropertyAttributes(property);
					bool browsable = true;
					foreach (Attribute a in propertyAttributes) if (a is BrowsableAttribute && !((BrowsableAttribute)a).Browsable) browsable = false;
					if (browsable) list.Add(new ElementPropertyDescriptor(this, modelElement, property, propertyAttributes));
				}
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}

		/// <summary>The attributes of the CLR property of a domain property.</summary>
		protected Attribute[] GetDomainPropertyAttributes(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null || domainProperty.PropertyInfo == null) return new Attribute[0];
			object[] attrs = domainProperty.PropertyInfo.GetCustomAttributes(true);
			List<Attribute> result = new List<Attribute>();
			foreach (object o in attrs) if (o is Attribute) result.Add((Attribute)o);
			return result.ToArray();
		}

		public override object GetPropertyOwner(PropertyDescriptor pd) { return modelElement; }
		public override string GetClassName() { return modelElement != null ? modelElement.GetDomainClass().DisplayName : base.GetClassName(); }
		public override string GetComponentName() { return modelElement != null ? SerializationUtilities.GetElementName(modelElement) : base.GetComponentName(); }
	}

	/// <summary>Gives elements their ElementTypeDescriptor (registered with TypeDescriptionProviderAttribute).</summary>
	public class ElementTypeDescriptionProvider : TypeDescriptionProvider
	{
		public ElementTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object))) { }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
			ModelElement element = instance as ModelElement;
			return element != null ? CreateTypeDescriptor(parent, element) : parent;
		}

		protected virtual ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
		{
			return new ElementTypeDescriptor(parent, element);
		}
	}

	/// <summary>A domain property in the property grid; values are set in a transaction.</summary>
	public class ElementPropertyDescriptor : PropertyDescriptor
	{
		private readonly ModelElement modelElement;
		private readonly DomainPropertyInfo domainProperty;

		public ElementPropertyDescriptor(ElementTypeDescriptor owner, ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
			: base(domainProperty.Name, attributes)
		{
			Owner = owner;
			this.modelElement = modelElement;
			this.domainProperty = domainProperty;
		}

		public ElementTypeDescriptor Owner { get; private set; }
		public ModelElement ModelElement { get { return modelElement; } }
		public DomainPropertyInfo DomainPropertyInfo { get { return domainProperty; } }

		public override Type ComponentType { get { return modelElement.GetType(); } }
		public override bool IsReadOnly { get { return domainProperty.Kind == DomainPropertyKind.Calculated; } }
		public override Type PropertyType { get { return domainProperty.PropertyType; } }
		public override string DisplayName { get { return base.DisplayName; } }

		public override object GetValue(object component) { return domainProperty.GetValue(modelElement); }

		public override void SetValue(object component, object value)
		{
			using (Transaction t = modelElement.Store.TransactionManager.BeginTransaction("Set " + Name))
			{
				domainProperty.SetValue(modelElement, value);
				t.Commit();
			}
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
	}

	/// <summary>A toolbox entry of a designer: creates the elements of its prototype when dropped.</summary>
	[Serializable]
	public class ModelingToolboxItem : ToolboxItem
	{
		public ModelingToolboxItem(string id, int position, string displayName, Image bitmap, string tabNameId, string tabName,
			string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, ICollection filters)
		{
			Id = id;
			Position = position;
			DisplayName = displayName;
			Bitmap = bitmap as Bitmap;
			TabNameId = tabNameId;
			TabName = tabName;
			ContextSensitiveHelpKeyword = contextSensitiveHelpKeyword;
			Description = description;
			Prototype = prototype;
			Filter = filters;
		}

		public string Id { get; private set; }
		public int Position { get; private set; }
		public string TabNameId { get; private set; }
		public string TabName { get; private set; }
		public string ContextSensitiveHelpKeyword { get; private set; }
		public ElementGroupPrototype Prototype { get; private set; }
	}
}
