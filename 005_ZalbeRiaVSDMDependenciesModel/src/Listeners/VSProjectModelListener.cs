/*
 * Keeps the Visual Studio solution in step with VSProjectElement instances in a modeling store.
 * The constructor registers added, deleted and property-changed handlers on that domain class, and
 * Dispose removes them. Handlers act only when the store's dependency model is a solution and the
 * current transaction is not serializing. During undo, an element that comes back re-adds its
 * project file under the model's folder node and takes the new project GUID. A deleted element
 * removes its project only when that project is in this model's UI hierarchy, and handler errors
 * go to the store's logger if one exists.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM.DependenciesModel.Listeners
{
	internal class VSProjectModelListener : IDisposable
	{
		private string _docDataFileName;
		private Store _store;
		private ISolutionManagerService _solutionManager;

		public VSProjectModelListener(Store store, string docDataFileName) {
			Guard.ArgumentNotNull(store, "store");
			Guard.ArgumentNotNullOrEmptyString(docDataFileName, "docdataFileName");
			_store = store;
			_docDataFileName = docDataFileName;
			// Resolved once here, and both add and delete handlers use it for every lookup.
			_solutionManager = _store.GetService<ISolutionManagerService>();
			var domainClass = _store.DomainDataDirectory.FindDomainClass(typeof(VSProjectElement));
			_store.EventManagerDirectory.ElementPropertyChanged.Add(domainClass, new EventHandler<ElementPropertyChangedEventArgs>(PropertyChangedHandler));
			_store.EventManagerDirectory.ElementDeleted.Add(domainClass, new EventHandler<ElementDeletedEventArgs>(ProjectDeletedHandler));
			_store.EventManagerDirectory.ElementAdded.Add(domainClass, new EventHandler<ElementAddedEventArgs>(ProjectAddeddHandler));
		}

		private static void PropertyChangedHandler(object sender, ElementPropertyChangedEventArgs e){
			if (!IsContextValid(e.ModelElement))
				return;
		}

		private void ProjectAddeddHandler(object sender, ElementAddedEventArgs e){
			if (!IsContextValid(e.ModelElement))
				return;
			try {
				var vsproject = e.ModelElement as VSProjectElement;
				IProjectNode project = _solutionManager.CurrentSolution.GetProject(vsproject.ProjectGuid);
				// A project already found by GUID needs no re-adding.
				if (project != null) //already added
					return;
				// Only an undo with a known project file name re-adds anything, since
				// AddExistingProject needs that path.
				if (e.ModelElement.Store.InUndo && !string.IsNullOrEmpty(vsproject.ProjectFileName)) {
					IProjectNode modelFolderNode = _solutionManager.GetModelFolderNode(_docDataFileName);
					IProjectNode projectNode = modelFolderNode.AddExistingProject(vsproject.ProjectFileName);
					// Storing the new GUID lets a later delete outside undo find the project with
					// GetProject.
					vsproject.ProjectGuid = projectNode.ProjectGuid;
				}
			} catch (Exception ex) {
				var logger = e.ModelElement.Store.GetService<ILogger>();
				if (logger != null)
					logger.LogEventException("Add project in solution error", ex);
			}
		}

		internal static bool IsContextValid(ModelElement mel){
			var model = mel.Store.GetDependencyModel();
			// A null current transaction counts as not serializing.
			bool isSerializing = mel.Store.TransactionManager.CurrentTransaction != null && mel.Store.TransactionManager.CurrentTransaction.IsSerializing;
			if (model.Kind == ComponentKind.Solution && !isSerializing)
				return true;
			return false;
		}


		private void ProjectDeletedHandler(object sender, ElementDeletedEventArgs e){
			if (!IsContextValid(e.ModelElement))
				return;
			try {
				var vsproject = e.ModelElement as VSProjectElement;
				IHierarchyNode project = null;
				if (vsproject.Store.InUndoRedoOrRollback) {
					//we still search because is not allways in undo that project is deleted
					project = ((IHierarchyNode)_solutionManager.CurrentSolution).RecursiveFindByPath(vsproject.ProjectFileName);
				}else
					project = _solutionManager.CurrentSolution.GetProject(vsproject.ProjectGuid);
				if (project == null)
					return;
				// Projects outside this model's UI hierarchy are left in the solution.
				if (!_solutionManager.IsProjectInModelUIHierarchy(_docDataFileName, project.CastToProjectNode().ProjectGuid))
					return;
				var projectNode = project.CastToProjectNode();
				// The removal runs inside a ProjectEventsDisabler scope keyed by the project's
				// unique name, which ends with the using statement.
				using (new ProjectEventsDisabler(_solutionManager, projectNode.UniqueName))
				projectNode.Remove();
			} catch (Exception ex) {
				var logger = e.ModelElement.Store.GetService<ILogger>();
				if (logger != null)
					logger.LogEventException("Delete project in solution error", ex);
			}
		}

		~VSProjectModelListener(){
			Dispose(false);
		}

		/// <summary>
		/// Only the disposing path unsubscribes, so the finalizer's call touches no store.
		/// </summary>
		public void Dispose(bool disposing){
			if (disposing) {
				var domainClass = _store.DomainDataDirectory.FindDomainClass(typeof(VSProjectElement));
				// Removes the handlers added in the constructor, looked up on the same domain
				// class.
				_store.EventManagerDirectory.ElementPropertyChanged.Remove(domainClass, new EventHandler<ElementPropertyChangedEventArgs>(PropertyChangedHandler));
				_store.EventManagerDirectory.ElementDeleted.Remove(domainClass, new EventHandler<ElementDeletedEventArgs>(ProjectDeletedHandler));
				_store.EventManagerDirectory.ElementAdded.Remove(domainClass, new EventHandler<ElementAddedEventArgs>(ProjectAddeddHandler));
			}
		}
		#region IDisposable implementation
		public void Dispose(){
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
