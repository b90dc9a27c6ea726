/*
 * Carries the notebook-level Databricks metadata that ends up in the Jupyter notebook's metadata
 * block. Its constructor copies six values from a deserialized DatabricksNotebook and renames two
 * on the way: InputWidgets becomes widgets and OrigId becomes notebookOrigID.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class DataNotebook
    {
        public DataNotebook(DatabricksNotebook databricksNotebookObject)
        {
            NotebookName = databricksNotebookObject.Name;
            // These object fields are assigned by reference, so they are shared with the source
            // notebook, not copied.
            Dashboards = databricksNotebookObject.Dashboards;
            NotebookMetadata = databricksNotebookObject.NotebookMetadata;
            Language = databricksNotebookObject.Language;
            Widgets = databricksNotebookObject.InputWidgets;
            NotebookOrigID = databricksNotebookObject.OrigId;
        }

        [JsonProperty("notebookName")]
        public string NotebookName { get; set; }

        [JsonProperty("dashboards")]
        public object Dashboards { get; set; }

        [JsonProperty("notebookMetadata")]
        public object NotebookMetadata { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("widgets")]
        public object Widgets { get; set; }

        [JsonProperty("notebookOrigID")]
        public long NotebookOrigID { get; set; }
    }
}
