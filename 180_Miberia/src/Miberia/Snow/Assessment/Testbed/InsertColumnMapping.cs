namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// A single (target column, source table, source column) triple within an INSERT lineage. Target
/// column is the INSERT's column list entry; source table and column are the SELECT expression's
/// leaf column reference (qualified with the alias when one was in scope). <see cref="CarriesWidth"/>
/// is non-null only for VARCHAR targets whose width should be enriched from the source column's
/// own definition.
/// </summary>
public sealed record InsertColumnMapping(
    string TargetColumn,
    string SourceTable,
    string SourceColumn,
    bool? CarriesWidth = null,
    bool? CarriesIdentity = null);
