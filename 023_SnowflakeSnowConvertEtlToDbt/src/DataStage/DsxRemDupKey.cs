namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   A Remove-Duplicates stage's declared key column — one
///   <c>&lt;Property Name="ColumnName"&gt;&lt;Property
///   Name="CaseInsensitive"&gt;</c> pair inside the full-form
///   <c>KeyOptions</c> <c>CMetaBag</c>, or one
///   <c>&lt;Column&gt;link.column ci / &lt;Column&gt;link.column
///   &lt;KeyChangeColumn&gt;</c> token parsed from the compact-form
///   <c>DoRemoveD</c> <c>Derivation</c> CDATA.
/// </summary>
/// <param name="ColumnName">
///   Input-column name with DataStage <c>#…#</c> quoting preserved verbatim.
/// </param>
/// <param name="CaseInsensitive">
///   Whether the key comparison ignores case. Defaults to <c>false</c> on
///   the authored side — a key with no <c>CaseInsensitive</c> declaration
///   inherits this default.
/// </param>
public sealed record DsxRemDupKey(
    string ColumnName,
    bool CaseInsensitive);
