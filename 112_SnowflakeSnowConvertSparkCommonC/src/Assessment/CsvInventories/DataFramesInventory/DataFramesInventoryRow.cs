/*
 * One data-frame inventory record whose CSV columns are fixed by Index rather than by declaration
 * order. The two list properties declared first land in columns 8 and 9, after RelevantFunction in
 * column 7, and ExecutionId closes the row at column 10. Each list is written into a single cell
 * by StringEnumerableConverter.
 */
using CsvHelper.Configuration.Attributes;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory
{

    public class DataFramesInventoryRow
    {
        /// <summary>
        /// Both lists start empty, so a row made with the empty constructor never exposes null
        /// collections.
        /// </summary>
        [Index(8)]
        [TypeConverter(typeof(StringEnumerableConverter))]
        public ICollection<string> RelatedDataFrames { get; set; } = [];
        [Index(9)]
        [TypeConverter(typeof(StringEnumerableConverter))]
        public ICollection<string> EntryPoints { get; set; } = [];

        public DataFramesInventoryRow()
        {
        }

        public DataFramesInventoryRow(
            string fullName,
            string name,
            string fileId,
            int cellId,
            int line,
            int column,
            int assignmentNumber,
            string? relevantFunction,
            ICollection<string>? relatedDataFrames,
            ICollection<string>? entryPoints,
            Guid executionId)
        {
            FullName = fullName;
            Name = name;
            FileId = fileId;
            CellId = cellId;
            Line = line;
            Column = column;
            AssignmentNumber = assignmentNumber;
            RelevantFunction = relevantFunction;
            // Null arguments are replaced with new empty collections, which keeps the same no-null
            // rule for rows built by this constructor.
            RelatedDataFrames = relatedDataFrames ?? [];
            EntryPoints = entryPoints ?? [];
            ExecutionId = executionId;
        }

        [Index(0)]
        public string FullName { get; set; }
        [Index(1)]
        public string Name { get; set; }
        [Index(2)]
        public string FileId { get; set; }
        [Index(3)]
        public int CellId { get; set; }
        [Index(4)]
        public int Line { get; set; }
        [Index(5)]
        public int Column { get; set; }
        [Index(6)]
        public int AssignmentNumber { get; set; }
        /// <summary>
        /// The only column in this row declared as nullable.
        /// </summary>
        [Index(7)]
        public string? RelevantFunction { get; set; }
        [Index(10)]
        public Guid ExecutionId { get; set; }
    }
}
