/*
 * Round-trips a sizing definition through SaveToFile and LoadFromFile and checks that each field
 * read back matches what was written, including the raw XML text of an enum value. A second test
 * writes hand-made XML with a negative factor and expects loading to fail. Each test works on a
 * temporary file that a finally block deletes whether or not the asserts pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace XD7DBSizing.Tests
{
    public class DataBaseSizingXmlTests
    {
        [Fact]
        public void SaveToFileThenLoadFromFileKeepsTheDefinition()
        {
            // One table holding one index covers nested lists, both SizingFactors holders and an
            // enum; WorkingDay is left unset and must come back null after loading.
            var sizing = new DataBaseSizingXml
            {
                Tables = new List<DataBaseSizingXml.Table>
                {
                    new DataBaseSizingXml.Table
                    {
                        TableName = "Session",
                        SchemaName = "Sizing",
                        Baseline = new DataBaseSizingXml.SizingFactors { UserSizing = 2, ConstantRecords = 5 },
                        Indexes = new List<DataBaseSizingXml.Index>
                        {
                            new DataBaseSizingXml.Index
                            {
                                IndexName = "PK_Session",
                                Fillabilty = DataBaseSizingXml.IndexPKFillability.SID,
                                FillFactor = 90,
                                RowCalc = new DataBaseSizingXml.SizingFactors { ConstantRecords = 40, ApplicationSizing = 4 }
                            }
                        }
                    }
                }
            };
            var fileName = Path.GetTempFileName();
            try
            {
                DataBaseSizingXml.SaveToFile(sizing, fileName);
                // The enum is written as its member name in element text, under the element name
                // spelled Fillabilty as the property is.
                Assert.Contains("<Fillabilty>SID</Fillabilty>", File.ReadAllText(fileName));

                // Loading builds a fresh object, so every assert below checks what came from the
                // file, not the instance that was written.
                var loaded = DataBaseSizingXml.LoadFromFile(fileName);

                var table = Assert.Single(loaded.Tables);
                Assert.Equal("Session", table.TableName);
                Assert.Equal("Sizing", table.SchemaName);
                Assert.Equal(2u, table.Baseline.UserSizing);
                Assert.Equal(5u, table.Baseline.ConstantRecords);
                Assert.Null(table.WorkingDay);
                var index = Assert.Single(table.Indexes);
                Assert.Equal("PK_Session", index.IndexName);
                Assert.Equal(DataBaseSizingXml.IndexPKFillability.SID, index.Fillabilty);
                Assert.Equal(90, index.FillFactor);
                Assert.Equal(40u, index.RowCalc.ConstantRecords);
                Assert.Equal(4u, index.RowCalc.ApplicationSizing);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void LoadFromFileRefusesANegativeFactor()
        {
            var fileName = Path.GetTempFileName();
            try
            {
                // UserSizing is read back as an unsigned value, so -1 cannot be taken into it.
                File.WriteAllText(fileName,
                    "<DataBaseSizingXml><Tables><Table TableName=\"T\" SchemaName=\"S\">" +
                    "<Baseline><UserSizing>-1</UserSizing></Baseline></Table></Tables></DataBaseSizingXml>");

                Assert.Throws<InvalidOperationException>(() => DataBaseSizingXml.LoadFromFile(fileName));
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
