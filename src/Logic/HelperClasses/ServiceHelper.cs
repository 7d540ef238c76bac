namespace Stoercode.Logic.HelperClasses
{
    using Microsoft.Extensions.DependencyInjection;
    using System;

    /// <summary>
    /// Static instance of Service provider to get Services.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Gets the global Service.
        /// </summary>
        public static IServiceProvider Services { get; private set; }

        public static void Initialize(IServiceProvider serviceProvider)
        {
            Services = serviceProvider;
        }

        /// <summary>
        /// Gets IService by the given generic type.
        /// </summary>
        /// <typeparam name="T">IService type.</typeparam>
        /// <returns>The Service.</returns>
        public static T GetService<T>()
        {
            return Services.GetService<T>();
        }
    }
}
