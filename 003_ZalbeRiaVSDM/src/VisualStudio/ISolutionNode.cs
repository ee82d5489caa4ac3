using System;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The root node of the Visual Studio solution
    /// </summary>
    public interface ISolutionNode : IHierarchyNode
    {
        /// <summary>
        /// Project of the solution with this guid, null when none
        /// </summary>
        IProjectNode GetProject(Guid projectGuid);

        /// <summary>
        /// Project of the solution with this unique name, null when none
        /// </summary>
        IProjectNode GetProject(string uniqueName);

        /// <summary>
        /// Output file of the project with this guid, null when none
        /// </summary>
        string GetProjectOutputFileName(Guid projectGuid);

        /// <summary>
        /// The "Solution Items" folder, null when the solution has none
        /// </summary>
        IProjectNode FindSolutionItems();

        /// <summary>
        /// True when an item with this file name can be added to the solution
        /// </summary>
        bool CanAddItem(string fileName);

        /// <summary>
        /// Adds a new solution item named <paramref name="name"/> copied from <paramref name="templateFile"/>
        /// </summary>
        IHierarchyNode AddFromTemplate(string templateFile, string name);

        /// <summary>
        /// Adds the file <paramref name="fileName"/> with <paramref name="content"/> as a solution item
        /// </summary>
        IHierarchyNode AddFile(string fileName, string content);
    }
}
