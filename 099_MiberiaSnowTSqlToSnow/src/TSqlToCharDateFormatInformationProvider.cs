using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// it implements a provuder for:
/// * SQL Server --&gt; ANS SQL
/// </summary>
public class TSqlToCharDateFormatInformationProvider: AnsiToCharFormatTransformationInformationProvider
{
    /// <summary>
    /// This key is shared by the inline mapping and the function-mapping placeholder. Changing it
    /// in one place only would split them.
    /// </summary>
    private const string FullWeekdayName = "dddd";
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    // ISO weekday indices (1=Monday ... 7=Sunday) paired with their full names, used to
    // synthesize a DECODE expression mapping the day-of-week index to the full weekday name.
    private static readonly (int Index, string Name)[] IsoWeekdayNames =
    {
        (1, "Monday"),
        (2, "Tuesday"),
        (3, "Wednesday"),
        (4, "Thursday"),
        (5, "Friday"),
        (6, "Saturday"),
        (7, "Sunday")
    };

    /// <inheritdoc cref="AnsiToCharFormatTransformationInformationProvider.DirectFormatMappings"/>
    public override Dictionary<string, string> DirectFormatMappings { get; } = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        {"dd", "DD"},
        {"ddd", "DY"},
        {"f", "F1"},
        {"ff", "F2"},
        {"fff", "F3"},
        {"ffff", "F4"},
        {"fffff", "F5"},
        {"ffffff","F6"},
        {"F", "F1"},
        {"FF", "F2"},
        {"FFF", "F3"},
        {"FFFF", "F4"},
        {"FFFFF","F5" },
        {"FFFFFF","F6"},
        {"FFFFFFF","F7"},
        {"HH","HH24"},
        {"hh", "HH12"},
        {"MM","MM"},
        {"MMM","MON"},
        {"MMMM","MMMM"},
        {"mm","MI"},
        {"tt", "PM"},
        {"ss","SS"},
        {"yyyy","YYYY"},
        {"yy","YY"},
        {"g", "\"A.D.\""},
        {"gg","\"A.D.\""},
        {"%g","\"A.D.\""},
       {"z","TZH"},
        {"zz","TZH"},
        {"zzz", "TZH:TZM"}
    };

    /// <inheritdoc cref="AnsiToCharFormatTransformationInformationProvider.AmbiguousFormatElementsMatchingRegex"/>
    public override Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; }
        = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            // Day of month (d/dd) must not be part of ddd/dddd day-name formats.
            {"d", "(?<!d)d(?!d)"},
            {"dd", "(?<!d)dd(?!d)"},
            {"ddd", "(?<!d)ddd(?!d)"},
            {"dddd", "(?<!d)dddd(?!d)"},
            // Fractions of a second (f..ffffff).
            {"f", "(?<!f)f(?!f)"},
            {"ff", "(?<!f)ff(?!f)"},
            {"fff", "(?<!f)fff(?!f)"},
            {"ffff", "(?<!f)ffff(?!f)"},
            {"fffff", "(?<!f)fffff(?!f)"},
            {"ffffff", "(?<!f)ffffff(?!f)"},
            {"F", @"(?<!F)F(?!F)(?![0-9])"},
            {"FF", "(?<!F)FF(?!F)"},
            {"FFF", "(?<!F)FFF(?!F)"},
            {"FFFF", "(?<!F)FFFF(?!F)"},
            {"FFFFF", "(?<!F)FFFFF(?!F)"},
            {"FFFFFF", "(?<!F)FFFFFF(?!F)"},
            {"FFFFFFF", "(?<!F)FFFFFFF(?!F)"},
            {"g", "(?<!g)(?<!%)g(?![g])"},
            {"gg", "(?<!g)(?<!%)gg(?![g])"},
            {"h", "(?<!h)h(?!h)"},
            {"H", "(?<!H)H(?!H)"},
            {"m", "(?<!m)m(?!m)"},
            {"mm", "(?<!m)mm(?!m)"},
            {"M", "(?<!M)M(?!M)"},
            {"MM", "(?<!M)MM(?!M)"},
            {"MMM", "(?<!M)MMM(?!M)"},
            {"MMMM", "(?<!M)MMMM(?!M)"},
            {"s", "(?<!s)s(?!s)"},
            {"ss", "(?<!s)ss(?!s)"},
            {"t", "(?<!t)t(?!t)"},
            {"y", "(?<!y)y(?!y)"},
            {"yy", "(?<!y)yy(?!y)"},
            {"yyy", "(?<!y)yyy(?!y)"},
            {"yyyy", "(?<!y)yyyy(?!y)"},
            // z / zz are timezone-offset tokens (zz = '+08'); guard them so they aren't
            // walked into by a surrounding repeated-letter run
            {"z", "(?<!z)z(?!z)"},
            {"zz", "(?<!z)zz(?!z)"},
            // zzz is the timezone offset including minutes, e.g. '+08:45'
            {"zzz", "(?<!z)zzz(?!z)"},
        };

    /// <inheritdoc cref="AnsiToCharFormatTransformationInformationProvider.UnsupportedFormatElements"/>
    public override HashSet<string> UnsupportedFormatElements { get; }
        = new HashSet<string>(StringComparer.Ordinal)
        {
            "d",
            "h",
            "H",
            "K",
            "m",
            "M",
            "s",
            "t",
            "y",
            "%y",
            "%M",
            "%d",
            "%H",
            "%h",
            "%m",
            "%s"
        };

    /// <inheritdoc cref="AnsiToCharFormatTransformationInformationProvider.FormatElementsToInlineMappings"/>
    public override Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings { get; }
        = new Dictionary<string, Func<SqlExpr, SqlExpr>>(StringComparer.Ordinal)
        {
            // Full weekday name (Monday..Sunday) keyed on the day-of-week ISO index.
            {FullWeekdayName, BuildFullWeekdayNameInline},
        };

    /// <summary>
    /// Used to replace the follwoing formats when transforming an <see cref="ITsqlCast"/> expression
    /// </summary>
    public Dictionary<string, string> StandardFormats { get; } = new(StringComparer.Ordinal)
    {
        {"y", "MMMM YYYY"},
        {"Y", "MMMM YYYY"},
        {"d", "MM/DD/YYYY"},
        {"t", "HH12:MI PM"},
        {"T", "HH12:MI:SS PM"},
        {"s", "YYYY-MM-DD\"T\"HH24:MI:SS"},
        {"g", "MM/DD/YYYY HH12:MI PM"},
        {"G", "MM/DD/YYYY HH12:MI:SS PM"},
        {"M", "MMMM D"},
        {"m", "MMMM D"},
        {"D", "DY, MMMM D, YYYY"}
    };

    /// <inheritdoc/>
    public override RegexOptions DefaultCaseOption => RegexOptions.None;

    /// <inheritdoc/>
    public override HashSet<string> CaseSensitiveFormatElements => new();

    /// <summary>
    /// Builds the inline expression for the full weekday name of <paramref name="input"/>.
    /// Snowflake has no native full-name (Monday..Sunday) weekday primitive, so we ask for
    /// the day-of-week with a Monday-based index (DAYOFWEEKISO: 1=Monday ... 7=Sunday) and
    /// decode that index into the name.
    /// Result shape (where <c>$@x</c> stands for <paramref name="input"/>):
    /// DECODE(DAYOFWEEKISO($@x),1,'Monday',2,'Tuesday',...,7,'Sunday')
    /// </summary>
    private static SqlExpr BuildFullWeekdayNameInline(SqlExpr input)
    {
        // DAYOFWEEKISO gives 1 for Monday up to 7 for Sunday, so the pairs in IsoWeekdayNames
        // decode straight to names with no offset.
        var dayOfWeekIsoCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"DAYOFWEEKISO"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(input) }));

        // DECODE takes the tested value first, then (search, result) pairs. Seven weekdays give 1
        // + 14 = 15 arguments.
        var decodeArguments = new List<SqlArgumentBase> { Sql.Argument(dayOfWeekIsoCall) };
        foreach (var weekday in IsoWeekdayNames)
        {
            // The index must be added before its name. Swapping the two breaks the search/result
            // pairing.
            decodeArguments.Add(Sql.Argument(Sql.LiteralExpr(weekday.Index)));
            decodeArguments.Add(Sql.Argument(Sql.LiteralExpr(weekday.Name)));
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"DECODE"),
            Sql.ArgumentList(decodeArguments));
    }

    private void AddFormatMappings()
    {
        // "dddd" is produced by the inline mapping; the function mapping only holds a
        // non-null placeholder for it.
        FormatElementsToFunctionMappings[FullWeekdayName] = "DAYNAME_LONG_UDF";

        // In T-SQL a '%' before a single letter selects that letter as a custom
        // format element instead of a standard format.
        DirectFormatMappings["%y"] = "Y";
        // A bare '%M' would otherwise hit the standard-format table ('M' means "MMMM D"), so each
        // '%x' key maps to the same target as its bare letter below.
        DirectFormatMappings["%M"] = "MO";
        DirectFormatMappings["%d"] = "D";
        DirectFormatMappings["%H"] = "H24";
        DirectFormatMappings["%h"] = "H12";
        DirectFormatMappings["%m"] = "ME";
        DirectFormatMappings["%s"] = "S";

        // These overrides take effect for every instance; they replace nothing from the
        // initializer because none of these single-letter keys is listed there.
        DirectFormatMappings["y"] = "Y";
        DirectFormatMappings["M"] = "MO";
        DirectFormatMappings["d"] = "D";
        DirectFormatMappings["H"] = "H24";
        DirectFormatMappings["h"] = "H12";
        DirectFormatMappings["m"] = "ME";
        DirectFormatMappings["s"] = "S";
        DirectFormatMappings["t"] = "P";

        // Each letter just given a direct mapping leaves the unsupported set, so it is translated
        // rather than reported. "K" stays unsupported.
        UnsupportedFormatElements.Remove("d");
        UnsupportedFormatElements.Remove("h");
        UnsupportedFormatElements.Remove("H");
        UnsupportedFormatElements.Remove("m");
        UnsupportedFormatElements.Remove("M");
        UnsupportedFormatElements.Remove("s");
        UnsupportedFormatElements.Remove("t");
        UnsupportedFormatElements.Remove("y");
        UnsupportedFormatElements.Remove("%y");
        UnsupportedFormatElements.Remove("%M");
        UnsupportedFormatElements.Remove("%d");
        UnsupportedFormatElements.Remove("%H");
        UnsupportedFormatElements.Remove("%h");
        UnsupportedFormatElements.Remove("%m");
        UnsupportedFormatElements.Remove("%s");
    }

    private void UpdatePatterns()
    {
        // Single letters preceded by '%' are handled by their '%'-prefixed mappings.
        AmbiguousFormatElementsMatchingRegex["d"] = "(?<!d)(?<!%)d(?![d])";
        // The '%' look-behind leaves "%m" to its own mapping, so the '%' is never orphaned.
        AmbiguousFormatElementsMatchingRegex["m"] = @"(?<!m)(?<!%)m(?![m])";
        AmbiguousFormatElementsMatchingRegex["s"] = @"(?<!s)(?<!%)s(?![s])";
        AmbiguousFormatElementsMatchingRegex["y"] = "(?<!y)(?<!%)y(?![y])";
        // 'M' must not match inside the already emitted "AM"/"PM" or "MON"/"MMMM"/"MI"/"ME"/"MO",
        // hence the look-behind on A/M and the look-ahead on M, E, O and I.
        AmbiguousFormatElementsMatchingRegex["M"] = "(?<![AM])(?<!%)M(?![MEOI])";
        AmbiguousFormatElementsMatchingRegex["h"] = "(?<!h)(?<!%)h(?![h])";
        // The [0-9] guard keeps 'H' from matching inside an emitted "H24" or "H12".
        AmbiguousFormatElementsMatchingRegex["H"] = "(?<!H)(?<!%)H(?![H0-9])";
        // Multi-letter elements must not match inside a longer run of the same letter.
        AmbiguousFormatElementsMatchingRegex["hh"] = "(?<!h)hh(?![h])";
        // The [0-9] guard stops "HH" from matching the front of an already translated "HH24".
        AmbiguousFormatElementsMatchingRegex["HH"] = "(?<!H)HH(?![H0-9])";
        AmbiguousFormatElementsMatchingRegex["tt"] = "(?<!t)tt(?![t])";
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlToCharDateFormatInformationProvider"/> class.
    /// </summary>
    public TSqlToCharDateFormatInformationProvider()
    {
        // The mappings must be in place before the patterns are tuned, and both run once per
        // instance because the collections are per-instance properties.
        AddFormatMappings();
        UpdatePatterns();
    }
}
