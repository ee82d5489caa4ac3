/*
 * Rebuilds a dependency model from the Visual Studio solution tree. ReverseSolution walks the
 * project nodes under the root inside one store transaction and calls ReverseProject to create or
 * update project elements and their reference links. ReverseProject strikes each element it finds
 * off a snapshot list, and DeleteUnusedElements deletes whatever is left before subcomponents are
 * merged and the transaction is committed. Package models only have the links between their
 * submodels recalculated. TRACE is defined so the Trace.WriteLine calls are compiled in; _running
 * blocks re-entrant runs, and _currentRootNode is shared with IsProjectInModelHierarchy.
 */
#define TRACE

namespace ZalbeRia.VSDM.DependenciesModel
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Reflection;

  using ZalbeRia.VSDM.Utilities;
  using ZalbeRia.VSDM.VisualStudio;

  using Microsoft.VisualStudio.Modeling;

  /// <summary>Syncronize the Dependencies model from the application (projects on the Visual Studio solution)</summary>
  public sealed class DependenciesSynchronizer : IDependenciesSynchronizer
  {
    private string _configurationName;

    /// <summary>
    /// Root of the hierarchy currently being reversed; ReverseSolution sets it before any project
    /// is processed, and IsProjectInModelHierarchy reads it, so that check only makes sense during
    /// or after a run.
    /// </summary>
    private IHierarchyNode _currentRootNode;

    /// <summary>
    /// Set only around the solution-reverse block and cleared in finally; a call that arrives while
    /// it is set returns false at once.
    /// </summary>
    private bool _running;

    /// <summary>Initializes a new instance of the <see cref="DependenciesSynchronizer" /> class.</summary>
    /// <param name="configurationName">Name of the configuration.</param>
    public DependenciesSynchronizer(string configurationName)
    {
      _configurationName = configurationName;
    }

    /// <summary>Reverses model from the solution</summary>
    /// <param name="model">The model.</param>
    /// <param name="rootNode">rootNode</param>
    /// <param name="deletedProject">Deleted project node, if exist.</param>
    /// <returns>
    ///   <c>true</c> if model has been modified; otherwise <c>false</c>.
    /// </returns>
    public bool ReverseSolution(IVSDMModel model, IHierarchyNode rootNode, IProjectNode deletedProject)
    {
      Guard.ArgumentNotNull(model, "model");
      Guard.ArgumentNotNull(rootNode, "rootNode");

      DependencyModel dependenciesModel = model as DependencyModel;

      if (dependenciesModel == null)
      {
        return false;
      }

      if (_running)
      {
        return false;
      }

      // Recorded for IsProjectInModelHierarchy, which UpdateVSProjectFromProjectNode consults for
      // every project it refreshes.
      _currentRootNode = rootNode;

      // Package models are not rebuilt from projects; only the SubModelReference links between
      // their submodels are recalculated.
      if (dependenciesModel.Kind == ComponentKind.Package)
      {
        return this.ReverseSubModels(dependenciesModel);
      }

      if (dependenciesModel.Kind != ComponentKind.Solution)
      {
        return false;
      }

      if (string.IsNullOrEmpty(dependenciesModel.Name))
      {
        dependenciesModel.Name = rootNode.Name;
      }

      ISolutionManagerService solutionManagerService = dependenciesModel.Store.GetService<ISolutionManagerService>();

      // Project events are suspended through the solution manager for the whole using block; "*"
      // is passed as given.
      using (var projectEventsDisabler = new ProjectEventsDisabler(solutionManagerService, "*"))
      {
        try
        {
          _running = true;
          // Snapshot of all internal elements. ReverseProject removes each element it meets in the
          // solution, so what remains afterwards is deleted as unused. A separate list is needed
          // because the model collection changes during the walk.
          List<InternalElement> existingElements = dependenciesModel.InternalElements.Select(ie => ie).ToList();

          using (var transaction = dependenciesModel.Store.TransactionManager.BeginTransaction("Reverse solution"))
          {
            rootNode.RecursiveForEach(node =>
            {
              if (node.IsProject)
              {
                var project = node.CastToProjectNode();
                if (project != null)
                {
                  // A project that is being deleted is not reversed; its model element, if found,
                  // is put on the leftover list so DeleteUnusedElements removes it.
                  if (deletedProject != null && project.UniqueName == deletedProject.UniqueName)
                  {
                    // Search deleted project on model
                    VSProjectElement deletedElement = (VSProjectElement)
                      dependenciesModel.FindVSProject(project, false);
                    if (deletedElement != null)
                    {
                      existingElements.Add(deletedElement);
                    }
                  }
                  else
                  {
                    this.ReverseProject(dependenciesModel, project, existingElements);
                  }
                }
              }
            });
            this.DeleteUnusedElements(dependenciesModel, existingElements);
            // Merge and commit happen only when something changed; otherwise the transaction is
            // disposed uncommitted and the method falls through to return false.
            if (transaction.HasPendingChanges)
            {
              MergeSubComponents(dependenciesModel);

              transaction.Commit();

              return true;
            }
          }
        }
        catch (Exception ex)
        {
          // Any exception ends the run with false; it is logged only if an ILogger service is
          // registered, and the uncommitted transaction is disposed by its using block.
          ILogger logger = dependenciesModel.Store.GetService<ILogger>();
          if (logger != null)
          {
            logger.LogEventException("Synchronization from code to model error", ex);
          }
        }
        finally
        {
          // Cleared even after a failure so later calls are not blocked.
          _running = false;
        }
      }

      return false;
    }

    /// <summary>
    /// Tests every external component against every component, itself included, and records per
    /// parent the children that CheckIfSubComponent accepts; with 4 components that is 16 checks.
    /// Each parent's children are then merged one at a time, and the parent is dropped from the
    /// table.
    /// </summary>
    internal static void MergeSubComponents(DependencyModel dependenciesModel)
    {
      // Merge subcomponents after reversing a project.
      List<ExternalComponent> externalComponents = dependenciesModel.ExternalElements.OfType<ExternalComponent>().ToList();
      Dictionary<ExternalComponent, List<ExternalComponent>> subComponentList = new Dictionary<ExternalComponent, List<ExternalComponent>>();

      // Elements with subcomponents
      foreach (ExternalComponent parentComponent in externalComponents)
      {
        foreach (ExternalComponent childComponent in externalComponents)
        {
          if (parentComponent.CheckIfSubComponent(childComponent))
          {
            List<ExternalComponent> subComponents;
            if (!subComponentList.TryGetValue(parentComponent, out subComponents))
            {
              subComponents = new List<ExternalComponent>();
              subComponentList[parentComponent] = subComponents;
            }

            subComponents.Add(childComponent);
          }
        }
      }

      // Element merges.
      while (subComponentList.Count > 0)
      {
        // Takes whichever key the enumerator yields first, so the order among parents is not
        // fixed; the loop ends because each pass removes that key.
        Dictionary<ExternalComponent, List<ExternalComponent>>.KeyCollection.Enumerator keys =
          subComponentList.Keys.GetEnumerator();
        keys.MoveNext();

        ExternalComponent parent = keys.Current;
        List<ExternalComponent> childs = subComponentList[parent];

        // this merge must be performed serially (two NameDescriptions must not be equals).
        while (childs.Count > 0)
        {
          parent.MergeSubComponent(childs[0]);
          // Removing from the front makes the next child childs[0], so children are merged in the
          // order they were found.
          childs.RemoveAt(0);
        }

        subComponentList.Remove(parent);
      }
    }

    /// <summary>
    /// For each ordered pair of distinct submodels (from, to), a link between them should exist
    /// only when an ExposedToModel element of to's referenced model equals a non-exposed element of
    /// from's referenced model. Missing links are added and stale ones deleted, and true is
    /// returned if any link changed.
    /// </summary>
    private bool ReverseSubModels(DependencyModel model)
    {
      bool modifiedModel = false;

      foreach (ExternalComponent external in model.ExternalElements)
      {
        if (external is SubModel)
        {
          SubModel from = external as SubModel;

          model.ExternalElements.ForEach(elem =>
          {
            SubModel to = elem as SubModel;

            if ((to != null) && (to != from))
            {
              bool referenced = false;
              foreach (InternalElement internalElement in to.ReferencedModel.InternalElements)
              {
                if (internalElement.Visibility == Visibility.ExposedToModel)
                {
                  // Each exposed element overwrites referenced, so the break is what keeps a true
                  // result. For example, if to exposes A and from holds a non-exposed A, the loop
                  // stops with true.
                  referenced =
                    from.ReferencedModel.InternalElements.Find(e =>
                    e.Visibility != Visibility.ExposedToModel && e.Equals(internalElement)) != null;

                  if (referenced)
                  {
                    break;
                  }
                }
              }

              SubModelReference link = SubModelReference.GetLink(from, to);

              if (referenced)
              {
                if (link == null)
                {
                  to.Target.Add(from);
                  modifiedModel = true;

                }
              }
              else if (link != null)
              {
                link.Delete();
                modifiedModel = true;
              }
            }
          });
        }
      }

      return modifiedModel;
    }

    /// <summary>
    /// Drains the leftover list. Each element is removed from the model unless it is a project
    /// element whose project is still in the current solution but unloaded. The list is empty on
    /// return.
    /// </summary>
    private void DeleteUnusedElements(DependencyModel model, IList<InternalElement> existingElements)
    {
      Guard.ArgumentNotNull(model, "model");
      Guard.ArgumentNotNull(existingElements, "internalElements");

      while (existingElements.Count > 0)
      {
        bool eliminate = true;
        if (existingElements[0] is VSProjectElement)
        {
          ISolutionManagerService solutionManagerService = model.Store.GetService<ISolutionManagerService>();
          IProjectNode existingProject = solutionManagerService.CurrentSolution
            .GetProject(((VSProjectElement)existingElements[0]).ProjectGuid);

          if ((existingProject != null) && existingProject.IsUnloaded)
          {
            eliminate = false;
          }
        }

        if (eliminate)
        {
          Trace.WriteLine("RV delete unused internal element " + existingElements[0].Name);
          model.InternalElements.Remove(existingElements[0]);
        }

        // Taken off the list in both branches so the loop always advances.
        existingElements.Remove(existingElements[0]);
      }
    }

    /// <summary>
    /// Finds or creates the model element for the project and refreshes it, then walks its
    /// references. Project references resolve to, or create, the target project element, and
    /// assembly references resolve to, or insert, an assembly element. Each target found is struck
    /// off the leftover list, and a link is created when none exists.
    /// </summary>
    private void ReverseProject(DependencyModel model, IProjectNode project, IList<InternalElement> existingElements)
    {
      Guard.ArgumentNotNull(model, "model");
      Guard.ArgumentNotNull(project, "project");
      Guard.ArgumentNotNull(existingElements, "internalElements");

      ISolutionManagerService solutionManagerService = model.Store.GetService<ISolutionManagerService>();

      IList<Reference> removingReferences = null;
      Element source = model.FindVSProject(project, true);

      if (source is ExternalComponentPort)
      {
        // Extenal Component Ports can not be reversed from code.
        return;
      }

      VSProjectElement sourceProject = (VSProjectElement)source;

      if (sourceProject == null)
      {
        Trace.WriteLine("RV add source project " + project.UniqueName);
        sourceProject = this.CreateVSProjectFromProjectNode(model, project);
      }
      else
      {
        // Outgoing links of an existing project; each one matched by a code reference is struck
        // off, so the remainder lack one. For a new project this stays null, which is safe because
        // a new element has no existing link to remove.
        removingReferences = new List<Reference>(Reference.GetLinksToReferences(sourceProject));
        if (existingElements.Contains(sourceProject))
        {
          existingElements.Remove(sourceProject);
        }
      }

      this.UpdateVSProjectFromProjectNode(sourceProject, project);

      // Validity of links is checked in the model-references scope under the solution manager's
      // configuration name.
      ReferenceContext referenceContext = new ReferenceContext(
        model.Store, model, ReferenceScope.ModelReferences, solutionManagerService.ConfigurationName);

      foreach (IProjectReference reference in project.References)
      {
        Element target = null;
        IProjectNode targetProjectNode = null;
        bool isInGac = false;

        switch (reference.Type)
        {
          case ReferenceType.Project:
            // A referenced project that is not in the current solution leaves target null, so no
            // link is made for it.
            targetProjectNode = solutionManagerService.CurrentSolution.GetProject(reference.ReferencedProjectGuid);
            if (targetProjectNode == null)
            {
              break;
            }

            target = model.FindVSProject(targetProjectNode, true);
            if (target == null)
            {
              Trace.WriteLine("RV adding target project " + targetProjectNode.UniqueName);
              target = this.CreateVSProjectFromProjectNode(model, targetProjectNode);
            }
            else if (target is InternalElement && existingElements.Contains((InternalElement)target))
            {
              existingElements.Remove((InternalElement)target);
            }

            if (target is VSProjectElement)
            {
              this.UpdateVSProjectFromProjectNode((VSProjectElement)target, targetProjectNode);
            }

            break;

          case ReferenceType.Assembly:
            // Assemblies are matched by file name without extension plus version, e.g. a path
            // ending in lib\Example.dll is looked up as Example.
            string fileName = Path.GetFileNameWithoutExtension(reference.FullPath);

            target = model.FindAssembly(fileName, reference.Version, true);
            bool isInGacOnInstallation = false;

            if (target == null)
            {
              Trace.WriteLine("RV addind assembly " + fileName);
              AssemblyName assemblyName = new AssemblyName(reference.StrongName);
              target = ImportAssemblyHelper.InsertAssembly(model, project, assemblyName, reference.FullPath, out isInGacOnInstallation);
            }
            else if (target is InternalElement && existingElements.Contains((InternalElement)target))
            {
              existingElements.Remove((InternalElement)target);
            }

            // True if the strong name is in the GAC now or the import reported GAC installation;
            // it only affects the scope computed for a newly created link.
            isInGac = GacUtil.IsInGac(reference.StrongName) || isInGacOnInstallation;
            break;
          default:
            break;
        }

        if (sourceProject != null && target != null)
        {
          Reference currentReference = Reference.GetLink(sourceProject, target);
          if (currentReference == null)
          {
            currentReference = CreateReference(sourceProject, target, isInGac);
          }
          else
          {
            // An existing link that is not valid in this context is removed from the project
            // itself. Project references are removed by the referenced project's unique name
            // without extension, and others by full path; the link is still struck off
            // removingReferences.
            if (!referenceContext.CheckValidReferenceInContext(currentReference))
            {
              if (reference.Type == ReferenceType.Project)
              {
                project.RemoveReference(Path.GetFileNameWithoutExtension(
                  reference.ReferencedProjectUniqueName));
              }
              else
              {
                project.RemoveReference(reference.FullPath);
              }
            }

            removingReferences.Remove(currentReference);
          }
        }
      }

      // Links left here had no matching code reference. Those still valid in the context are
      // passed to ReferenceListener.PerformReferenceAdded, and the rest are only dropped from the
      // list.
      while (removingReferences != null && removingReferences.Count > 0)
      {
        Reference removingReference = removingReferences[0];

        if (referenceContext.CheckValidReferenceInContext(removingReference))
        {
          var referenceListener = new Listeners.ReferenceListener(removingReference.Store, true);
          referenceListener.PerformReferenceAdded(removingReference);
        }

        removingReferences.Remove(removingReference);
      }
    }

    /// <summary>
    /// A link between two project elements becomes a ProjectReference, and any other pair becomes a
    /// plain Reference; its scope is then computed from the link and the GAC flag.
    /// </summary>
    private static Reference CreateReference(InternalElement source, Element target, bool isInGac)
    {
      Reference currentReference = null;

      if ((source is VSProjectElement) && (target is VSProjectElement))
      {
        currentReference = new ProjectReference(source as VSProjectElement, target as VSProjectElement);
      }
      else
      {
        currentReference = new Reference(source, target);
      }

      ReferenceScopeHelper.CalculateScope(currentReference, isInGac);
      return currentReference;
    }
  
    /// <summary>
    /// Web projects are named after the project, and other projects after their output file with
    /// extension, e.g. bin\Debug\App.exe becomes App.exe. The element joins the model before its
    /// file name and GUID are set.
    /// </summary>
    private VSProjectElement CreateVSProjectFromProjectNode(DependencyModel model, IProjectNode project)
    {
      Guard.ArgumentNotNull(model, "model");
      Guard.ArgumentNotNull(project, "project");

      VSProjectElement targetProject;

      if (project.IsWebProject)
      {
        targetProject = new VSWebSiteElement(model.Store);
        targetProject.Name = project.Name;
      }
      else
      {
        targetProject = new VSProjectElement(model.Store);
        targetProject.Name = Path.GetFileName(project.OutputFileName);
      } 

      model.InternalElements.Add(targetProject);

      targetProject.ProjectFileName = project.Path;
      targetProject.ProjectGuid = project.ProjectGuid;

      return targetProject;
    }

    /// <summary>
    /// Refreshes the file name, the GUID and, for non-web projects only, the name. A project not
    /// found under the current root node is marked ExposedToModel; this method never sets any other
    /// visibility.
    /// </summary>
    private VSProjectElement UpdateVSProjectFromProjectNode(VSProjectElement vsp, IProjectNode project)
    {
      Guard.ArgumentNotNull(vsp, "vsp");
      Guard.ArgumentNotNull(project, "project");

      if (!project.IsWebProject)
      {
        vsp.Name = Path.GetFileName(project.OutputFileName);
      }

      vsp.ProjectFileName = project.Path;
      vsp.ProjectGuid = project.ProjectGuid;
      if (!IsProjectInModelHierarchy(project))
      {
        vsp.Visibility = Visibility.ExposedToModel;
      }

      return vsp;
    }

    /// <summary>
    /// Searches the tree under _currentRootNode for a project node with the same GUID, so
    /// ReverseSolution must have set that root first.
    /// </summary>
    private bool IsProjectInModelHierarchy(IProjectNode project)
    {
      return _currentRootNode.RecursiveFind((IHierarchyNode n) =>
        n.IsProject && n.ProjectGuid == project.ProjectGuid) != null;
    }
  }
}
