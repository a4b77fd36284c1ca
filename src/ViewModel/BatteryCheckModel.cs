using System.Globalization;
using System.Management;
using System.Windows.Controls;
using BatteryCheckBL;
using BatteryCheckPL.View;
using Batterychart;

namespace BatteryCheckPL.ViewModel
{
    /// <summary>
    /// The view model of the battery check page and of the battery health diagnostics page.
    /// </summary>
    public class BatteryCheckModel
    {
        private LocalizationService localization = new LocalizationService();
        private string modelName = string.Empty;
        private string productCode = string.Empty;
        private string serial = string.Empty;

        /// <summary>
        /// The battery check page, handed over by its ViewModel setter.
        /// </summary>
        public BatteryCheck myBCFView;

        /// <summary>
        /// The title that the battery health diagnostics page binds to.
        /// </summary>
        public string PluginTitleText { get; private set; }

        public void RefreshUI()
        {
            myBCFView.PluginTitleText.Text = localization.GetLocalizedResource<string>("BatteryCheckTitle");
            myBCFView.textone.Text = string.Empty;
            myBCFView.texttwo.Text = string.Empty;
        }

        /// <summary>
        /// Writes the battery's charge ratio now, the newest value that its chart was given, under
        /// that chart.
        /// </summary>
        public void UpdateRatioValue(BatteryType type)
        {
            BatteryChartControl chart = type == BatteryType.Internal ? myBCFView.InternalBattery : myBCFView.ExternalBattery;
            TextBlock ratioText = type == BatteryType.Internal ? myBCFView.textone : myBCFView.texttwo;
            ratioText.Text = string.Format(localization.GetLocalizedResource<string>("ChargeRatioText"), chart.DisplayChart[chart.DisplayChart.Count - 1]);
        }

        /// <summary>
        /// Reads the title and the computer's model name, product code and serial number.
        /// </summary>
        public void RefreshBatteryHealthDiagnostics()
        {
            PluginTitleText = localization.GetLocalizedResource<string>("BatteryHealthDiagnosticsTitle");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, SKUNumber, IdentifyingNumber FROM Win32_ComputerSystemProduct"))
            {
                foreach (ManagementBaseObject product in searcher.Get())
                {
                    modelName = (string)product["Name"] ?? string.Empty;
                    productCode = (string)product["SKUNumber"] ?? string.Empty;
                    serial = (string)product["IdentifyingNumber"] ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// The battery's fix-issue support address: the base address, '?', then its fields as
        /// key=value pairs joined by '&amp;'.
        /// </summary>
        public string GetBattUrl(BatteryType type)
        {
            CultureInfo osLanguage = CultureInfo.InstalledUICulture;
            return localization.GetLocalizedResource<string>("BatteryFixIssueUrl") + "?" + string.Join("&",
                "Redirect=" + type,
                "Region=" + RegionInfo.CurrentRegion.TwoLetterISORegionName,
                "OSLanguage=" + osLanguage.TwoLetterISOLanguageName,
                "OSLanguage1=" + osLanguage.Name,
                "ModelName=" + modelName,
                "Category=Battery",
                "ProductCode=" + productCode,
                "Serial=" + serial);
        }
    }
}
