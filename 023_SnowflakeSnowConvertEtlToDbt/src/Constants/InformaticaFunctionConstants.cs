namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Constants for Informatica function handling — boolean rendering,
/// and per-function arity thresholds.
/// </summary>
public static class InformaticaFunctionConstants
{
    /// <summary>Lowercase boolean literal for TRUE.</summary>
    public const string InformaticaTrueLiteral = "true";

    /// <summary>Lowercase boolean literal for FALSE.</summary>
    public const string InformaticaFalseLiteral = "false";

    /// <summary>IIF minimum arity.</summary>
    public const int IifMinimumArgumentCount = 2;

    /// <summary>IIF required arity for a fully-formed conditional.</summary>
    public const int IifRequiredArgumentCount = 3;

    /// <summary>IN minimum arity.</summary>
    public const int InMinimumArgumentCount = 2;

    /// <summary>INDEXOF minimum arity.</summary>
    public const int IndexOfMinimumArgumentCount = 2;

    /// <summary>DECODE null-check arity.</summary>
    public const int DecodeNullCheckArgumentCount = 4;

    /// <summary>ADD_TO_DATE required arity.</summary>
    public const int AddToDateRequiredArgumentCount = 3;

    /// <summary>DATE_COMPARE required arity.</summary>
    public const int DateCompareRequiredArgumentCount = 2;

    /// <summary>DATE_DIFF required arity.</summary>
    public const int DateDiffRequiredArgumentCount = 3;

    /// <summary>GET_DATE_PART required arity.</summary>
    public const int GetDatePartRequiredArgumentCount = 2;

    /// <summary>IS_DATE minimum arity — IS_DATE(input) alone uses the default format.</summary>
    public const int IsDateMinimumArgumentCount = 1;

    /// <summary>
    /// IS_DATE's implicit format when a call supplies only the input.
    /// </summary>
    public const string IsDateDefaultFormat = "MM/DD/YYYY HH24:MI:SS";

    /// <summary>IS_DATE maximum arity — (input, format).</summary>
    public const int IsDateMaximumArgumentCount = 2;

    /// <summary>MAKE_DATE_TIME maximum arity.</summary>
    public const int MakeDateTimeMaxArgumentCount = 7;

    /// <summary>MAKE_DATE_TIME required arity — at minimum year, month, day are needed.</summary>
    public const int MakeDateTimeRequiredArgumentCount = 3;

    /// <summary>SET_DATE_PART required arity.</summary>
    public const int SetDatePartRequiredArgumentCount = 3;

    /// <summary>TO_CHAR minimum arity.</summary>
    public const int ToCharMinimumArgumentCount = 1;

    /// <summary>TO_DATE minimum arity.</summary>
    public const int ToDateMinimumArgumentCount = 1;

    /// <summary>ROUND minimum arity.</summary>
    public const int RoundMinimumArgumentCount = 1;

    /// <summary>ROUND maximum arity.</summary>
    public const int RoundMaximumArgumentCount = 2;

    /// <summary>TO_BIGINT minimum arity.</summary>
    public const int ToBigintMinimumArgumentCount = 1;

    /// <summary>TO_BIGINT maximum arity.</summary>
    public const int ToBigintMaximumArgumentCount = 2;

    /// <summary>TO_DECIMAL minimum arity.</summary>
    public const int ToDecimalMinimumArgumentCount = 1;

    /// <summary>TO_DECIMAL maximum arity.</summary>
    public const int ToDecimalMaximumArgumentCount = 2;

    /// <summary>TO_INTEGER minimum arity.</summary>
    public const int ToIntegerMinimumArgumentCount = 1;

    /// <summary>TO_INTEGER maximum arity.</summary>
    public const int ToIntegerMaximumArgumentCount = 2;

    /// <summary>TO_FLOAT required arity.</summary>
    public const int ToFloatArgumentCount = 1;

    /// <summary>Numeric data type names.</summary>
    public const string DecimalDataType = "decimal";

    /// <summary>
    /// Lowercase names are compared against the declared data types when numeric conversions are
    /// chosen.
    /// </summary>
    public const string NumericDataType = "numeric";

    public const string NumberDataType = "number";

    /// <summary>
    /// Matched literally, placeholders included, not as a parsed type.
    /// </summary>
    public const string NumberPrecisionScaleDataType = "number(p,s)";

    /// <summary>INSTR optional defaults — start position and occurrence fall back to literal 1.</summary>
    public const string InstrDefaultStartPosition = "1";

    /// <summary>INSTR minimum arity — INSTR needs at least (string, substring).</summary>
    public const int InstrMinimumArgumentCount = 2;

    /// <summary>
    /// Kept as a string because it is emitted directly as a SQL literal.
    /// </summary>
    public const string InstrDefaultOccurrence = "1";

    /// <summary>
    /// Upper bound of occurrences unrolled for INSTR with a negative start position.
    /// </summary>
    public const int InstrNegativeStartMaxUnrolledOccurrence = 10;
}
