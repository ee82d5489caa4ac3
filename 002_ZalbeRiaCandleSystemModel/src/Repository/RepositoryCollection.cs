using System;
using System.Collections.Generic;

namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// Models of a repository: for each model Id, its versions.
    /// </summary>
    public class RepositoryCollection : Dictionary<Guid, IList<RepositoryItem>>
    {
        /// <summary>
        /// Adds a version under its model.
        /// </summary>
        public void Add(RepositoryItem item)
        {
            IList<RepositoryItem> versions;
            if (!TryGetValue(item.ModelId, out versions))
            {
                versions = new List<RepositoryItem>();
                Add(item.ModelId, versions);
            }
            versions.Add(item);
        }
    }
}
