/*
 * Shared string names for the scalar function layer, in four groups: function and operator names,
 * date-part names, date format tokens, and type names. Several entries differ only by case or
 * length, so any lookup over them must compare exactly, with case sensitivity.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal static class NeutralNames
{
    /// <summary>
    /// Function and operator names are lower case with underscores, and comparisons use two-letter
    /// forms such as eq, ne and le.
    /// </summary>
    internal const string Cast = "cast";
    internal const string FormatDate = "format_date";
    internal const string Year = "year";
    internal const string Month = "month";
    internal const string Day = "day";
    internal const string DatePart = "date_part";
    internal const string DateName = "date_name";
    internal const string DateAdd = "date_add";
    internal const string DateDiff = "date_diff";
    internal const string LastDay = "last_day";
    internal const string Left = "left";
    internal const string Right = "right";
    internal const string Substring = "substring";
    internal const string Concat = "concat";
    internal const string ConcatStrict = "concat_strict";
    internal const string ConcatWs = "concat_ws";
    internal const string Upper = "upper";
    internal const string Lower = "lower";
    internal const string Trim = "trim";
    internal const string LeftTrim = "ltrim";
    internal const string RightTrim = "rtrim";
    internal const string Replace = "replace";
    internal const string ReplaceIgnoringCase = "replace_ci";
    internal const string Coalesce = "coalesce";
    internal const string NullIf = "nullif";
    internal const string Iif = "iif";
    internal const string Floor = "floor";
    internal const string Ceiling = "ceiling";
    internal const string Abs = "abs";
    internal const string Round = "round";
    internal const string Add = "add";
    internal const string Subtract = "subtract";
    internal const string Multiply = "multiply";
    internal const string Negate = "negate";
    internal const string Divide = "divide";
    internal const string IntegerDivide = "integer_divide";
    internal const string Modulo = "modulo";
    internal const string Equal = "eq";
    internal const string NotEqual = "ne";
    internal const string LessThan = "lt";
    internal const string LessOrEqual = "le";
    internal const string GreaterThan = "gt";
    internal const string GreaterOrEqual = "ge";
    internal const string And = "and";
    internal const string Or = "or";
    internal const string Not = "not";
    /// <summary>
    /// More date-part names, alongside Year, Month and Day above.
    /// </summary>
    internal const string Quarter = "quarter";
    internal const string DayOfYear = "day_of_year";
    internal const string Week = "week";
    internal const string IsoWeek = "iso_week";
    internal const string Weekday = "weekday";
    internal const string Hour = "hour";
    internal const string Minute = "minute";
    internal const string Second = "second";
    /// <summary>
    /// Format tokens follow .NET custom date format specifiers and are case-sensitive: MM is month
    /// but mm is minute. Because MMMM, MMM, MM and M share prefixes, matching the shortest first
    /// would split MMMM into smaller tokens.
    /// </summary>
    internal const string FourDigitYear = "yyyy";
    internal const string TwoDigitYear = "yy";
    internal const string MonthName = "MMMM";
    internal const string AbbreviatedMonthName = "MMM";
    internal const string TwoDigitMonth = "MM";
    internal const string MonthNumber = "M";
    internal const string DayName = "dddd";
    internal const string AbbreviatedDayName = "ddd";
    internal const string TwoDigitDay = "dd";
    internal const string DayNumber = "d";
    internal const string TwoDigitHour = "HH";
    internal const string TwoDigitMinute = "mm";
    internal const string TwoDigitSecond = "ss";
    internal const string Milliseconds = "fff";
    /// <summary>
    /// Single quote that delimits literal text inside a format pattern, as in .NET custom formats.
    /// </summary>
    internal const char PatternQuote = '\'';
    /// <summary>
    /// Lower-case type names, from text and fixed_text through the numeric, temporal and boolean
    /// types.
    /// </summary>
    internal const string Text = "text";
    internal const string FixedText = "fixed_text";
    internal const string Integer = "integer";
    internal const string Decimal = "decimal";
    internal const string Float = "float";
    internal const string Date = "date";
    internal const string DateTime = "datetime";
    internal const string Time = "time";
    internal const string Boolean = "boolean";
}
