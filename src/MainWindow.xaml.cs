/*
 * Turns a list of sizing scenarios into projected database growth and shows it in the window.
 * Button_Click uses the combo index to pick an XML file, loads it, and feeds each row of
 * ConfiguredSizingParams into a single SizingCalculator. Each scenario's result list then becomes
 * a tab of per-table figures and one summary row in CalculatedResults. Index 4 takes a separate
 * path that reads ready-made sizes from each table's tableSize dictionary instead of counting
 * pages. In that path, GenerateMonitorTableInfo writes Month and QuarterMonth values that
 * GenerateMonitorLineData then reads, so the two must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace XD7DBSizing
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Pairs with the full 7 days in every weekly growth formula: every-day growth counts 7
        /// times a week and working-day growth counts 5 times.
        /// </summary>
        public const int WorkingDaysPerWeek = 5;
        /// <summary>
        /// One summary row per scenario, added to CalculatedResults. The six Day values are filled
        /// by position from the six-entry line data that the growth generators return.
        /// </summary>
        public class DisplayedResult
        {
            public int Calculation { get; set; }

            public double Day0 { get; set; }

            public double Day1 { get; set; }

            public double Day7 { get; set; }

            public double Day30 { get; set; }

            public double Day90 { get; set; }

            public double Day365 { get; set; }
        }

        /// <summary>
        /// One point on the growth curve: a horizon in days and the projected size at that point.
        /// The page-count path stores pages × SQLPageSizeInKB / 1024 here, and the index 4 path
        /// stores summed tableSize values.
        /// </summary>
        private class GrowthModelData
        {
            public int Days { get; set; }

            public double DataSizeMB { get; set; }
        }

        /// <summary>
        /// One row of a tab's DataGrid. AddTableInfoTab binds columns to these properties by name
        /// string, so renaming a property silently empties its column. Values are KB in the
        /// page-count path and taken directly from tableSize in the index 4 path.
        /// </summary>
        private class DisplayedTableInfo
        {
            public string Name { get; set; }

            public double BaseLineSize { get; set; }

            public double WorkingDayGrowth { get; set; }

            public double NonWorkingDayGrowth { get; set; }

            public double WeeklyGrowth { get; set; }

            public double MonthlyGrowth { get; set; }
        }

        /// <summary>
        /// One scenario's inputs. Button_Click multiplies Users by SessionsPerUser and then by
        /// ConnectionsPerSession, and divides FailureRate by 100. Policies is read only on the
        /// index 4 path.
        /// </summary>
        public class SizingParams
        {
            public double Users { get; set; }

            public double SessionsPerUser { get; set; }

            public double ConnectionsPerSession { get; set; }

            public double Catalogs { get; set; }

            public double Groups { get; set; }

            public double RDSMachines { get; set; }

            public double VDIMachines { get; set; }

            public double FailureRate { get; set; }

            public double Applications { get; set; }

            public double ApplicationsPerUser { get; set; }

            public double ApplicationsPerSession { get; set; }

            public double Hotfixes { get; set; }

            public double Policies { get; set; }
        }

        /// <summary>
        /// Both collections are created and filled before InitializeComponent, so they already hold
        /// data when the window's markup loads. The fourth preset sets no application fields, so
        /// Applications, ApplicationsPerUser and ApplicationsPerSession stay 0 for it.
        /// </summary>
        public MainWindow()
        {
            CalculatedResults = new ObservableCollection<DisplayedResult>();
            ConfiguredSizingParams = new ObservableCollection<SizingParams>
                                     {
                                             new SizingParams { Users = 1000, SessionsPerUser = 1,   RDSMachines = 10,   VDIMachines = 0,     Catalogs = 1, Groups = 1, ConnectionsPerSession = 1, FailureRate = 1, Applications = 50, ApplicationsPerUser = 50, ApplicationsPerSession = 5, Hotfixes = 3, Policies = 0},
                                             new SizingParams { Users = 10000, SessionsPerUser = 1,  RDSMachines = 100,  VDIMachines = 0,     Catalogs = 1, Groups = 1, ConnectionsPerSession = 1, FailureRate = 1, Applications = 1000, ApplicationsPerUser = 100, ApplicationsPerSession = 7, Hotfixes = 3, Policies = 0},
                                             new SizingParams { Users = 100000, SessionsPerUser = 1, RDSMachines = 1000, VDIMachines = 0,     Catalogs = 1, Groups = 1, ConnectionsPerSession = 1, FailureRate = 1, Applications = 2000, ApplicationsPerUser = 200, ApplicationsPerSession = 10, Hotfixes = 3, Policies = 0},
                                             new SizingParams { Users = 40000, SessionsPerUser = 1, RDSMachines = 0,    VDIMachines = 40000, Catalogs = 40, Groups = 10, ConnectionsPerSession = 1, FailureRate = 1, Hotfixes = 3, Policies = 0}
                                     };
            InitializeComponent();
        }

        public ObservableCollection<DisplayedResult> CalculatedResults { get; set; }

        public ObservableCollection<SizingParams> ConfiguredSizingParams { get; set; }

        /// <summary>
        /// Filled only by ChangeSizingParams. It holds references to the same SizingParams objects
        /// as ConfiguredSizingParams, not copies.
        /// </summary>
        public Collection<SizingParams> ConfiguredMonitorParams { get; set; }

        /// <summary>
        /// When index 4 is chosen, sets Policies to 50 on every scenario. It then empties
        /// ConfiguredSizingParams and adds the same objects back, which raises collection-change
        /// notifications for anything bound to it. Choosing any other index changes nothing, so
        /// rows keep Policies at 50 once it has been set.
        /// </summary>
        private void ChangeSizingParams(object sender, SelectionChangedEventArgs args)
        {
            if (DatabaseTypeCombo.SelectedIndex == 4)
            {
                ConfiguredMonitorParams = new Collection<SizingParams>();
                foreach (var sizingParams in ConfiguredSizingParams)
                {
                    // Overwrites whatever Policies value the row held before.
                    sizingParams.Policies = 50;
                    ConfiguredMonitorParams.Add(sizingParams);
                }

                // Safe to clear here because ConfiguredMonitorParams still holds every object that
                // gets re-added in the loop below.
                ConfiguredSizingParams.Clear();
                foreach (var sizingParams in ConfiguredMonitorParams)
                {
                    ConfiguredSizingParams.Add(sizingParams);
                }
            }
        }

        /// <summary>
        /// Written by the checkbox handlers and read only on the index 4 path, at the moment of the
        /// click.
        /// </summary>
        public bool RUEnabled;

        /// <summary>
        /// Runs every scenario through the calculator and rebuilds the tabs and summary rows. An
        /// index outside 0 to 4 leaves xmlToUse empty and isMonitorCalc false.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var xmlToUse = string.Empty;
            var isMonitorCalc = false;
            switch (DatabaseTypeCombo.SelectedIndex)
            {
                case 0:
                    xmlToUse = "SiteDatabase_7_6.xml";
                    break;
                case 1:
                    xmlToUse = "DefaultSiteDatabase.xml";
                    break;
                case 2:
                    xmlToUse = "MonitorDatabase_7_6.xml";
                    break;
                case 3:
                    xmlToUse = "DefaultMonitorDatabase.xml";
                    break;
                case 4:
                    xmlToUse = "MonitorDatabase_7_11.xml";
                    isMonitorCalc = true;
                    break;
            }
            var sizingData = DataBaseSizingXml.LoadFromFile(xmlToUse);
            // One calculator is reused for every scenario. Each loop pass sets all the inputs it
            // uses before calculating, so values from the previous scenario don't leak into the
            // next.
            var calc = new SizingCalculator(sizingData);

            var results = new List<List<SizingCalculator.ResultTable>>();
            // Clearing both outputs first means a repeated click replaces the earlier results
            // instead of adding to them.
            CalculatedResults.Clear();
            TableSizingTabControl.Items.Clear();

            if (!isMonitorCalc)
            {
                foreach (var sizingParams in ConfiguredSizingParams)
                {
                    calc.Users = sizingParams.Users;
                    // Sessions and connections are derived, not entered. For example, 1000 users ×
                    // 1 session each gives 1000 sessions, and × 1 connection per session gives
                    // 1000 connections.
                    calc.Sessions = calc.Users * sizingParams.SessionsPerUser;
                    calc.Catalogs = sizingParams.Catalogs;
                    calc.Groups = sizingParams.Groups;
                    calc.RDSMachines = sizingParams.RDSMachines;
                    calc.VDIMachines = sizingParams.VDIMachines;
                    calc.Connections = calc.Sessions * sizingParams.ConnectionsPerSession;
                    // The grid holds a percentage, so the default 1 becomes 0.01 here.
                    calc.FailureRate = sizingParams.FailureRate / 100;
                    calc.Applications = sizingParams.Applications;
                    calc.ApplicationsPerUser = sizingParams.ApplicationsPerUser;
                    calc.TotalHotfixes = sizingParams.Hotfixes;
                    calc.ApplicationsPerSession = sizingParams.ApplicationsPerSession;
                  
                    results.Add(calc.Calculate());
                }

                // Tabs and summary rows are numbered from 1, in the same order as
                // ConfiguredSizingParams.
                var calculationNumber = 1;
                foreach (var result in results)
                {
                    var tableInfo = GenerateTableInfo(result);
                    // Labelled KB because GenerateTableInfo multiplies pages by SQLPageSizeInKB
                    // without the /1024 that GenerateLineData applies.
                    AddTableInfoTab(tableInfo, string.Format("Calculation {0}", calculationNumber), "KB");

                    var lineData = GenerateLineData(result);

                    var displayed = CopyLineDataToDisplayedResult(lineData);

                    displayed.Calculation = calculationNumber;
                    CalculatedResults.Add(displayed);
                    calculationNumber++;
                }
            }
            else
            {
                foreach (var sizingParams in ConfiguredSizingParams)
                {
                    calc.Users = sizingParams.Users;
                    calc.Sessions = calc.Users * sizingParams.SessionsPerUser;
                    calc.Catalogs = sizingParams.Catalogs;
                    calc.Groups = sizingParams.Groups;
                    calc.RDSMachines = sizingParams.RDSMachines;
                    calc.VDIMachines = sizingParams.VDIMachines;
                    calc.Connections = calc.Sessions * sizingParams.ConnectionsPerSession;
                    calc.FailureRate = sizingParams.FailureRate / 100;
                    calc.Applications = sizingParams.Applications;
                    calc.ApplicationsPerUser = sizingParams.ApplicationsPerUser;
                    calc.TotalHotfixes = sizingParams.Hotfixes;
                    calc.ApplicationsPerSession = sizingParams.ApplicationsPerSession;
                    // Policies is passed only on this path; the other path leaves it unset.
                    calc.Policies = sizingParams.Policies;

                    results.Add(calc.MonitorCalculate(RUEnabled));
                }

                {
                    int calculationNumber = 1;
                    foreach (var result in results)
                    {
                        // Must run before GenerateMonitorLineData. For any table whose Month is 0,
                        // it fills Month and QuarterMonth, which the line data then sums.
                        var tableInfo = GenerateMonitorTableInfo(result);
                        // Labelled MB because this path shows tableSize values unconverted.
                        AddTableInfoTab(tableInfo, string.Format("Calculation {0}", calculationNumber), "MB");

                        var lineData = GenerateMonitorLineData(result);

                        var displayed = CopyLineDataToDisplayedResult(lineData);

                        displayed.Calculation = calculationNumber;
                        CalculatedResults.Add(displayed);
                        calculationNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// Maps by position: entries 0 to 5 become Day0, Day1, Day7, Day30, Day90 and Day365. Both
        /// line-data generators return exactly six entries in that order.
        /// </summary>
        private DisplayedResult CopyLineDataToDisplayedResult(Collection<GrowthModelData> LineData)
        {
            return new DisplayedResult
                       {
                           Day0 = LineData[0].DataSizeMB,
                           Day1 = LineData[1].DataSizeMB,
                           Day7 = LineData[2].DataSizeMB,
                           Day30 = LineData[3].DataSizeMB,
                           Day90 = LineData[4].DataSizeMB,
                           Day365 = LineData[5].DataSizeMB
                       };
        }

        /// <summary>
        /// For every table and every index, it divides the records by that index's recordsPerPage
        /// and rounds up to whole pages, then totals the pages across all tables. Longer horizons
        /// are whole-week multiples: 30 days = 4 weeks, 90 = 13 and 365 = 52. Pages ×
        /// SQLPageSizeInKB / 1024 gives the stored value.
        /// </summary>
        private static Collection<GrowthModelData> GenerateLineData(List<SizingCalculator.ResultTable> results)
        {
            var baselinePages = Convert.ToInt64(results.Sum(result => result.Indexes.Sum(index => Math.Ceiling(((result.baselineRecords) / index.recordsPerPage)))));
            var workingDayPages = Convert.ToInt64(results.Sum(result => result.Indexes.Sum(index => Math.Ceiling(result.workingDayRecords / index.recordsPerPage))));
            var everyDayPages = Convert.ToInt64(results.Sum(result => result.Indexes.Sum(index => Math.Ceiling(result.everyDayRecords / index.recordsPerPage))));
            // Worked example: 10 every-day pages and 20 working-day pages give 10×7 + 20×5 = 170
            // pages per week.
            var weeklyGrowth = (everyDayPages * 7) + (workingDayPages * WorkingDaysPerWeek);

            return new Collection<GrowthModelData>
                       {
                           new GrowthModelData() { Days =0, DataSizeMB = ((baselinePages * SizingCalculator.SQLPageSizeInKB) / 1024) },
                           new GrowthModelData() { Days = 1, DataSizeMB = ((baselinePages + workingDayPages + everyDayPages ) * SizingCalculator.SQLPageSizeInKB) / 1024 },
                           new GrowthModelData() { Days = 7, DataSizeMB = ((baselinePages + weeklyGrowth) * SizingCalculator.SQLPageSizeInKB) / 1024 },
                           new GrowthModelData() { Days = 30, DataSizeMB = ((baselinePages + (weeklyGrowth * 4)) * SizingCalculator.SQLPageSizeInKB) / 1024 },
                           new GrowthModelData() { Days = 90, DataSizeMB = ((baselinePages + (weeklyGrowth * 13)) * SizingCalculator.SQLPageSizeInKB) / 1024 },
                           new GrowthModelData() { Days = 365, DataSizeMB = ((baselinePages + (weeklyGrowth * 52)) * SizingCalculator.SQLPageSizeInKB) / 1024}
                       };
        }

        /// <summary>
        /// Uses the same per-index page rounding as GenerateLineData, but one row per table and in
        /// KB. Monthly growth is four weeks, so 170 weekly pages become 680 pages.
        /// </summary>
        private List<DisplayedTableInfo> GenerateTableInfo(IEnumerable<SizingCalculator.ResultTable> results)
        {
            var tableInfo = new List<DisplayedTableInfo>();

            foreach (var result in results)
            {
                var info = new DisplayedTableInfo();
                info.Name = result.tableName;
                var baselinePages = Convert.ToInt64(result.Indexes.Sum(index => Math.Ceiling(((result.baselineRecords) / index.recordsPerPage))));
                var workingDayPages = Convert.ToInt64(result.Indexes.Sum(index => Math.Ceiling(result.workingDayRecords / index.recordsPerPage)));
                var everyDayPages = Convert.ToInt64(result.Indexes.Sum(index => Math.Ceiling(result.everyDayRecords / index.recordsPerPage)));

                info.BaseLineSize = baselinePages * SizingCalculator.SQLPageSizeInKB;
                // A working day adds both working-day and every-day records. A non-working day
                // adds only the every-day records.
                info.WorkingDayGrowth = (workingDayPages + everyDayPages) * SizingCalculator.SQLPageSizeInKB;
                info.NonWorkingDayGrowth = everyDayPages * SizingCalculator.SQLPageSizeInKB;
                var weeklyGrowth = (everyDayPages * 7) + (workingDayPages * WorkingDaysPerWeek);
                info.WeeklyGrowth = weeklyGrowth * SizingCalculator.SQLPageSizeInKB;
                var monthlyGrowth = weeklyGrowth * 4;
                info.MonthlyGrowth = monthlyGrowth * SizingCalculator.SQLPageSizeInKB;
                tableInfo.Add(info);
            }

            return tableInfo;
        }

        /// <summary>
        /// Wraps a read-only DataGrid of one calculation's table rows in a new tab. All columns get
        /// the same star width, so they share the width equally. dataSize changes only the header
        /// text, not the numbers, which show with two decimals through N2.
        /// </summary>
        private void AddTableInfoTab(List<DisplayedTableInfo> tableInfo, string tabName, string dataSize)
        {
            var tabItem = new TabItem();
            tabItem.Header = tabName;

            var grid = new DataGrid
            {
                AutoGenerateColumns = false,
                IsReadOnly = true,
                ColumnHeaderStyle = (Style)Resources["SizingGridStyle"],
                ColumnWidth = new DataGridLength(10, DataGridLengthUnitType.Star)
            };

            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("Name"), Header = "Name" });
            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("BaseLineSize") { StringFormat = "N2" }, Header = string.Format("Baseline Size ({0})", dataSize) });
            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("WorkingDayGrowth") { StringFormat = "N2" }, Header = string.Format("Working Day Growth ({0})", dataSize) });
            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("NonWorkingDayGrowth") { StringFormat = "N2" }, Header = string.Format("Non-Working Day Growth ({0})", dataSize) });
            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("WeeklyGrowth") { StringFormat = "N2" }, Header = string.Format("Avg Weekly Growth ({0})", dataSize) });
            grid.Columns.Add(new DataGridTextColumn { Binding = new System.Windows.Data.Binding("MonthlyGrowth") { StringFormat = "N2" }, Header = string.Format("Monthly Growth ({0})", dataSize) });
            grid.ItemsSource = tableInfo;

            tabItem.Content = grid;

            TableSizingTabControl.Items.Add(tabItem);
        }

        /// <summary>
        /// Reads the Baseline, Workday, Everyday and Month entries of each table's tableSize. It
        /// also writes back into those same result objects when Month is 0, which is the side
        /// effect GenerateMonitorLineData depends on.
        /// </summary>
        private List<DisplayedTableInfo> GenerateMonitorTableInfo(IEnumerable<SizingCalculator.ResultTable> results)
        {
            var tableInfo = new List<DisplayedTableInfo>();

            foreach (var result in results)
            {
                var info = new DisplayedTableInfo();
                info.Name = result.tableName;
                info.BaseLineSize = result.tableSize["Baseline"];
                info.WorkingDayGrowth = result.tableSize["Workday"] + result.tableSize["Everyday"];
                info.NonWorkingDayGrowth = result.tableSize["Everyday"];
                // Weekly growth here is Workday * WorkingDaysPerWeek + Everyday * 7 + Month * 4.
                info.WeeklyGrowth = (result.tableSize["Workday"] * WorkingDaysPerWeek) + (result.tableSize["Everyday"] * 7) + (result.tableSize["Month"] * 4);
                // A table with no Month value grows by four plain weeks. Its Month and
                // QuarterMonth are then set to one working day's growth (Workday + Everyday), so
                // the line-data horizons past day 7 still grow.
                if (result.tableSize["Month"] == 0)
                {
                    info.MonthlyGrowth = info.WeeklyGrowth * 4;
                    result.tableSize["Month"] = info.WorkingDayGrowth;
                    result.tableSize["QuarterMonth"] = info.WorkingDayGrowth;
                }
                else
                {
                    // Example with Workday 2, Everyday 1 and Month 0.5: weekly is 10 + 7 + 2 = 19,
                    // and monthly is 19 + 0.5×23 = 30.5.
                    info.MonthlyGrowth = info.WeeklyGrowth + (result.tableSize["Month"] * 23);
                }

                tableInfo.Add(info);
            }

            return tableInfo;
        }

        /// <summary>
        /// Totals each tableSize key across all tables, and Convert.ToInt64 rounds each total to a
        /// whole number. The weekly figure here leaves out the Month×4 term used in the table view.
        /// Month adds 23 times from day 30 on, and QuarterMonth adds 60 times by day 90 or 335
        /// times by day 365. Example: Baseline 100, Workday 2, Everyday 1, Month 3 and QuarterMonth
        /// 1 give 117 at day 7, 186 at day 30, 246 at day 90 and 521 at day 365.
        /// </summary>
        private static Collection<GrowthModelData> GenerateMonitorLineData(List<SizingCalculator.ResultTable> results)
        {
            var baselineSizeMb = Convert.ToInt64(results.Sum(result => result.tableSize["Baseline"]));
            var workingDaySizeMb = Convert.ToInt64(results.Sum(result => result.tableSize["Workday"]));
            var everyDaySizeMb = Convert.ToInt64(results.Sum(result => result.tableSize["Everyday"]));
            var monthSizeMb = Convert.ToInt64(results.Sum(result => result.tableSize["Month"]));
            var quarterSizeMb = Convert.ToInt64(results.Sum(result => result.tableSize["QuarterMonth"]));
            var weeklyGrowth = (everyDaySizeMb * 7) + (workingDaySizeMb * WorkingDaysPerWeek);
            return new Collection<GrowthModelData>
                       {
                           new GrowthModelData() { Days =0, DataSizeMB = baselineSizeMb },
                           new GrowthModelData() { Days = 1, DataSizeMB = (baselineSizeMb + workingDaySizeMb + everyDaySizeMb ) },
                           new GrowthModelData() { Days = 7, DataSizeMB = baselineSizeMb + weeklyGrowth },
                           new GrowthModelData() { Days = 30, DataSizeMB = baselineSizeMb + weeklyGrowth + (monthSizeMb * 23) },
                           new GrowthModelData() { Days = 90, DataSizeMB = baselineSizeMb + weeklyGrowth + (monthSizeMb * 23) + (quarterSizeMb * 60) },
                           new GrowthModelData() { Days = 365, DataSizeMB = baselineSizeMb + weeklyGrowth + (monthSizeMb * 23) + (quarterSizeMb * 335)}
                       };
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void PolicyFeatures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Only records the choice. The new value takes effect on the next click and does not
        /// recompute results already shown.
        /// </summary>
        private void RUEnabled_Checked(object sender, RoutedEventArgs e)
        {
            RUEnabled = true;
        }

        private void RUEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
            RUEnabled = false;
        }
    }
}
