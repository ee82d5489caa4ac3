/*
 * Defines an abstract model element with two string properties, Name and Comment. Each is held in
 * a private field that starts as an empty string. Getters read the field directly. Setters instead
 * route through a per-property handler singleton, which writes the field and raises the before and
 * after change calls only when the value actually differs. On merge, Comment is reset to empty. A
 * validation method that runs on save and custom validation logs an error when Name is null or
 * empty.
 */
namespace ZalbeRia.Candle.SystemModel
{

	#region NamedElement class

	/// <summary>
	/// Represents a named model element.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("3b443c54-50c8-4461-b73c-62d3e49c9194")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.NamedElement.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.NamedElement.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::System.CLSCompliant(true)]
	public abstract class NamedElement : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// NamedElement domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x3b443c54, 0x50c8, 0x4461, 0xb7, 0x3c, 0x62, 0xd3, 0xe4, 0x9c, 0x91, 0x94);

		/// <summary>
		/// NamedElement domain property Id for Name.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xfbb44a41, 0x78e1, 0x4e00, 0x99, 0x1c, 0x41, 0xe7, 0x27, 0xd6, 0x49, 0xad);

		/// <summary>
		/// NamedElement domain property Id for Comment.
		/// </summary>
		public static readonly global::System.Guid CommentDomainPropertyId = new global::System.Guid(0x39a9315f, 0x87bf, 0x4e32, 0xb1, 0xb0, 0xf1, 0x65, 0x0e, 0x6b, 0x30, 0x61);

		/// <summary>
		/// Initializes a new instance of <see cref="NamedElement"/>.
		/// </summary>
		/// <param name="partition">Partition where instance will be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		protected NamedElement(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the value of Name domain property.
		/// 
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fbb44a41-78e1-4e00-991c-41e727d649ad")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.NamedElement/Name.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.NamedElement/Name.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.ElementName(typeof(global::ZalbeRia.Candle.SystemModel.NameProvider.SpecificNameProvider))]
		public global::System.String Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field directly, so reading never involves the handler or raises any
				// notification.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assignment goes through the shared handler rather than writing
				// namePropertyStorage, so ValueChanging and ValueChanged are raised; writing the
				// field here instead would change the value silently.
				NamedElement.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of Comment domain property.
		/// 
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("39a9315f-87bf-4e32-b1b0-f1650e6b3061")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.NamedElement/Comment.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.NamedElement/Comment.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Editor(typeof(global::System.ComponentModel.Design.MultilineStringEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
		public global::System.String Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.commentPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamedElement.CommentPropertyHandler.Instance.SetValue(this, value);
			}
		}

		#endregion
		#region Property storage

		/// <summary>
		/// Storage for Name domain property.
		/// </summary>
		private global::System.String namePropertyStorage = string.Empty;

		/// <summary>
		/// Storage for Comment domain property.
		/// </summary>
		private global::System.String commentPropertyStorage = string.Empty;

		#endregion
		#region Property handlers

		/// <summary>
		/// Only the Instance field below can create this handler, because its constructor is
		/// private, so every Name assignment on every element shares one handler object.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<NamedElement, global::System.String>
		{

			private NamePropertyHandler()
				: base()
			{
			}

			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NamedElement.NameDomainPropertyId; }
			}

			public sealed override global::System.String GetValue(NamedElement element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Returns the backing field unchanged, which may be null if null was assigned
				// through SetValue.
				return element.namePropertyStorage;
			}

			public sealed override void SetValue(NamedElement element, global::System.String newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The old value is read through GetValue rather than the field, so the null check
				// above guards both paths.
				global::System.String oldValue = GetValue(element);
				// String inequality compares contents, so assigning an equal string raises
				// nothing: with Name "Order", setting "Order" again skips all three steps. Null
				// and empty count as different, so setting null over the initial empty string does
				// raise a change.
				if (newValue != oldValue)
				{
					// The steps run in a fixed order: ValueChanging sees the field still holding
					// the old value, the field is written, then ValueChanged runs. For "Order" to
					// "Invoice", both calls receive ("Order", "Invoice").
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Created once when the class is initialized and used by the Name setter.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}

		/// <summary>
		/// Follows the same pattern as NamePropertyHandler, but for the Comment field: a private
		/// constructor, a single Instance, and change calls only on a real difference.
		/// </summary>
		internal sealed class CommentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<NamedElement, global::System.String>
		{

			private CommentPropertyHandler()
				: base()
			{
			}

			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NamedElement.CommentDomainPropertyId; }
			}

			public sealed override global::System.String GetValue(NamedElement element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Returns commentPropertyStorage as stored, including null if null was assigned.
				return element.commentPropertyStorage;
			}

			public sealed override void SetValue(NamedElement element, global::System.String newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.String oldValue = GetValue(element);
				// Equal strings are skipped, so re-assigning the same comment raises no
				// ValueChanging or ValueChanged.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.commentPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Created once when the class is initialized and used by the Comment setter.
			/// </summary>
			public static readonly CommentPropertyHandler Instance = new CommentPropertyHandler();
		}

		#endregion
		#region MergeConfigure method

		/// <summary>
		/// MergeConfigure method.
		/// </summary>
		protected override void MergeConfigure(global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// The base merge configuration runs first, and the comment is cleared only after it
			// completes.
			base.MergeConfigure(elementGroup);
			// Assigning through the property rather than the field sends the reset through
			// CommentPropertyHandler. If the comment is already empty, the inequality check skips
			// the change calls entirely.
			Comment = string.Empty;
		}
		#endregion
		#region Validate method

		/// <summary>
		/// ValidateNameNotNull method.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(
			global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save |
			global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Custom)]
		protected void ValidateNameNotNull(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			try
			{
				// IsNullOrEmpty rejects only null and "", so a whitespace-only name such as " "
				// passes this check without an error.
				if (global::System.String.IsNullOrEmpty(this.Name))
				{
					// The error is attached to this element under the code "InvalidName1", which
					// is reused in the catch block so both outcomes report under one code.
					context.LogError("Name required.", "InvalidName1", this);
				}
			}
			catch (global::System.Exception ex)
			{
				// Any exception raised while reading Name is logged with its message under the
				// same code, so validation records an error instead of letting the exception
				// propagate to the caller.
				context.LogError(ex.Message, "InvalidName1", this);
			}
		}
		#endregion
	}

	#endregion
}
