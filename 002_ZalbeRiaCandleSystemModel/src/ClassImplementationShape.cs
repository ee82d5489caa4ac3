using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Drawing.Drawing2D;
using System.Reflection;
using ZalbeRia.Candle.SystemModel.Properties;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalbeRia.Candle.SystemModel.Strategies;

namespace ZalbeRia.Candle.SystemModel
{
    // !!! THIS IS A CUSTOM TYPE !!! This type is a special implementation of ClassImplementationShape with custom initialization of appearance
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassImplementationShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.ClassImplementationShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    [DomainObjectId("57efc17b-2c10-4fe9-8d50-90d72c3b3588")]
    public class ClassImplementationShape : CompartmentShape
    {
        /// <summary>
        /// ClassImplementationShape domain class Id.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid("57efc17b-2c10-4fe9-8d50-90d72c3b3588");

        private static StyleSet classStyleSet;
        private static IList<ShapeField> shapeFields;
        private static IList<Decorator> decorators;
        private static CompartmentDescription[] compartmentDescriptions;
        private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="store">Store where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public ClassImplementationShape(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="partition">Partition where new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public ClassImplementationShape(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
            // The shape starts collapsed only when it is newly created. While a diagram is being
            // loaded, the expanded state comes from the file, and setting it here would overwrite
            // what the user saved.
            if (!Store.TransactionManager.CurrentTransaction.IsSerializing)
            {
                // A collapsed shape shows only its header until the user expands it, so a newly
                // dropped class stays compact.
                IsExpanded = false;
            }
        }
        #endregion

        #region Styles/Resources
        /// <summary>
        /// Returns the <see cref="StyleSet"/> associated with
        /// the <see cref="ClassImplementation"/> Domain Class.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                // The style set is static and created lazily on first access, so
                // InitializeResources runs once per type. All instances share the pen, brush and
                // font set up there.
                if (classStyleSet == null)
                {
                    classStyleSet = this.CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }
        #endregion

        #region ShapeFields
        /// <summary>
        /// Returns the initialized list of ShapeFields.
        /// </summary>
        public override System.Collections.Generic.IList<ShapeField> ShapeFields
        {
            get
            {
                // Shape fields are built once and shared by every ClassImplementationShape.
                // InitializeShapeFields therefore runs only for the first instance that asks.
                if (ClassImplementationShape.shapeFields == null)
                {
                    ClassImplementationShape.shapeFields = base.CreateShapeFields();
                }
                return ClassImplementationShape.shapeFields;
            }
        }
        #endregion

        #region Decorators
        public static event EventHandler DecoratorsInitialized;
        /// <summary>
        /// Returns the initialized list of Decorators.
        /// </summary>
        public override System.Collections.Generic.IList<Decorator> Decorators
        {
            get
            {
                // Decorators are created once per type and shared by every instance.
                // DecoratorsInitialized is raised only on that first creation, so a handler added
                // afterwards never sees it.
                if (ClassImplementationShape.decorators == null)
                {
                    ClassImplementationShape.decorators = base.CreateDecorators();
                    // The handler is called with the instance that first asked for the decorators,
                    // not with this class.
                    if (DecoratorsInitialized != null)
                    {
                        DecoratorsInitialized(this, System.EventArgs.Empty);
                    }
                }
                return ClassImplementationShape.decorators;
            }
        }
        /// <summary>
        /// Finds the specified Decorator.
        /// </summary>
        public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindClassImplementationShapeDecorator(string decoratorName)
        {
            // Before any instance has read Decorators, the cache is empty and no decorator can be
            // found, so null is returned.
            if (ClassImplementationShape.decorators == null)
            {
                return null;
            }
            return FindDecorator(ClassImplementationShape.decorators, decoratorName);
        }
        #endregion

        #region Initialize Shape settings

        /// <summary>
        /// Initialize is called when a shape is instantiated from the toolbox or otherwise.  This override insures that decorators are placed
        /// correctly when the shape is created but not yet nested within other shapes.
        /// </summary>
        public override void OnInitialize()
        {
            // Call base for general shape initialization
            base.OnInitialize();
            // Configure host locations when shapes are created from toolbox
            foreach (Decorator decorator in this.Decorators)
            {
                // Only decorators that live on a separate host shape need a host configured. Inner
                // decorators such as the text and icon are drawn by this shape itself.
                if (decorator.RequiresHost)
                {
                    decorator.ConfigureHostShape(this);
                }
            }
        }

        /// <summary>
        /// Gets the default size of the shape, in meters.
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                // The default size is 1.5 by 0.3 units, a wide, short bar sized for a single
                // header line while the shape is collapsed.
                return new SizeD(1.5, .3);
            }
        }

        /// <summary>
        /// Initialize shared brushes, pens, etc.
        /// </summary>
        /// <param name="classStyleSet">A StyleSet containing standard resources that the ClassShape
        /// class will use.</param>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            base.InitializeResources(classStyleSet);
            PenSettings outlinePenSettings = new PenSettings();
            // The outline width is in diagram units, which are inches here; 0.015 makes a thin
            // outline.
            outlinePenSettings.Width = (float).015;
            classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePenSettings);
            
            BrushSettings backgroundBrushSettings = new BrushSettings();
            backgroundBrushSettings.Color = Color.FromKnownColor(System.Drawing.KnownColor.SteelBlue);
            classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrushSettings);

            FontSettings fontSettings = new FontSettings();
            fontSettings.Style = FontStyle.Bold;
            // A font size of 1/9 of a diagram unit gives about 0.11 inch of text height.
            fontSettings.Size = 1 / 9F;
            // The font is registered under the id "ShapeTextBold8". TextDecorator1 looks it up by
            // that same id, so both strings must stay identical.
            classStyleSet.AddFont(new StyleSetResourceId(string.Empty, "ShapeTextBold8"), DiagramFonts.ShapeText, fontSettings);
        }
        #endregion


        /// <summary>
        /// Returns true if this shape has a background gradient painted over its background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Returns the gradient mode of this shape's background gradient. Only applies if HasBackgroundGradient returns true.
        /// </summary>
        public override LinearGradientMode BackgroundGradientMode
        {
            get
            {
                return LinearGradientMode.Horizontal;
            }
        }
        
        /// <summary>
        /// Returns the Geometry for this shape, this describes the shape.
        /// </summary>
        public override ShapeGeometry ShapeGeometry
        {
            get
            {
                return ShapeGeometries.RoundedRectangle;
            }
        }

        /// <summary>
        /// Add any ShapeFields and Decorators that are used to modify the shape.
        /// </summary>
        /// <param name="shapeFields">Collection of ShapeFields used to create Decorators.</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);

            TextField textDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TextDecorator1");
            // Assign ResourceName for DefaultText from GetString("ClassImplementationShapeTextDecorator1DefaultText")
            textDecorator1.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("ClassImplementationShapeTextDecorator1DefaultText");
            textDecorator1.DefaultFocusable = true;
            textDecorator1.DefaultAutoSize = true;
            // The one-line and one-character minimums stop the auto-sized text from collapsing to
            // nothing when the name is empty.
            textDecorator1.AnchoringBehavior.MinimumHeightInLines = 1;
            textDecorator1.AnchoringBehavior.MinimumWidthInCharacters = 1;
            textDecorator1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
            // This id must match the font added in InitializeResources. An unmatched id falls back
            // to whatever the style set resolves for it, and the bold styling is lost.
            textDecorator1.DefaultFontId = new StyleSetResourceId(String.Empty, "ShapeTextBold8");
            shapeFields.Add(textDecorator1);

            ImageField iconDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
            // Assign ResourceName for DefaultImage from ImageHelper.GetImage(GetObject("ClassImplementationShapeIconDecorator1DefaultImage"))
            iconDecorator1.DefaultImage = Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetObject("ClassImplementationShapeIconDecorator1DefaultImage"));
            shapeFields.Add(iconDecorator1);
        }

        /// <summary>
        /// Assign where each Decorator is located on the shape.
        /// </summary>
        /// <param name="shapeFields">The collection of ShapeFields used in constructing Decorators.</param>
        /// <param name="decorators">The Decorator collection that will get the newly created Decorators.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);

            // Fields are looked up by the names given in InitializeShapeFields, so renaming a
            // field there requires the same change here.
            ShapeField textDecorator1ShapeField = ShapeElement.FindShapeField(shapeFields, "TextDecorator1");
            global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator textDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textDecorator1ShapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopCenter, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
            decorators.Add(textDecorator1);

            ShapeField iconDecorator1ShapeField = ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
            global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator iconDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(iconDecorator1ShapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
            decorators.Add(iconDecorator1);
        }

        /// <summary>
        /// Performs decorator repositioning
        /// </summary>
        public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
        {
            base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
            // Decorators hosted outside the shape are repositioned only on the first fixup pass.
            // Later passes run after the bounds have settled.
            if (iteration == 0)
            {
                foreach (Decorator decorator in this.Decorators)
                {
                    if (decorator.RequiresHost)
                    {
                        decorator.RepositionHostShape(decorator.GetHostShape(this));
                    }
                }
            }
        }

        #region Compartment settings
        /// <summary>
        /// Gets a value that indicates whether the shape displays its header compartment when it is collapsed. For a collapsed shape, the default implementation is to display the header compartment
        /// only if the shape contains no properties and list compartments, or all of the compartments are displayed, regardless of whether the shape is collapsed.
        /// </summary>
        public override bool IsSingleCompartmentHeaderVisible
        {
            get
            {
                // The header is always shown, even when the shape is collapsed, so the name and
                // icon remain visible.
                return true;
            }
        }
        /// <summary>
        /// Returns the complete set of compartments covered by this shape.
        /// </summary>
        public override CompartmentDescription[] GetCompartmentDescriptions()
        {
            // The result is cached in a static field, so every ClassImplementationShape shares one
            // array. Changing the array changes the compartments of all instances.
            if (compartmentDescriptions == null)
            {
                CompartmentDescription[] baseValue = base.GetCompartmentDescriptions();
                int baseValueLength = 0;
                if (baseValue != null)
                {
                    baseValueLength = baseValue.Length;
                }
                // The copy is typed as ElementListCompartmentDescription[], so CopyTo throws if
                // the base ever returns a description that is not a list compartment. With no base
                // descriptions the result is an empty array rather than null.
                compartmentDescriptions = new ElementListCompartmentDescription[baseValueLength];
                if (baseValue != null)
                {
                    baseValue.CopyTo(compartmentDescriptions, 0);
                }
            }
            return compartmentDescriptions;
        }
        /// <summary>
        /// Obtains an array of compartment mappings for the specified MEL type.
        /// </summary>
        /// <param name="melType">MEL type for which to obtain the mapping of assigned properties to individual compartments. If this shape subclass is associated with multiple MEL types, specify the <see cref="ModelElement"/> subclass representing the MEL type for which to return the mapping. If this shape subclass is associated with a single MEL type, setting this value to <c>null</c> reduces processing overhead because it avoids an unnecessary <see cref="ModelElement"/> subclass determination.</param>
        /// <returns>Returns the set of compartment mappings for the specified <paramref name="melType"/>, or for the MEL type that the shape subclass is associated with if <paramref name="melType"/> is <c>null</c>.</returns>
        protected override CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
        {
            // The documentation allows null here, but this override rejects it. Callers must
            // always pass the element type.
            if (melType == null)
            {
                throw new global::System.ArgumentNullException("melType");
            }
            // The table is built once and holds only the ClassImplementation entry. Its value is a
            // copy of the base mappings, so the base array is never exposed.
            if (compartmentMappings == null)
            {
                compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();
                CompartmentMapping[] baseValue;
                int baseValueLength;
                CompartmentMapping[] myValue;
                baseValue = base.GetCompartmentMappings(typeof(global::ZalbeRia.Candle.SystemModel.ClassImplementation));
                baseValueLength = 0;
                if (baseValue != null)
                {
                    baseValueLength = baseValue.Length;
                }
                myValue = new CompartmentMapping[baseValueLength];
                if (baseValue != null)
                {
                    baseValue.CopyTo(myValue, 0);
                }
                compartmentMappings.Add(typeof(global::ZalbeRia.Candle.SystemModel.ClassImplementation), myValue);
            }
            CompartmentMapping[] value;
            if (compartmentMappings.TryGetValue(melType, out value))
            {
                return value;
            }
            // When there is no exact key, the most derived registered type that melType inherits
            // from wins. For a subclass of ClassImplementation that gives the ClassImplementation
            // mappings, and a type with no registered ancestor gets an empty array.
            global::System.Type bestMatch = null;
            foreach (global::System.Type type in compartmentMappings.Keys)
            {
                if (type.IsAssignableFrom(melType))
                {
                    // A candidate replaces the current match only if it is the same type or
                    // derives from it, so the narrowest ancestor is kept.
                    if (bestMatch == null || bestMatch.IsAssignableFrom(type))
                    {
                        bestMatch = type;
                    }
                }
            }
            if (bestMatch != null)
            {
                return compartmentMappings[bestMatch];
            }
            return new CompartmentMapping[] {
            };
        }
        #endregion

        #region Behavior
        /// <summary>
        /// The shape has no shadow.
        /// </summary>
        public override bool HasShadow
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Child shapes may enlarge this shape.
        /// </summary>
        public override bool AllowsChildrenToResizeParent
        {
            get
            {
                // Nested child shapes may grow this shape. ResizeToContent then fits it back to
                // its content.
                return true;
            }
        }

        /// <summary>
        /// A left click with the Alt key pressed starts a reference connection.
        /// </summary>
        public override MouseAction GetPotentialMouseAction(MouseButtons mouseButtons, PointD point, DiagramHitTestInfo hitTestInfo)
        {
            MouseAction action = base.GetPotentialMouseAction(mouseButtons, point, hitTestInfo);
            // Alt with a left click replaces the base action whatever was hit. The diagram is cast
            // to ComponentModelDiagram, so this shape must only appear on that diagram type.
            if (mouseButtons == MouseButtons.Left && Utils.IsKeyPressed(Keys.Alt))
            {
                return ((ComponentModelDiagram)Diagram).ReferenceConnectAction;
            }
            return action;
        }

        /// <summary>
        /// Brings the shape to the front when it is expanded.
        /// </summary>
        protected override void SetIsExpandedValue(bool newValue)
        {
            // ParentShape is used without a null check, so expanding only works for a shape that
            // is nested under a parent shape.
            if (newValue && !Store.InUndoRedoOrRollback)
            {
                // Moving this shape to the last position among its parent's nested children makes
                // it draw above its siblings, so the expanded compartments are not hidden under
                // neighbouring shapes. This step is skipped during undo, redo and rollback because
                // the store is replaying recorded changes then, and a new Move would add to that
                // replay.
                ParentShape.NestedChildShapes.Move(this, ParentShape.NestedChildShapes.Count - 1);
            }
            base.SetIsExpandedValue(newValue);
        }

        /// <summary>
        /// Shift + double click resizes the shape to its content, otherwise the code is shown.
        /// </summary>
        public override void OnDoubleClick(DiagramPointEventArgs e)
        {
            // Shift chooses between the two behaviours. Resizing happens inside its own
            // transaction because shape bounds can only change inside one, and opening the code is
            // skipped on that path.
            base.OnDoubleClick(e);
            if (Utils.IsKeyPressed(Keys.Shift))
            {
                using (Transaction transaction = Store.TransactionManager.BeginTransaction("Adjust size"))
                {
                    ShapeHelper.ResizeToContent(this);
                    transaction.Commit();
                }
                return;
            }

            // Opening the code needs a ClassImplementation. For any other underlying element the
            // double-click does nothing beyond the base behaviour.
            ClassImplementation clazz = ModelElement as ClassImplementation;
            if (clazz != null)
            {
                Mapper.Instance.ShowCode(clazz.Id, clazz.Name, null);
            }
        }

        /// <summary>
        /// Resizes the shape to its content once inserted.
        /// </summary>
        public override void OnShapeInserted()
        {
            base.OnShapeInserted();
            // During undo, redo or rollback the inserted shape already comes back with its
            // recorded bounds, and starting a transaction then would interfere with the replay.
            if (!Store.InUndoRedoOrRollback)
            {
                using (Transaction transaction = Store.TransactionManager.BeginTransaction("Adjust size"))
                {
                    ShapeHelper.ResizeToContent(this);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Arranges the nested shapes.
        /// </summary>
        public void ArrangeShapes()
        {
            // This opens no transaction of its own, so the caller must already be inside one.
            ShapeHelper.ResizeToContent(this);
        }
        #endregion
	}
}
