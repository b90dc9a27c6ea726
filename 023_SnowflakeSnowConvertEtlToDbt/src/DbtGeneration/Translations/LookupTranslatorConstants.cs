namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Constants shared across the lookup (PC) / match-merge (SSIS) translators that emit the
/// inline <c>WITH lookup_reference AS (SELECT DISTINCT …)</c> CTE strategy.
/// </summary>
/// <remarks>
/// NOTE: <see cref="LookupTranslatorConstants"/> is internal (package-private semantics).
/// SSIS-side callers live in the same assembly (<c>DtsxSsis/Translations</c>).
/// </remarks>
internal static class LookupTranslatorConstants
{
    /// <summary>
    /// Alias given to the inline <c>SELECT DISTINCT …</c> CTE in the aggregated lookup strategy.
    /// Forced because:
    /// <list type="bullet">
    /// <item>The PreSql companion in the mart requires a stable table identifier
    /// (<c>TRUNCATE TABLE lookup_reference;</c>) — no mechanism to emit a per-lookup unique alias.</item>
    /// <item>Multi-bucket lookups (MULTIPLE_MATCHES on dedup key ≠ business key) share the same
    /// alias; the first bucket's condition appears once and subsequent buckets are pruned.</item>
    /// <item>In Snowflake, CTEs and tables are independent namespaces — no collision possible.</item>
    /// </list>
    /// Bucket identity is also encoded in the PreSql comment:
    /// <c>-- &lt;MappingName&gt;&lt;LookupName&gt; - BusinessKeyCondition</c>.
    /// </summary>
    internal const string LookupCteAliasName = "lookup_reference";
}
