/*
 * Hosts a filter combo box that starts disabled and is handed out through FilterCombo for other
 * code to set up, plus a hyperlink that opens a battery settings program. The click handler logs a
 * metric, asks VCCommonFunc for a program path and argument, and resolves its services if
 * composition left them null. It then either launches the program or shows a localized message
 * box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VAIOCareToolkit.App;
using VAIOCareToolkit.Localization;
using System.ComponentModel.Composition;
using VAIOCareToolkit.HighPrivilegeCommonFunc;
using BatteryCheckPL.Metrics;
using VAIOCare.Utilities.VCUtilities;

namespace BatteryCheckPL.Control
{
    /// <summary>
    /// Interaction logic for FilterControl.xaml
    /// </summary>
    public partial class FilterControl : System.Windows.Controls.UserControl
    {
        

        [Import]
        private ILocalizationService _localizationService;
        [Import]
        private IHighPrivilegeCommonFunc _highPrivilegeComm;

        public FilterControl()
        {
            this.InitializeComponent();
            // The box stays disabled until some caller enables it through FilterCombo.
            FilterComboBox.IsEnabled = false;
        }
        
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            //  log hyperlink click event to metrics
            MetricsController.LogItem("Battery info", "Change setting", "Click", "", new string[0]);

            string path = string.Empty;
            string argument = string.Empty;
            // Both strings start empty, so if GetVCCInfor fills neither of them, the launch branch
            // is skipped.
            VCCommonFunc.Instance.GetVCCInfor(ref path, ref argument);

            // Fallback lookups for when MEF has not filled the imports; without them the calls
            // below would dereference null.
            if (_highPrivilegeComm == null)
            {
                _highPrivilegeComm = VAIOCareToolkit.App.AppCore.ApplicationService.GetInstanceOf<IHighPrivilegeCommonFunc>();
            }

            if (_localizationService == null)
            {
                _localizationService = VAIOCareToolkit.App.AppCore.ApplicationService.GetInstanceOf<ILocalizationService>();
            }

            // The battery check comes first, so without a battery the user sees the no-battery
            // status message even when a launch path is known.
            if (_highPrivilegeComm.IsBatteryExist())
            {
                //  launch app battery check from vcc
                if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(argument))
                {
                    VCCommonFunc.Instance.LaunchProgram(path, argument, "", false);
                }
                else
                {
                    string text = _localizationService.GetLocalizedResource<String>("BatteryCheck", "05.00_Message_12");
                    MessageBox.Show(text, "VAIO Care", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                string text = _localizationService.GetLocalizedResource<String>("BatteryCheck", "05.00_Status_10c5");
                MessageBox.Show(text, "VAIO Care", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Exposes the XAML-named combo box so callers can enable or fill it.
        /// </summary>
        public ComboBox FilterCombo
        {
            get
            {
                return this.FilterComboBox;
            }
        }
    }
}
