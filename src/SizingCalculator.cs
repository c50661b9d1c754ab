/*
 * Turns the sizing definition into record, page and megabyte estimates for each table. The
 * environment counts are set through the properties before a call, and each SizingFactors block is
 * multiplied against them to give a record count. Calculate returns baseline, working-day and
 * every-day counts plus records per page for each index. MonitorCalculate uses an extended count
 * that adds connection-summary, notification, resource and optional process terms, also fills the
 * retention counts, and passes all five counts to CalculateTableSize to get per-scenario sizes in
 * MB. Results are new ResultTable objects; the loaded definition is only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace XD7DBSizing
{
    class SizingCalculator
    {
        /// <summary>
        /// One entry per input table, in the same order as DataBaseSizing.Tables. Calculate leaves
        /// the retention counts at zero and tableSize null, while MonitorCalculate fills them and
        /// leaves Indexes null.
        /// </summary>
        public class ResultTable
        {
            public string tableName;
            public string schemaName;
            public double baselineRecords;
            public double workingDayRecords;
            public double everyDayRecords;
            public double RetentionMonthRecords;
            public double RetentionQuarterRecords;
            /// <summary>
            /// Keys are Baseline, Workday, Everyday, Month and QuarterMonth, with values in MB.
            /// </summary>
            public Dictionary<string, double> tableSize;
            public List<IndexResult> Indexes;
        }

        public class IndexResult
        {
            public string indexName;
            public double recordsPerPage;
        }

        public readonly DataBaseSizingXml DataBaseSizing;

        /// <summary>
        /// Environment counts that are multiplied by the sizing factors. They default to 0, so any
        /// count left unset removes its terms from every record count.
        /// </summary>
        public double Users { get; set; }
        public double Sessions { get; set; }
        public double VDIMachines { get; set; }
        public double RDSMachines { get; set; }
        public double Catalogs { get; set; }
        public double Groups { get; set; }
        public double Applications { get; set; }
        public double ApplicationsPerUser { get; set; }
        public double ApplicationsPerSession { get; set; }
        public double FailureRate { get; set; }
        public double Connections { get; set; }
        public double Policies { get; set; }
        public double TotalHotfixes { get; set; }
        public int BaseLineSize { get; private set; }

        public  const int SQLPageSize = 8; // Page size in KB
        public const int workingDaysPerWeek = 5; // Number of working days per week
        /// <summary>
        /// The row-fitting math uses this byte count, while sizes are accumulated in KB at
        /// SQLPageSizeInKB per page.
        /// </summary>
        public const int SQLFreePageSize = 8096; // Free page space in the page
        public const int SQLPageSizeInKB = 8;
        /// <summary>
        /// Multiplied by Groups to cap the failed connections that are counted for the
        /// connection-failure summary.
        /// </summary>
        public const int ConnectionFailureEnumSize = 24;

        private Dictionary<DataBaseSizingXml.IndexPKFillability, double> fillabilityDictionary = new Dictionary<DataBaseSizingXml.IndexPKFillability, double>()
        {
            { DataBaseSizingXml.IndexPKFillability.Sequential, 99 },
            { DataBaseSizingXml.IndexPKFillability.SID, 70 },
            { DataBaseSizingXml.IndexPKFillability.UID, 55 }
        };

        public SizingCalculator(DataBaseSizingXml databaseSizing)
        {
            DataBaseSizing = databaseSizing;
        }

        /// <summary>
        /// Each table gets its three scenario counts and, for each index, a records-per-page
        /// figure; no sizes are computed here.
        /// </summary>
        public List<ResultTable> Calculate()
        {
            var allTableResult = new List<ResultTable>(DataBaseSizing.Tables.Count);

            foreach (var table in DataBaseSizing.Tables)
            {
                var currentTableResult = new ResultTable()
                {
                    tableName = table.TableName,
                    schemaName = table.SchemaName
                };
                currentTableResult.baselineRecords = CalculateRecordCount(table.Baseline);
                currentTableResult.workingDayRecords = CalculateRecordCount(table.WorkingDay);
                currentTableResult.everyDayRecords = CalculateRecordCount(table.EveryDay);

                currentTableResult.Indexes = new List<IndexResult>();
                foreach (var index in table.Indexes)
                {
                    var indexRowSpace = 0;
                    // A RowCalc block makes the row size depend on the environment counts, and the
                    // result is truncated to int.
                    if (index.RowCalc != null)
                    {
                        indexRowSpace = (int)CalculateRecordCount(index.RowCalc);
                    }
                    else
                    {
                        indexRowSpace = index.RowSize;
                    }

                    var indexResult = new IndexResult()
                    {
                        indexName = index.IndexName
                    };
                    // Usable bytes are the page's free space times the fill factor, floored. For
                    // example, FillFactor 80 gives floor(8096 * 0.8) = 6476, and a 100-byte row
                    // then gives 64.76 records per page; that quotient is left fractional.
                    var actualFillFactor = Math.Floor(SQLFreePageSize * (index.FillFactor / 100));
                    indexResult.recordsPerPage = actualFillFactor / indexRowSpace;
                    currentTableResult.Indexes.Add(indexResult);
                }
                allTableResult.Add(currentTableResult);
            }
            return allTableResult;
        }

        /// <summary>
        /// Sums each factor times its environment count, plus ConstantRecords as it is, and a null
        /// block contributes 0. For example, ConstantRecords 5 and UserSizing 2 with Users 100 give
        /// 205 before the other terms are added.
        /// </summary>
        internal double CalculateRecordCount(DataBaseSizingXml.SizingFactors sizingFactors)
        {
            if (sizingFactors == null)
            {
                return 0;
            }

            var result = 0.0;
            result += sizingFactors.ConstantRecords;
            result += sizingFactors.UserSizing * Users;
            result += sizingFactors.CatalogSizing * Catalogs;
            result += sizingFactors.GroupSizing * Groups;
            result += sizingFactors.ApplicationSizing * Applications;
            result += sizingFactors.ApplicationPerUserSizing * ApplicationsPerUser;
            result += sizingFactors.SessionSizing * Sessions;
            result += sizingFactors.RDSHost * RDSMachines;
            result += sizingFactors.VDIHost * VDIMachines;
            result += sizingFactors.Hotfixes * TotalHotfixes;
            // Per-machine hotfix records scale with both the hotfix count and the total of RDS
            // plus VDI machines.
            result += sizingFactors.HotfixesOnMachine * TotalHotfixes * (RDSMachines  + VDIMachines);
            // Daily launches are counted per session: the factor times ApplicationsPerSession
            // times Sessions.
            result += sizingFactors.ApplicationLaunchedPerUserPerDay * ApplicationsPerSession * Sessions;
            // Terms driven by FailureRate or Connections are floored one at a time, so fractions
            // are dropped per term. For example, 1000 connections at FailureRate 0.05 with
            // ConnectionFailureSizing 1 add 50, while 10 machines at 0.05 with MachineFailures 1
            // add floor(0.5) = 0.
            result += Math.Floor((RDSMachines + VDIMachines) * FailureRate * sizingFactors.MachineFailures);
            result += Math.Floor(sizingFactors.ConnectionSizing * Connections);
            result += Math.Floor(sizingFactors.ConnectionFailureSizing * Connections * FailureRate);

            return result;
        }

        /// <summary>
        /// Repeats the terms of CalculateRecordCount and adds connection-failure summary,
        /// notification and resource terms, plus per-machine process terms when RUEnabled is true.
        /// It does not call CalculateRecordCount, so a change to the shared terms must be made in
        /// both methods.
        /// </summary>
        internal double CalculateMonitorRecordCount(DataBaseSizingXml.SizingFactors sizingFactors,bool RUEnabled)
        {
            if (sizingFactors == null)
            {
                return 0;
            }

            var result = 0.0;
            result += sizingFactors.ConstantRecords;
            result += sizingFactors.UserSizing * Users;
            result += sizingFactors.CatalogSizing * Catalogs;
            result += sizingFactors.GroupSizing * Groups;
            result += sizingFactors.ApplicationSizing * Applications;
            result += sizingFactors.ApplicationPerUserSizing * ApplicationsPerUser;
            result += sizingFactors.SessionSizing * Sessions;
            result += sizingFactors.RDSHost * RDSMachines;
            result += sizingFactors.VDIHost * VDIMachines;
            result += sizingFactors.Hotfixes * TotalHotfixes;
            result += sizingFactors.HotfixesOnMachine * TotalHotfixes * (RDSMachines + VDIMachines);
            result += sizingFactors.ApplicationLaunchedPerUserPerDay * ApplicationsPerSession * Sessions;
            result += Math.Floor((RDSMachines + VDIMachines) * FailureRate * sizingFactors.MachineFailures);
            result += Math.Floor(sizingFactors.ConnectionSizing * Connections);
            result += Math.Floor(sizingFactors.ConnectionFailureSizing * Connections * FailureRate);
            // Summary records are capped at ConnectionFailureEnumSize per group. For example, 1000
            // connections at FailureRate 0.05 give 50 failures, and with Groups 2 the cap is 48,
            // so 48 times the factor is added, floored.
            double failedConnections = Connections * FailureRate;
            double summaryCap = (ConnectionFailureEnumSize * Groups);
            result += Math.Floor(sizingFactors.ConnectionFailureSummarySizing * ((failedConnections <= summaryCap) ? failedConnections : summaryCap));

            // Notification rule, target and group records each scale with Policies, and resource
            // records scale with the total machine count.
            result += sizingFactors.NotificationGroupSizing * Policies;
            result += sizingFactors.NotificationRuleSizing * Policies;
            result += sizingFactors.NotificationTargetSizing * Policies;
            result += sizingFactors.ResourceSizing * (RDSMachines + VDIMachines);
            
             // Process records are counted only when RUEnabled is set, split between RDS and VDI
             // machines.
             if(RUEnabled)
             {
            result += sizingFactors.ProcessSizingRDS * RDSMachines;
            result += sizingFactors.ProcessSizingVDI * VDIMachines;
             }
 
            return result;
        }
       
        /// <summary>
        /// Fills all five scenario counts for each table and converts them to MB through
        /// CalculateTableSize; index sizes are folded into tableSize, so no IndexResult entries are
        /// built.
        /// </summary>
        public List<ResultTable> MonitorCalculate(bool RUEnabled)
        {
            var allTableResult = new List<ResultTable>(DataBaseSizing.Tables.Count);

            foreach (var table in DataBaseSizing.Tables)
            {
                var currentTableResult = new ResultTable()
                {
                    tableName = table.TableName,
                    schemaName = table.SchemaName
                };
                currentTableResult.baselineRecords = CalculateMonitorRecordCount(table.Baseline, RUEnabled);
                currentTableResult.workingDayRecords = CalculateMonitorRecordCount(table.WorkingDay, RUEnabled);
                currentTableResult.everyDayRecords = CalculateMonitorRecordCount(table.EveryDay, RUEnabled);
                currentTableResult.RetentionMonthRecords = CalculateMonitorRecordCount(table.RetentionRecordMonth, RUEnabled);
                currentTableResult.RetentionQuarterRecords = CalculateMonitorRecordCount(table.RetentionRecordQuarter, RUEnabled);
                currentTableResult.tableSize = CalculateTableSize(table, currentTableResult.baselineRecords,currentTableResult.workingDayRecords,currentTableResult.everyDayRecords,currentTableResult.RetentionMonthRecords, currentTableResult.RetentionQuarterRecords);

                allTableResult.Add(currentTableResult);

            }
            return allTableResult;
        }

        /// <summary>
        /// Estimates KB per scenario from page counts and converts the totals to MB. A clustered
        /// table contributes leaf pages for its data rows plus non-leaf pages from its key size, in
        /// all five scenarios. Each entry in Indexes adds leaf and non-leaf pages only to the
        /// baseline, working-day and every-day totals, so Month and QuarterMonth come from the
        /// clustered part alone and are 0 for a table without one. Every scenario is computed
        /// independently from its own record count.
        /// </summary>
        public Dictionary<string, double> CalculateTableSize(DataBaseSizingXml.Table table, double baselineRecords,double workingDayRecords, double everyDayRecords,double monthlyRecords, double quarterlyRecords)
        {
            Dictionary<string, double> tableSize = new Dictionary<string, double>();
            long sizeInKBBaseline = 0;
            long sizeInKBWorkingDay = 0;
            long sizeInKBEveryDay = 0;
            long sizeInKBIndexBaseline = 0;
            long sizeInKBWorkingDayIndex = 0;
            long sizeInKBEveryDayIndex = 0;
            double sizeInMBBaseline = 0.0;
            double sizeInMBWorkingDay = 0.0;
            double sizeInMBEveryDay = 0.0;
            double sizeInMBRetentionM = 0.0;
            double sizeInMBRetentionQ = 0.0;
            long sizeInKBRetentionMonth = 0;
            long sizeInKBRetentionQuarter = 0;
            
            if (table.IsClusteredIndex)
            {
                var clusteredIndexRowSize = 0;
                var headerSize = 0;
                var totalBytes = 0L;
                var baselineIndexBytes = 0L;
                var workingDayIndexBytes = 0L;
                var everyDayIndexBytes = 0L;
                var retentionMonthIndexBytes = 0L;
                var retentionQuarterIndexBytes = 0L;
                // The row header is 2 bytes plus one byte per started group of 8 columns: 10
                // columns give 2 + 17 / 8 = 4.
                headerSize = 2 + (table.Columns + 7) / 8;
                clusteredIndexRowSize = table.FixedColumnSize + table.VarColumnSize + headerSize + 4;
                // Rows per page count 2 extra bytes per row and round up. For example, 100 fixed
                // and 50 variable bytes with a 4-byte header make a 158-byte row, giving ceil(8096
                // / 160.0) = 51 rows.
                var clusteredIndexRowsInPage = (int)Math.Ceiling(SQLFreePageSize / (clusteredIndexRowSize + 2.0));

                // These are the rows held back by the fill factor. With FillFactor 90 and the
                // 158-byte row, ceil(809.6 / 160) = 6, which leaves 45 usable rows per page.
                var percReserved = (int)Math.Ceiling(SQLFreePageSize * ((100 - table.FillFactor) / 100) / (clusteredIndexRowSize + 2));


                // Clustered Leaf level data
                var indexHeaderSize = 2 + (table.KeyColumns + 7) / 8;
                // Non-leaf rows are sized from the key columns alone. For example, 2 key columns
                // of 8 bytes give 8 + 3 + 4 = 15 bytes, and integer division gives 8096 / 17 = 476
                // rows per non-leaf page.
                var indexRowSize = table.KeyColumnSize + table.VarKeyColumnSize + indexHeaderSize + 4;
                var indexRowsInPage = SQLFreePageSize / (indexRowSize + 2);

                // Calculate the leaf level pages
                var clusterBaselineLeafPages = (int)Math.Ceiling(baselineRecords / (clusteredIndexRowsInPage - percReserved));
                var baselineLeafBytes = SQLPageSizeInKB * clusterBaselineLeafPages;
                var clusterworkingDayLeafPages = (int)Math.Ceiling(workingDayRecords / (clusteredIndexRowsInPage - percReserved));
                var workingDayLeafBytes = SQLPageSizeInKB * clusterworkingDayLeafPages;
                var clusterEveryDayLeafPages = (int)Math.Ceiling(everyDayRecords / (clusteredIndexRowsInPage - percReserved));
                var everyDayLeafBytes = SQLPageSizeInKB * clusterEveryDayLeafPages;
                var clusterMonthlyLeafPages = (int)Math.Ceiling(monthlyRecords / (clusteredIndexRowsInPage - percReserved));
                var monthlyLeafBytes = SQLPageSizeInKB * clusterMonthlyLeafPages;
                var clusterQuarterlyLeafPages = (int)Math.Ceiling(quarterlyRecords / (clusteredIndexRowsInPage - percReserved));
                var quarterlyLeafBytes = SQLPageSizeInKB * clusterQuarterlyLeafPages;
                //// Pass1 Calculate the non-leaf pages going from level X to the top
                var baselineNonLeaf = 0;
                {

                    // The leaf pages / indexRowsInPage term is integer division, so while leaf
                    // pages are fewer than indexRowsInPage it is 0 and a single level is used.
                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (clusterBaselineLeafPages / indexRowsInPage));

                    for (var i = 1; i <= levels; i++)
                    {
                        // Each level i adds ceil(leaf / indexRowsInPage^i) pages, so every level
                        // counts at least one page when there is any leaf page. For example, 14
                        // leaf pages with indexRowsInPage 300 give 1 non-leaf page.
                        baselineNonLeaf += (int)Math.Ceiling((clusterBaselineLeafPages / Math.Pow(indexRowsInPage, i)));
                    }
                }
                // Continuing the example, 23 leaf pages need one non-leaf page, so the baseline
                // clustered size is 8 + 184 = 192 KB.
                baselineIndexBytes = SQLPageSizeInKB * baselineNonLeaf;
                totalBytes = baselineIndexBytes + baselineLeafBytes;
                sizeInKBBaseline += totalBytes;

                //-------end
                var workingDayNonLeaf = 0;
                {

                    // The working-day, every-day, monthly and quarterly blocks repeat the same
                    // non-leaf calculation, each with its own leaf page count.
                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (clusterworkingDayLeafPages / indexRowsInPage));

                    for (var i = 1; i <= levels; i++)
                    {
                        workingDayNonLeaf += (int)Math.Ceiling((clusterworkingDayLeafPages / Math.Pow(indexRowsInPage, i)));
                    }
                }
                workingDayIndexBytes = SQLPageSizeInKB * workingDayNonLeaf;
                totalBytes = workingDayIndexBytes + workingDayLeafBytes;
                sizeInKBWorkingDay += totalBytes;
                //---------end

                var everyDayNonLeaf = 0;
                {

                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (clusterEveryDayLeafPages / indexRowsInPage));

                    for (var i = 1; i <= levels; i++)
                    {
                        everyDayNonLeaf += (int)Math.Ceiling((clusterEveryDayLeafPages / Math.Pow(indexRowsInPage, i)));
                    }
                }
                everyDayIndexBytes = SQLPageSizeInKB * everyDayNonLeaf;
                totalBytes = everyDayIndexBytes + everyDayLeafBytes;
                sizeInKBEveryDay += totalBytes;
                //---------end

                var monthlyNonLeaf = 0;
                {

                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (clusterMonthlyLeafPages / indexRowsInPage));

                    for (var i = 1; i <= levels; i++)
                    {
                        monthlyNonLeaf += (int)Math.Ceiling((clusterMonthlyLeafPages / Math.Pow(indexRowsInPage, i)));
                    }
                }
                retentionMonthIndexBytes = SQLPageSizeInKB * monthlyNonLeaf;
                // Retention sizes are assigned rather than accumulated, because only the clustered
                // part contributes to them.
                sizeInKBRetentionMonth = retentionMonthIndexBytes + monthlyLeafBytes;
                
                var quarterlyNonLeaf = 0;
                {

                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (clusterQuarterlyLeafPages / indexRowsInPage));

                    for (var i = 1; i <= levels; i++)
                    {
                        quarterlyNonLeaf += (int)Math.Ceiling((clusterQuarterlyLeafPages / Math.Pow(indexRowsInPage, i)));
                    }
                }
                retentionQuarterIndexBytes = SQLPageSizeInKB * quarterlyNonLeaf;
                sizeInKBRetentionQuarter = retentionQuarterIndexBytes + quarterlyLeafBytes;
                
            }

            // Each index is sized against the table's record counts, so every index is counted as
            // holding one row per table row.
            foreach (var index in table.Indexes)
            {
                var currentIndexRowSize = 0;
                var totalBytes = 0L;
                var baselineIndexBytes = 0L;
                var workingDayIndexBytes = 0L;
                var everyDayIndexBytes = 0L;
                var indexHeaderSize = 2 + (index.IndexColumns + 7) / 8;
                // Non-leaf index rows use IndexColumns for the header, add 1 byte instead of 4,
                // and round rows per page up. For example, one 4-byte key column gives 4 + 3 + 1 =
                // 8 bytes and ceil(8096 / 10.0) = 810 rows.
                var indexRowSize = index.KeyColumnSize + index.VarKeyColumnSize + indexHeaderSize + 1; // Address of the row on level
                var indexRowsInPage = (int)Math.Ceiling(SQLFreePageSize / ((double)indexRowSize + 2));

                // Leaf rows carry the key plus the included columns, and their header counts both
                // column sets.
                var totalIndexColumns = index.KeyColumns + index.IncludedColumns;
                var totalFixedColumnSize = index.KeyColumnSize + index.IncludedColumnSize;
                var totalVarColumns = index.VarKeyColumns + index.VarIncludedColumns;
                var totalVarColumnSize = index.VarKeyColumnSize + index.VarIncludedColumnSize;
                var nonLeafHeaderSize = 2 + (totalIndexColumns + 7) / 8;
                currentIndexRowSize = totalFixedColumnSize + totalVarColumnSize + nonLeafHeaderSize + 1;

                // Leaf rows per page use integer division and so round down. The same 8-byte row
                // gives 8096 / 10 = 809, and FillFactor 90 reserves ceil(80.96) = 81 of them,
                // leaving 728 usable.
                var rowsInPage = SQLFreePageSize / (currentIndexRowSize + 2);

                // The table's fill factor is used for every index.
                var percReserved = (int)Math.Ceiling(SQLFreePageSize * ((100 - table.FillFactor) / 100) / ((double)currentIndexRowSize + 2));
                
    
                var indexBaselinePages = (int)Math.Ceiling(baselineRecords / (rowsInPage - percReserved));
                
                var baselineLeafBytes = SQLPageSizeInKB * indexBaselinePages;


                //// Pass1 Calculate the non-leaf pages going from level X to the top
                var baselineNonLeaf = 0;
                {
                    // Uses the same level count and per-level page sum as the clustered part, with
                    // this index's leaf pages and non-leaf rows per page.
                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (indexBaselinePages / indexRowsInPage));
                    for (var i = 1; i <= levels; i++)
                    {
                        baselineNonLeaf += (int)Math.Ceiling((indexBaselinePages / Math.Pow(indexRowsInPage, i)));
                    }
                }

                baselineIndexBytes = SQLPageSizeInKB * baselineNonLeaf;
                totalBytes = baselineIndexBytes + baselineLeafBytes;
                // The sizes of all indexes add up in the index totals, which are combined with the
                // clustered totals at the end.
                sizeInKBIndexBaseline += totalBytes;

                //-------Calculate for working day
                var indexWorkingDayPages = (int)Math.Ceiling(workingDayRecords / (rowsInPage - percReserved));
                var workingDayLeafBytes = SQLPageSizeInKB * indexWorkingDayPages;



                //// Pass1 Calculate the non-leaf pages going from level X to the top
                var workingDayNonLeaf = 0;
                {
                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (indexWorkingDayPages / indexRowsInPage));
                    for (var i = 1; i <= levels; i++)
                    {
                        workingDayNonLeaf += (int)Math.Ceiling((indexWorkingDayPages / Math.Pow(indexRowsInPage, i)));
                    }
                }

                workingDayIndexBytes = SQLPageSizeInKB * workingDayNonLeaf;
                totalBytes = workingDayIndexBytes + workingDayLeafBytes;
                sizeInKBWorkingDayIndex += totalBytes;

                //-------Calculate for everyday
                var indexEveryDayPages = (int)Math.Ceiling(everyDayRecords / (rowsInPage - percReserved));
                var everyDayLeafBytes = SQLPageSizeInKB * indexEveryDayPages;



                //// Pass1 Calculate the non-leaf pages going from level X to the top
                var everyDayNonLeaf = 0;
                {
                    var levels = (int)Math.Ceiling(1 + Math.Log(indexRowsInPage) * (indexEveryDayPages / indexRowsInPage));
                    for (var i = 1; i <= levels; i++)
                    {
                        everyDayNonLeaf += (int)Math.Ceiling((indexEveryDayPages / Math.Pow(indexRowsInPage, i)));
                    }
                }

                everyDayIndexBytes = SQLPageSizeInKB * everyDayNonLeaf;
                totalBytes = everyDayIndexBytes + everyDayLeafBytes;
                sizeInKBEveryDayIndex += totalBytes;

            }

            // KB totals become MB by dividing by 1024, and the baseline, working-day and every-day
            // values include both the clustered and the index sizes.
            sizeInMBRetentionM = sizeInKBRetentionMonth / 1024.0;
            sizeInMBRetentionQ = sizeInKBRetentionQuarter / 1024.0;
            sizeInMBBaseline = (sizeInKBBaseline + sizeInKBIndexBaseline) / 1024.0;
            sizeInMBWorkingDay = (sizeInKBWorkingDay + sizeInKBWorkingDayIndex) / 1024.0;
            sizeInMBEveryDay = (sizeInKBEveryDay + sizeInKBEveryDayIndex) / 1024.0;

            tableSize.Add("Baseline",sizeInMBBaseline);
            tableSize.Add("Workday", sizeInMBWorkingDay);
            tableSize.Add("Everyday", sizeInMBEveryDay);
            tableSize.Add("Month", sizeInMBRetentionM);
            tableSize.Add("QuarterMonth", sizeInMBRetentionQ);
            return tableSize;
        }

    }
}
