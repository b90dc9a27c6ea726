namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Identifies the complete call protocol observed for one Oracle DBMS_SQL cursor.
/// Completed cursors carry both the lifecycle operation and its concrete API
/// spelling, preventing native, V7, and named-argument variants from being
/// collapsed into an undifferentiated call sequence.
/// </summary>
[System.Flags]
public enum OraDbmsSqlProtocolFacts
{
    /// <summary>
    /// Each value takes its own bit so that the facts observed for one cursor can be OR-ed
    /// together, for example OpenCursor | Parse | Execute | CloseCursor = 1 + 2 + 16 + 128 = 147.
    /// </summary>
    None = 0,
    OpenCursor = 1 << 0,
    Parse = 1 << 1,
    BindVariable = 1 << 2,
    DefineColumn = 1 << 3,
    Execute = 1 << 4,
    FetchRows = 1 << 5,
    ColumnValue = 1 << 6,
    CloseCursor = 1 << 7,
    IsOpen = 1 << 8,
    ReturnResult = 1 << 9,
    /// <summary>
    /// Native and V7 record which API spelling was used, so that those variants are not merged into
    /// one call sequence.
    /// </summary>
    Native = 1 << 10,
    V7 = 1 << 11,
    /// <summary>
    /// Once set, the protocol cannot be matched to an exact rewrite.
    /// </summary>
    Unsupported = 1 << 12
}
