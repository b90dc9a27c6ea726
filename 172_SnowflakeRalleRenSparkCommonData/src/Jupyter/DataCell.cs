/*
 * Holds the per-cell Databricks metadata written into each Jupyter cell. One constructor copies
 * the title, its visibility, the metadata, widgets and nuid from a Command. The parameterless one
 * builds the entry for the generated SQL configuration cell.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class DataCell
    {
        public DataCell(Command command)
        {
            ShowTitle = command.ShowCommandTitle;
            CellMetadata = command.Metadata;
            Nuid = command.Nuid;
            InputWidgets = command.InputWidgets;
            Title = command.CommandTitle;
        }

        public DataCell()
        {
            ShowTitle = false;
            CellMetadata = new { };
            // Every configuration cell gets the one fixed nuid below instead of a fresh one, so
            // repeated conversions of a notebook produce the same value.
            Nuid = SqlConfigCellNuid;
            InputWidgets = new { };
            Title = string.Empty;
        }

        [JsonProperty("showTitle")]
        public bool ShowTitle { get; set; }

        [JsonProperty("cellMetadata")]
        public object CellMetadata { get; set; }

        [JsonProperty("nuid")]
        public Guid Nuid { get; set; }

        [JsonProperty("inputWidgets")]
        public object InputWidgets { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        private static readonly Guid SqlConfigCellNuid = new("00000000-0000-0000-0000-000000000001");
    }
}
