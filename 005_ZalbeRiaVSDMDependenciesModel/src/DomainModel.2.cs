namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;

	/// <summary>
	/// DomainClass VSWebSiteElement
	/// </summary>
	[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSWebSiteElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSWebSiteElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("581ca578-8329-4d7a-ba43-4a229fcc96fd")]
	public class VSWebSiteElement : VSProjectElement
	{
		/// <summary>
		/// VSWebSiteElement domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x581ca578, 0x8329, 0x4d7a, 0xba, 0x43, 0x4a, 0x22, 0x9f, 0xcc, 0x96, 0xfd);
		#region Constructor, domain class and domain properties
		/// <summary>
		/// VSWebSiteElement domain class constructor.
        /// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public VSWebSiteElement(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// VSWebSiteElement domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public VSWebSiteElement(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		/// <summary>
		/// Override for abstract method that provides the inheritance implementation for overriding DisplayName property.
		/// </summary>
		internal override string GetDisplayNameValue()
		{
			// The name is split on the directory separator with empty entries dropped, so a
			// trailing separator is ignored. For example "C:\Sites\Shop\" gives "C:", "Sites",
			// "Shop", and the display name is "Shop".
			string[] levels = Name.Split(new char[] { System.IO.Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			if (levels.Length > 0)
				return levels[levels.Length - 1];
			// A name that is empty or made only of separators leaves no entries, so the display
			// name is empty.
			return string.Empty;
		}
	}

	/// <summary>
	/// DomainClass Installer
	/// </summary>
	[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("959397e2-bc1f-4713-934d-2aff59e1b481")]
	[ValidationState(ValidationState.Enabled)]
	public class Installer: Element, IInstaller
	{
		/// <summary>
		/// Installer domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x959397e2, 0xbc1f, 0x4713, 0x93, 0x4d, 0x2a, 0xff, 0x59, 0xe1, 0xb4, 0x81);
		#region Constructor, domain class and domain properties
		/// <summary>
		/// Installer domain class constructor.
  /// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Installer(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// Installer domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Installer(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#region DomainProperty Command handling
		/// <summary>
		/// CommandDomainPropertyId, CommandDomainPropertyId, is the id of Command property in DomainClass Installer.
		/// </summary>
		public static readonly Guid CommandDomainPropertyId = new Guid(0x95f91b69, 0x81bc, 0x4761, 0x87, 0x1f, 0xcc, 0x4e, 0xae, 0x94, 0x80, 0xe9);
		/// <summary>
		/// Storage for Command.
		/// </summary>
		private string commandPropertyStorage = string.Empty;
		/// <summary>
		/// Provides access to the Command<see cref="string">property</see>.
		/// </summary>
		[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer/Command.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer/Command.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("95f91b69-81bc-4761-871f-cc4eae9480e9")]
		public string Command
		{
			[DebuggerStepThrough]
			get
			{
				return this.commandPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// The value is set through the handler so the store raises change events.
				// Assigning the storage field directly would bypass them.
				CommandPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// CommandPropertyHandler domain property handler.
		/// </summary>
		internal sealed class CommandPropertyHandler : DomainPropertyValueHandler<Installer, string>
		{
			/// <summary>
			/// Initializes a static instance of the <see cref="CommandPropertyHandler"/> class.
			/// </summary>
			private CommandPropertyHandler()
			{
			}


			/// <summary>
			/// Gets the Id of the associated property.
			/// </summary>
			/// <value>The associated property Id.</value>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return CommandDomainPropertyId; }
			}

			/// <summary>
			/// Handles getting the property value.
			/// </summary>
			/// <param name="element">The element to get the property value for.</param>
			/// <returns>Value of the associated property.</returns>
			public sealed override string GetValue(Installer element) 
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.commandPropertyStorage;
			} 

			/// <summary>
			/// Handles setting the property value.
			/// </summary>
			/// <param name="element">The element over which to set the property value.</param>
			/// <param name="newValue">The new value to set.</param>
			public sealed override void SetValue(Installer element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Events are raised only when the value actually differs, so setting the same
				// value twice is a no-op.
				if (newValue != oldValue)
				{
					// ValueChanging fires before the field is written and ValueChanged after it,
					// so observers see the old value first and then the new one.
					this.ValueChanging(element, oldValue, newValue);
					// This is the only place the command storage is written after construction.
					element.commandPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Instance of the handler to use.
			/// </summary>
			public readonly static CommandPropertyHandler Instance = new CommandPropertyHandler();
		}
		#endregion
		#region DomainProperty Description handling
		/// <summary>
		/// DescriptionDomainPropertyId, DescriptionDomainPropertyId, is the id of Description property in DomainClass Installer.
		/// </summary>
		public static readonly Guid DescriptionDomainPropertyId = new Guid(0x7d9d21e, 0xaf36, 0x4659, 0xba, 0xd5, 0x83, 0x78, 0xf6, 0x7d, 0x76, 0x65);
		/// <summary>
		/// Storage for Description.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		[DomainObjectId("07d9d21e-af36-4659-bad5-8378f67d7665")]
		[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer/Description.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer/Description.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DescriptionPropertyHandler domain property handler.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : DomainPropertyValueHandler<Installer, string>
		{
			/// <summary>
			/// Initializes a static instance of the <see cref="DescriptionPropertyHandler"/> class.
			/// </summary>
			private DescriptionPropertyHandler()
			{
			}


			/// <summary>
			/// Gets the Id of the associated property.
			/// </summary>
			/// <value>The associated property Id.</value>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DescriptionDomainPropertyId; }
			}

			/// <summary>
			/// Handles getting the property value.
			/// </summary>
			/// <param name="element">The element to get the property value for.</param>
			/// <returns>Value of the associated property.</returns>
			public sealed override string GetValue(Installer element) 
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.descriptionPropertyStorage;
			} 

			/// <summary>
			/// Handles setting the property value.
			/// </summary>
			/// <param name="element">The element over which to set the property value.</param>
			/// <param name="newValue">The new value to set.</param>
			public sealed override void SetValue(Installer element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Equal values raise no events, so setting the same description again is a no-op.
				if (newValue != oldValue)
				{
					// The changing notification comes before the write and the changed
					// notification after it, matching the other handlers.
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Instance of the handler to use.
			/// </summary>
			public readonly static DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}
		#endregion
		#region DomainProperty Condition handling
		/// <summary>
		/// ConditionDomainPropertyId, ConditionDomainPropertyId, is the id of Condition property in DomainClass Installer.
		/// </summary>
		public static readonly Guid ConditionDomainPropertyId = new Guid(0xadec2871, 0xa5c5, 0x492f, 0xa8, 0x92, 0x77, 0x32, 0x8d, 0x30, 0xa5, 0x8a);
		/// <summary>
		/// Storage for Condition.
		/// </summary>
		private string conditionPropertyStorage = string.Empty;
		[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer/Condition.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("adec2871-a5c5-492f-a892-77328d30a58a")]
		[Editor(typeof(ConditionEditor), typeof(UITypeEditor))]
		[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer/Condition.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string Condition
		{
			[DebuggerStepThrough]
			get
			{
				return this.conditionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				ConditionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// ConditionPropertyHandler domain property handler.
		/// </summary>
		internal sealed class ConditionPropertyHandler : DomainPropertyValueHandler<Installer, string>
		{
			/// <summary>
			/// Initializes a static instance of the <see cref="ConditionPropertyHandler"/> class.
			/// </summary>
			private ConditionPropertyHandler()
			{
			}


			/// <summary>
			/// Gets the Id of the associated property.
			/// </summary>
			/// <value>The associated property Id.</value>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return ConditionDomainPropertyId; }
			}

			/// <summary>
			/// Handles getting the property value.
			/// </summary>
			/// <param name="element">The element to get the property value for.</param>
			/// <returns>Value of the associated property.</returns>
			public sealed override string GetValue(Installer element) 
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.conditionPropertyStorage;
			} 

			/// <summary>
			/// Handles setting the property value.
			/// </summary>
			/// <param name="element">The element over which to set the property value.</param>
			/// <param name="newValue">The new value to set.</param>
			public sealed override void SetValue(Installer element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Equal values raise no events. Strings are compared by content, so an identical
				// string leaves the condition untouched.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// The stored condition is read directly by IsInstalled, so a change here
					// affects the next installed check.
					element.conditionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Instance of the handler to use.
			/// </summary>
			public readonly static ConditionPropertyHandler Instance = new ConditionPropertyHandler();
		}
		#endregion
		#region DomainProperty Arguments handling
		/// <summary>
		/// ArgumentsDomainPropertyId, ArgumentsDomainPropertyId, is the id of Arguments property in DomainClass Installer.
		/// </summary>
		public static readonly Guid ArgumentsDomainPropertyId = new Guid(0x38169d66, 0x8344, 0x41f3, 0x9e, 0xd9, 0x3f, 0x9c, 0x71, 0xc, 0x29, 0x6e);
		/// <summary>
		/// Storage for Arguments.
		/// </summary>
		private string argumentsPropertyStorage = string.Empty;
		[DomainObjectId("38169d66-8344-41f3-9ed9-3f9c710c296e")]
		[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer/Arguments.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer/Arguments.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string Arguments
		{
			[DebuggerStepThrough]
			get
			{
				return this.argumentsPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				ArgumentsPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// ArgumentsPropertyHandler domain property handler.
		/// </summary>
		internal sealed class ArgumentsPropertyHandler : DomainPropertyValueHandler<Installer, string>
		{
			/// <summary>
			/// Initializes a static instance of the <see cref="ArgumentsPropertyHandler"/> class.
			/// </summary>
			private ArgumentsPropertyHandler()
			{
			}


			/// <summary>
			/// Gets the Id of the associated property.
			/// </summary>
			/// <value>The associated property Id.</value>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return ArgumentsDomainPropertyId; }
			}

			/// <summary>
			/// Handles getting the property value.
			/// </summary>
			/// <param name="element">The element to get the property value for.</param>
			/// <returns>Value of the associated property.</returns>
			public sealed override string GetValue(Installer element) 
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.argumentsPropertyStorage;
			} 

			/// <summary>
			/// Handles setting the property value.
			/// </summary>
			/// <param name="element">The element over which to set the property value.</param>
			/// <param name="newValue">The new value to set.</param>
			public sealed override void SetValue(Installer element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Equal values raise no events, so the arguments are written only on a real
				// change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// These arguments are passed unchanged to the setup process started by
					// Install.
					element.argumentsPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Instance of the handler to use.
			/// </summary>
			public readonly static ArgumentsPropertyHandler Instance = new ArgumentsPropertyHandler();
		}
		#endregion
		#region DomainProperty Order handling
		/// <summary>
		/// OrderDomainPropertyId, OrderDomainPropertyId, is the id of Order property in DomainClass Installer.
		/// </summary>
		public static readonly Guid OrderDomainPropertyId = new Guid(0x77d8da8c, 0xff8, 0x4326, 0xa5, 0x3b, 0x3a, 0x5c, 0xb7, 0x9d, 0x47, 0x59);
		/// <summary>
		/// Storage for Order.
		/// </summary>
		private short orderPropertyStorage;
		/// <summary>
		/// Order is a short and defaults to 0 when never set.
		/// </summary>
		[DomainObjectId("77d8da8c-0ff8-4326-a53b-3a5cb79d4759")]
		[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.Installer/Order.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.Installer/Order.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public short Order
		{
			[DebuggerStepThrough]
			get
			{
				return this.orderPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				OrderPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// OrderPropertyHandler domain property handler.
		/// </summary>
		internal sealed class OrderPropertyHandler : DomainPropertyValueHandler<Installer, short>
		{
			/// <summary>
			/// Initializes a static instance of the <see cref="OrderPropertyHandler"/> class.
			/// </summary>
			private OrderPropertyHandler()
			{
			}


			/// <summary>
			/// Gets the Id of the associated property.
			/// </summary>
			/// <value>The associated property Id.</value>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return OrderDomainPropertyId; }
			}

			/// <summary>
			/// Handles getting the property value.
			/// </summary>
			/// <param name="element">The element to get the property value for.</param>
			/// <returns>Value of the associated property.</returns>
			public sealed override short GetValue(Installer element) 
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.orderPropertyStorage;
			} 

			/// <summary>
			/// Handles setting the property value.
			/// </summary>
			/// <param name="element">The element over which to set the property value.</param>
			/// <param name="newValue">The new value to set.</param>
			public sealed override void SetValue(Installer element, short newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				short oldValue = this.GetValue(element);
				// The short values are compared by value, so only a real change raises events.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.orderPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Instance of the handler to use.
			/// </summary>
			public readonly static OrderPropertyHandler Instance = new OrderPropertyHandler();
		}
		#endregion
		#endregion

		#region DomainRelationship ModelHasInstallers targeting Installer(s)
		/// <summary>
		/// Targets the single DependencyModelHasInstaller relationship.
		/// </summary>
		public virtual global::ZalbeRia.VSDM.DependenciesModel.DependencyModel DependencyModel
		{
			[DebuggerStepThrough]
			get
			{
				// Returns null when no DependencyModelHasInstaller link exists for this installer.
				return DomainRoleInfo.GetLinkedElement(this, DependencyModelHasInstaller.InstallerDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.DependencyModel;
			}
			[DebuggerStepThrough]
			set
			{
				// Setting this links the installer to the given model through the installer role;
				// it has at most one model.
				DomainRoleInfo.SetLinkedElement(this, DependencyModelHasInstaller.InstallerDomainRoleId, value);
			}
		}
		#endregion
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu)]
		private void ValidateIsUnique(ValidationContext context)
        {
		}
		/// <summary>
		/// Checks the existance of source or target links to this Installer.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu)]
		private void ValidateMustBeReferenced(ValidationContext context)
        {
			// Warns when no Reference link points at this installer, since an unreferenced
			// installer is never reached from the model.
			if (0 == Reference.GetLinksToReferencedBy(this).Count)
                DslValidationUtility.ReportViolation(context, DslViolationId.W1009ElementIsNotReferenced, this, this.DisplayName);
		}
		/// <summary>
		/// Checks if the command ressource exist
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu)]
		private void ValidateUnicity(ValidationContext context)
        {
			// A null or empty Command is reported as an invalid file name. A null value is shown
			// as "<null>" in the message.
			if (string.IsNullOrEmpty(this.Command))
				DslValidationUtility.ReportViolation(context, DslViolationId.E1007InvalidFileName, this, this.Command ?? "<null>");
			else
			{
				/* if the command is a full URI file must exist */
				try
				{
					// The Uri constructor throws on a relative path or malformed text. The catch
					// below then reports E1007, so only absolute references get past this point.
					Uri uri = new Uri(this.Command);
					// File existence is checked only for file URIs. Other schemes such as http
					// pass this validation without any check.
					if(uri.IsFile)
						if(!File.Exists(this.Command))
							DslValidationUtility.ReportViolation(context, DslViolationId.E1008IncorrectFileLocation, this, this.Command);
				}
				catch
				{
					// Any failure while parsing or probing the command is reported as an invalid
					// file name rather than thrown to the validation framework.
					DslValidationUtility.ReportViolation(context, DslViolationId.E1007InvalidFileName, this, this.Command);
				}
			}
		}
        #region archive
        /// <summary>
        /// True only when a non-empty Condition evaluates to true. Every other outcome, including
        /// an evaluation error, counts as not installed.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                // With no condition there is nothing to test, so the prerequisite is treated as
                // missing.
                if (string.IsNullOrEmpty(this.Condition))
                    return false;
                try
                {
                    // ConditionExecutor evaluates the Condition text. Any exception it throws is
                    // logged below and turns into false.
                    global::ZalbeRia.VSDM.Utilities.ConditionExecutor ce = new global::ZalbeRia.VSDM.Utilities.ConditionExecutor(this.Condition);
                    return ce.CheckCondition();
                }
                catch (Exception exc)
                {
                    // The logger is an optional store service. Without it, a failed check returns
                    // false silently.
                    ILogger loggerService = this.Store.GetService(typeof(ILogger)) as ILogger;
                    if (null != loggerService)
                        loggerService.LogEventException(string.Format("Check install condition error for {0}", this.DependencyModel.Name), exc);
                }
                return false;
            }
        }
        #endregion archive

        /// <summary>
		/// Open the Command url ressource
		/// </summary>
        public bool Install()
        {
            try
            {
                // A relative or malformed Command throws here. The exception is logged by the
                // outer catch and the method returns false.
                Uri commandUri = new Uri(this.Command);
                // The scheme is compared ignoring case, so "HTTP" and "http" are both handled
                // here.
                if (StringExtension.CompareEqualsIgnoreCase(commandUri.Scheme, "http"))
                {
                    // Navigation goes through the shell service when it is registered. This branch
                    // still returns false, because true is returned only when a setup process is
                    // started.
                    IVSShelUtilities vsShelUtilities = this.Store.GetService(typeof(IVSShelUtilities)) as IVSShelUtilities;
                    if (null != vsShelUtilities)
                        vsShelUtilities.NavigateToUrl(this.Command);
                }
                else if (commandUri.IsFile)
                {
                    // Only the file name of the Command is kept. The setup file is looked up next
                    // to the dependency model file in the repository, not at the path written in
                    // Command. For example, "C:\Kits\setup.exe" becomes "setup.exe" in the model's
                    // folder.
                    string commandFile = Path.GetFileName(this.Command);

                    ZalbeRia.VSDM.Repository.IRepositoryService repositoryService = this.Store.GetService(typeof(ZalbeRia.VSDM.Repository.IRepositoryService)) as ZalbeRia.VSDM.Repository.IRepositoryService;
                    if (null != repositoryService)
                    {
                        // The model file is located by its Id and Version, and its folder is used
                        // both for the lookup and as the working directory.
                        string dependencyModelPath = Path.GetDirectoryName(repositoryService.GetPhysicalFileName(this.DependencyModel.Id, this.DependencyModel.Version));
                        string localPathFile = Path.Combine(dependencyModelPath, commandFile);
                        // If the local copy is missing, the method falls through to return false
                        // without logging anything.
                        if (File.Exists(localPathFile))
                        {
                            Process installerProcess = new Process();
                            string localArguments = this.Arguments;
                            ProcessStartInfo processInstance = new ProcessStartInfo(localPathFile, localArguments);
                            processInstance.CreateNoWindow = false;
                            // The process starts in the model's folder, so relative paths in
                            // Arguments resolve against that folder.
                            processInstance.WorkingDirectory = dependencyModelPath;
                            installerProcess.StartInfo = processInstance;
                            // Start does not wait for the process to exit, so true means the setup
                            // was launched, not that it completed.
                            installerProcess.Start();
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ILogger loggerService = this.Store.GetService(typeof(ILogger)) as ILogger;
                if (null != loggerService)
                    loggerService.LogEventException(string.Format("Installation error for {0}", this.DependencyModel.Name), exc);
            }
            // Reached for any scheme other than http or file, for http after navigating, and after
            // any logged failure.
            return false;
        }

		/// <summary>
		/// Returns the last characters of the command as display name.
		/// </summary>
		internal string GetDisplayNameValue()
		{
			// Only the last 20 characters of the command are shown. A 35-character command shows
			// its characters 15 to 34. Math.Max clamps the start to 0, so a shorter command is
			// shown whole.
			if (!string.IsNullOrEmpty(this.Command))
				return this.Command.Substring(Math.Max(0, this.Command.Length - 20));
			// A null or empty command is shown with this placeholder instead of an empty label.
			return "<no file>";
		}
	}

	/// <summary>
	/// DomainClass SubModel
	/// </summary>
	[DslDesign::DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SubModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DslDesign::DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SubModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("8b0009d9-6d9f-4d55-9afc-fd9459b952dc")]
	public class SubModel : ExternalComponent
	{
		/// <summary>
		/// SubModel domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x8b0009d9, 0x6d9f, 0x4d55, 0x9a, 0xfc, 0xfd, 0x94, 0x59, 0xb9, 0x52, 0xdc);
		#region Constructor, domain class and domain properties
		/// <summary>
		/// SubModel domain class constructor.
        /// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public SubModel(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// SubModel domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public SubModel(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region DomainRelationship SubModelReference sources and targets
		/// <summary>
		/// Gets a collection of <see cref="SubModel"> SubModel</see> elements targeting this element through <see cref="global::ZalbeRia.VSDM.DependenciesModel.SubModelReference">SubModelReference</see> relationships.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel> Source
		{
			[DebuggerStepThrough]
			get
			{
				// A new collection object is built on each get, but it is a live view of the
				// current SubModelReference links.
				return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel>(this, global::ZalbeRia.VSDM.DependenciesModel.SubModelReference.SourceSubModelDomainRoleId);
			}
		}
		/// <summary>
		/// Gets a collection of <see cref="SubModel"> SubModel</see> elements referenced by this element through <see cref="global::ZalbeRia.VSDM.DependenciesModel.SubModelReference">SubModelReference</see> relationships.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel> Target
		{
			[DebuggerStepThrough]
			get
			{
				// This is the mirror of Source: it lists the sub-models this element references
				// rather than those referencing it.
				return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel>(this, global::ZalbeRia.VSDM.DependenciesModel.SubModelReference.TargetSubModelDomainRoleId);
			}
		}
		#endregion
	}
}
