/*
 * Creates diagram shapes for newly added model elements when a transaction commits at top level.
 * ElementAdded picks the model element that should host the new shape and passes both to
 * Diagram.FixUpDiagram. Ports are hosted by their external component, and most other element kinds
 * by their DependencyModel. Links are hosted by the element behind the nearest diagram or swimlane
 * that contains both end shapes. Every registration starts disabled, so nothing fires until the
 * rule is enabled on the store's rule manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel {
	/// <summary>
	/// The two link types, SubModelReference and Reference, are registered with priority 300100,
	/// while the element types use 300020.
	/// </summary>
	[RuleOn(typeof(VSWebSiteElement), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalComponentPort), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(SubModelReference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Reference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(VSProjectElement), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Installer), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(SubModel), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(AssemblyElement), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ArtifactElement), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	internal sealed class FixUpDiagram : AddRule {
		/// <summary>
		/// A port's shape is hosted inside its external component's shape rather than directly on
		/// the model's diagram.
		/// </summary>
		private ModelElement GetParentForExternalComponentPort(ExternalComponentPort externalComponentPort) {
			return externalComponentPort.ExternalComponent;
		}

		/// <summary>
		/// Her diagram fixupu yapar.
		/// </summary>
		/// <param name="e">The <see cref="ElementAddedEventArgs"/> containing the event data.</param>
		public override void ElementAdded(ElementAddedEventArgs e) {
			if (e == null) {
				throw new ArgumentNullException("e");
			}
			ModelElement modelElement = e.ModelElement;
			// Another rule in the same transaction may have removed the element before this rule
			// runs at commit.
			if (modelElement.IsDeleted) {
				return; // Element added but later removed before we process
			}
			
			ModelElement parent;
			// Branches are tested in order and the first match wins. A type that passes more than
			// one test takes the earlier branch.
			if (modelElement is ElementLink) {
				parent = GetParentForRelationship((ElementLink)modelElement);
			}
			else if (modelElement is SubModel)
			{
				parent = GetParentForSubModel((SubModel)modelElement);
			}
			else if (modelElement is ExternalComponent)
			{
				parent = GetParentForExternalComponent((ExternalComponent)modelElement);
			}
			else if (modelElement is VSProjectElement)
			{
				parent = GetParentForVSProjectElement((VSProjectElement)modelElement);
			}
			else if (modelElement is AssemblyElement)
			{
				parent = GetParentForAssemblyElement((AssemblyElement)modelElement);
			}
			else if (modelElement is ArtifactElement)
			{
				parent = GetParentForArtifactElement((ArtifactElement)modelElement);
			}
			else if (modelElement is Installer)
			{
				parent = GetParentForInstaller((Installer)modelElement);
			}
			else if (modelElement is ExternalComponentPort)
			{
				parent = GetParentForExternalComponentPort((ExternalComponentPort)modelElement);
			}
			else
			{ 
				// Element types with no branch here get no parent, so
				// no shape is created for them.
				parent = null;
			}

			// A null parent means no host could be found, such as a link whose ends have no shapes
			// yet, so no shape is created.
			if (parent != null)
			{
				Diagram.FixUpDiagram(parent, modelElement);
			}
		}

		/// <summary>
		/// Each GetParentFor helper returns root.DependencyModel. The null check only passes null
		/// on, so an element with no DependencyModel gets no shape.
		/// </summary>
		public static DependencyModel GetParentForVSProjectElement(InternalElement root)
		{
			DependencyModel dpm = root.DependencyModel;

			if(dpm == null)
			{ 
				return null;
			}

			return dpm;
		}

		public static DependencyModel GetParentForAssemblyElement(InternalElement root)
		{
			DependencyModel dpm = root.DependencyModel;

			if (dpm == null)
			{
				return null;
			}

			return dpm;
		}

		public static DependencyModel GetParentForInstaller(Installer root)
		{
			DependencyModel dpm = root.DependencyModel;

			if (dpm == null)
			{
				return null;
			}

			return dpm;
		}

		public static DependencyModel GetParentForSubModel(ExternalElement root)
		{
			DependencyModel dpm = root.DependencyModel;

			if(dpm == null)
			{ 
				return null;
			}

			return dpm;
		}

		public static DependencyModel GetParentForExternalComponent(ExternalElement root)
		{
			DependencyModel dpm = root.DependencyModel;

			if (dpm == null)
			{
				return null;
			}

			return dpm;
		}		

		public static DependencyModel GetParentForArtifactElement(ExternalElement root)
		{
			DependencyModel dpm = root.DependencyModel;

			if (dpm == null)
			{
				return null;
			}

			return dpm;
		}

		/// <summary>
		/// The link is placed under a shape that contains both ends. The method finds a shape for
		/// each end and climbs to their lowest common parent. From there it rises to the nearest
		/// Diagram or SwimlaneShape and returns that shape's model element.
		/// </summary>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			Debug.Assert(elementLink != null);
			ReadOnlyCollection<ModelElement> endsCollection = elementLink.LinkedElements;
			// Links with any other number of ends fall through and return null.
			if (endsCollection.Count == 2)
			{
				ShapeElement firstShape = endsCollection[0] as ShapeElement;
				ShapeElement secondShape = endsCollection[1] as ShapeElement;
				if (firstShape == null)
				{
					// When an end is not itself a shape, the first ShapeElement among its
					// presentations stands in for it. An end with no shape leaves the variable
					// null, and the method returns null.
					LinkedElementCollection<PresentationElement> presentationObjects = PresentationViewsSubject.GetPresentation(endsCollection[0]);
					foreach (PresentationElement presentationObject in presentationObjects)
					{
						ShapeElement shapePresentation = presentationObject as ShapeElement;
						if (shapePresentation != null)
						{
							firstShape = shapePresentation;
							break;
						}
					}
				}
				if (secondShape == null)
				{
					LinkedElementCollection<PresentationElement> presentationObjects = PresentationViewsSubject.GetPresentation(endsCollection[1]);
					foreach (PresentationElement presentationObject in presentationObjects)
					{
						ShapeElement shapePresentation = presentationObject as ShapeElement;
						if (shapePresentation != null)
						{
							secondShape = shapePresentation;
							break;
						}
					}
				}
				if (firstShape != null && secondShape != null)
				{
					ShapeElement topShape = firstShape.ParentShape;
					ShapeElement comparedToShape = secondShape.ParentShape;
					// Find the lowest common parent of the two shapes
					while (topShape != comparedToShape && topShape != null)
					{
						bool foundCommonParent = false;
						ShapeElement tempComparisonShape = comparedToShape;
						while (tempComparisonShape != null)
						{
							if (topShape == tempComparisonShape)
							{
								foundCommonParent = true;
								break;
							}
							tempComparisonShape = tempComparisonShape.ParentShape;
						}
						if (foundCommonParent)
						{
							break;
						}
						topShape = topShape.ParentShape;
					}

					// Keep walking up until we find a Diagram or a swimlane
					while (topShape != null && 
						!(topShape is Diagram) && 
						!(topShape is SwimlaneShape))
					{
						topShape = topShape.ParentShape;
					}

					return topShape.ModelElement;
				}
			}

			// Not something we are interested in hooking since it is not on our diagram.
			return null;
		}
	}
}
