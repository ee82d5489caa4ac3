/*
 * Collects the installers that belong to the latest version of a dependency model and of each
 * external model it references, accumulating them in Models across calls on one visitor. Metadata
 * already marked as the latest version is recorded only when force is set. Otherwise the latest
 * version is fetched from the remote repository and recorded under the metadata that fetch
 * returns.
 */
using System;
using System.Collections.Generic;
using ZalbeRia.VSDM.Repository;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	internal class LastVersionVisitor : BaseReferenceVisitor
	{
		/// <summary>
		/// Keyed by model metadata, and each value is the installer list for that model version.
		/// </summary>
		public Dictionary<ModelInfo, IList<IInstaller>> Models { get; private set;}
		IRepositoryService _repository;
		bool _force;
		
		public LastVersionVisitor(System.IServiceProvider serviceProvider, bool force):base(serviceProvider){
			Models = new Dictionary<ModelInfo, IList<IInstaller>>();
			_repository = serviceProvider.GetService<IRepositoryService>();
			_force = force;
		}
		
		public override void StartVisit(DependencyModel model){
			ModelInfo info = model.Metadata;
			if (info != null && info.IsLastVersion){
				if (_force)
					Models.Add(info, model.GetInstallers());
				return; 
			}
			//avoid to overwrite local model(download and replace local model without user notice)				
			info = _repository.LoadModelFromRemoteServer(model.Id, model.Version, true);
			// Add throws if this metadata is already a key, unlike the indexer assignments in
			// GetExternalModel, which overwrite.
			Models.Add(info, model.GetInstallers());
		}
		
		public override DependencyModel GetExternalModel(ExternalComponentPort port){
			ExternalComponent cp = port.ExternalComponent;
			ModelInfo info = cp.Metadata;
			if (info != null && info.IsLastVersion){
				if (_force)
					Models[info] = cp.ReferencedModel.GetInstallers();
				return cp.ReferencedModel;
			}
			//avoid load the current version of ExternalComponent model and force download remote last version 			
			info = _repository.LoadModelFromRemoteServer(cp.ModelMoniker, cp.Version, true);
			// The downloaded model is loaded from its file, so the returned model and its
			// installers come from the fetched version.
			IVSDMModel model = _repository.LoadModel(info.ModelFileName, info.Id, info.Version, false, true);
			// A model that fails to load still leaves a key, with a null installer list.
			Models[info] = model == null? null : model.GetInstallers();
			return model as DependencyModel;
		}
	}
}
