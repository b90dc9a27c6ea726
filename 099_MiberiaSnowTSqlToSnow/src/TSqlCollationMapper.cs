namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Maps a SQL Server collation name to the closest Snowflake collation specifier.
/// </summary>
/// <remarks>
/// SQL Server's <c>_BIN2</c> suffix (binary code-point comparison) maps to Snowflake's <c>utf8</c>
/// collation; specific overrides precede the general suffix-tokenization path.
/// </remarks>
internal static class TSqlCollationMapper
{
    private const string JapanesePrefix = "japanese_";
    private const string JapaneseLocale = "ja";
    private const string BinaryCodePointSuffix = "_BIN2";
    private const string BinaryCodePointUtf8Suffix = "_BIN2_UTF8";
    private const string BinaryCodePointSpecifier = "utf8";
    private const string DatabaseDefaultCollationName = "DATABASE_DEFAULT";

    /// <summary>
    /// These exact names are checked before the Japanese and locale-prefix paths, so their mappings
    /// take precedence.
    /// </summary>
    private static readonly Dictionary<string, string> ExactCollationNames = new(StringComparer.OrdinalIgnoreCase)
    {
        { "Japanese_CI_AS", "ja-ci" },
        { "Japanese_CI_AI", "ja-ci-ai" },
        { "Japanese_CS_AS", "ja" },
        { "Chinese_PRC_CI_AS", "zh_hans_cn-ci" }
    };

    /// <summary>
    /// Maps a SQL Server collation prefix that is followed by a <c>CI</c>/<c>CS</c> and
    /// <c>AI</c>/<c>AS</c> sensitivity pair to its Snowflake locale.
    /// </summary>
    private static readonly Dictionary<string, string> SensitivityPairLocalePrefixes = new(StringComparer.OrdinalIgnoreCase)
    {
        { "Chinese_PRC_", "zh_hans_cn" }
    };

    /// <summary>
    /// The Snowflake specifier fragment each sensitivity pair contributes once its locale is resolved.
    /// </summary>
    private static readonly Dictionary<string, string> SensitivityPairModifiers = new(StringComparer.OrdinalIgnoreCase)
    {
        { "CI_AS", "-ci" },
        { "CI_AI", "-ci-ai" },
        { "CS_AS", string.Empty },
        { "CS_AI", "-ai" }
    };

    /// <summary>
    /// Iteration order matters, because the first prefix that matches wins. "latin1_general_"
    /// cannot match a name that starts with "sql_", so the two entries do not clash.
    /// </summary>
    private static readonly Dictionary<string, string> MappingLanguage = new()
    {
        { "latin1_general_", "EN" },
        { "modern_spanish_", "ES" },
        { "french_", "FR" },
        // `SQL_Latin1_General_CP1_CI_AS` and siblings use the `SQL_` prefix with the same
        // Latin1 base as `Latin1_General_`, so we route both to Snowflake's `EN` locale.
        { "sql_latin1_general_", "EN" }
    };

    /// <summary>
    /// The segments are appended in source order and not reordered. For example,
    /// Latin1_General_CI_AS gives EN-ci-as.
    /// </summary>
    private static readonly List<string> ValidOptions = ["ci", "as", "cs", "ai"];

    /// <summary>
    /// <c>_CS</c>/<c>_AS</c> carry no specifier and are already the Snowflake default.
    /// </summary>
    private static readonly HashSet<string> JapaneseRedundantSegments = new(StringComparer.OrdinalIgnoreCase) { "cs", "as" };

    /// <summary>
    /// <c>_CI</c>/<c>_AI</c> are Snowflake's case/accent insensitivity specifiers.
    /// </summary>
    private static readonly List<string> JapaneseSpecifierSegments = ["ci", "ai"];

    /// <summary>
    /// <c>_KS</c>/<c>_WS</c> change kana sensitivity and width sensitivity, which Snowflake's
    /// collation grammar cannot express. They are dropped and reported as leftover.
    /// </summary>
    private static readonly HashSet<string> JapaneseLossySegments = new(StringComparer.OrdinalIgnoreCase) { "ks", "ws" };

    /// <summary>
    /// Maps a TSQL collation name to the Snowflake specifier emitted in its place.
    /// </summary>
    /// <returns>
    /// <c>false</c> for collations that cannot be mapped: an unknown sensitivity pair or an
    /// unknown locale, including database_default.
    /// </returns>
    public static bool TryMap(string collationName, out string mapped, out List<string> leftoverValues)
    {
        // A fresh list is always returned, so callers can check Count even when the method returns
        // false.
        leftoverValues = new List<string>();

        // The binary check comes first, so a name such as Japanese_BIN2 maps to utf8 and not to a
        // ja locale.
        if (IsBinaryCodePointCollation(collationName))
        {
            mapped = BinaryCodePointSpecifier;
            return true;
        }

        if (ExactCollationNames.TryGetValue(collationName, out mapped!))
        {
            return true;
        }

        if (TryMapJapaneseLocale(collationName, out mapped!, leftoverValues))
        {
            return true;
        }

        if (TryFindSensitivityPairLocale(collationName, out var locale, out var sensitivityPair))
        {
            // An unknown pair under a known prefix fails the whole mapping instead of falling
            // through to the language path.
            if (!SensitivityPairModifiers.TryGetValue(sensitivityPair, out var modifier))
            {
                mapped = string.Empty;
                return false;
            }

            mapped = locale + modifier;
            return true;
        }

        var resultValue = new System.Text.StringBuilder();
        var collateValue = collationName;
        CheckLanguage(ref collateValue, ref resultValue);
        // An empty builder means no known language prefix matched, so the collation counts as
        // unmapped. This includes DATABASE_DEFAULT.
        if (resultValue.Length == 0)
        {
            mapped = string.Empty;
            return false;
        }

        // Unknown segments are reported as leftovers and do not fail the mapping. For example,
        // Latin1_General_100_CI_AS gives EN-ci-as with leftover "100".
        CheckRestCollateValue(collateValue, ref resultValue, leftoverValues);
        mapped = resultValue.ToString();
        return true;
    }

    /// <summary>
    /// Whether the collation is <c>database_default</c>, whose referent is the database the CREATE
    /// script is deployed into — a fact this tool cannot determine statically.
    /// </summary>
    public static bool IsDatabaseDefault(string collationName)
    {
        return string.Equals(collationName, DatabaseDefaultCollationName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Renders leftover collation segments as a human-readable EWI placeholder value.
    /// </summary>
    public static string FormatLeftoverMessage(List<string> leftoverValues) =>
        (leftoverValues.Count == 1 ? "VALUE " : "VALUES ") + string.Join(",", leftoverValues);

    /// <summary>
    /// Covers both the <c>_BIN2</c> names and their <c>_BIN2_UTF8</c> variants.
    /// </summary>
    private static bool IsBinaryCodePointCollation(string collationName) =>
        collationName.EndsWith(BinaryCodePointSuffix, StringComparison.OrdinalIgnoreCase)
        || collationName.EndsWith(BinaryCodePointUtf8Suffix, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Maps <c>Japanese_*</c> collations onto Snowflake's <c>ja</c> locale.
    /// </summary>
    /// <remarks>
    /// Version segments and <c>_CS</c>/<c>_AS</c> are skipped, <c>_CI</c>/<c>_AI</c> become
    /// specifiers, <c>_KS</c>/<c>_WS</c> are reported as leftover, and any other segment
    /// leaves the collation unmapped.
    /// </remarks>
    private static bool TryMapJapaneseLocale(string collationName, out string mapped, List<string> leftoverValues)
    {
        mapped = string.Empty;

        if (!collationName.StartsWith(JapanesePrefix, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The specifiers are held in a set, so a duplicate segment such as CI_CI is emitted only
        // once.
        var specifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var leftovers = new List<string>();

        foreach (var segment in collationName[JapanesePrefix.Length..].Split('_'))
        {
            if (IsCollationVersion(segment) || JapaneseRedundantSegments.Contains(segment))
            {
                continue;
            }

            if (JapaneseSpecifierSegments.Contains(segment, StringComparer.OrdinalIgnoreCase))
            {
                specifiers.Add(segment);
            }
            else if (JapaneseLossySegments.Contains(segment))
            {
                // Leftovers are upper-cased. For example, Japanese_90_CI_AS_KS_WS gives "ja-ci"
                // with leftovers KS and WS.
                leftovers.Add(segment.ToUpperInvariant());
            }
            else
            {
                // Any unknown segment makes the method return false. No leftovers are added in
                // that case, because they are appended only on success.
                return false;
            }
        }

        var builder = new System.Text.StringBuilder(JapaneseLocale);
        // Emit specifiers in a fixed order so the output does not depend on segment order.
        foreach (var specifier in JapaneseSpecifierSegments)
        {
            if (specifiers.Contains(specifier))
            {
                builder.Append('-').Append(specifier);
            }
        }

        mapped = builder.ToString();
        leftoverValues.AddRange(leftovers);
        return true;
    }

    /// <summary>
    /// Version segments (<c>_90</c>, <c>_100</c>, <c>_140</c>) of a collation name.
    /// </summary>
    private static bool IsCollationVersion(string segment) =>
        segment.Length > 0 && segment.All(char.IsAsciiDigit);

    /// <summary>
    /// Matches a collation name against the known locale prefixes and returns the locale
    /// and the remaining sensitivity pair.
    /// </summary>
    private static bool TryFindSensitivityPairLocale(
        string collationName, out string locale, out string sensitivityPair)
    {
        foreach (var localePrefix in SensitivityPairLocalePrefixes)
        {
            if (collationName.StartsWith(localePrefix.Key, StringComparison.OrdinalIgnoreCase))
            {
                locale = localePrefix.Value;
                // The remainder is expected to be exactly a pair such as CI_AS. For example,
                // Chinese_PRC_CI_AI gives zh_hans_cn-ci-ai.
                sensitivityPair = collationName[localePrefix.Key.Length..];
                return true;
            }
        }

        locale = string.Empty;
        sensitivityPair = string.Empty;
        return false;
    }

    private static void CheckLanguage(ref string collateValue, ref System.Text.StringBuilder resultValue)
    {
        foreach (var language in MappingLanguage)
        {
            if (collateValue.StartsWith(language.Key, StringComparison.OrdinalIgnoreCase))
            {
                resultValue.Append(language.Value);
                // The matched prefix is removed so that only the option segments are left for
                // CheckRestCollateValue.
                collateValue = collateValue[language.Key.Length..];
                return;
            }
        }
    }

    private static void CheckRestCollateValue(string collateValue, ref System.Text.StringBuilder resultValue, List<string> leftoverValues)
    {
        var values = collateValue.Split('_');

        foreach (var value in values)
        {
            if (ValidOptions.Contains(value, StringComparer.OrdinalIgnoreCase))
            {
                // Separate result with a hyphen
                resultValue.Append('-').Append(value);
            }
            else
            {
                leftoverValues.Add(value);
            }
        }
    }
}
