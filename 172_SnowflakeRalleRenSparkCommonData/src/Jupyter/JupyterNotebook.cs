/*
 * The top-level Jupyter notebook document as serialized: the ordered cells, a notebook metadata
 * block and the format version, which defaults to 4.0.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Jupyter
{
    public class JupyterNotebook
    {
        public JupyterNotebook(IEnumerable<Cell> cells, MetadataNotebook metadata, int nbFormat = 4, int nbFormatMinor = 0)
        {
            // A null cell list becomes empty, so serialization writes [] instead of dropping the
            // key.
            Cells = cells ?? Enumerable.Empty<Cell>();
            Metadata = metadata;
            NbFormat = nbFormat;
            NbFormatMinor = nbFormatMinor;
        }

        [JsonProperty("cells")]
        public IEnumerable<Cell> Cells { get; set; }

        [JsonProperty("metadata")]
        public MetadataNotebook Metadata { get; set; }

        [JsonProperty("nbformat")]
        public int NbFormat { get; set; }

        [JsonProperty("nbformat_minor")]
        public int NbFormatMinor { get; set; }
    }
}
