namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// The columns the dbt model a <c>CREATE VIEW</c> collapses to: the alias list the
/// view declares, else the view's own query's select list.
/// </summary>
public sealed record EtlViewOutput(string View, IReadOnlyList<string> Columns);

/// <summary>
/// A pass-through view declared over a landing table - its name and columns, so an
/// unqualified source read can be reconciled against the table it actually reads.
/// </summary>
public sealed record EtlViewOverTable(
  string View,
  string BaseTable,
  IReadOnlyCollection<string> Columns);
