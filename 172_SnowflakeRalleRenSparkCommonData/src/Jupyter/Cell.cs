/*
 * Represents one Jupyter cell ready for serialization, with its type, source, Databricks metadata
 * and, for code cells, outputs and an execution count.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class Cell
    {
        [JsonProperty("cell_type")]
        public string CellType { get; set; }

        [JsonProperty("source")]
        public IEnumerable<string> Source { get; set; }

        [JsonProperty("metadata")]
        public MetadataCell Metadata { get; set; }

        [JsonProperty("outputs")]
        public IEnumerable<Output> Outputs { get; set; }

        [JsonProperty("execution_count")]
        public long? ExecutionCount { get; set; }

        public Cell(string cellType, string source, MetadataCell metadata, bool isCodeCellType = false, IEnumerable<Output> outputs = default, long executionCount = default)
        {
            CellType = cellType;
            // The whole source goes in as a single list element, newlines included.
            Source = new List<string> { source };
            Metadata = metadata;

            // Non-code cells leave Outputs and ExecutionCount null, so null-ignoring serialization
            // omits them. Code cells get an empty output list and a count of 0 by default.
            if (isCodeCellType)
            {
                Outputs = outputs ?? Enumerable.Empty<Output>();
                ExecutionCount = executionCount;
            }
        }
    }
}
