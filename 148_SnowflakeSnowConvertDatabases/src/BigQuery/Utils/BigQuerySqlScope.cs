namespace Snowflake.SnowConvert.Databases.BigQuery.Utils;

/// <summary>
/// Resolves the scope tokens used by BigQuery metadata queries.
///
/// Dataset-level views (TABLES, ROUTINES, PARAMETERS) resolve against the connection's
/// default dataset when one is configured. Otherwise, the queries fall back to
/// region-level INFORMATION_SCHEMA views resolved from the connection's
/// <c>Location</c> (defaults to <c>US</c>). SCHEMATA always resolves against the
/// region-level INFORMATION_SCHEMA.
/// </summary>
internal static class BigQuerySqlScope
{
    /// <summary>
    /// Replaces the placeholder tokens in metadata query text. SCHEMATA always uses the region
    /// scope, even when a default dataset is set.
    /// </summary>
    internal static string ApplyInformationSchemaScope(string sql, BigQueryConnectionInfo info)
    {
        var datasetScope = ResolveScope(info);

        return sql
            .Replace("__BQ_INFO_SCHEMA_TABLES__", BigQueryIdentifiers.InfoSchemaTables(info.Project, datasetScope), StringComparison.Ordinal)
            .Replace("__BQ_INFO_SCHEMA_ROUTINES__", BigQueryIdentifiers.InfoSchemaRoutines(info.Project, datasetScope), StringComparison.Ordinal)
            .Replace("__BQ_INFO_SCHEMA_PARAMETERS__", BigQueryIdentifiers.InfoSchemaParameters(info.Project, datasetScope), StringComparison.Ordinal)
            .Replace("__BQ_INFO_SCHEMA_SCHEMATA__", BigQueryIdentifiers.InfoSchemaSchemata(info.Project, ResolveRegionDataset(info.Location)), StringComparison.Ordinal);
    }

    private static string ResolveScope(BigQueryConnectionInfo info)
    {
        if (!string.IsNullOrWhiteSpace(info.Dataset))
        {
            return info.Dataset;
        }

        return ResolveRegionDataset(info.Location);
    }

    /// <summary>
    /// Maps a location to a region qualifier. Blank gives "region-us". A value already starting
    /// with "region-" is kept unchanged. Otherwise it is lowercased, so "US" gives "region-us" and
    /// "asia-northeast1" gives "region-asia-northeast1".
    /// </summary>
    private static string ResolveRegionDataset(string? location)
    {
        if (string.IsNullOrWhiteSpace(location))
        {
            return "region-us";
        }

        if (location.StartsWith("region-", StringComparison.OrdinalIgnoreCase))
        {
            return location;
        }

        return location.ToUpperInvariant() switch
        {
            "US" => "region-us",
            "EU" => "region-eu",
            _ => $"region-{location.ToLowerInvariant()}"
        };
    }
}
