/*
 * Backs the battery health page: it opens the battery information view, refreshes its binding on
 * demand and opens a locally generated page about battery issues. A link click first checks that a
 * battery exists, then passes the page's own BatteryCheckModel to the host through the changePage
 * delegate. The issue links take a URL from that model, fill a local HTML template with its
 * address and query values, write the result to a temporary file and open it. Any failure along
 * that path ends in a message box.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics;
using System.IO;
using BatteryCheckBL;
using BatteryCheckPL.ViewModel;
using BatteryCheckPL.Metrics;

namespace BatteryCheckPL.View
{
    public delegate void ChangePage(object obj);

    public partial class BatteryHealthDiagnostics : Page
    {
        /// <summary>
        /// Must be set by the host before any link is clicked; Hyperlink_Click calls it without a
        /// null check and passes battCheckModel as the argument.
        /// </summary>
        public ChangePage changePage;
        LocalizationService localization;
        BatteryCheckBL.BatteryStatus battStatus;
        private BatteryCheckModel battCheckModel;

        public BatteryHealthDiagnostics()
        {
            InitializeComponent();

            localization = new LocalizationService();
            // One model per page, shared by the info-page handoff, both issue links and the
            // refresh handler.
            battCheckModel = new BatteryCheckModel();
        }

        /// <summary>
        /// Shows the same no-battery message that Hyperlink_Click uses.
        /// </summary>
        public void ShowMessage()
        {
            string strMessage = localization.GetLocalizedResource<string>("05.00_Status_10c5");
            MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        public void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (battStatus == null)
            {
                battStatus = new BatteryCheckBL.BatteryStatus();
            }
            // Logged on every click, before the presence check; the load metric follows only after
            // the page change.
            MetricsController.LogItem("Diagnostics", "Battery health", "More information", "Click");

            if (battStatus.IsBatteryExist())
            {
                changePage(battCheckModel);
                MetricsController.LogItem("Battery info", "Load", "Begin");
            }
            else
            {
                string strMessage = localization.GetLocalizedResource<string>("05.00_Status_10c5");
                MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        // Build local html page for Battery Fix Issue
        private void ReplaceURLInLocalPage(string URLPath)
        {
            try
            {
                StringBuilder strPage = new StringBuilder();

                //copy html template file
                using (System.IO.StreamReader strPageReader = new System.IO.StreamReader(VCPathManager.LocalPage))
                {
                    strPage.Append(strPageReader.ReadToEnd());
                    strPageReader.Close();
                }
                
                // The URL must contain '?': the part before it fills $URLVlu$ and the part after
                // it is read as the query, so a URL without one throws and the caller shows the
                // error.
                string[] sArray = URLPath.Split('?');
                //redirect
                strPage.Replace("$URLVlu$", sArray[0]);

                string[] ItemArray = sArray[1].Split('&');
                //redirect
                string redirect = "null";
                //region
                string region = "null";
                //language
                string language = "null";
                string language1 = "null";
                //modelName
                string modelName = "null";
                //category
                string category = "null";
                //ProductCode
                string productCode = "null";
                //serial
                string serial = "null";
                
                // Each pair is split on '='. A known key with no '=' throws, and an empty value is
                // skipped, so its placeholder gets the text null. A repeated key keeps its last
                // non-empty value, unknown keys are ignored, and a value containing '=' is cut at
                // it. For a?Region=R1&Serial= the region becomes R1 and the serial stays null.
                for (int i = 0; i < ItemArray.Length; i++)
                {
                    string[] strItems = ItemArray[i].Split('=');
                    switch (strItems[0])
                    {
                        case "Redirect":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            redirect = strItems[1];
                            break;
                        case "Region":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            region = strItems[1];
                            break;
                        case "OSLanguage":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            language = strItems[1];
                            break;
                        case "OSLanguage1":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            language1 = strItems[1];
                            break;
                        case "ModelName":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            modelName = strItems[1];
                            break;
                        case "Category":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            category = strItems[1];
                            break;
                        case "ProductCode":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            productCode = strItems[1];
                            break;
                        case "Serial":
                            if (string.IsNullOrEmpty(strItems[1])) continue;
                            serial = strItems[1];
                            break;
                        default:
                            break;
                    }
                }

                // StringBuilder.Replace changes every occurrence of each placeholder in the
                // template.
                strPage.Replace("$redirectVlu$", redirect);
                strPage.Replace("$regionVlu$", region);
                strPage.Replace("$languageVlu$", language);
                strPage.Replace("$language1Vlu$", language1);
                strPage.Replace("$modelNameVlu$", modelName);
                strPage.Replace("$categoryVlu$", category);
                strPage.Replace("$productCodeVlu$", productCode);
                strPage.Replace("$serialVlu$", serial);

                string strUrlTemp = VCPathManager.LocalPageTemp;

                // The old page is removed first so that a failed build does not leave stale
                // content.
                if (File.Exists(strUrlTemp))
                {
                    File.Delete(strUrlTemp);
                }

                using (StreamWriter PageWriter = new StreamWriter(strUrlTemp))
                {
                    // WriteLine adds a line break after the page text.
                    PageWriter.WriteLine(strPage);
                    PageWriter.Flush();
                    PageWriter.Close();
                }
            }
            catch (Exception)
            {
                // The caller reports the failure and does not open the page.
                throw;
            }
        }

        /// <summary>
        /// Link handler for the internal battery; any exception, including a malformed URL or a
        /// failed file write, is shown in a message box.
        /// </summary>
        public void Hyperlink_Click_FixIssue(object sender, RoutedEventArgs e)
        {
            try
            {
                InternetConnect internetCon = new InternetConnect();
                if (internetCon.IsConnectionAllowed(true, true))
                {
                    //to show the battery fix issue in IE/Chrome
                    string battFixIssueUrl = battCheckModel.GetBattUrl(BatteryType.Internal);

                    //redirect to Local
                    ReplaceURLInLocalPage(battFixIssueUrl);

                    // Start ie or chrome to display the battery fix issue
                    Process.Start(VCPathManager.LocalPageTemp);
                }
                else
                {
                    var strMessage = "Can not connect to the internet";
                    MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Same as Hyperlink_Click_FixIssue but for the external battery; both write the same
        /// temporary file, so a later click overwrites the earlier page.
        /// </summary>
        public void Hyperlink_Click_FixIssue_External(object sender, RoutedEventArgs e)
        {
            try
            {
                InternetConnect internetCon = new InternetConnect();
                if (internetCon.IsConnectionAllowed(true, true))
                {
                    //to show the battery fix issue in IE/Chrome
                    string battFixIssueUrl = battCheckModel.GetBattUrl(BatteryType.External);

                    //redirect to Local
                    ReplaceURLInLocalPage(battFixIssueUrl);

                    // Start ie or chrome to display the battery fix issue
                    Process.Start(VCPathManager.LocalPageTemp);
                }
                else
                {
                    var strMessage = "Can not connect to the internet";
                    MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Refreshes the model first and then sets it as the data context, which binds the page to
        /// it even if it was not the data context before.
        /// </summary>
        public void BatteryHealth_Update(object sender, RoutedEventArgs e)
        {
            battCheckModel.RefreshBatteryHealthDiagnostics();
            this.DataContext = battCheckModel;
        }
    }
}
