/*
 * Wires the battery check module into the toolkit's messaging. Once it is composed, it subscribes
 * two handlers to the AdvancedToolsXME channel, and every message published there reaches both
 * handlers. Each handler acts only when the message's EventTarget names its own target. It then
 * gets the extension manager, asks for one category of extensions and navigates to the first whose
 * PluginName is "BatteryCheck". ConfigureLocalization registers the "BatteryCheck" resource key
 * that the control and view files use to look up their message texts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using VAIOCareToolkit.App;
using VAIOCareToolkit.PubSub;
using VAIOCareToolkit.Plugins;
using VAIOCareToolkit.Localization;
using VAIOCareToolkit.HighPrivilegeCommonFunc;

namespace BatteryCheckPL
{
    /// <summary>
    /// With the shared creation policy, one instance serves both subscriptions, so
    /// _extensionManager stays cached after either handler first fills it.
    /// </summary>
    [Export(typeof(IModuleInit))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class BatteryCheckPlugin : IModuleInit
    {

        /// <summary>
        /// Filled by MEF composition; both handlers fall back to the application service locator
        /// while it is still null.
        /// </summary>
        [Import]
        private IPluginExtensionManager _extensionManager;
        
        public void Initialize()
        {
            IsInitialized = true;

            //  channel communication for advance tools module
            CrossModuleCommunication<VAIOCareToolkit.PubSub.AdvancedToolsXME>.Subscribe(ShowPlugin, DispatchThread.CallerThread);

            //  channel usage for battery check plugin by hardware advisor tool
            CrossModuleCommunication<VAIOCareToolkit.PubSub.AdvancedToolsXME>.Subscribe(ShowBatteryHealthPlugin, DispatchThread.CallerThread);
        }

        public void ConfigureLocalization()
        {
            ILocalizationService _localizationService = VAIOCareToolkit.App.AppCore.ApplicationService.GetInstanceOf<VAIOCareToolkit.Localization.ILocalizationService>();
            // Other files pass this same "BatteryCheck" key to GetLocalizedResource, so their
            // lookups depend on this registration.
            _localizationService.AssignResourcesForPlugin("BatteryCheck", Properties.Resources.ResourceManager);
        }

        #region IModuleInit
        public bool IsInitialized { get; set; }

        #endregion
        private void ShowBatteryHealthPlugin(Object o)
        {
            var events = o as VAIOCareToolkit.PubSub.AdvancedToolsXME;

            // Messages of another type make the cast yield null and are ignored, as are
            // AdvancedToolsXME messages with any other target.
            if ((events != null) && events.EventTarget.Equals("BatteryHealthDiagnostics"))
            {
                if (_extensionManager == null)
                {
                    _extensionManager = VAIOCareToolkit.App.AppCore.ApplicationService.GetInstanceOf<IPluginExtensionManager>();
                }

                // These two strings are the first two PluginExtensionExport arguments of
                // BatteryHealthDiagnosticsExtensionView.
                var hardwareAdvisorExtensions = _extensionManager.GetExtensions("Diagnostics", "BatteryHealthDiagnostics");

                if (hardwareAdvisorExtensions.Length > 0)
                {
                    foreach (var extension in hardwareAdvisorExtensions)
                    {
                        // Only the first match navigates; if no extension has this plugin name,
                        // nothing happens.
                        if (extension.Metadata.PluginName.Equals("BatteryCheck"))
                        {
                            extension.Value.NavigateToContent();
                            break;
                        }
                    }
                }
            }
        }
        private void ShowPlugin(Object o)
        {
            var events = o as VAIOCareToolkit.PubSub.AdvancedToolsXME;

            if ((events != null) && events.EventTarget.Equals("BatteryCheck"))
            {
                if (_extensionManager == null)
                {
                    _extensionManager = VAIOCareToolkit.App.AppCore.ApplicationService.GetInstanceOf<IPluginExtensionManager>();
                }

                // Same lookup as ShowBatteryHealthPlugin, but these strings match the export on
                // the nested extension class in BatteryCheckPerformanceExtensionView.
                var extensions = _extensionManager.GetExtensions("OneClickCare", "OneClickCare");

                if (extensions.Length > 0)
                {
                    foreach (var extension in extensions)
                    {
                        if (extension.Metadata.PluginName.Equals("BatteryCheck"))
                        {
                            extension.Value.NavigateToContent();
                            break;
                        }
                    }
                }
            }
        }
    }
}
