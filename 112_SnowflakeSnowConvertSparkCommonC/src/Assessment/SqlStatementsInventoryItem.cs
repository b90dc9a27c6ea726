/*
 * Describes one SQL statement found in a notebook as an inventory row, adding interpolation,
 * literal and keyword counts and size to NotebookInventoryItem. The two override methods return
 * column names and string values that line up by index, so adding a column means editing both
 * lists in step.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;


namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    public class SqlStatementsInventoryItem : NotebookInventoryItem
    {
        public SqlStatementsInventoryItem(string element, string projectId, string fileId, int count, string sessionId, string line, string executionId) : base(element, projectId, fileId, count, sessionId, line, executionId) { }
        public SqlStatementsInventoryItem() { }
        /// <summary>
        /// Hides the base InventoryName with new, so the value read depends on the static type used
        /// to reach it.
        /// </summary>
        public static new string InventoryName => "SqlStatementsInventory";
        public int InterpolationCount { get; init; }
        public string Keywords { get; init; }
        public int Size { get; init; }
        public int LiteralCount { get; init; }
        public int NonLiteralCount { get; init; }

        public override string[] GetAdditionalColumnsList() { return new string[]
            {
            "InterpolationCount",
            "Keywords",
            "Size",
            "LiteralCount",
            "NonLiteralCount",
            "Line",
            "SessionId",
            "CellId",
            "ExecutionId"
            }; }
        /// <summary>
        /// Numbers become text through ToString; Keywords stays null when unset, for example after
        /// the parameterless constructor.
        /// </summary>
        public override string[] GetAdditionalColumnValues() { return new string[] { 
            this.InterpolationCount.ToString(),
            this.Keywords,
            this.Size.ToString(),
            this.LiteralCount.ToString(),
            this.NonLiteralCount.ToString(),
            this.Line,
            SessionId,
            GetCellId(),
            this.ExecutionId
            }; }
    }
}
