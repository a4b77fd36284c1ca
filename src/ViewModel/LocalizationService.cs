namespace BatteryCheckPL.ViewModel
{
    /// <summary>
    /// Looks up the plug-in's own strings for its pages.
    /// </summary>
    public class LocalizationService
    {
        public T GetLocalizedResource<T>(string key)
        {
            return (T)Properties.Resources.ResourceManager.GetObject(key, Properties.Resources.Culture);
        }
    }
}
