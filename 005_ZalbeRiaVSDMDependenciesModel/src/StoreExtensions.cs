namespace ZalbeRia.VSDM.DependenciesModel
{
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;

    public static class StoreExtensions
    {

       /// <summary>
       /// Returns the first DependencyModel in the store's element directory, or null when the
       /// store holds none.
       /// </summary>
       public static DependencyModel GetDependencyModel(this Store store)
       {
           IList<DependencyModel> models = store.ElementDirectory.FindElements<DependencyModel>();
           if (models.Count > 0)
               return models[0];
           return null;
       } 
    }
}
