/*
 * Holds a view whose code only loads its XAML, and a nested extension that adds a battery check
 * entry to the OneClickCare category. ShowPlugin in BatteryCheckPlugin finds that nested extension
 * by category and plugin name and calls its NavigateToContent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using VAIOCareToolkit.Plugins;
using System.ComponentModel.Composition;
using BatteryCheckPL.Metrics;

namespace BatteryCheckPL.View
{
    /// <summary>
    /// Interaction logic for BatteryCheckPerformanceExtensionView.xaml
    /// </summary>
    public partial class BatteryCheckPerformanceExtensionView : UserControl
    {
        public BatteryCheckPerformanceExtensionView()
        {
            this.InitializeComponent();
        }

        [PluginExtensionExport("OneClickCare", "OneClickCare", "BatteryCheck", "OneClickCareTitle", "08.10_Description_17b", 0)]
        [PartCreationPolicy(CreationPolicy.Shared)]
        public class BatteryCheckDiagnosticsExtension : UserControl, IPluginExtension
        {
            [Import("BatteryCheckPlugin")]
            private Lazy<IPlugin, IPluginMetadata> _plugin;

            [Import("PerformanceContentView")]
            private Lazy<IPlugin, IPluginMetadata> _parentPlugin;

            #region IPluginExtension Members

            public UIElement GetPluginExtensionVisual
            {
                get { return this; }
            }

            public Lazy<IPlugin, IPluginMetadata> Plugin
            {
                get { return _plugin; }
            }

            public void NavigateToContent()
            {
                // No metric and no battery check happen here; the battery check plugin opens
                // directly under the performance content view.
                _plugin.Value.SetParent(_parentPlugin);
                _plugin.Value.NavigateToView();
            }

            #endregion
        }
    }
}
