/*
 * Models a whole Databricks notebook export: header fields, the ordered command list and several
 * opaque blocks kept as plain objects. Converter deserializes JSON into it. It copies the name,
 * language, id, dashboards, widgets and notebook metadata into DataNotebook, then turns each entry
 * of Commands into a Jupyter cell in sequence.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks
{
    public class DatabricksNotebook
    {
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("origId")]
        public long OrigId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        /// <summary>
        /// The order of this sequence becomes the cell order in the output notebook, after the
        /// leading configuration cell.
        /// </summary>
        [JsonProperty("commands")]
        public IEnumerable<Command> Commands { get; set; }

        [JsonProperty("dashboards")]
        public object Dashboards { get; set; }

        [JsonProperty("guid")]
        public Guid Guid { get; set; }

        [JsonProperty("globalVars")]
        public object GlobalVars { get; set; }

        [JsonProperty("iPythonMetadata")]
        public object IPythonMetadata { get; set; }

        [JsonProperty("inputWidgets")]
        public object InputWidgets { get; set; }

        [JsonProperty("notebookMetadata")]
        public object NotebookMetadata { get; set; }

        [JsonProperty("reposExportFormat")]
        public string ReposExportFormat { get; set; }

        public DatabricksNotebook(string version, string name, string language, IEnumerable<Command> commands, Guid guid, string reposExportFormat)
        {
            Version = version;
            Name = name;
            Language = language;
            Commands = commands;
            Guid = guid;
            ReposExportFormat = reposExportFormat;

            // Dashboards starts as an empty array rather than an object, so it serializes as []
            // when nothing else replaces it.
            Dashboards = new object[0];
            GlobalVars = new object();
            InputWidgets = new object();
            NotebookMetadata = new object();
        }
    }
}
