namespace Snowflake.SnowConvert.Databases.BigQuery.Utils;

/// <summary>
/// Engine tokens substituted with region-qualified &lt;source_project&gt;.&lt;region&gt;.INFORMATION_SCHEMA.&lt;view&gt; references during SQL execution.
/// </summary>
internal static class BigQuerySqlTokens
{
    /// <summary>
    /// INFORMATION_SCHEMA.TABLES replacement token.
    /// </summary>
    internal const string InfoSchemaTables = "__BQ_INFO_SCHEMA_TABLES__";

    /// <summary>
    /// INFORMATION_SCHEMA.ROUTINES replacement token.
    /// </summary>
    internal const string InfoSchemaRoutines = "__BQ_INFO_SCHEMA_ROUTINES__";

    /// <summary>
    /// INFORMATION_SCHEMA.PARAMETERS replacement token.
    /// </summary>
    internal const string InfoSchemaParameters = "__BQ_INFO_SCHEMA_PARAMETERS__";

    /// <summary>
    /// INFORMATION_SCHEMA.SCHEMATA replacement token.
    /// </summary>
    internal const string InfoSchemaSchemata = "__BQ_INFO_SCHEMA_SCHEMATA__";
}
