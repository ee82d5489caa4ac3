using System;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// Stops the reference events of a project while it is alive (using block)
    /// </summary>
    public sealed class ProjectEventsDisabler : IDisposable
    {
        private ISolutionManagerService _solutionManager;

        /// <summary>
        /// Disables the reference events of <paramref name="projectUniqueName"/> ("*" for every project)
        /// </summary>
        public ProjectEventsDisabler(ISolutionManagerService solutionManager, string projectUniqueName)
        {
            Guard.ArgumentNotNull(solutionManager, "solutionManager");
            _solutionManager = solutionManager;
            _solutionManager.DisableReferenceEventsOnProject(projectUniqueName);
        }

        /// <summary>
        /// Enables the reference events again
        /// </summary>
        public void Dispose()
        {
            if (_solutionManager != null)
            {
                _solutionManager.EnableReferenceEventsOnProject();
                _solutionManager = null;
            }
        }
    }
}
