/*
 * Holds upper-case Oracle function names as const strings whose values match their spelling, so
 * callers can compare parsed function names without repeating literals. Because they are
 * constants, they are compiled into each caller.
 */
namespace Miberia.Snow.OraToSnow;

public static class OraFunctionName
{
    public const string Chartorowid = "CHARTOROWID";
    public const string Collect = "COLLECT";
    public const string Cube = "CUBE";
    public const string DateDiff = "DATEDIFF";
    public const string Instr = "INSTR";
    public const string Lag = "LAG";
    public const string Lead = "LEAD";
    public const string Length = "LENGTH";
    public const string NumToDsInterval = "NUMTODSINTERVAL";
    public const string OraHash = "ORA_HASH";
    public const string RegexpLike = "REGEXP_LIKE";
    public const string RegexpReplace = "REGEXP_REPLACE";
    public const string RegexpSubstr = "REGEXP_SUBSTR";
    public const string Rowidtochar = "ROWIDTOCHAR";
    public const string Substr = "SUBSTR";
    public const string SysExtractUtc = "SYS_EXTRACT_UTC";
    /// <summary>
    /// LocalTimestamp breaks the otherwise alphabetical order of these entries, so find names by
    /// searching rather than by position.
    /// </summary>
    public const string LocalTimestamp = "LOCALTIMESTAMP";
    public const string ToDate = "TO_DATE";
    public const string ToDsInterval = "TO_DSINTERVAL";

    public const string ToNumber = "TO_NUMBER";

    public const string ToTimestamp = "TO_TIMESTAMP";
    public const string ToYmInterval = "TO_YMINTERVAL";
}
