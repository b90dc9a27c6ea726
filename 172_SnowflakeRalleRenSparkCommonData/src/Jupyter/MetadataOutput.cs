/*
 * Wraps any object, here raw command results, so that it serializes under the Databricks output
 * key.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class MetadataOutput
    {
        public MetadataOutput(object data)
        {
            Data = data;
        }

        [JsonProperty("application/vnd.databricks.v1+output")]
        public object Data { get; set; }
    }
}
