using System;
using System.IO;
using System.Text;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Implements loader for model DependencyModel
    /// </summary>
    public class ComponentLoader : ModelLoader<VisualStudioDependenciesManagerDomainModel, DependencyModel>
    {
        public ComponentLoader(IServiceProvider serviceProvider)
            : base(serviceProvider,
            new ModelLoaderFunction<DependencyModel>(VisualStudioDependenciesManagerSerializationHelper.Instance.LoadModel),
            new ModelSaverFunction<DependencyModel>(VisualStudioDependenciesManagerSerializationHelper.Instance.SaveModel))
        {
            this.XslMap.Add(new XslMapItem() { SourceVersion = "0.9.0.0", ResId = "V0900Model" });
            // The stylesheet only copies the file and sets its dslVersion, so it upgrades the .diagram beside the model too.
            this.XslMap.Add(new XslMapItem() { SourceVersion = "0.9.0.0", ResId = "V0900Model", IsDiagram = true });
        }

        protected override string GetXslStringFromResourceId(string resId)
        {
            // Looks the id up in the generated XslUpgradeContents resources; an id with no entry
            // makes ResourceManager.GetString return null.
            var xslString = XslUpgradeContents.ResourceManager.GetString(resId);
            return xslString;
        }

        public override string ModelExtension
        {
            get { return ".cdm"; }
        }

        protected override string ModelVersion
        {
            get { return "0.9.1.0"; }
        }

        public override IVSDMModel CreateModel(string name, string version, Guid initialId)
        {
            Store tmpStore = CreateStore();
            using (Transaction transaction = tmpStore.TransactionManager.BeginTransaction("Create component"))
            {

                PropertyAssignment[] assignments = null;
                // An Id is assigned only for a non-empty initialId; with Guid.Empty, assignments
                // stays null and no Id is set here.
                if (initialId != Guid.Empty)
                {
                    assignments = new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, initialId) };
                }
                DependencyModel model = new DependencyModel(tmpStore, assignments);
                model.Name = name;
                model.Version = version;
                model.ModelVersion = 0;
                model.Kind = ComponentKind.Static;

                // The commit has to happen before the return, because disposing an uncommitted
                // transaction rolls back the name, version and kind set above.
                transaction.Commit();
                return model;
            }
        }

        public override void Save(IVSDMModel model)
        {
            var dependencyModel = model as DependencyModel;
            // A model that is not a DependencyModel is skipped without saving and without an
            // error.
            if (dependencyModel != null)
            {
                base.Save(dependencyModel);
            }
        }

        public override ZalbeRia.VSDM.Repository.ModelInfo GetMetadata(string fileName)
        {
            Guard.ArgumentNotNull(fileName, nameof(fileName));

            ZalbeRia.VSDM.Repository.ModelInfo info = null;
            try
            {
                // A failure in loading or in reading metadata goes to the catch block, so callers
                // get a ModelInfo instead of an exception.
                DependencyModel model = (DependencyModel)this.LoadModel(fileName, true);
                info = model.GetMetadataFromModel();
            }
            catch (Exception ex)
            {
                if (info == null)
                    info = new ZalbeRia.VSDM.Repository.ModelInfo();

                if (fileName != null)
                    info.ModelFileName = System.IO.Path.GetFileName(fileName);

                try
                {
                    string path = System.IO.Path.GetDirectoryName(fileName);
                    string[] tab = path.Split(new char[] { System.IO.Path.DirectorySeparatorChar });
                    if (tab.Length > 2)
                    {
                        info.Version = tab[tab.Length - 1];
                        info.Id = new Guid(tab[tab.Length - 2]);
                    }
                }
                catch
                {
                    // Used when the folder name is not a valid Guid or the path has no directory;
                    // new Version().ToString() gives "0.0".
                    info.Id = Guid.NewGuid();
                    info.Version = new Version().ToString();
                }

                info.DocUrl = string.Empty;

                var loadingError = ex as SerializationException;
                if (loadingError != null)
                {
                    // Serialization failures get one line per message with its line and column,
                    // appended after the exception message.
                    StringBuilder builder = new StringBuilder(ex.Message);
                    foreach (var serMessage in loadingError.SerializationResult)
                    {
                        builder.AppendLine($"{serMessage.Message} at {serMessage.Line},{serMessage.Column}");
                    }

                    info.Description = builder.ToString();
                }
                else
                    info.Description = ex.Message;

                // The -1 versions and the "Loading error" name, built from the file name without
                // its extension, mark this as a placeholder for a file that failed to load.
                info.ServerVersion = info.LocalVersion = -1;
                info.Location = RepositoryLocation.Local;
                info.Name = $"Loading error : {System.IO.Path.GetFileNameWithoutExtension(fileName)}";
                info.Path = "????";
            }

            return info;
        }
    }
}
