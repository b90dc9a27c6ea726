/*
 * Holds each operator as its literal SQL token text; each negated form is its own constant,
 * spelled with NOT and single spaces.
 */
namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of PredicateDecomposition.operator (uppercase SQL tokens).
/// </summary>
public static class TestbedPredicateOperators
{
    public const string Equal = "=";
    public const string LessThan = "<";
    public const string LessThanOrEqual = "<=";
    public const string GreaterThan = ">";
    public const string GreaterThanOrEqual = ">=";
    /// <summary>
    /// BETWEEN and NOT BETWEEN take two bounds, not one value.
    /// </summary>
    public const string Between = "BETWEEN";
    public const string NotBetween = "NOT BETWEEN";

    // Pattern match and IN list membership.
    public const string Like = "LIKE";
    public const string NotLike = "NOT LIKE";
    /// <summary>
    /// ANY needs one pattern in the list to match; ALL needs every pattern to match.
    /// </summary>
    public const string LikeAny = "LIKE ANY";
    public const string NotLikeAny = "NOT LIKE ANY";
    public const string LikeAll = "LIKE ALL";
    public const string NotLikeAll = "NOT LIKE ALL";
    public const string In = "IN";
    public const string NotIn = "NOT IN";

    // Nullability test.
    public const string IsNull = "IS NULL";
    /// <summary>
    /// The null tests take no operand beyond the column.
    /// </summary>
    public const string IsNotNull = "IS NOT NULL";
}
