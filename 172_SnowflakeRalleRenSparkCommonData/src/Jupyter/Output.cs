/*
 * Describes one Jupyter cell output: its type, its metadata and optional data. When the data is
 * not given it stays null and is omitted on serialization.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class Output
    {
        [JsonProperty("output_type")]
        public string OutputType { get; set; }

        [JsonProperty("metadata")]
        public MetadataOutput Metadata { get; set; }

        [JsonProperty("data")]
        public object Data { get; set; }

        public Output(string output_type, MetadataOutput metadataOutput, object data = default)
        {
            OutputType = output_type;
            Metadata = metadataOutput;
            Data = data;
        }

        /// <summary>
        /// Converter calls this overload with raw command results. They are wrapped into
        /// MetadataOutput rather than placed in Data.
        /// </summary>
        public Output(string outputType, dynamic commandResults, object data = default)
        {
            OutputType = outputType;
            Metadata = new MetadataOutput(commandResults);
            Data = data;
        }
    }
}
