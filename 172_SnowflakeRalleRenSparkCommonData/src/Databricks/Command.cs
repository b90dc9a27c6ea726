/*
 * Models one Databricks notebook command as exported JSON, with each property bound to a fixed
 * key. Converter reads Source for the cell type and text, and Results for outputs. The title,
 * metadata, widget and nuid fields fill the cell's Databricks metadata.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks
{
    public class Command
    {
        [JsonProperty("position")]
        public long Position { get; set; }

        [JsonProperty("command")]
        public string Source { get; set; }

        [JsonProperty("results")]
        public dynamic Results { get; set; }

        [JsonProperty("inputWidgets")]
        public object InputWidgets { get; set; }

        [JsonProperty("commandTitle")]
        public string CommandTitle { get; set; }

        [JsonProperty("showCommandTitle")]
        public bool ShowCommandTitle { get; set; }

        [JsonProperty("metadata")]
        public object Metadata { get; set; }

        [JsonProperty("nuid")]
        public Guid Nuid { get; set; }

        /// <summary>
        /// Results is not set here, so it stays null unless it is supplied afterwards. A null value
        /// gives a Jupyter cell with no outputs.
        /// </summary>
        public Command(long position, string command, Guid nuid)
        {
            Position = position;
            Source = command;
            Nuid = nuid;
            InputWidgets = new object();
            CommandTitle = string.Empty;
            ShowCommandTitle = false;
            Metadata = new object();
        }
    }
}
