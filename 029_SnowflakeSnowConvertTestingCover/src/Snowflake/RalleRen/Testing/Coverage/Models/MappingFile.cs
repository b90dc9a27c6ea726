/*
 * Holds one source file's mapping to its converted output: pairs that link source line ranges to
 * target texts, plus coverable nodes that form a tree through parent indexes. Parse either returns
 * a file that passed the structural check or returns null, both when the JSON is malformed and
 * when the check fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models
{
    /// <summary>
    /// Represents the mapping file that links source files to their
    /// converted counterparts.
    /// </summary>
    internal sealed class MappingFile
    {
        public const string FirstVersionWithNodes = "1.1";

        [JsonPropertyName("schema_version")]
        public string SchemaVersion { get; set; }

        [JsonPropertyName("source_checksum")]
        public string SourceChecksum { get; set; }

        [JsonPropertyName("source_file")]
        public string SourceFile { get; set; }

        [JsonPropertyName("pairs")]
        public List<MappingPair> Pairs { get; set; } = new();

        [JsonPropertyName("nodes")]
        public List<SourceCoverableNode> Nodes { get; set; } = new();

        public static MappingFile Parse(string json)
        {
            MappingFile file;
            try
            {
                // A JSON literal null becomes an empty file, whose empty lists pass the shape
                // check.
                file = JsonSerializer.Deserialize<MappingFile>(json) ?? new MappingFile();
            }
            catch (JsonException)
            {
                return null;
            }

            return file.HasUsableShape() ? file : null;
        }

        private bool HasUsableShape()
        {
            // An explicit "pairs": null or "nodes": null in the JSON overrides the initializers,
            // so nulls are checked here, down to single targets.
            if (Pairs == null || Nodes == null || !Pairs.All(pair => pair is { Targets: not null } && pair.Targets.All(target => target is not null)))
                return false;

            // Each node needs a non-empty NodeType and non-null target tables, and a parent index
            // that, when set, lies in [0, own index). For example, node 2 may name parent 0 or 1,
            // but not 2 or -1. Parents therefore always come before their children and cycles
            // cannot occur.
            return Nodes.Select((node, index) => (node, index)).All(entry =>
                entry.node is { TargetTables: not null }
                && !string.IsNullOrEmpty(entry.node.NodeType)
                && entry.node.TargetTables.All(target => target is not null)
                && entry.node.ParentIndex is not < 0 and var parentIndex
                && (parentIndex == null || parentIndex < entry.index));
        }
    }

    /// <summary>
    /// A single source-to-target mapping entry from the mapping file.
    /// </summary>
    internal sealed class MappingPair
    {
        [JsonPropertyName("source_kind")]
        public string SourceKind { get; set; }

        [JsonPropertyName("source_line_start")]
        public int SourceLineStart { get; set; }

        [JsonPropertyName("source_line_end")]
        public int SourceLineEnd { get; set; }

        [JsonPropertyName("source_text")]
        public string SourceText { get; set; }

        /// <summary>
        /// Defaults to empty when the JSON omits pair_kind.
        /// </summary>
        [JsonPropertyName("pair_kind")]
        public string PairKind { get; set; } = string.Empty;

        /// <summary>
        /// An explicit JSON null here is accepted by the deserializer and then rejected by
        /// HasUsableShape.
        /// </summary>
        [JsonPropertyName("targets")]
        public List<string> Targets { get; set; } = new();

        [JsonPropertyName("target_file")]
        public string TargetFile { get; set; }
    }
}
