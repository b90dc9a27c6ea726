namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One column of an INSERT's target list, tagged with the role the statement gives its
/// corresponding source expression.
/// </summary>
public sealed record InsertColumnRoleRecord(
    string TargetTable,
    string TargetColumn,
    InsertColumnRole Role,
    int Ordinal
);
