namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// A column that takes a time-zone name: its values are IANA tags or
/// abbreviations and need not parse as a numeric offset. Collected from
/// each mining record and stamped as <c>time_zone_name</c> by the
/// enrichment.
/// </summary>
/// <param name="Table">The referenced table.</param>
/// <param name="Column">The referenced column name.</param>
public sealed record TimeZoneNameColumnRef(
    string? Table,
    string Column);
