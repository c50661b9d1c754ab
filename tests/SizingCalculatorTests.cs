/*
 * Checks SizingCalculator arithmetic on small hand-built tables and factors: page counts for
 * clustered and nonclustered indexes, record counts from SizingFactors, and RowCalc replacing a
 * fixed row size. A size under the "Baseline" key equals total pages times 8 divided by 1024, so
 * each expected value is a page count traced in the nearby comment. Record counts multiply each
 * factor by the matching input set on the calculator's properties.
 */
using System.Collections.Generic;
using Xunit;

namespace XD7DBSizing.Tests
{
    public class SizingCalculatorTests
    {
        /// <summary>
        /// CalculateTableSize takes the table and record counts as arguments, so a calculator over
        /// an empty definition can be shared by the tests that pass tables in directly.
        /// </summary>
        private static readonly SizingCalculator Calculator = new SizingCalculator(new DataBaseSizingXml());

        [Fact]
        public void ClusteredDataPagesFollowRowsPerPageAndKeySize()
        {
            // 10 columns and 92 bytes of data give 100-byte rows: 80 rows a page, 8 kept free at
            // fill factor 90, so 1000 records take 14 leaf pages and 1 non-leaf page.
            var table = new DataBaseSizingXml.Table
            {
                IsClusteredIndex = true,
                Columns = 10,
                FixedColumnSize = 92,
                FillFactor = 90,
                KeyColumns = 1,
                KeyColumnSize = 4,
                Indexes = new List<DataBaseSizingXml.Index>()
            };
            // 14 leaf pages plus 1 non-leaf page is 15 pages, and 15 * 8 / 1024 = 0.1171875.
            Assert.Equal(0.1171875, Calculator.CalculateTableSize(table, 1000, 0, 0, 0, 0)["Baseline"]);

            // A 3000-byte variable key leaves 2 key rows a page: 16 non-leaf pages over 6 levels.
            table.VarKeyColumns = 1;
            table.VarKeyColumnSize = 3000;
            // The row count and fill factor are unchanged, so the 14 leaf pages stay and only the
            // non-leaf pages grow.
            Assert.Equal((14 + 16) * 8 / 1024.0, Calculator.CalculateTableSize(table, 1000, 0, 0, 0, 0)["Baseline"]);
        }

        [Fact]
        public void NonclusteredLeafPagesFollowFillFactorAndIncludedColumns()
        {
            var index = new DataBaseSizingXml.Index { IndexColumns = 1, KeyColumns = 1, KeyColumnSize = 4 };
            // The index sets no fill factor of its own, and changing the table's FillFactor
            // changes its leaf pages, so the table's value is the one applied.
            var table = new DataBaseSizingXml.Table { FillFactor = 100, Indexes = new List<DataBaseSizingXml.Index> { index } };

            // 8-byte leaf rows: 809 a page, 124 leaf pages and 1 non-leaf page.
            Assert.Equal(125 * 8 / 1024.0, Calculator.CalculateTableSize(table, 100000, 0, 0, 0, 0)["Baseline"]);

            // Fill factor 50 keeps ceil(8096 * 50 / 100 / 10) = 405 rows free: 404 a page, 248 leaf pages.
            table.FillFactor = 50;
            Assert.Equal(249 * 8 / 1024.0, Calculator.CalculateTableSize(table, 100000, 0, 0, 0, 0)["Baseline"]);

            // 1 key and 8 included columns need a 2-byte null bitmap: 41-byte rows, 188 a page.
            table.FillFactor = 100;
            index.IncludedColumns = 8;
            index.IncludedColumnSize = 32;
            // 100000 rows at 188 a page round up to 532 leaf pages, and 1 non-leaf page gives 533.
            Assert.Equal(533 * 8 / 1024.0, Calculator.CalculateTableSize(table, 100000, 0, 0, 0, 0)["Baseline"]);
        }

        [Fact]
        public void RecordCountsFloorTheFailureTermsOneByOne()
        {
            var calc = new SizingCalculator(new DataBaseSizingXml())
            {
                RDSMachines = 90,
                FailureRate = 0.05,
                Connections = 10.5
            };
            // With each factor at 1, every term is the raw input: failures are RDSMachines or
            // Connections times FailureRate.
            var factors = new DataBaseSizingXml.SizingFactors { MachineFailures = 1, ConnectionSizing = 1, ConnectionFailureSizing = 1 };

            // 4.5 + 10.5 + 0.525 floored term by term.
            Assert.Equal(4 + 10 + 0, calc.CalculateRecordCount(factors));
            // A null SizingFactors yields 0 from both counting methods rather than an exception.
            Assert.Equal(0, calc.CalculateRecordCount(null));
            Assert.Equal(0, calc.CalculateMonitorRecordCount(null, true));
        }

        [Fact]
        public void MonitorRecordCountAddsOnlyTheMonitorTermsToTheSharedSum()
        {
            var calc = new SizingCalculator(new DataBaseSizingXml())
            {
                Users = 1000, Sessions = 2000, Connections = 1000, Catalogs = 2, Groups = 2, RDSMachines = 10, VDIMachines = 5,
                FailureRate = 0.05, Applications = 50, ApplicationsPerUser = 20, ApplicationsPerSession = 5, TotalHotfixes = 3
            };
            var factors = new DataBaseSizingXml.SizingFactors
            {
                UserSizing = 1, SessionSizing = 1, ConnectionSizing = 1, ConnectionFailureSizing = 1, RDSHost = 1, VDIHost = 1,
                MachineFailures = 1, CatalogSizing = 1, GroupSizing = 1, ConstantRecords = 1, ApplicationSizing = 1,
                ApplicationPerUserSizing = 1, ApplicationLaunchedPerUserPerDay = 1, Hotfixes = 1, HotfixesOnMachine = 1
            };
            // Every factor that CalculateRecordCount uses is set and no monitor-only factor is, so
            // the two counts must agree.
            Assert.Equal(calc.CalculateRecordCount(factors), calc.CalculateMonitorRecordCount(factors, true));

            // 1000 connections at 0.05 fail 50 times; 2 groups cap the summary at 48, 3 groups do not.
            var summary = new DataBaseSizingXml.SizingFactors { ConnectionFailureSummarySizing = 1 };
            Assert.Equal(48, calc.CalculateMonitorRecordCount(summary, false));
            // Only Groups changes between the two asserts, so the cap depends on the group count
            // alone.
            calc.Groups = 3;
            Assert.Equal(50, calc.CalculateMonitorRecordCount(summary, false));
        }

        [Fact]
        public void RowCalcOverridesRowSizeInWholeBytes()
        {
            var index = new DataBaseSizingXml.Index
            {
                FillFactor = 99,
                RowSize = 100,
                RowCalc = new DataBaseSizingXml.SizingFactors { ConstantRecords = 50, SessionSizing = 1 }
            };
            var sizing = new DataBaseSizingXml
            {
                Tables = new List<DataBaseSizingXml.Table> { new DataBaseSizingXml.Table { Indexes = new List<DataBaseSizingXml.Index> { index } } }
            };
            // Sessions is fractional, so the RowCalc sum is not a whole number; RowSize 100 is
            // ignored because RowCalc is present.
            var calc = new SizingCalculator(sizing) { Sessions = 7.9 };

            // floor(8096 * 0.99) = 8015 usable bytes over a 57.9-byte row cut to 57.
            Assert.Equal(8015.0 / 57, calc.Calculate()[0].Indexes[0].recordsPerPage);
        }
    }
}
