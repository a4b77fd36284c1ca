/*
 * Builds a WPF navigation window, composes every DLL in the base directory with MEF, and hands the
 * container to AppCore. It then runs each module's localization setup before its initialization,
 * opens the requested page, and starts the message loop.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Navigation;
using VAIOCareToolkit.App;
using VAIOCareToolkit.Plugins;
using VAIOCareToolkit.PubSub;

namespace Example
{
    /// <summary>
    /// Loads the plug-in as its host does, then opens the page that the one argument names:
    /// BatteryCheck, BatteryHealthDiagnostics or Diagnostics.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application application = new Application();
            NavigationWindow mainWindow = new NavigationWindow { Title = "Battery plug-in example" };
            // Pages open by casting Application.Current.MainWindow to NavigationWindow, so it must
            // be set before any page is requested.
            application.MainWindow = mainWindow;
            mainWindow.Show();

            CompositionContainer container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "*.dll"));
            AppCore.ApplicationService = new ApplicationService(container);
            foreach (IModuleInit module in container.GetExportedValues<IModuleInit>())
            {
                module.ConfigureLocalization();
                module.Initialize();
            }

            // With no argument, the battery check page opens.
            string target = args.Length > 0 ? args[0] : "BatteryCheck";
            if (target == "Diagnostics")
            {
                // As the host's Diagnostics view does when its entry is clicked.
                foreach (var extension in container.GetExportedValue<IPluginExtensionManager>().GetExtensions("AdvancedTools", "Diagnostics"))
                {
                    extension.Value.NavigateToContent();
                }
            }
            else
            {
                // Publish calls each subscriber on this thread before it returns, so the page is
                // requested before Run starts.
                CrossModuleCommunication<AdvancedToolsXME>.Publish(new AdvancedToolsXME { EventTarget = target });
            }

            application.Run(mainWindow);
        }
    }
}
