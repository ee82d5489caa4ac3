using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Document data of the VisualStudioDependenciesManager designer: a .cdm model file and its diagram file,
    /// read into and written from the document's store.
    /// </summary>
    internal abstract partial class VisualStudioDependenciesManagerDocDataBase : ModelingDocData
    {
        /// <summary>
        /// Constructs a new VisualStudioDependenciesManagerDocDataBase.
        /// </summary>
        protected VisualStudioDependenciesManagerDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
        {
            // Validation messages go to the Error List.
            this.ValidationController = new VsValidationController(serviceProvider);
        }

        /// <summary>
        /// Returns a list of domain models to load into the store.
        /// </summary>
        protected override IList<Type> GetDomainModels()
        {
            return new Type[]
            {
                typeof(CoreDesignSurfaceDomainModel),
                typeof(VisualStudioDependenciesManagerDomainModel),
            };
        }

        /// <summary>
        /// Extension added to the model file name for the diagram file.
        /// </summary>
        protected virtual string DiagramExtension
        {
            get { return Constants.DefaultDiagramExtension; }
        }

        /// <summary>
        /// Loads the given file; a model that cannot be read throws.
        /// </summary>
        protected override void Load(string fileName, bool isReload)
        {
            SerializationResult serializationResult = new SerializationResult();
            DependencyModel modelRoot = null;
            // Enable diagram fixup rules in our store, because we will load diagram data.
            VisualStudioDependenciesManagerDomainModel.EnableDiagramRules(this.Store);
            string diagramFileName = fileName + this.DiagramExtension;
            using (Transaction t = this.Store.TransactionManager.BeginTransaction("Load model", true))
            {
                modelRoot = VisualStudioDependenciesManagerSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, this.Store, fileName, diagramFileName, null, this.ValidationController);
                if (serializationResult.Failed)
                {
                    // Load failed, can't open the file.
                    throw new InvalidOperationException(VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
                }
                t.Commit();
            }
            this.RootElement = modelRoot;
        }

        /// <summary>
        /// Validates the model once the document is loaded.
        /// </summary>
        protected override void OnDocumentLoaded()
        {
            base.OnDocumentLoaded();
            this.ValidationController.Validate(this.Store, ValidationCategories.Open);
        }

        /// <summary>
        /// Saves the model and its diagram to the given file; a failed serialization throws.
        /// </summary>
        protected override void Save(string fileName)
        {
            // Validate the model before it is saved; its violations go to the Error List.
            this.ValidationController.Validate(this.Store, ValidationCategories.Save | ValidationCategories.Custom);
            SerializationResult serializationResult = new SerializationResult();
            DependencyModel modelRoot = (DependencyModel)this.RootElement;
            string diagramFileName = fileName + this.DiagramExtension;
            DependenciesModelDiagram diagram = PresentationViewsSubject.GetPresentation(modelRoot).OfType<DependenciesModelDiagram>().FirstOrDefault();
            if (diagram != null)
            {
                VisualStudioDependenciesManagerSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, modelRoot, fileName, diagram, diagramFileName);
            }
            else
            {
                VisualStudioDependenciesManagerSerializationHelper.Instance.SaveModel(serializationResult, modelRoot, fileName);
            }
            if (serializationResult.Failed)
            {
                throw new InvalidOperationException(string.Join(Environment.NewLine, serializationResult.Select(m => m.Message).ToArray()));
            }
        }
    }
}
