// Stand-in for the host program's application core: the service locator that answers from the
// MEF container the host sets up.
using System.ComponentModel.Composition.Hosting;

namespace VAIOCareToolkit.App
{
    public static class AppCore
    {
        /// <summary>
        /// Set by the host once its container is composed.
        /// </summary>
        public static ApplicationService ApplicationService { get; set; }
    }

    public class ApplicationService
    {
        private readonly CompositionContainer _container;

        public ApplicationService(CompositionContainer container)
        {
            _container = container;
        }

        public T GetInstanceOf<T>()
        {
            return _container.GetExportedValue<T>();
        }
    }
}
