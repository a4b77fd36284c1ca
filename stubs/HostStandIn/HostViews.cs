// Stand-in for the host program's own views that the plug-in's extensions name as their parents.
using System;
using System.ComponentModel.Composition;
using VAIOCareToolkit.Plugins;

namespace VAIOCareToolkit.HostViews
{
    [Export("DiagnosticsView", typeof(IPlugin))]
    public class DiagnosticsView : IPlugin
    {
        public void SetParent(Lazy<IPlugin, IPluginMetadata> parent)
        {
        }

        public void NavigateToView()
        {
        }
    }

    [Export("PerformanceContentView", typeof(IPlugin))]
    public class PerformanceContentView : IPlugin
    {
        public void SetParent(Lazy<IPlugin, IPluginMetadata> parent)
        {
        }

        public void NavigateToView()
        {
        }
    }
}
