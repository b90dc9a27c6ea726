namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   One projected-column binding from a Lookup's compact-form Link
///   Derivation. Compact-form stages encode output bindings as
///   <c>&lt;Column&gt;link.column</c> tokens before the first
///   <c>CDATA[</c> marker on the Link's <c>Derivation</c> Property; the codemod
///   projects them in source order. When projected columns are absent, the
///   stage projects every input column under its original name. See
///   references/components/lookup/dsx-format-reference.md.
/// </summary>
/// <param name="Name">
///   The output column name. Defaults to <paramref name="SourceColumnName"/>
///   when the binding has no explicit target (unaliased projections).
/// </param>
/// <param name="SourceLinkName">
///   The source Link's <c>Name</c> — stream link the stage projects the column
///   from. Omitted from the decoded list when the bound column resolves to no
///   known Link in the stage.
/// </param>
/// <param name="SourceColumnName">Source column name within that Link.</param>
public sealed record DsxLookupProjectedColumn(
    string Name,
    string SourceLinkName,
    string SourceColumnName);
