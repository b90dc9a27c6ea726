namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Records the evidence used to expand a record-valued Oracle cursor
/// <c>FETCH ... INTO</c> target without discarding its source spelling.
/// </summary>
[System.Flags]
public enum OraCursorFetchRecordFlags
{
    /// <summary>The column list came from an explicit <c>%ROWTYPE</c> target.</summary>
    None = 0,

    /// <summary>The column list came from the source cursor's resolved variable shape.</summary>
    CursorShape = 1,

    /// <summary>No complete source/target shape evidence was available.</summary>
    Unresolved = 2,

    /// <summary>Resolved source and target shapes cannot supply individual assignments.</summary>
    Conflict = 4,

    /// <summary>The fetch belongs to Oracle cursor-FOR-loop target discovery.</summary>
    CursorLoop = 8,
}
