namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Structural ETL lookup edge from child columns to parent columns, with the
/// fraction of lookups expected to miss.
/// </summary>
internal readonly record struct EtlLookupEdge(
    string ChildTable,
    IReadOnlyList<string> ChildColumns,
    string ParentTable,
    IReadOnlyList<string> ParentColumns,
    double MissFraction = 0.25);
