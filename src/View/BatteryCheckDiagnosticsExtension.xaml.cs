/*
 * Supplies the Battery entry of the Diagnostics area as a plugin extension whose visual is the
 * control itself. NavigateToContent logs a metric. If a battery exists, it opens the battery
 * health plugin under the Diagnostics view. Otherwise it shows the localized no-battery message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using VAIOCareToolkit.Plugins;
using VAIOCareToolkit.Localization;
using VAIOCareToolkit.HighPrivilegeCommonFunc;
using BatteryCheckPL.Metrics;

namespace BatteryCheckPL.View
{
    /// <summary>
    /// Interaction logic for BatteryCheckDiagnosticsExtension.xaml
    /// </summary>
    [PluginExtensionExport("AdvancedTools", "Diagnostics", "BatteryHealthDiagnostics", "08.10_Label_17a", "08.10_Description_17b", 0)]
    [PartCreationPolicy(CreationPolicy.Shared)] 
    public partial class BatteryCheckDiagnosticsExtension : UserControl, IPluginExtension
    {
        public BatteryCheckDiagnosticsExtension()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lazy imports: each plugin instance is created on first access to Value in
        /// NavigateToContent. Composition succeeds only if the contract names match the plugins'
        /// exports.
        /// </summary>
        [Import("BatteryHealthDiagnosticsPlugin")]
        private Lazy<IPlugin, IPluginMetadata> _plugin;

        [Import("DiagnosticsView")]
        private Lazy<IPlugin, IPluginMetadata> _parentPlugin;

        [Import]
        private ILocalizationService _localizationService;

        /// <summary>
        /// Unlike FilterControl, this class has no fallback lookup, so NavigateToContent depends on
        /// composition having filled both this field and _localizationService.
        /// </summary>
        [Import]
        private IHighPrivilegeCommonFunc _highPrivilege;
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
            //  log to metrics
            MetricsController.LogItem("Diagnostics", "Battery", "Click", null, new string[0]);

            if (_highPrivilege.IsBatteryExist())
            {
                // The parent is set before navigation, so the plugin already refers to the
                // Diagnostics view when its view opens.
                _plugin.Value.SetParent(_parentPlugin);
                _plugin.Value.NavigateToView();
            }
            else
            {
                string text = _localizationService.GetLocalizedResource<String>("BatteryCheck", "05.00_Status_10c5");
                MessageBox.Show(text, "VAIO Care", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        #endregion
    }
}
