namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.TextTemplating;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
	using Path = System.IO.Path;
    /// <summary>
    /// Domain model 'ZalbeRia.VSDM.DependenciesModel' domain specific language.
    /// </summary>
	public partial class VisualStudioDependenciesManagerDomainModel
	{
		#region Domain model Id

		/// <summary>
		/// The unique value representing the VisualStudioDependenciesManager domain model
		/// </summary>
		public static readonly Guid DomainModelId = new Guid(0x3584bf8d, 0x5fc4, 0x4e8f, 0x8c, 0x94, 0x75, 0xb8, 0x4a, 0x4d, 0xa9, 0xd2);
		#endregion

		#region Domain model reflection
		/// <summary>
		/// Returns a list of types extended by this domain model.
		/// </summary>
		/// <returns>Array of extended types.</returns>
		protected override System.Type[] GetCustomDomainModelTypes()
		{
			// Each type listed here is added to the domain model's types, so its rule attributes
			// are registered with the store. A rule class left out of this list never fires.
			return new Type[]
			{
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.CyclicReferenceAddRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.AutolayoutDiagramChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.ExternalComponentVersionChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.ComponentKindChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.ExternalComponentHasPortsAddRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.InternalsVisibleToChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.ExternalComponentShapeChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.ReferenceLinkAddRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.NameElementChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.PublicationRootChangeRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.PublicationRootAddRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.PublicationRootDeleteRule),
				typeof (global::ZalbeRia.VSDM.DependenciesModel.Rules.InternalElementDeleteRule),
			};
		}

		#endregion
	}
}
namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// ChangeRule: typeof(DependenciesModelDiagram), FireTime=TimeToFire.Inline
	/// </summary>
	[RuleOn(typeof(DependenciesModelDiagram), FireTime = TimeToFire.Inline, Priority = 65535)]
	internal partial class AutolayoutDiagramChangeRule : ChangeRule
	{
		/// <summary>
		/// Apply auto-layout
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// This is an inline rule because we want to change the diagram automatically when properties change.
			if(e.DomainProperty.Id == DependenciesModelDiagram.AutoLayoutDomainPropertyId)
			{
				// The unbox assumes AutoLayout is a bool property; the check on the property id
				// above keeps any other property's value from reaching this cast.
				if (! (bool)e.NewValue)
				{
					// A change to false, including the reset at the end of this method, does no
					// layout work.
					return; // Handle transition to 'true' only
				}
				// The rule is registered only for DependenciesModelDiagram, so ModelElement is
				// expected to be that type here.
				DependenciesModelDiagram model = e.ModelElement as DependenciesModelDiagram;
				// Only the diagram's top-level nested shapes are passed in, so shapes nested
				// inside other shapes are not laid out directly by this call.
				model.AutoLayoutShapeElements(model.NestedChildShapes);

				// Update UI according to new shape locations
				if (model.ActiveDiagramView != null)
				{
					// Clearing the selection drops selection handles drawn at the shapes' old
					// positions, so the view matches the new layout.
					model.ActiveDiagramView.Selection.Clear();
				}

				// Resetting AutoLayout to false makes the property act as a one-shot trigger: each
				// later set to true lays out again. The reset itself fires this rule with false,
				// which the early return ignores, so the rule does not loop.
				model.AutoLayout = false;
			}
		}
	}
}
