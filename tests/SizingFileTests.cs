/*
 * Loads the shipped XML definition files by name, sets the same sample inputs on a
 * SizingCalculator, and checks that Calculate or MonitorCalculate sizes each table. Site and older
 * monitor files go through Calculate; the 7.11 monitor file goes through MonitorCalculate, whose
 * flag is shown to add Process records only.
 */
using System.Linq;
using Xunit;

namespace XD7DBSizing.Tests
{
    public class SizingFileTests
    {
        /// <summary>
        /// The first sample row of MainWindow, set on the calculator as Button_Click sets it.
        /// </summary>
        private static SizingCalculator FirstSampleRow(string fileName, double policies)
        {
            var calc = new SizingCalculator(DataBaseSizingXml.LoadFromFile(fileName));
            calc.Users = 1000;
            // Sessions and Connections are derived from values set just before them, so Users must
            // be set first and Sessions before Connections.
            calc.Sessions = calc.Users * 1;
            calc.Catalogs = 1;
            calc.Groups = 1;
            calc.RDSMachines = 10;
            calc.VDIMachines = 0;
            calc.Connections = calc.Sessions * 1;
            calc.FailureRate = 1 / 100.0;
            calc.Applications = 50;
            calc.ApplicationsPerUser = 50;
            calc.TotalHotfixes = 3;
            calc.ApplicationsPerSession = 5;
            calc.Policies = policies;
            return calc;
        }

        [Fact]
        public void SiteAndOlderMonitorFilesSizeEveryTable()
        {
            // The files are opened by relative name, so they must sit in the test run's working
            // directory.
            foreach (var fileName in new[] { "SiteDatabase_7_6.xml", "DefaultSiteDatabase.xml", "MonitorDatabase_7_6.xml", "DefaultMonitorDatabase.xml" })
            {
                var calc = FirstSampleRow(fileName, 0);
                var results = calc.Calculate();

                // Results come back one per table in definition order, which this compares by
                // name.
                Assert.Equal(calc.DataBaseSizing.Tables.Select(t => t.TableName), results.Select(r => r.tableName));
                // A zero or infinite records-per-page fails here, with the file and index named in
                // the message.
                Assert.All(results.SelectMany(r => r.Indexes), index => Assert.True(index.recordsPerPage > 0 && !double.IsInfinity(index.recordsPerPage), fileName + " " + index.indexName));
            }

            // 10 RDS machines, 3 hotfixes and 3 hotfixes on each of the 10 machines.
            var machines = FirstSampleRow("DefaultSiteDatabase.xml", 0).Calculate().Single(r => r.tableName == "Machines");
            Assert.Equal(10 + 3 + 30, machines.baselineRecords);
        }

        [Fact]
        public void Monitor711FileSizesEveryTableAndNotificationsGrowWithPolicies()
        {
            var calc = FirstSampleRow("MonitorDatabase_7_11.xml", 50);
            var results = calc.MonitorCalculate(false);

            Assert.All(results, r =>
            {
                // Each monitor result carries exactly these five period keys, in this order.
                Assert.Equal(new[] { "Baseline", "Workday", "Everyday", "Month", "QuarterMonth" }, r.tableSize.Keys);
                Assert.True(r.tableSize["Baseline"] > 0, r.tableName);
            });
            calc.Policies = 0;
            // The same calculator is reused with only Policies changed, giving a per-table
            // baseline to compare against.
            var withoutPolicies = calc.MonitorCalculate(false);
            var notifications = results.Where(r => r.tableName.StartsWith("Notification")).ToList();
            Assert.Equal(3, notifications.Count);
            Assert.All(notifications, r => Assert.True(r.baselineRecords > withoutPolicies.Single(w => w.tableName == r.tableName).baselineRecords, r.tableName));
        }

        [Fact]
        public void RUEnabledAddsOnlyTheProcessRecords()
        {
            var calc = FirstSampleRow("MonitorDatabase_7_11.xml", 50);
            var without = calc.MonitorCalculate(false);
            var with = calc.MonitorCalculate(true);

            var processFactors = calc.DataBaseSizing.Tables.Single(t => t.TableName == "Processes").EveryDay;
            // Both runs return tables in the same order, so results pair up by position.
            for (var i = 0; i < with.Count; i++)
            {
                // VDIMachines is 0 in the sample row, so only the RDS process term adds anything.
                var added = with[i].tableName == "Processes" ? processFactors.ProcessSizingRDS * calc.RDSMachines + processFactors.ProcessSizingVDI * calc.VDIMachines : 0;
                Assert.Equal(without[i].everyDayRecords + added, with[i].everyDayRecords);
                Assert.Equal(without[i].baselineRecords, with[i].baselineRecords);
                Assert.Equal(without[i].workingDayRecords, with[i].workingDayRecords);
            }
        }
    }
}
