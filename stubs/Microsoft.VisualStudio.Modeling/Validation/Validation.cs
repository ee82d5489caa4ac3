// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling.Validation), written from its callers
// in this repository: the controller runs the [ValidationMethod] methods of elements whose class is
// [ValidationState(Enabled)] for the asked categories and collects what they log.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	/// <summary>
	/// Validate and ValidateCustom all lead to Run, which clears earlier messages, then for each
	/// element that is neither null nor deleted and whose class chain first names Enabled (rather
	/// than Inherited) in a ValidationStateAttribute, invokes, base type first, the instance
	/// methods that carry ValidationMethodAttribute, take one ValidationContext and match the asked
	/// categories by flag overlap or by equal custom name. Each logged violation lands both in the
	/// context and, through AddMessage, in the controller, which tells its observers. An exception
	/// thrown inside a validation method is rethrown unwrapped with its stack. A run returns false
	/// once any error was logged in it; with several custom categories, each run clears the
	/// previous one's messages.
	/// </summary>
	[Flags]
	public enum ValidationCategories { Open = 1, Save = 2, Menu = 4, Custom = 8, Load = 16 }
	public enum ValidationState { Enabled, Disabled, Inherited }
	public enum ViolationType { Error, Warning, Message }

	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state) { this.ValidationState = state; }
		public ValidationState ValidationState { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute() : this(ValidationCategories.Menu) { }
		public ValidationMethodAttribute(ValidationCategories categories) { this.Categories = categories; }
		public ValidationMethodAttribute(string customCategory) { this.Categories = ValidationCategories.Custom; this.CustomCategory = customCategory; }
		public ValidationCategories Categories { get; private set; }
		public string CustomCategory { get; set; }
	}

	public class ValidationMessage
	{
		public ValidationMessage(string code, string description, ViolationType type, IList<ModelElement> elements)
		{
			this.Code = code;
			this.Description = description;
			this.Type = type;
			this.Elements = new ReadOnlyCollection<ModelElement>(elements ?? new ModelElement[0]);
		}
		public string Code { get; private set; }
		public string Description { get; private set; }
		public ViolationType Type { get; private set; }
		public ReadOnlyCollection<ModelElement> Elements { get; private set; }
		public string File { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public override string ToString() { return string.Format(CultureInfo.CurrentCulture, "{0} {1}: {2}", this.Type, this.Code, this.Description); }
	}

	public class ValidationContext
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly ValidationController controller;

		public ValidationContext(ValidationCategories categories, IEnumerable<ModelElement> elements) : this(categories, elements, null, null) { }

		internal ValidationContext(ValidationCategories categories, IEnumerable<ModelElement> elements, string customCategory, ValidationController controller)
		{
			this.Categories = categories;
			this.CustomCategory = customCategory;
			this.ValidationSubjects = new ReadOnlyCollection<ModelElement>(new List<ModelElement>(elements ?? new ModelElement[0]));
			this.controller = controller;
		}

		public ValidationCategories Categories { get; private set; }
		public string CustomCategory { get; private set; }
		public ReadOnlyCollection<ModelElement> ValidationSubjects { get; private set; }
		public ReadOnlyCollection<ValidationMessage> CurrentViolations { get { return this.messages.AsReadOnly(); } }

		public ValidationMessage LogError(string description, string code, params ModelElement[] elements) { return LogViolation(ViolationType.Error, description, code, elements); }
		public ValidationMessage LogWarning(string description, string code, params ModelElement[] elements) { return LogViolation(ViolationType.Warning, description, code, elements); }
		public ValidationMessage LogMessage(string description, string code, params ModelElement[] elements) { return LogViolation(ViolationType.Message, description, code, elements); }

		public ValidationMessage LogViolation(ViolationType type, string description, string code, params ModelElement[] elements)
		{
			ValidationMessage m = new ValidationMessage(code, description, type, elements);
			this.messages.Add(m);
			if (this.controller != null) this.controller.AddMessage(m);
			return m;
		}
	}

	public abstract class ValidationMessageObserver
	{
		protected virtual void OnValidationMessageAdded(ValidationMessage addedMessage) { }
		protected virtual void OnValidationMessagesCleared() { }
		internal void NotifyAdded(ValidationMessage m) { OnValidationMessageAdded(m); }
		internal void NotifyCleared() { OnValidationMessagesCleared(); }
	}

	public class ValidationController
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ValidationMessageObserver> observers = new List<ValidationMessageObserver>();

		public ReadOnlyCollection<ValidationMessage> ValidationMessages { get { return this.messages.AsReadOnly(); } }
		public IEnumerable<ValidationMessage> ErrorMessages { get { return this.messages.FindAll(delegate(ValidationMessage m) { return m.Type == ViolationType.Error; }); } }

		public void AddObserver(ValidationMessageObserver observer) { if (observer != null && !this.observers.Contains(observer)) this.observers.Add(observer); }
		public void RemoveObserver(ValidationMessageObserver observer) { this.observers.Remove(observer); }

		public void ClearMessages()
		{
			this.messages.Clear();
			foreach (ValidationMessageObserver o in this.observers.ToArray()) o.NotifyCleared();
		}

		internal void AddMessage(ValidationMessage m)
		{
			this.messages.Add(m);
			foreach (ValidationMessageObserver o in this.observers.ToArray()) o.NotifyAdded(m);
		}

		/// <summary>Validates every element of the partition; true when no error was logged.</summary>
		public bool Validate(Partition partition, ValidationCategories categories)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			return Validate(partition.ElementDirectory.AllElements, categories);
		}

		/// <summary>Validates every element of the store; true when no error was logged.</summary>
		public bool Validate(Store store, ValidationCategories categories)
		{
			if (store == null) throw new ArgumentNullException("store");
			return Validate(store.ElementDirectory.AllElements, categories);
		}

		public bool Validate(ModelElement element, ValidationCategories categories)
		{
			return Validate(new ModelElement[] { element }, categories);
		}

		public virtual bool Validate(IEnumerable<ModelElement> subjects, ValidationCategories categories)
		{
			return Run(subjects, categories, null);
		}

		public bool ValidateCustom(Partition partition, params string[] customCategories)
		{
			bool ok = true;
			foreach (string c in customCategories) ok &= Run(partition.ElementDirectory.AllElements, ValidationCategories.Custom, c);
			return ok;
		}

		private bool Run(IEnumerable<ModelElement> subjects, ValidationCategories categories, string customCategory)
		{
			ClearMessages();
			List<ModelElement> list = new List<ModelElement>(subjects);
			ValidationContext context = new ValidationContext(categories, list, customCategory, this);
			foreach (ModelElement element in list)
			{
				if (element == null || element.IsDeleted || !IsEnabled(element.GetType())) continue;
				foreach (MethodInfo method in ValidationMethods(element.GetType(), categories, customCategory))
				{
					try { method.Invoke(element, new object[] { context }); }
					catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
				}
			}
			foreach (ValidationMessage m in context.CurrentViolations) if (m.Type == ViolationType.Error) return false;
			return true;
		}

		private static bool IsEnabled(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				object[] attrs = t.GetCustomAttributes(typeof(ValidationStateAttribute), false);
				if (attrs.Length == 0) continue;
				ValidationState s = ((ValidationStateAttribute)attrs[0]).ValidationState;
				if (s != ValidationState.Inherited) return s == ValidationState.Enabled;
			}
			return false;
		}

		private static IEnumerable<MethodInfo> ValidationMethods(Type type, ValidationCategories categories, string customCategory)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
			HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
			foreach (Type t in chain)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object[] attrs = m.GetCustomAttributes(typeof(ValidationMethodAttribute), false);
					// A virtual method invoked by reflection runs its most derived override: call it once.
					if (attrs.Length == 0 || !seen.Add(m.GetBaseDefinition())) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 1 || ps[0].ParameterType != typeof(ValidationContext)) continue;
					ValidationMethodAttribute a = (ValidationMethodAttribute)attrs[0];
					bool matches = customCategory != null ? a.CustomCategory == customCategory : (a.Categories & categories) != 0;
					if (matches) yield return m;
				}
		}
	}
}
