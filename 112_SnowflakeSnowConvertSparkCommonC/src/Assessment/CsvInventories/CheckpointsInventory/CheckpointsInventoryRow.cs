/*
 * One checkpoint inventory record, laid out as CSV columns 0 to 12 in declaration order, from Name
 * through ExecutionId.
 */
using CsvHelper.Configuration.Attributes;
using Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.CheckpointsInventory
{
    public class CheckpointsInventoryRow
    {
        /// <summary>
        /// Lets a row be built first and filled through its setters; rows made this way keep
        /// EntryPoint null rather than empty.
        /// </summary>
        public CheckpointsInventoryRow()
        {
        }
        public CheckpointsInventoryRow(
            string name,
            string fileId,
            int cellId,
            int line,
            int column,
            CheckpointType type,
            string? dataFrameName,
            int location,
            bool enabled,
            CheckpointMode mode,
            float? sample,
            string? entryPoint,
            Guid executionId)
        {
            Name = name;
            FileId = fileId;
            CellId = cellId;
            Line = line;
            Column = column;
            Type = type;
            DataFrameName = dataFrameName;
            Location = location;
            Enabled = enabled;
            Mode = mode;
            Sample = sample;
            // A null entry point becomes an empty string, so rows built here never hold null in
            // column 11, while DataFrameName and Sample may still be null.
            EntryPoint = entryPoint ?? string.Empty;
            ExecutionId = executionId;
        }

        [Index(0)]
        public string Name { get; set; }
        [Index(1)]
        public string FileId { get; set; }
        [Index(2)]
        public int CellId { get; set; }
        [Index(3)]
        public int Line { get; set; }
        [Index(4)]
        public int Column { get; set; }
        [Index(5)]
        public CheckpointType Type { get; set; }
        [Index(6)]
        public string? DataFrameName { get; set; }
        [Index(7)]
        public int Location { get; set; }
        [Index(8)]
        public bool Enabled { get; set; }
        [Index(9)]
        public CheckpointMode Mode { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no sampling value at all, unlike the other numeric columns,
        /// which always hold a number.
        /// </summary>
        [Index(10)]
        public float? Sample { get; set; }
        [Index(11)]
        public string EntryPoint { get; set; }
        [Index(12)]
        public Guid ExecutionId { get; set; }

    }
}
