using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Common.AssessmentModel.Utils;

namespace Miberia.Common.AssessmentModel.Converters
{
    /// <summary>
    /// Row is four fixed columns (Element, ProjectId, FileId, Count) followed by any number of
    /// attribute columns.
    /// </summary>
    internal class InventoryConverter : ITableRecordConverter<InventoryEntry>
    {
        public bool UseHeader { get; set; } = true;

        /// <summary>
        /// Use when reading: the attribute names, taken for example from GetAdditionalFieldNames,
        /// are appended after the four fixed columns.
        /// </summary>
        public InventoryConverter(string[] attributes)
        {
            var newColumnNames = Utils.Utils.ConcatArrays(
            [
                "Element",
                "ProjectId",
                "FileId",
                "Count"
            ],
                attributes);

            ColumnNames = newColumnNames;
        }

        /// <summary>
        /// For writing only
        /// </summary>
        public InventoryConverter()
        {
            ColumnNames =
            [
                "Element",
                "ProjectId",
                "FileId",
                "Count"
            ];
        }

        public string[] ColumnNames { get; set; }

        /// <summary>
        /// Reads inventory file headers to get the additional attribute column names when reading the inventory file.
        /// </summary>
        /// <param name="fileName">Inventory file path.</param>
        /// <returns>Attribute column names.</returns>
        public static IEnumerable<string> GetAdditionalFieldNames(string fileName)
        {
            // Only the first row is read, which holds the headers; the reader is disposed on
            // return.
            using var csvReader = new CsvReader(fileName);
            // Skip is deferred, so the sequence is taken from a row array already read before
            // disposal; with four headers it is empty.
            return csvReader.ReadRow().Skip(4);
        }

        public string[] ObjectToStringArray(InventoryEntry obj)
        {
            var newRow = Utils.Utils.ConcatArrays(
            [
                obj.Element,
                obj.ProjectId,
                obj.FileId,
                obj.Count.ToString()
            ],
                obj.Attributes);

            return newRow;
        }

        /// <summary>
        /// Converts an array to an InventoryEntry instance.
        /// The array contents depends on the 'Attribute Column Names' since attributes (attribute names and attribute values) are optional in inventories.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public InventoryEntry StringArrayToObject(string[] value)
        {
            // Any length other than four is treated as carrying attributes; a row shorter than
            // four fails in SplitAttributes or at the index.
            if (value.Length != 4)
            {
                var attributeValues = SplitAttributes(value);

                return new InventoryEntry(
                    new InventoryKey(
                        value[0],
                        value[1],
                        value[2],
                        attributeValues
                    ),
                    Convert.ToInt32(value[3])
                );
            }

            return new InventoryEntry(
                new InventoryKey(
                    value[0],
                    value[1],
                    value[2],
                    attributes: []
                ),
                Convert.ToInt32(value[3])
            );
        }

        /// <summary>
        /// Copies fields from index four on; a seven-field row gives three attributes.
        /// </summary>
        private string[] SplitAttributes(string[] str)
        {
            var length = str.Length;
            var array = new string[length - 4];
            var j = 0;

            for (var i = 4; i < length; i++)
            {
                array[j] = str[i];
                j++;
            }

            return array;
        }
    }
}
