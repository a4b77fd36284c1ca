// Stand-in for the host program's localization service.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Resources;

namespace VAIOCareToolkit.Localization
{
    public interface ILocalizationService
    {
        void AssignResourcesForPlugin(string pluginName, ResourceManager resourceManager);

        T GetLocalizedResource<T>(string pluginName, string key);
    }

    [Export(typeof(ILocalizationService))]
    public class LocalizationService : ILocalizationService
    {
        private readonly Dictionary<string, ResourceManager> _resources = new Dictionary<string, ResourceManager>();

        public void AssignResourcesForPlugin(string pluginName, ResourceManager resourceManager)
        {
            _resources[pluginName] = resourceManager;
        }

        /// <summary>
        /// The resource from the manager assigned under that plug-in name; the type's default when
        /// none is assigned.
        /// </summary>
        public T GetLocalizedResource<T>(string pluginName, string key)
        {
            ResourceManager resourceManager;
            if (!_resources.TryGetValue(pluginName, out resourceManager))
            {
                return default(T);
            }
            return (T)resourceManager.GetObject(key);
        }
    }
}
