using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Reads the per-node sink-write manifests a converted ETL project emits
/// (<c>sink_writes.json</c>) into an <see cref="EtlSinkWrite"/> per dbt target node.
/// </summary>
internal sealed class EtlSinkWriteReader
{
    private readonly ConvertedManifestReader _manifests;

    /// <summary>
    /// Manifest file name looked up under the project root for each ETL unit; renaming it stops
    /// every sink-write lookup.
    /// </summary>
    internal const string FileName = "sink_writes.json";

    private const string ModeKey = "mode";
    private const string KeysKey = "keys";

    public EtlSinkWriteReader(ConvertedManifestReader manifests)
    {
        _manifests = manifests;
    }

    /// <summary>
    /// Delegates to the shared manifest reader; when the file cannot be read, the message says the
    /// comparison keeps the CUR's write verbs.
    /// </summary>
    internal ConvertedManifest Load(CodeUnit etlUnit, string projectRoot)
        => _manifests.Load(
            etlUnit,
            projectRoot,
            FileName,
            "sinkWriteManifest",
            manifest =>
                $"Could not read the sink-write manifest '{manifest}'; the comparison keeps the CUR's write verbs");

    /// <summary>
    /// Reads the sink-write declaration converted for one dbt node. A missing row or a row
    /// without a mode resolves to no declaration — both defer to the CUR's write verb.
    /// </summary>
    internal static EtlSinkWrite? Read(ConvertedManifest manifest, CodeUnit depUnit)
    {
        // The first row with a usable mode wins; later rows for the same unit are never read.
        foreach (var node in manifest.TablesFor(depUnit))
        {
            // A mode that is absent, not a JSON string, or blank skips the row rather than
            // failing.
            if (!node.TryGetProperty(ModeKey, out var mode)
                || mode.ValueKind != System.Text.Json.JsonValueKind.String
                || string.IsNullOrWhiteSpace(mode.GetString()))
                continue;

            // Keys are optional: a missing or non-array value gives an empty list, and non-string
            // or blank entries are dropped, so ["id", 3, " "] yields ["id"].
            var keys = node.TryGetProperty(KeysKey, out var keysElement)
                       && keysElement.ValueKind == System.Text.Json.JsonValueKind.Array
                    ? keysElement.EnumerateArray()
                        .Where(k => k.ValueKind == System.Text.Json.JsonValueKind.String
                                    && !string.IsNullOrWhiteSpace(k.GetString()))
                        .Select(k => k.GetString() ?? string.Empty)
                        .ToList()
                    : [];
            // The mode is returned as written, without trimming or case folding.
            return new EtlSinkWrite(mode.GetString()!, keys);
        }

        // No manifest row declares a mode: fall back to the CUR.
        return null;
    }
}
