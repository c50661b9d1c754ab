/*
 * Defines the shape of the sizing definition file and reads and writes it with XmlSerializer.
 * DataBaseSizingXml is the serialized root: its Tables list holds Table entries, and each Table
 * carries SizingFactors multipliers for each growth scenario, row and column layout numbers, and a
 * list of Index entries with their own layout. SaveToFile writes an instance as indented UTF-8 XML
 * and LoadFromFile reads one back, so both depend on the public fields staying serializable. Any
 * element missing from the file leaves its field at the default zero, false or null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace XD7DBSizing
{
    public class DataBaseSizingXml
    {
        /// <summary>
        /// XmlRoot only takes effect when Index is serialized on its own. Inside a Table's Indexes
        /// list, each entry is written as an Index element named after the list's item type, with
        /// IndexName as an attribute and every other public field as a child element.
        /// </summary>
        [XmlRoot("Index")]
        public class Index
        {
            [XmlAttribute("IndexName")]
            public string IndexName;

            public double FillFactor;
            public int RowSize;
            public bool ClusteredIndex;

            public IndexPKFillability Fillabilty;

            /// <summary>
            /// When present, the calculator sums these factors into a record count and uses that
            /// count, truncated to an integer, as the row size in place of RowSize. When the
            /// element is missing, the field is null and RowSize is used.
            /// </summary>
            public SizingFactors RowCalc;
            public int IndexColumns; // New fields
            public int KeyColumns;
            public int KeyColumnSize;
            public int VarKeyColumns;
            public int VarKeyColumnSize;
            public int IncludedColumns;
            public int IncludedColumnSize;
            public int VarIncludedColumns;
            public int VarIncludedColumnSize;
        }

        [XmlRoot("Table")]
        public class Table
        {
            [XmlAttribute("TableName")]
            public string TableName;

            [XmlAttribute("SchemaName")]
            public string SchemaName;

            /// <summary>
            /// The calculator enumerates this list for every table, so the element must be present,
            /// even if it is empty.
            /// </summary>
            public List<Index> Indexes;
            /// <summary>
            /// When true, the table's own data rows are sized from Columns, FixedColumnSize and
            /// VarColumnSize, with the key fields below sizing its non-leaf levels; when false,
            /// only the Indexes are sized.
            /// </summary>
            public bool IsClusteredIndex;

            /// <summary>
            /// Each SizingFactors block becomes the record count for one scenario; a block missing
            /// from the file is null and counts as zero records.
            /// </summary>
            public SizingFactors Baseline;
            public SizingFactors WorkingDay;
            public SizingFactors EveryDay;
            public double FillFactor;
            public SizingFactors RetentionRecordMonth;
            public SizingFactors RetentionRecordQuarter;
            public IndexPKFillability Fillabilty;
            public int Columns;

            public int FixedColumnSize;
            public int VarColumns;
            public int VarColumnSize;
            public int KeyColumns; // New fields
            public int KeyColumnSize;
            public int VarKeyColumns;
            public int VarKeyColumnSize;
            public string IndexName;
            public long TotalTableSize;
        }

        public List<Table> Tables { get; set; }

        public enum IndexPKFillability
        {
            Sequential,
            SID,
            UID
        }

        /// <summary>
        /// Per-unit multipliers: the calculator multiplies each field by a matching environment
        /// count, such as users, sessions or machines, and adds ConstantRecords as it is.
        /// </summary>
        public class SizingFactors
        {
            public uint UserSizing;
            public uint SessionSizing;
            public uint ConnectionSizing;
            public uint ConnectionFailureSizing;
            public uint ConnectionFailureSummarySizing;
            public uint RDSHost;
            public uint VDIHost;
            public uint MachineFailures;
            public uint CatalogSizing;
            public uint GroupSizing;
            public uint ConstantRecords;
            public uint ApplicationSizing;
            public uint ApplicationPerUserSizing;
            public uint ApplicationLaunchedPerUserPerDay;
            public uint Hotfixes;
            public uint HotfixesOnMachine;

            //Newly added
            public uint NotificationRuleSizing;
            public uint NotificationTargetSizing;
            public uint NotificationGroupSizing;
            public uint ProcessSizingRDS;
            public uint ProcessSizingVDI;
            public uint ResourceSizing;
            public uint ServerOSSizing;
            public uint DesktopOSSizing;
            public uint RetentionRecordMonth;

        }

        public class MonitorSizingFactors
        {
            public uint UserSizing;
            public uint SessionSizing;
            public uint ConnectionSizing;
            public uint ConnectionFailureSizing;
            public uint ConnectionFailureSummarySizing;
            public uint RDSHost;
            public uint VDIHost;
            public uint MachineFailures;
            public uint CatalogSizing;
            public uint GroupSizing;
            public uint ConstantRecords;
            public uint ApplicationSizing;
            public uint ApplicationPerUserSizing;
            public uint ApplicationLaunchedPerUserPerDay;
            public uint Hotfixes;
            public uint HotfixesOnMachine;

            //Newly added
            public int NotificationRuleSizing;
            public int NotificationTargetSizing;
            public int NotificationGroupSizing;
            public int ProcessSizing;
            public int ResourceSizing;
            public int ServerOSSizing;
            public int DesktopOSSizing;
            
        }


        /// <summary>
        /// XmlTextWriter creates or overwrites fileName, and the using block disposes it so the
        /// output is flushed and the file closed.
        /// </summary>
        public static void SaveToFile(DataBaseSizingXml sizingInfo, string fileName)
        {
            using (XmlTextWriter xmlWriter = new XmlTextWriter(fileName, Encoding.UTF8))
            {
                xmlWriter.Formatting = Formatting.Indented;
                XmlSerializer xs = new XmlSerializer(typeof(DataBaseSizingXml));
                xs.Serialize(xmlWriter, sizingInfo);
            }
        }

        public static DataBaseSizingXml LoadFromFile(string fileName)
        {
            using (XmlTextReader xmlReader = new XmlTextReader(fileName))
            {
                // With no resolver, external resources that the document references, such as a
                // DTD, are not fetched while reading.
                xmlReader.XmlResolver = null;
                XmlSerializer xs = new XmlSerializer(typeof(DataBaseSizingXml));
                var returnValue = xs.Deserialize(xmlReader);
                if (returnValue is DataBaseSizingXml)
                {
                    return returnValue as DataBaseSizingXml;
                }
                else
                {
                    return null;
                }
            }
        }
    }

}
