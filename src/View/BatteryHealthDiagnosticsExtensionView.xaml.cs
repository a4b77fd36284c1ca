/*
 * Registers the battery check plugin as an extension inside the battery health diagnostics plugin,
 * so opening it shows battery check with battery health as its parent. ShowBatteryHealthPlugin in
 * BatteryCheckPlugin reaches this class through its Diagnostics category lookup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VAIOCareToolkit.Plugins;
using System.ComponentModel.Composition;
using BatteryCheckPL.Metrics;

namespace BatteryCheckPL.View
{
    /// <summary>
    /// Interaction logic for BatteryHealthDiagnosticsExtensionView.xaml
    /// </summary>
    [PluginExtensionExport("Diagnostics", "BatteryHealthDiagnostics", "BatteryCheck", "BatteryHealth", "05.00_TextLink_7", 0)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class BatteryHealthDiagnosticsExtensionView : UserControl, IPluginExtension
    {
        public BatteryHealthDiagnosticsExtensionView()
        {
        }

        [Import("BatteryCheckPlugin")]
        private Lazy<IPlugin, IPluginMetadata> _plugin;

        /// <summary>
        /// This parent is the plugin that BatteryCheckDiagnosticsExtension navigates to, which
        /// gives the chain Diagnostics view, battery health, battery check.
        /// </summary>
        [Import("BatteryHealthDiagnosticsPlugin")]
        private Lazy<IPlugin, IPluginMetadata> _parentPlugin;

        #region IPluginExtension Members

        public UIElement GetPluginExtensionVisual
        {
            get { return this; }
        }

        public Lazy<IPlugin, IPluginMetadata> Plugin
        {
            get { return this._plugin; }
        }

        public void NavigateToContent()
        {
            // SetParent comes first, so the battery check plugin already sits under battery health
            // when its view is shown.
            _plugin.Value.SetParent(_parentPlugin);
            _plugin.Value.NavigateToView();
        }

        #endregion
    }
}
