/*
 * Picks the repository provider for a location. The local provider is file-based, and its base
 * path and loader must not be null. A remote URL that is a file or UNC URI also gets a file
 * provider; any other scheme, such as http, gets a server provider that receives only the loader's
 * model extension. A null remote URL yields no provider.
 */
using System;
using ZalbeRia.VSDM.Repository.Providers;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Repository;

namespace ZalbeRia.VSDM.Repository
{
    class ProvidersFactory
    {
        public static IDependenciesModelRepositoryProvider CreateLocalProvider(IServiceProvider serviceProvider, Uri basePath, IModelLoader loader)
        {
            Guard.ArgumentNotNull(basePath, "basePath");
            Guard.ArgumentNotNull(loader, "loader");
            return new FileRepositoryProvider(serviceProvider, basePath, loader);
        }

        public static IDependenciesModelRepositoryProvider CreateRemoteProvider(IServiceProvider serviceProvider, Uri url, IModelLoader loader)
        {
            // A missing remote URL is allowed and means no remote repository; callers must handle
            // the null.
            if (url == null)
                return null;
            Guard.ArgumentNotNull(loader, "loader");
            if (url.IsFile || url.IsUnc) // file based
                return new FileRepositoryProvider(serviceProvider, url, loader);
            return new ServerRepositoryProvider(serviceProvider, url, loader.ModelExtension);
        }
    }
}
