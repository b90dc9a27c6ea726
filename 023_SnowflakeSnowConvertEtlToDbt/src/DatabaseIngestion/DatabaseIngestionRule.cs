namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// One tool-owned database-ingestion rule.
/// </summary>
/// <param name="Id">Stable rule identifier used in diagnostics and audits.</param>
/// <param name="Action">Action selected when <paramref name="Source"/> matches.</param>
/// <param name="Source">Component-agnostic relational object matcher.</param>
/// <param name="Landing">Snowflake staging destination. Its missing parts inherit the source identity.</param>
/// <param name="Mode">Optional replacement for the built-in generated dbt mode.</param>
public sealed record DatabaseIngestionRule(
    string Id,
    DatabaseIngestionRuleAction Action,
    DatabaseIngestionSourceScope Source,
    DatabaseIngestionLandingOverride Landing,
    DatabaseIngestionMode? Mode = null);
