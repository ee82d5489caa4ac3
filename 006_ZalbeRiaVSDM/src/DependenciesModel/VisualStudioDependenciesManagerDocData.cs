/*
 * Keeps a dependency model document in step with the open Visual Studio solution. LoadDocData
 * loads the model, creates model listeners, subscribes to the solution manager's project and
 * configuration events, creates a merge interceptor and enables the cyclic reference rule.
 * UnhookDocument removes those hooks on reload and on close. Load falls back to a model upgrade
 * when deserialization fails, turns a template model into real projects and references, then
 * synchronizes the model from the solution. Solution events feed back into the model inside a
 * store transaction, either by removing one reference or by a full reverse synchronization.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.Repository.Package;
using ZalbeRia.VSDM.DependenciesModel.Listeners;

namespace ZalbeRia.VSDM.DependenciesModel
{
	internal class VisualStudioDependenciesManagerDocData : VisualStudioDependenciesManagerDocDataBase
	{
		private MergeInterceptor _interceptor;
		private ReferenceListener _referenceListener;
		private VSProjectModelListener _projectListener;
		private ISolutionManagerService _solutionManager;

		public VisualStudioDependenciesManagerDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		/// <summary>
		/// Fetched from the store on first access and cached in _solutionManager for every later
		/// read.
		/// </summary>
		private ISolutionManagerService SolutionManager
		{
			get
			{
				if (_solutionManager == null)
				{
					_solutionManager = Store.GetService<ISolutionManagerService>();
				}
				return _solutionManager;
			}
		}

		protected override int LoadDocData(string fileName, bool isReload)
		{
			// On reload the previous listeners and event handlers are detached first, so
			// subscribing again below does not leave the handlers attached twice.
			if (isReload)
			{
				UnhookDocument();
			}
			var result = base.LoadDocData(fileName, isReload);
			// Hooks are attached only after the base load has returned.
			RegisterModelEvents();
			SolutionManager.ProjectChanged += OnProjectChanged;
			SolutionManager.ConfigurationChanged += OnConfigurationChanged;
			_interceptor = new MergeInterceptor(this);
			EnableRules();
			return result;
		}

		protected override void Load(string fileName, bool isReload)
		{
			try
			{
				// Perform DSL deserialization using DSL runtime.
				base.Load(fileName, isReload);
			}
			catch
			{
				// If the first deserialization throws, the component loader gets one chance to
				// upgrade the file. When it reports no upgrade, the original exception is
				// rethrown; otherwise loading is retried once, and a second failure propagates.
				var modelLoader = new ComponentLoader(this.Store);
				if (!modelLoader.UpgradeModelIfNeeded(fileName, null))
				{
					throw;
				}
				base.Load(fileName, isReload);
			}
			
			DependencyModel model = Store.GetDependencyModel();
			if (model != null)
			{
				model.ModelFileName = fileName;
				if (model.Template)
				{
					//The model has been loaded from a template: we should create projects from its elements
					CreateProjectFromTemplate(model);
				}
			}
			// Synchronization with the solution runs only when the solution has a folder node for
			// this model file; with no node it is skipped.
			IHierarchyNode modelNode = SolutionManager.GetModelFolderNode(this.FileName);
			if (modelNode != null)
			{
				SynchronizeModelWithSolution(modelNode, null);
			}
		}

		/// <summary>
		/// Runs in one transaction. It first creates a solution project for each VSProjectElement
		/// that names a template and stores the new project's guid on the element. It then replays
		/// every reference link of each project element through a ReferenceListener. Finally it
		/// clears the template flag, so later loads skip this step.
		/// </summary>
		private void CreateProjectFromTemplate(DependencyModel model)
		{
			using (Transaction transaction = model.Store.TransactionManager.BeginTransaction("Create project from template"))
			{
				//Create the project
				var modelInternalProjects = model.InternalElements;
				modelInternalProjects.ForEach(delegate(InternalElement element)
				{
					VSProjectElement vsProjectElement = element as VSProjectElement;
					if (vsProjectElement != null && !string.IsNullOrEmpty(vsProjectElement.Template))
					{
						string projectName = Path.GetFileNameWithoutExtension(vsProjectElement.Name);
						string solutionItemsFolder = vsProjectElement.SolutionFolder;
						string templateFile = vsProjectElement.Template;
						string defaultNamespace = vsProjectElement.DefaultNamespace;
						// An element without its own namespace gets one built from the model's:
						// model namespace Root and element name Data.csproj give Root.Data.
						if (string.IsNullOrEmpty(defaultNamespace) && !string.IsNullOrEmpty(model.DefaultNamespace))
						{
							defaultNamespace = model.DefaultNamespace + "." + projectName;
						}
						IProjectNode newProject = SolutionManager.CreateProject(solutionItemsFolder, projectName, templateFile, defaultNamespace);
						vsProjectElement.ProjectGuid = newProject.ProjectGuid;
					}
				});

				//Create references between projects
				var referenceHelper = new ReferenceListener(this.Store, SolutionManager);
				// References are replayed only after the loop above has created the projects, so
				// the projects made from the template exist before references between them are
				// added.
				model.InternalElements.ForEach(delegate(InternalElement element)
				{
					VSProjectElement projectElement = element as VSProjectElement;
					if (projectElement != null)
					{
						foreach (var reference in Reference.GetLinksToReferences(projectElement))
						{
							referenceHelper.PerformReferenceAdded(reference);
						}
					}
				});

				model.Template = false;
				transaction.Commit();
			}
		}

		private void EnableRules()
		{
			RuleManager rules = this.Store.RuleManager;
            // Only the cyclic reference add rule is enabled here.
            rules.EnableRule(typeof(ZalbeRia.VSDM.DependenciesModel.Rules.CyclicReferenceAddRule));
		}

		/// <summary>
		/// Returns without changes when the store has no dependency model or no
		/// IDependenciesSynchronizer. deletedProject is passed through to ReverseSolution;
		/// OnProjectChanged passes the removed project only for a Remove event, and every other
		/// caller passes null.
		/// </summary>
		private void SynchronizeModelWithSolution(IHierarchyNode modelNode, IProjectNode deletedProject)
		{
			Guard.ArgumentNotNull(modelNode, "modelNode");
			DependencyModel model = Store.GetDependencyModel();
			if (model == null)
			{
				return;
			}
			IDependenciesSynchronizer synchronizer = this.Store.GetService<IDependenciesSynchronizer>();
			// we can call synchronize from paste command without syncronizer
			if (synchronizer != null)
			{
				IVsUIShell service = this.Store.GetService(typeof(SVsUIShell)) as IVsUIShell;
				if (service != null)
				{
					ErrorHandler.ThrowOnFailure(service.SetWaitCursor());
				}
				DependenciesModelDiagram diagram = PresentationViewsSubject.GetPresentation(model).FirstOrDefault() as DependenciesModelDiagram;
				// Emptiness is captured before ReverseSolution can add shapes; a missing diagram
				// counts as not empty.
				bool emptyDiagram = diagram != null && diagram.NestedChildShapes.Count == 0;

				bool modified = synchronizer.ReverseSolution(model, (IHierarchyNode)modelNode, deletedProject);
				//Mark the model file as dirty
				if (modified)
				{
					// The dirty flag and auto layout are set only when ReverseSolution reports a
					// change.
					SetDocDataDirty(1);
					if (emptyDiagram)
					{
						//Setting autolayout causes shapes positionning,
						//only if the diagram was empty when synchronizing
						diagram.AutoLayout = true;
					}
				}
			}
		}

		private void OnConfigurationChanged(object sender, EventArgs e)
		{
			//Called when the user clicked on the configuration combo list.
			IHierarchyNode modelNode = SolutionManager.GetModelFolderNode(this.FileName);
			if (modelNode == null)
			{
				return;
			}
			SynchronizeModelWithSolution(modelNode, null);
		}

		private void OnProjectChanged(object sender, ProjectChangedEventArg e)
		{
			//Called when the user renames, adds or removes a project from the solution, or adds or removes a reference
			Guard.ArgumentNotNull(e, "e");
			// Events raised while the store is undoing, redoing or rolling back are ignored.
			if (Store.InUndoRedoOrRollback)
			{
				return;
			}
			IHierarchyNode modelNode = SolutionManager.GetModelFolderNode(this.FileName);
			if (modelNode == null)
			{
				// Can happen when model file is opened by a link...
				return;
			}

			// If the model is editing a project from the solution, and the project has been removed from the model file,
			// and a reference is added/removed to that project, there is nothing to do.
			if (!SolutionManager.IsProjectInModelUIHierarchy(this.FileName, e.Project.ProjectGuid))
			{
				// Reached for projects outside the model's UI hierarchy; the event is still
				// handled only if some VSProjectElement carries the project's guid.
				var internalElements = Store.GetDependencyModel().InternalElements;
				if (!internalElements.Exists(elem => elem is VSProjectElement && ((VSProjectElement)elem).ProjectGuid == e.Project.ProjectGuid))
				{
					return;
				}
			}

			// When the changed project is an IProjectNode, a ProjectEventsDisabler keyed by its
			// unique name is held for the whole handler. Otherwise the using statement holds null,
			// which C# accepts without disposing anything.
			using (ProjectEventsDisabler disabler = e.Project is IProjectNode ? new ProjectEventsDisabler(SolutionManager, ((IProjectNode)e.Project).UniqueName) : null)
			{
				DependencyModel model = Store.GetDependencyModel();
				if (model == null)
				{
					return;
				}

				using (Transaction tran = this.Store.TransactionManager.BeginTransaction("Project changed"))
				{
					if (e.Action == EventAction.RemoveReference)
					{
						PerformRemoveReference(e, model);
					}
					else
					{
						// On rename with model namespace Root, a project renamed to Web gets the
						// namespace Root.Web.
						if (e.Action == EventAction.Rename && !string.IsNullOrEmpty(model.DefaultNamespace))
						{
							IProjectNode project = e.Project.CastToProjectNode();
							project.Namespace = model.DefaultNamespace + "." + project.Name;
						}
						SynchronizeModelWithSolution(modelNode, e.Action == EventAction.Remove ? e.Project as IProjectNode : null);
					}
	
					// The transaction is committed only when something changed; otherwise it is
					// disposed uncommitted.
					if (tran.HasPendingChanges)
					{
						tran.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Finds the model element for the project that lost the reference, then the target. For
		/// project references the target is the project looked up by guid in the current solution;
		/// for other references it is an assembly matched by file name and version. The link
		/// between them is deleted only if a solution-scope reference context for the current
		/// configuration accepts it.
		/// </summary>
		private void PerformRemoveReference(ProjectChangedEventArg e, DependencyModel model)
		{
			InternalElement vsproject = model.FindVSProject((IProjectNode)e.Project, false) as InternalElement;
			if (vsproject != null)
			{
				Element refElement = null;
				if (e.ProjectReference.Type == ReferenceType.ProjectReference)
				{
					IProjectNode refProject = _solutionManager.CurrentSolution.GetProject(e.ProjectReference.ReferencedProjectGuid);
					refElement = model.FindVSProject(refProject, true);
				}
				else
				{
					// A full path ending in Lib.dll gives the name Lib.
					string name = Path.GetFileNameWithoutExtension(e.ProjectReference.FullPath);
					refElement = model.FindAssembly(name, e.ProjectReference.Version, true);
				}

				if (refElement != null)
				{
					Reference reference = DependenciesModel.Reference.GetLink(vsproject, refElement);
					if (reference != null)
					{
						var context = new ReferenceContext(this.Store, model, ReferenceScope.Solution, this._solutionManager.ConfigurationName);
						if (context.CheckValidReferenceInContext(reference))
						{
							reference.Delete();
						}
					}
				}
			}
		}

		protected override void OnDocumentClosing(EventArgs e)
		{
			// Hooks are removed before the base closing logic runs.
			UnhookDocument();
			base.OnDocumentClosing(e);
		}

		/// <summary>
		/// Detaches the listeners, solution events and interceptor that LoadDocData attached.
		/// </summary>
		private void UnhookDocument()
		{
			UnregisterModelEvents();
			SolutionManager.ProjectChanged -= OnProjectChanged;
			SolutionManager.ConfigurationChanged -= OnConfigurationChanged;
			// The interceptor is disposed and cleared, so a second unhook leaves it alone.
			if (this._interceptor != null)
			{
				this._interceptor.Dispose();
				this._interceptor = null;
			}
		}
		
		private void RegisterModelEvents()
		{
			// New listeners are created on every load; UnregisterModelEvents disposes them.
			this._referenceListener = new ReferenceListener(this.Store, false);
			this._projectListener = new VSProjectModelListener(this.Store, this.FileName);
		}
		
		private void UnregisterModelEvents()
		{
			// The null checks let this run before any load has registered listeners.
			if (_referenceListener != null)
			{
				this._referenceListener.Dispose();
			}
			if (_projectListener != null)
			{
				this._projectListener.Dispose();
			}
			this._referenceListener = null;
			this._projectListener = null;
		}
	}
}
