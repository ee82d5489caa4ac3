using System;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Typed access to an <see cref="IServiceProvider"/>
    /// </summary>
    public static class IServiceProviderExtensions
    {
        /// <summary>
        /// Gets the service registered under <typeparamref name="T"/>, or null when the provider has none
        /// </summary>
        public static T GetService<T>(this IServiceProvider serviceProvider) where T : class
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            return serviceProvider.GetService(typeof(T)) as T;
        }
    }
}
