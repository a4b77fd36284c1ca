// Stand-in for the host program's plug-in contracts and its extension manager.
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace VAIOCareToolkit.Plugins
{
    /// <summary>
    /// A module's entry point; the host calls ConfigureLocalization, then Initialize.
    /// </summary>
    public interface IModuleInit
    {
        void Initialize();

        void ConfigureLocalization();

        bool IsInitialized { get; set; }
    }

    /// <summary>
    /// A view that the host can navigate to.
    /// </summary>
    public interface IPlugin
    {
        void SetParent(Lazy<IPlugin, IPluginMetadata> parent);

        void NavigateToView();
    }

    public interface IPluginMetadata
    {
    }

    /// <summary>
    /// An entry that a plug-in adds to one of the host's areas.
    /// </summary>
    public interface IPluginExtension
    {
        UIElement GetPluginExtensionVisual { get; }

        Lazy<IPlugin, IPluginMetadata> Plugin { get; }

        void NavigateToContent();
    }

    public interface IPluginExtensionMetadata
    {
        string Area { get; }

        string ExtensionPoint { get; }

        string PluginName { get; }
    }

    /// <summary>
    /// Exports an IPluginExtension; the arguments become its metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PluginExtensionExportAttribute : ExportAttribute
    {
        public PluginExtensionExportAttribute(string area, string extensionPoint, string pluginName, string title, string description, int order)
            : base(typeof(IPluginExtension))
        {
            Area = area;
            ExtensionPoint = extensionPoint;
            PluginName = pluginName;
            Title = title;
            Description = description;
            Order = order;
        }

        public string Area { get; private set; }

        public string ExtensionPoint { get; private set; }

        public string PluginName { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public int Order { get; private set; }
    }

    public interface IPluginExtensionManager
    {
        Lazy<IPluginExtension, IPluginExtensionMetadata>[] GetExtensions(string area, string extensionPoint);
    }

    [Export(typeof(IPluginExtensionManager))]
    public class PluginExtensionManager : IPluginExtensionManager
    {
        [ImportMany]
        private Lazy<IPluginExtension, IPluginExtensionMetadata>[] _extensions = null;

        /// <summary>
        /// The extensions exported under that area and extension point.
        /// </summary>
        public Lazy<IPluginExtension, IPluginExtensionMetadata>[] GetExtensions(string area, string extensionPoint)
        {
            return _extensions
                .Where(extension => extension.Metadata.Area == area && extension.Metadata.ExtensionPoint == extensionPoint)
                .ToArray();
        }
    }
}
