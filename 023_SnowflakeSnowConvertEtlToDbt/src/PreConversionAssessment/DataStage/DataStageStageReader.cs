using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.DataStage;

/// <summary>
/// Shared stage-level record reader for DataStage job and shared-container
/// collectors. Both consume the same active Stage records and expose the same
/// lookup table.
/// </summary>
public static class DataStageStageReader
{
    /// <summary>
    /// Reads stage parts from the records that pass
    /// <see cref="DsxStageRecordFilter.IsStage"/>.
    /// </summary>
    public static IReadOnlyList<DataStageCodeUnitPart> ReadStages(
        IEnumerable<DsxRecord> records
    )
    {
        var stageParts = new List<DataStageCodeUnitPart>();

        foreach (var record in records.Where(DsxStageRecordFilter.IsStage))
        {
            var identifier = record.Property("Identifier");
            // Stages without an Identifier or a resolvable subtype are dropped rather than
            // registered with blanks.
            if (string.IsNullOrWhiteSpace(identifier))
                continue;

            var oleType = DsxSubtypeResolver.Resolve(record);
            if (string.IsNullOrWhiteSpace(oleType))
                continue;

            var name = record.Property("Name");
            // A blank Name falls back to the Identifier, so every part has a display name.
            if (string.IsNullOrWhiteSpace(name))
                name = identifier;

            stageParts.Add(new DataStageCodeUnitPart(identifier, name, oleType));
        }

        return stageParts;
    }

    /// <summary>
    /// Reads the distinct container references carried by Container stages.
    /// </summary>
    public static IReadOnlyList<string> ReadCalledContainers(
        IEnumerable<DsxRecord> records
    )
    {
        var called = new List<string>();

        foreach (var record in records)
        {
            // Only Container stages are considered, matched exactly on OLEType, so the input need
            // not be prefiltered.
            if (record.Property("OLEType") != "CContainerStage") continue;

            var container = record.Property("ContainerName");
            if (string.IsNullOrWhiteSpace(container)) continue;

            // Names are deduplicated case-insensitively, keeping first-seen order and spelling.
            if (called.Contains(container, StringComparer.OrdinalIgnoreCase)) continue;

            called.Add(container);
        }

        return called;
    }
}
