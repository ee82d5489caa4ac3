namespace ZalbeRia.VSDM.DependenciesModel
{
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System;
	using Microsoft.VisualStudio.Modeling;
	using System.Collections.ObjectModel;
	
	/// <summary>
	/// Fires at top-level commit and starts disabled, so it has no effect until enabled.
	/// </summary>
	[RuleOn(typeof(Reference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(SubModelReference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule {
	
		/// <summary>
		/// Called when one of the elements participating in forward role (source element)
		/// has been changed, for instance a new element has been assigned as a new source.
		/// Connect/Disconnect Connectors, as well as associated text, colors, etc.
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			// Reports a null argument instead of failing later.
			if(e==null)
			{
				throw(new ArgumentNullException("e"));
			}

			// Find links representing ridge in models.
			ReadOnlyCollection<PresentationViewsSubject> presentationElements = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			foreach (PresentationViewsSubject ridPresentationElement in presentationElements)
			{
				BinaryLinkShape connection = ridPresentationElement.Presentation as BinaryLinkShape;
				if (connection != null)
				{
					// If we found ridge shape for the model element participating in changed role - we need to update
					DependenciesModelDiagram diagram = connection.Diagram as DependenciesModelDiagram;
					// Diagram can be null. If the element is created and parented under the model, a link is created
					// with a null diagram. In this case, we don't have to synchronize the link.
					if (diagram != null)
					{
						// A null new role player means the link lost an end, so its connector is
						// deleted.
						if (e.NewRolePlayer != null)
						{
						 NodeShape newSource;
						 NodeShape newTarget;
						 diagram.GetSourceAndTargetForConnector(connection, out newSource, out newTarget);
						 // When either end no longer has a shape on this diagram, the connector
						 // cannot be drawn and is deleted.
						 if (newSource != null && newTarget != null)
						 {
						 	// Ends are assigned only when they differ, to avoid needless changes
						 	// in the transaction.
						 	if (!((object) newSource).Equals((object) connection.FromShape))
								connection.FromShape = newSource;
						 	if (!object.Equals((object) connection.ToShape, (object) newTarget))
						 		connection.ToShape = newTarget;
						 }
						 else
						 {
						 	// We remove the connection, the element created for the visualization is no more present
						 	connection.Delete();
						 }
						}
						else
						{
						 	// We remove the connection, the element created for the visualization is no more present
						 	connection.Delete();
						}
					}
					
				}
			}
		}
	}

}
