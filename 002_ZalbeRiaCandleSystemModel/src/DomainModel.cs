#pragma warning disable 1591
#pragma warning disable 1570
#pragma warning disable 1587

#region UIWorkflowLayer class

namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// <para>Layer root for a vertically-sliced 'application workflow' layer of model elements. The Scenario elements in this model extension represent a distinct workflow for an application or group of applications.</para>
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.UIWorkflowLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("19a05e14-7dcc-4c88-9762-9e414c61f0ae")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.UIWorkflowLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class UIWorkflowLayer : global::ZalbeRia.Candle.SystemModel.Layer
	{
		#region Constructor, domain class Id

		/// <summary>
		/// UIWorkflowLayer domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x19a05e14, 0x7dcc, 0x4c88, 0x97, 0x62, 0x9e, 0x41, 0x4c, 0x61, 0xf0, 0xae);

		/// <summary>
		/// Initializes a new instance of <see cref="UIWorkflowLayer"/> based on store.
		/// </summary>
		public UIWorkflowLayer(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UIWorkflowLayer"/> based on partition.
		/// </summary>
		public UIWorkflowLayer(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Custom code
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario> Scenarios
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A new collection object is built on every call. It is a live view over the
				// AppWorkflowLayerHasScenarios links where this element plays the Layer role, so
				// adding or removing through it changes those links.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario>(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId);
			}
		}

		/// <summary>
		/// Determines whether the given element can be merged into this one.
		/// </summary>
		/// <param name="rootElement">A possible root element in this graph. The semantics of proto
		///   elements are that we can infer a root element from the data; this need not be specified
		///   explicitly. If the data supports more than one root (<see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" />
		///   has multiple entries) then we can't infer which one is the root at deserialization time.
		///   If this parameter has a value, then there must be at least one entry in the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" /> collection with an equivalent domain class and with the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.MultipleAppearances" /> flag set.</param>
		/// <param name="elementGroupPrototype">An <see cref="T:Microsoft.VisualStudio.Modeling.ElementGroupPrototype" /> that contains a prototype element group to
		///   merge. Note that this is a proto element and a DSL tool should never make changes to the
		///   proto elements; they should only be used as a guide to making changes to real model
		///   elements.</param>
		/// <returns>
		/// <see langword="true" /> if the prototype element can be merged into elements with the
		/// specified root.
		/// </returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is rejected before any check, even when the root would have
			// matched.
			if (elementGroupPrototype == null)
				throw new global::System.ArgumentNullException("elementGroupPrototype");

			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any root whose domain class is Scenario or derives from it is accepted. A null
				// root, or any other class, is left to base.
				if (rootDomainClass.IsDerivedFrom(global::ZalbeRia.Candle.SystemModel.Scenario.DomainClassId))
					return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Takes in an element from a prototype and optionally returns an element that should be a
		///   descendant of the source element, or <see langword="null" />. Called if the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" /> collection has more than one shareable type in it, regardless
		///   of the value of <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.MultipleAppearances" />.
		/// </summary>
		/// <param name="sourceElement">A root element created while merging a prototype.</param>
		/// <param name="elementGroup">The <see cref="T:Microsoft.VisualStudio.Modeling.ElementGroup" /> being constructed to hold all the elements in the
		///   merged prototype.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// A null element is rejected before the type test.
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			// Elements that are not a Scenario go to base unchanged.
			global::ZalbeRia.Candle.SystemModel.Scenario newChildElement0 = sourceElement as global::ZalbeRia.Candle.SystemModel.Scenario;
			if (newChildElement0 != null)
			{
				// Adding to Scenarios creates the AppWorkflowLayerHasScenarios link. The return
				// keeps base from also relating the same element.
				this.Scenarios.Add(newChildElement0);
				return;
			}
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Called when the root element of the prototype being merged in has been removed from the
		///   model due to a call to <see cref="Overload:Microsoft.VisualStudio.Modeling.ElementGroup.Remove" />. After the call has returned
		///   the element will be completely deleted, so this method is the DSL author's last chance
		///   to disconnect this very element from other elements in the model that aren't going to be
		///   removed. Typically this method results in a call to
		///   <see cref="M:Microsoft.VisualStudio.Modeling.ModelElement.Delete" /> on each root element. Note that all
		///   &lt;strong&gt;nested&lt;/strong&gt; child elements will be deleted automatically, so only
		///   &lt;strong&gt;root&lt;/strong&gt; elements should get explicit
		///   <see cref="M:Microsoft.VisualStudio.Modeling.ModelElement.Delete" /> calls here.
		/// </summary>
		/// <param name="sourceElement">A root element created while merging a prototype.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// A null element is rejected before the type test.
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			// Only Scenario elements are unlinked here; anything else is passed to base.
			global::ZalbeRia.Candle.SystemModel.Scenario elementDeleted0 = sourceElement as global::ZalbeRia.Candle.SystemModel.Scenario;
			if (elementDeleted0 != null)
			{
				// Only the links between this layer and the scenario are deleted. Both role ids
				// are passed so the deletion does not spread to the layer or the scenario. The
				// scenario itself is removed by the caller afterwards.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link2 in global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.GetLinks(this, elementDeleted0))
					link2.Delete(new global::System.Guid[]{global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId});
				return;
			}
			base.MergeDisconnect(sourceElement);
		}

		/// <summary>
		/// Gets the level of this layer
		/// </summary>
		public override short Level
		{
			get
			{
				// This is the same constant for every UIWorkflowLayer instance and does not depend
				// on the model's contents.
				return 100;
			}
		}

		/// <summary>
		/// Gets the TypeWithOperations implementations to customize from this layer or its childs
		/// </summary>
		protected override System.Collections.Generic.List<TypeWithOperations> GetImplementations()
		{
			// The list returned by base is appended to in place. It holds the base items first,
			// then the scenarios in link order.
			List<TypeWithOperations> list = base.GetImplementations();
			foreach (var item in this.Scenarios)
				list.Add(item);

			return list;
		}

		/// <summary>
		/// Return service references from the scenarios of this layer and from the layer itself
		/// </summary>
		protected override IEnumerable<ZalbeRia.Candle.SystemModel.Dependencies.ReferenceItem> GetServiceReferences(ZalbeRia.Candle.SystemModel.Dependencies.ReferenceContext context, List<Guid> layers)
		{
			// Lazy iterator: nothing runs, and Scenarios is not read, until the caller enumerates.
			// Scenario references come first, then the layer's own, so callers that take the first
			// match see a scenario's first.
			foreach (var child in this.Scenarios)
			{
				// The same layers list instance is handed to every scenario call and then to base.
				foreach (var item in this.GetServiceReferences(child, context, layers))
				{
					yield return item;
				}
			}
			foreach (var item in base.GetServiceReferences(context, layers))
			{
				yield return item;
			}
		}

		/// <summary>
		/// Generates the code of the scenarios of this layer
		/// </summary>
        protected override bool GenerateChildsCode(GenerationContext context)
        {
            // When this layer is the selected model, the selection is set to Guid.Empty while the
            // scenarios generate, and the finally block sets it back. The finally block runs even
            // when a scenario returns true early or throws.
            var full = context.IsModelSelected(this.Id);
            try
            {
                if (full)
                    context.SelectedElement = Guid.Empty;

                foreach (var child in this.Scenarios)
                {
                    // The first scenario that returns true stops generation. Later scenarios are
                    // skipped and the layer reports true.
                    if (child.GenerateCode(context))
                        return true;
                }
                return false;
            }
            finally
            {
                // This restores this layer's Id, not whatever value SelectedElement held on entry.
                // It runs only when this method cleared the selection.
                if (full)
                    context.SelectedElement = this.Id;
            }
        }

        #endregion Custom code
	}
	#endregion
}
#region Scenario class

namespace ZalbeRia.Candle.SystemModel
{
	using System;

	/// <summary>
	/// <para>Scenario for an application workflow or user task, such as booking a hotel reservation.</para>
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("94c88e9d-3563-49b0-84fe-572ef8f9280e")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.Scenario.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.Scenario.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class Scenario : global::ZalbeRia.Candle.SystemModel.TypeWithOperations
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Scenario domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x94c88e9d, 0x3563, 0x49b0, 0x84, 0xfe, 0x57, 0x2e, 0xf8, 0xf9, 0x28, 0x0e);

		/// <summary>
		/// Initializes a new instance of <see cref="Scenario"/> based on store.
		/// </summary>
		public Scenario(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Scenario"/> based on partition.
		/// </summary>
		public Scenario(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Custom code
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView> Views
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A fresh live collection over the ScenarioHasUIView links, with this element in
				// the Scenario role.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView>(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId);
			}
		}
		public virtual global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer Layer
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Yields null when no layer link exists, or when the linked element is not a
				// UIWorkflowLayer.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId) as global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Sets the AppWorkflowLayerHasScenarios link from the Scenario side, so the
				// scenario also appears in that layer's Scenarios collection.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId, value);
			}
		}
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract> Contracts
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A fresh live collection over the ScenarioUsesContracts links, with this element
				// in the Scenario role.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract>(this, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ScenarioDomainRoleId);
			}
		}
		/// <summary>
		/// Determines whether the given element can be merged into this one.
		/// </summary>
		/// <param name="rootElement">A possible root element in this graph. The semantics of proto
		///   elements are that we can infer a root element from the data; this need not be specified
		///   explicitly. If the data supports more than one root (<see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" />
		///   has multiple entries) then we can't infer which one is the root at deserialization time.
		///   If this parameter has a value, then there must be at least one entry in the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" /> collection with an equivalent domain class and with the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.MultipleAppearances" /> flag set.</param>
		/// <param name="elementGroupPrototype">An <see cref="T:Microsoft.VisualStudio.Modeling.ElementGroupPrototype" /> that contains a prototype element group to
		///   merge. Note that this is a proto element and a DSL tool should never make changes to the
		///   proto elements; they should only be used as a guide to making changes to real model
		///   elements.</param>
		/// <returns>
		/// <see langword="true" /> if the prototype element can be merged into elements with the
		/// specified root.
		/// </returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
				throw new global::System.ArgumentNullException("elementGroupPrototype");

			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Accepts UIView and any class derived from it. Other roots, and a null root, fall
				// through to base.
				if (rootDomainClass.IsDerivedFrom(global::ZalbeRia.Candle.SystemModel.UIView.DomainClassId))
					return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Takes in an element from a prototype and optionally returns an element that should be a
		///   descendant of the source element, or <see langword="null" />. Called if the
		///   <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.Roots" /> collection has more than one shareable type in it, regardless
		///   of the value of <see cref="P:Microsoft.VisualStudio.Modeling.ElementGroupPrototype.MultipleAppearances" />.
		/// </summary>
		/// <param name="sourceElement">A root element created while merging a prototype.</param>
		/// <param name="elementGroup">The <see cref="T:Microsoft.VisualStudio.Modeling.ElementGroup" /> being constructed to hold all the elements in the
		///   merged prototype.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			global::ZalbeRia.Candle.SystemModel.UIView newChildElement0 = sourceElement as global::ZalbeRia.Candle.SystemModel.UIView;
			if (newChildElement0 != null)
			{
				// Adding to Views creates the ScenarioHasUIView link. The return keeps base from
				// relating the element a second time.
				this.Views.Add(newChildElement0);
				return;
			}
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Called when the root element of the prototype being merged in has been removed from the
		///   model due to a call to <see cref="Overload:Microsoft.VisualStudio.Modeling.ElementGroup.Remove" />. After the call has returned
		///   the element will be completely deleted, so this method is the DSL author's last chance
		///   to disconnect this very element from other elements in the model that aren't going to be
		///   removed. Typically this method results in a call to
		///   <see cref="M:Microsoft.VisualStudio.Modeling.ModelElement.Delete" /> on each root element. Note that all
		///   &lt;strong&gt;nested&lt;/strong&gt; child elements will be deleted automatically, so only
		///   &lt;strong&gt;root&lt;/strong&gt; elements should get explicit
		///   <see cref="M:Microsoft.VisualStudio.Modeling.ModelElement.Delete" /> calls here.
		/// </summary>
		/// <param name="sourceElement">A root element created while merging a prototype.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
				throw new global::System.ArgumentNullException("sourceElement");

			// Non-UIView elements are handed to base unchanged.
			global::ZalbeRia.Candle.SystemModel.UIView elementDeleted0 = sourceElement as global::ZalbeRia.Candle.SystemModel.UIView;
			if (elementDeleted0 != null)
			{
				// Both role ids are passed so that deleting the link leaves this scenario and the
				// view in place. Only the links joining these two elements are removed.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link2 in global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.GetLinks(this, elementDeleted0))
					link2.Delete(new global::System.Guid[]{global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId});
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		/// <summary>
		/// Returns the owner of the strategies, which is the owner of the layer's strategies
		/// </summary>
		public override global::ZalbeRia.Candle.SystemModel.CandleElement StrategiesOwner
		{
			get
			{
				// Requires the scenario to be linked to a UIWorkflowLayer. Layer comes from an
				// "as" cast and is null when no link exists, so this dereference throws
				// NullReferenceException.
				return this.Layer.StrategiesOwner;
			}
		}

		/// <summary>
		/// Get the ICustomizableElement Owner that implements Customization-settings on a ModelTree
		/// </summary>
		public override ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner
		{
			get
			{
				// Returns null when the scenario has no AppWorkflowLayerHasScenarios link, or when
				// the linked element is not a UIWorkflowLayer.
				return this.Layer;
			}
		}

		internal override bool GenerateCode(GenerationContext context)
		{
			// If the scenario's own generation reports true, its views are not generated at all.
			if (base.GenerateCode(context))
				return true;

			// Same pattern as the layer: clear the selection while the views generate, then set it
			// back to this scenario's Id in the finally block. This runs only after base
			// generation returned false.
			var full = context.IsModelSelected(this.Id);
			try
			{
				if (full)
					context.SelectedElement = Guid.Empty;

				foreach (var child in this.Views)
				{
					// The first view that returns true ends the loop, and the remaining views are
					// skipped.
					if (child.GenerateCode(context))
						return true;
				}
				return false;
            }
            finally
            {
                if (full)
                    context.SelectedElement = this.Id;
            }
        }

        /// <summary>
        /// Initialize elements created via an ElementFactory after the factory has finished.
        /// </summary>
        protected override void MergeConfigure(Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
        {
            base.MergeConfigure(elementGroup);
        }
		#endregion Custom code
	}
	#endregion
}
#pragma warning restore 1591
#pragma warning restore 1570
#pragma warning restore 1587
