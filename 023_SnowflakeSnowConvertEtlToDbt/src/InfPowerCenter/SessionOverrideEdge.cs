/*
 * Immutable value pairing an override SQL statement with its lineage id, label and optional
 * dialect.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

public readonly record struct SessionOverrideEdge(
    string CallerLineageId,
    string Sql,
    string Label,
    Miberia.Snow.Common.SourceLanguage? Dialect);
