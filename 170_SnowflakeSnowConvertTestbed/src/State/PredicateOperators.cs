/*
 * Classifies SQL predicate operator strings against fixed spellings, always normalizing the input
 * first so case and surrounding spaces do not matter. The equality family check and the modelled
 * check are separate sets; IS NULL and IS NOT NULL belong to neither.
 */
namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     Normalized SQL predicate operators and the families they belong to.
/// </summary>
internal static class PredicateOperators
{
    internal const string Equal = "=";
    internal const string EqualAlt = "==";
    internal const string NotEqual = "<>";
    internal const string NotEqualAlt = "!=";
    internal const string GreaterThan = ">";
    internal const string GreaterOrEqual = ">=";
    internal const string LessThan = "<";
    internal const string LessOrEqual = "<=";
    internal const string In = "IN";
    internal const string NotIn = "NOT IN";
    internal const string Between = "BETWEEN";
    internal const string Like = "LIKE";
    internal const string IsNull = "IS NULL";
    internal const string IsNotNull = "IS NOT NULL";

    /// <summary>
    /// A null operator becomes empty, so neither check matches it. For example " not in " becomes
    /// "NOT IN", but inner spacing is kept, so "NOT  IN" with two spaces matches nothing.
    /// </summary>
    internal static string Normalize(string op) =>
        (op ?? string.Empty).Trim().ToUpperInvariant();

    internal static bool IsEqualityFamily(string op)
    {
        var normalized = Normalize(op);
        return normalized == Equal
            || normalized == EqualAlt
            || normalized == NotEqual
            || normalized == NotEqualAlt
            || normalized == In
            || normalized == NotIn;
    }

    /// <summary>
    /// Adds the ordering comparisons, BETWEEN and LIKE to the equality family.
    /// </summary>
    internal static bool IsModelled(string op)
    {
        return Normalize(op) switch
        {
            Equal or EqualAlt or NotEqual or NotEqualAlt
                or LessThan or LessOrEqual or GreaterThan or GreaterOrEqual
                or In or NotIn or Between
                or Like
                => true,
            _ => false,
        };
    }
}
