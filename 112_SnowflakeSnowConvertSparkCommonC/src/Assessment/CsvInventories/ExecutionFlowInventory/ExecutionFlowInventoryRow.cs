/*
 * One call from a caller to an invoked element, with its file, cell, line and column, written as a
 * CSV row of nine columns ordered by Index.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory
{
    public class ExecutionFlowInventoryRow
    {
        /// <summary>
        /// Empty constructor for building a row before setting its properties.
        /// </summary>
        public ExecutionFlowInventoryRow()
        {
        }

        public ExecutionFlowInventoryRow(
            string caller,
            string callerType,
            string invoked,
            string invokedType,
            string fileId,
            int cellId,
            int line,
            int column,
            Guid executionId)
        {
            Caller = caller;
            CallerType = callerType;
            Invoked = invoked;
            InvokedType = invokedType;
            FileId = fileId;
            CellId = cellId;
            Line = line;
            Column = column;
            ExecutionId = executionId;
        }

        /// <summary>
        /// Invoked and InvokedType are declared first but are written as columns 2 and 3, after
        /// Caller and CallerType in 0 and 1; to reorder columns, change the Index values, not the
        /// declarations.
        /// </summary>
        [Index(2)]
        public string Invoked { get; set; }

        [Index(3)]
        public string InvokedType { get; set; }

        [Index(0)]
        public string Caller { get; set; }

        [Index(1)]
        public string CallerType { get; set; }

        [Index(4)]
        public string FileId { get; set; }

        [Index(5)]
        public int CellId { get; set; }

        [Index(6)]
        public int Line { get; set; }

        [Index(7)]
        public int Column { get; set; }

        [Index(8)]
        public Guid ExecutionId { get; set; }
    }
}
