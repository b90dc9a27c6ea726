/*
 * Wraps a DataCell so that it serializes under the Databricks cell key inside a Jupyter cell's
 * metadata.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class MetadataCell
    {
        public MetadataCell(DataCell data)
        {
            Data = data;
        }

        [JsonProperty("application/vnd.databricks.v1+cell")]
        public DataCell Data { get; set; }
    }
}
