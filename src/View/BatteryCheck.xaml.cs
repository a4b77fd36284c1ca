/*
 * Shows charge history charts for an internal and an external battery on a WPF page, and opens a
 * configured helper program from a link. When the page loads, BatteryStatus decides which
 * batteries are present and DrawGraph checks the RSOC log for data. Draw then trims the logged
 * values to a day-based count, hands them to a chart control and asks the view model to update its
 * ratio. LaunchProgram starts the program only when its path and command line from VCPathManager
 * exactly match entries in two static allow-lists built on first use. The ViewModel property must
 * be set before the page loads, because loading and drawing both call into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using BatteryCheckBL;
using BatteryCheckPL.ViewModel;
using Batterychart;
using System.Windows;
using System.Diagnostics;
using System.Globalization;
using BatteryCheckPL.Metrics;

namespace BatteryCheckPL.View
{
    public partial class BatteryCheck : Page
    {
        /// <summary>
        /// Compared by exact string equality with the instance names BatteryStatus reports when two
        /// battery drivers are present; the first marks the internal battery and the second the
        /// external one.
        /// </summary>
        const string INTERNALBATTERY_INSTANCENAME = @"ACPI\PNP0C0A\1_0";
        const string EXTERNALBATTERY_INSTANCENAME = @"ACPI\PNP0C0A\2_0";
        
        BatteryCheckModel battViewModel;
        /// <summary>
        /// Setting the model also makes it the page's data context and gives it a reference back to
        /// this page; Battery_Loaded and Draw both call it, so it must be assigned before the page
        /// loads.
        /// </summary>
        public BatteryCheckModel ViewModel
        {
            get { return battViewModel; }
            set
            {
                battViewModel = value;
                this.DataContext = battViewModel;
                battViewModel.myBCFView = this;
            }
        }

        LocalizationService localization;
        /// <summary>
        /// If the XAML or the localization service fails to initialise, a message box reports it
        /// and the page is still created, possibly without localization.
        /// </summary>
        public BatteryCheck()
        {
            try
            {
                InitializeComponent();
                localization = new LocalizationService();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Can not initial BatteryCheck: " + exc.Message);
            }
        }

        /// <summary>
        /// Both are created on first use, battInfo in Draw and batteryStatus in Battery_Loaded, and
        /// then reused; Hyperlink_Click uses the batteryStatus that Battery_Loaded created.
        /// </summary>
        private BatteryCheckBL.RsocDataCollect battInfo;
        private BatteryCheckBL.BatteryStatus batteryStatus;
        
        /// <summary>
        /// Only Internal and External are charted; any other type, and a battery without log data,
        /// is ignored.
        /// </summary>
        private void DrawGraph(BatteryCheckBL.BatteryType type)
        {
            if (!IsBattLogDataExist(type))
            {
                return;
            }

            if (type == BatteryCheckBL.BatteryType.Internal)
            {
                Draw(type, InternalBattery);
            }
            else if (type == BatteryCheckBL.BatteryType.External)
            {
                Draw(type, ExternalBattery);
            }
        }

        private void Draw(BatteryCheckBL.BatteryType battType, Batterychart.BatteryChartControl battChart)
        {
            try
            {
                if (battInfo == null)
                {
                    battInfo = new BatteryCheckBL.RsocDataCollect();
                }

                // The full logged series, taken oldest first as GetCorrectPoints assumes; its
                // count is both the source size and the point count before capping.
                List<double> RsocTempList = battInfo.GetRSOCDataInfo(battType);

                List<double> RsocList = new List<double>();

                int TempRSOCLableCount = RsocTempList.Count;
                int RSOCLableCount = RsocTempList.Count;

                string strFirstDate = battInfo.GetFirstNodeDate(battType);

                // Dates are parsed with the en-US culture so the log's dates read the same under
                // any user locale; a parse failure lands in the empty catch and leaves the chart
                // as it was.
                DateTime firstDate = DateTime.Parse(strFirstDate, new CultureInfo("en-US"));

                string strLastDate = battInfo.GetLastNodeDate(battType);
                DateTime lastDate = DateTime.Parse(strLastDate, new CultureInfo("en-US"));

                // The day count is the first node date minus the last node date, in whole days;
                // BatteryPoints caps the points only when this is 0 to 6 and otherwise keeps them
                // all.
                TimeSpan span = firstDate - lastDate;
                int day = span.Days;

                BatteryPoints(TempRSOCLableCount, day, ref RSOCLableCount);

                GetCorrectPoints(TempRSOCLableCount, RSOCLableCount, RsocTempList, ref RsocList);

                battChart.DisplayDay = day;

                battChart.DisplayChart = RsocList;

                battViewModel.UpdateRatioValue(battType);
            }
            catch
            {

            }
        }

        /// <summary>
        /// The cap is 24 times (days + 1) plus 1, so 0 days gives 25 and 6 days gives 169; a count
        /// at or below the cap is kept as is. With 30 points over 0 days, iPointNum becomes 25, and
        /// a day value outside 0 to 6 keeps all 30.
        /// </summary>
        private void BatteryPoints(int icount, int idays, ref int iPointNum)
        {
            iPointNum = icount;

            switch (idays)
            {
                case 0:

                    if (icount > 25)
                        iPointNum = 25;
                    break;
                case 1:

                    if (icount > 49)
                        iPointNum = 49;
                    break;
                case 2:

                    if (icount > 73)
                        iPointNum = 73;
                    break;
                case 3:

                    if (icount > 97)
                        iPointNum = 97;
                    break;
                case 4:

                    if (icount > 121)
                        iPointNum = 121;
                    break;
                case 5:

                    if (icount > 145)
                        iPointNum = 145;
                    break;

                case 6:
                    if (icount > 169)
                        iPointNum = 169;
                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Copies the last iNeedCount items of sourceList into pointList, oldest first. With iCount
        /// 30 and iNeedCount 25, indexes 5 to 29 are taken.
        /// </summary>
        private void GetCorrectPoints(int iCount, int iNeedCount, List<double> sourceList, ref List<double> pointList)
        {
            // Works with last indexes: when iNeedCount equals iCount, front is 0 and the whole
            // list is copied. Items are appended, so pointList is expected to start empty.
            int Count = iCount - 1;
            int NeedCount = iNeedCount - 1;

            int front = Count - NeedCount;
            for (int i = front; i <= Count; ++i)
            {
                pointList.Add(sourceList[i]);
            }
        }


        /// <summary>
        /// Maps the type to its element name in the RSOC log; any other type searches with an empty
        /// name.
        /// </summary>
        private bool IsBattLogDataExist(BatteryCheckBL.BatteryType type)
        {
            bool returnValue = false;
            string battStr = string.Empty;
            if (type == BatteryCheckBL.BatteryType.Internal)
            {
                battStr = "RsocInternal";
            }
            else if (type == BatteryCheckBL.BatteryType.External)
            {
                battStr = "RsocExternal";
            }

            if (File.Exists(VCPathManager.RSOCLogFile))
            {
                XMLWrapper xmlWrapper = new XMLWrapper();
                xmlWrapper.LoadXmlFile(VCPathManager.RSOCLogFile);

                // The per-battery lookup runs only after RSOC is found, and the result is true
                // only when the wrapper then reports at least one child, so an element with no
                // entries counts as no data.
                if ((xmlWrapper.FindChild("RSOC")) && (xmlWrapper.FindChild(battStr)))
                {
                    if (xmlWrapper.NumChildren > 0)
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            MetricsController.LogItem("Battery info", "Change setting", "Click");

            // batteryStatus is created in Battery_Loaded, so this handler depends on the page
            // having loaded first.
            if (batteryStatus.IsBatteryExist())
            {
                // LaunchProgram reads the program and its command line from VCPathManager; the
                // arguments give only the working directory and whether to wait.
                if (!LaunchProgram("", false))
                {
                    string strMessage = localization.GetLocalizedResource<string>("05.00_Message_12");
                    MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            else
            {
                string strMessage = localization.GetLocalizedResource<string>("05.00_Status_10c5");
                MessageBox.Show(strMessage, "PELVOVAN Care", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Static allow-lists shared by every page instance; IsCorrectCommandline and IsVCCPath
        /// fill them on first use, and nothing changes them afterwards.
        /// </summary>
        static List<string> _commandList = new List<string>();

        static List<string> _vccPathList = new List<string>();

        /// <summary>
        /// Returns true as soon as the configured path matches the allow-list. That value is set
        /// before the process starts and start errors are swallowed, so true does not mean the
        /// program ran. An empty or unlisted path returns false without starting anything.
        /// </summary>
        static bool LaunchProgram(string startupPath, bool waitForWindow)
        {
            bool isSuccessed = false;
            string vccPath = string.Empty;
            string commandline = string.Empty;

            string fixedVCCPath = "";
            string fixedCommandline = "";

            VCPathManager.GetVCCInfor(ref vccPath, ref commandline);
            if (!string.IsNullOrEmpty(vccPath))
            {
                if (IsVCCPath(vccPath, ref fixedVCCPath))
                {
                    isSuccessed = true;

                    try
                    {
                        using (Process p = new Process())
                        {
                            ProcessStartInfo pInfo = new ProcessStartInfo(fixedVCCPath);

                            if (string.IsNullOrEmpty(startupPath))
                                pInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                            else
                                pInfo.WorkingDirectory = startupPath;

                            // Arguments are passed only when the configured command line exactly
                            // matches an allowed entry; otherwise the program starts with no
                            // arguments and fixedCommandline stays empty.
                            if (IsCorrectCommandline(commandline, ref fixedCommandline))
                            {
                                pInfo.Arguments = fixedCommandline;
                            }

                            // URL arguments go through the shell; otherwise the executable starts
                            // directly, and redirecting standard output requires UseShellExecute
                            // to be false.
                            if (fixedCommandline.StartsWith("http://") || fixedCommandline.StartsWith("https://"))
                            {
                                pInfo.UseShellExecute = true;
                                pInfo.RedirectStandardOutput = false;
                            }
                            else
                            {
                                pInfo.UseShellExecute = false;
                                pInfo.RedirectStandardOutput = true;
                            }

                            pInfo.CreateNoWindow = true;
                            pInfo.WindowStyle = ProcessWindowStyle.Hidden;

                            p.StartInfo = pInfo;
                            p.Start();

                            // With waitForWindow set, the call blocks until the program exits;
                            // disposing the Process object at the end of the using block does not
                            // stop the program.
                            if (waitForWindow)
                                p.WaitForExit();
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return isSuccessed;
        }

        /// <summary>
        /// Matches with case-sensitive ordinal equality, so any difference in case or spacing
        /// rejects the command line; on a match, the list's own string is returned through
        /// checkedCommandline.
        /// </summary>
        static bool IsCorrectCommandline(string commandline, ref string checkedCommandline)
        {
            bool result = false;

            if (_commandList.Count == 0)
            {
                _commandList.Add("/CLD:F6C9FEA9-EAEB-492e-B2D0-6FB840C97866");
                _commandList.Add("/CLD:9EB084C2-9758-464d-82AA-F9621FDD4F4D");

            }

            for (int i = 0; i < _commandList.Count; i++)
            {
                if (_commandList[i].Equals(commandline))
                {
                    checkedCommandline = _commandList[i];
                    result = true;
                    break;
                }
            }

            return result;
        }

        static bool IsVCCPath(string command, ref string checkedCommand)
        {
            bool result = false;

            if (_vccPathList.Count == 0)
            {
                // Two candidates are built, one under Program Files and one under Program Files
                // (x86), with the same relative executable path; the comparison is exact, so a
                // configured path with different casing or separators is rejected.
                string programFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
                
                _vccPathList.Add(string.Format("{0}\\{1}", programFilePath, "Sony\\PELVOVAN Control Center\\PELVOVAN Control Center.exe"));

                programFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);

                _vccPathList.Add(string.Format("{0}\\{1}", programFilePath, "Sony\\PELVOVAN Control Center\\PELVOVAN Control Center.exe"));
            }

            for (int i = 0; i < _vccPathList.Count; i++)
            {
                if (_vccPathList[i].Equals(command))
                {
                    checkedCommand = _vccPathList[i];
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Decides which batteries are present and shows only their panels. One driver counts as
        /// the internal battery alone, two drivers are resolved by instance name, and any other
        /// count, or no battery, marks neither.
        /// </summary>
        private void Battery_Loaded(object sender, RoutedEventArgs e)
        {
            bool bThereIsInternalBatt = false;
            bool bThereIsExternalBatt = false;

            battViewModel.RefreshUI();

            if (batteryStatus == null)
            {
                batteryStatus = new BatteryCheckBL.BatteryStatus();
            }

            if (batteryStatus.IsBatteryExist())
            {
                int iDriverNumber = 0;
                batteryStatus.GetBatteryDriverNum(ref iDriverNumber);

                if (1 == iDriverNumber)
                {
                    bThereIsInternalBatt = true;
                }

                if (2 == iDriverNumber)
                {
                    List<string> strInstanceNames = batteryStatus.GetBatteryInstanceName();
                    // A name that matches neither constant is ignored, so two drivers with
                    // unexpected names show no chart.
                    if (strInstanceNames.Count > 0)
                    {
                        foreach (string str in strInstanceNames)
                        {
                            if (str == BatteryCheck.INTERNALBATTERY_INSTANCENAME)
                            {
                                bThereIsInternalBatt = true;
                            }
                            else if (str == BatteryCheck.EXTERNALBATTERY_INSTANCENAME)
                            {
                                bThereIsExternalBatt = true;
                            }
                        }
                    }
                }
            }

            // Each present battery is drawn before its panel is shown; with neither present,
            // nothing is drawn and both panels keep their XAML visibility.
            if (bThereIsInternalBatt)
            {
                if (bThereIsExternalBatt)
                {
                    DrawGraph(BatteryCheckBL.BatteryType.Internal);
                    DrawGraph(BatteryCheckBL.BatteryType.External);

                    borderone.Visibility = Visibility.Visible;
                    textone.Visibility = Visibility.Visible;

                    bordertwo.Visibility = Visibility.Visible;
                    texttwo.Visibility = Visibility.Visible;
                }
                else
                {
                    DrawGraph(BatteryCheckBL.BatteryType.Internal);

                    borderone.Visibility = Visibility.Visible;
                    textone.Visibility = Visibility.Visible;

                    bordertwo.Visibility = Visibility.Hidden;
                    texttwo.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (bThereIsExternalBatt)
                {
                    DrawGraph(BatteryCheckBL.BatteryType.External);

                    borderone.Visibility = Visibility.Hidden;
                    textone.Visibility = Visibility.Hidden;

                    bordertwo.Visibility = Visibility.Visible;
                    texttwo.Visibility = Visibility.Visible;
                }
            }           
        }
    }
}
