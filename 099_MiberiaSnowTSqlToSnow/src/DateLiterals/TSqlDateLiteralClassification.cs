using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// Outcome of the date-literal analysis for a single string literal occurrence.
/// </summary>
public enum TSqlDateLiteralKind
{
    /// <summary>
    /// Only Ambiguous literals depend on the session date format.
    /// </summary>
    Unaffected,
    Reformattable,
    Ambiguous
}

/// <summary>
/// Lexical shape of a date literal.
/// </summary>
public enum TSqlDateLiteralShape
{
    None,
    Packed,
    /// <summary>
    /// Six-digit packed literals are kept apart from other packed ones, since they carry a
    /// two-digit year.
    /// </summary>
    SixDigitPacked,
    OtherDigits,
    YearFirst,
    YearLast,
    TwoDigitYear
}

/// <summary>
/// Session date format assumed when analysing a date literal.
/// </summary>
public enum TSqlDateformatSession
{
    Default,
    Mdy,
    Dmy,
    Ymd,
    Ydm,
    Myd,
    Dym,
    /// <summary>
    /// NarrowedUnknown means the format is unknown but limited to fewer candidates than Unknown.
    /// </summary>
    Unknown,
    NarrowedUnknown
}

/// <summary>
/// Kind of the operand a date literal is used with.
/// </summary>
public enum TSqlDateOperand
{
    NotDate,
    /// <summary>
    /// Unresolved means the operand type could not be found, which is not the same as NotDate.
    /// </summary>
    Unresolved,
    Date,
    LegacyDatetime,
    IsoDatetime,
    OtherDatetime
}

/// <summary>
/// Operand and session a date literal is analysed in.
/// </summary>
public struct TSqlDateLiteralContext
{
    internal TSqlDateOperand Operand;
    internal TSqlDateformatSession Session;
}

/// <summary>
/// Action taken for a date literal.
/// </summary>
public enum TSqlDateLiteralAction
{
    Leave,
    Reformat,
    ReformatAsDate,
    /// <summary>
    /// Mark flags the literal instead of rewriting it.
    /// </summary>
    Mark
}
