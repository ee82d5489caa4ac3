namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
	using Microsoft.VisualStudio.Modeling;
	using System;
	
    /// <summary>
    /// Prevent the creation of a Cycle
    /// </summary>
	[RuleOn(typeof(Reference), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CyclicReferenceAddRule : AddRule
	{
		/// <summary>
		/// Called when a Reference ElementLink has been added
		/// throw an exception if the target creates a cycle
		/// </summary>
		/// <param name="e">ElementAdded event arg</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
            // Non-Reference elements and references not linking two projects pass through
            // unchecked.
            Reference reference = e.ModelElement as Reference;
            if (reference != null)
            {
                // Throwing inside the commit-time rule rejects the whole transaction, so the
                // cyclic reference is never stored.
                if (reference.ReferenceTarget is VSProjectElement && reference.ReferenceSource is VSProjectElement &&
                    IsReferenceInCycle(reference.ReferenceSource as VSProjectElement, reference.ReferenceTarget as VSProjectElement))
                    throw new InvalidOperationException(Properties.Resources.cicularReference);
            }
			base.ElementAdded(e);
		}

	    /// <summary>
	    /// Walks the target's references depth first and reports a cycle when any reachable project
	    /// has the source's name; projects are matched by Name, not identity.
	    /// </summary>
	    public static bool IsReferenceInCycle(VSProjectElement source, VSProjectElement project)
	    {
	        foreach (Element element in project.References)
	        {
	            var pe = element as VSProjectElement;
	            if (pe != null)
	            {
	                if (pe.Name == source.Name)
	                    return true;
	                else
	                {
	                    // No visited set is kept, so a cycle already present below the target
	                    // would make this recurse without end.
	                    if (IsReferenceInCycle(source, pe))
                            return true;
	                }
	            }
	        }
	        return false;
	    }
	}
}
