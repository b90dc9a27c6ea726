using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Lineage;

/// <summary>
/// One SQL fragment paired with its source-artifact provenance.
/// </summary>
public readonly record struct EmbeddedSqlFragment(
    string Sql,
    string LineageId,
    string FileName,
    string ImplicitScope,
    SourceLanguage? OverrideDialect = null);
