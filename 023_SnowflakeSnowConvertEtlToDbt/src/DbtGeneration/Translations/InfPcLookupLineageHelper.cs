using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Registers design-time read lineage for InfPc lookup table expressions before runtime wrappers mask queries.
/// </summary>
internal static class InfPcLookupLineageHelper
{
    internal static void RegisterDesignTimeTableRead(
        IEtlSqlProcessor sqlProcessor,
        string? source,
        string fileName,
        string lineageId)
    {
        // Blank or null sources register nothing, since a bare "SELECT * FROM" would not parse as
        // a table read.
        if (string.IsNullOrWhiteSpace(source))
            return;

        // The wrapper query exists only so the processor records the table under lineageId; its
        // translated result is discarded.
        sqlProcessor.TransformSqlQuery(
            $"SELECT * FROM {source}",
            fileName,
            null,
            lineageId,
            null);
    }
}
