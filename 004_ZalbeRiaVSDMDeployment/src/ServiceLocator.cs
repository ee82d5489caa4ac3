using System;
using ZalbeRia.VSDM.Deployment.ClickOnce;
using System.Configuration;
using System.IO;

namespace ZalbeRia.VSDM.Deployment
{
    /// <summary>
    /// Provides access to the VSDM services
    /// </summary>
    public sealed class ServiceLocator : IServiceProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceLocator"/> class.
        /// </summary>
        public ServiceLocator()
        {
        }

        /// <summary>
        /// One shared instance. The HTTP handler reaches the provider through it.
        /// </summary>
        private static readonly ServiceLocator _instance = new ServiceLocator();

        /// <summary>
        /// Gets the service locator instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ServiceLocator Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Gets the click once provider.
        /// </summary>
        /// <returns></returns>
        public IClickOnceProvider GetClickOnceProvider()
        {
            // The provider is built once, and the whole storage tree is scanned at that moment.
            if (_clickOnceProvider == null)
            {
                string localStorage = ConfigurationManager.AppSettings["clickOnceStorage"];
                
                if (localStorage == null)
                {
                    localStorage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("App_Data", "ClickOnce"));
                }

                // By default 3 versions are kept per application.
                short versionCount = 3;
                string strVersion = ConfigurationManager.AppSettings["maxVersionBackupNumber"];
                if (!string.IsNullOrEmpty(strVersion))
                {
                    // A failed parse sets versionCount to 0, which the provider raises to 1. So a
                    // value such as abc keeps one version, not three.
                    short.TryParse(strVersion, out versionCount);
                }
                _clickOnceProvider = new FileSystemClickOnceProvider(this, localStorage, versionCount);
            }
            return _clickOnceProvider;
        }

        private IClickOnceProvider _clickOnceProvider;

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns></returns>
        public object GetService(Type serviceType)
        {
            //No service are provided in this context
            return null;
        }

        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetService<T>()
        {
            // GetService always returns null, so callers always get null for reference types.
            return (T)GetService(typeof(T));
        }
        #endregion
    }
}
