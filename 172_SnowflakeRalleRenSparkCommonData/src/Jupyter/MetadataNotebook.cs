/*
 * Wraps a DataNotebook so that it serializes under the Databricks notebook key inside the Jupyter
 * notebook metadata.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class MetadataNotebook
    {
        public MetadataNotebook(DataNotebook data)
        {
            Data = data;
        }

        [JsonProperty("application/vnd.databricks.v1+notebook")]
        public DataNotebook Data { get; set; }
    }
}
