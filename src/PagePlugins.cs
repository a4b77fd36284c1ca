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
    /// A plug-in page that the host shows in its main window; it keeps the parent view it is
    /// given.
    /// </summary>
    public abstract class PagePlugin : IPlugin
    {
        private Lazy<IPlugin, IPluginMetadata> _parent;

        public void SetParent(Lazy<IPlugin, IPluginMetadata> parent)
        {
            _parent = parent;
        }

        public abstract void NavigateToView();

        protected static void ShowPage(Page page)
        {
            ((NavigationWindow)Application.Current.MainWindow).Navigate(page);
        }
    }

    /// <summary>
    /// Opens the battery check page.
    /// </summary>
    [Export("BatteryCheckPlugin", typeof(IPlugin))]
    public class BatteryCheckPagePlugin : PagePlugin
    {
        public override void NavigateToView()
        {
            ShowPage(new BatteryCheck { ViewModel = new BatteryCheckModel() });
        }
    }

    /// <summary>
    /// Opens the battery health diagnostics page; its "more information" links open the battery
    /// check page on the model that they hand over.
    /// </summary>
    [Export("BatteryHealthDiagnosticsPlugin", typeof(IPlugin))]
    public class BatteryHealthDiagnosticsPagePlugin : PagePlugin
    {
        public override void NavigateToView()
        {
            BatteryHealthDiagnostics page = new BatteryHealthDiagnostics();
            page.changePage = model => ShowPage(new BatteryCheck { ViewModel = (BatteryCheckModel)model });
            ShowPage(page);
        }
    }
}
