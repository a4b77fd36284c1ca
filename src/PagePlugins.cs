using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using BatteryCheckPL.View;
using BatteryCheckPL.ViewModel;
using VAIOCareToolkit.Plugins;

namespace BatteryCheckPL
{
    /// <summary>
    /// Opens the battery check page in the host's main window.
    /// </summary>
    [Export("BatteryCheckPlugin", typeof(IPlugin))]
    public class BatteryCheckPagePlugin : IPlugin
    {
        private Lazy<IPlugin, IPluginMetadata> _parent;

        public void SetParent(Lazy<IPlugin, IPluginMetadata> parent)
        {
            _parent = parent;
        }

        public void NavigateToView()
        {
            ShowPage(new BatteryCheck { ViewModel = new BatteryCheckModel() });
        }

        internal static void ShowPage(Page page)
        {
            ((NavigationWindow)Application.Current.MainWindow).Navigate(page);
        }
    }

    /// <summary>
    /// Opens the battery health diagnostics page; its "more information" links open the battery
    /// check page on the model that they hand over.
    /// </summary>
    [Export("BatteryHealthDiagnosticsPlugin", typeof(IPlugin))]
    public class BatteryHealthDiagnosticsPagePlugin : IPlugin
    {
        private Lazy<IPlugin, IPluginMetadata> _parent;

        public void SetParent(Lazy<IPlugin, IPluginMetadata> parent)
        {
            _parent = parent;
        }

        public void NavigateToView()
        {
            BatteryHealthDiagnostics page = new BatteryHealthDiagnostics();
            page.changePage = model => BatteryCheckPagePlugin.ShowPage(new BatteryCheck { ViewModel = (BatteryCheckModel)model });
            BatteryCheckPagePlugin.ShowPage(page);
        }
    }
}
