namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One column of an INSERT's explicit target list paired with the direct source column
/// supplying it. <c>Ordinal</c> is the column's index within the target list.
/// </summary>
public sealed record InsertColumnOriginRecord(
    string TargetTable,
    string TargetColumn,
    string SourceTable,
    string SourceColumn,
    int Ordinal,
    bool? CarriesWidth = null,
    bool? CarriesIdentity = null
);
