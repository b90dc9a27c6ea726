/*
 * Holds test category labels. The single-word labels come from nameof, while the multi-word ones
 * are literals with spaces, such as "Functional Equivalence", so they cannot equal any member
 * name.
 */
namespace Miberia.Snow.Constants;

public static class TestCategories
{
    public const string Unit = nameof(Unit);
    public const string E2E = nameof(E2E);
    public const string FunctionalEquivalence = "Functional Equivalence";
    public const string Integration = nameof(Integration);
    public const string Assessment = nameof(Assessment);
    public const string TrialMode = nameof(TrialMode);
    public const string Transformation = nameof(Transformation);
    public const string Regression = nameof(Regression);
    /// <summary>
    /// From here to the end, every label is a two-word literal separated by a space.
    /// </summary>
    public const string ExpressionTransformation = "Expression Transformation";
    public const string ComparisonOperators = "Comparison Operators";
    public const string LogicalOperators = "Logical Operators";
    public const string StringFunctions = "String Functions";
    public const string ArithmeticOperations = "Arithmetic Operations";
    public const string MathOperations = "Math Operations";
    public const string DateFunctions = "Date Functions";
}
