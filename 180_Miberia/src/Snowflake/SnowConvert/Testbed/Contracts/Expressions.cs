using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// A SQL expression with a literal operand.
/// </summary>
public interface ILiteralOperand
{
    /// <summary>The value with its enclosing quotes removed.</summary>
    string GetUnquotedLiteral();

    /// <summary>The value exactly as it appears in the source, quotes included.</summary>
    string GetRawLiteral();
}

/// <summary>
/// A SQL expression that can name a column.
/// </summary>
public interface INamedOperand
{
    /// <summary>The column name without any table-alias prefix.</summary>
    string GetSimpleName();

    /// <summary>The column name as written in the source, including the table alias prefix.</summary>
    string GetQualifiedName();
}

/// <summary>
/// The argument list of a function call or an <c>IN</c> test.
/// </summary>
public interface IArgumentListOperand
{
    /// <summary>The name of the node that holds the arguments.</summary>
    string GetNodeName();

    /// <summary>The arguments.</summary>
    IEnumerable<IPredicateOperand> GetListArguments();

    /// <summary>True when the call reads as a missing-or-empty test on its argument.</summary>
    bool IsNullCoalescing { get; }

    /// <summary>True when the call folds the case of its argument.</summary>
    bool IsCaseFolding { get; }
}

/// <summary>
/// An expression that can be decomposed as a predicate.
/// </summary>
public interface IDecomposableExpr
{
    /// <summary>Decomposes the raw predicate text, resolving columns through the given callback.</summary>
    PredicateDecomposition DecomposePredicate(string raw, Func<string, string, string> resolveColumn);
}

/// <summary>
/// An operator glyph token.
/// </summary>
public interface IOperatorToken
{
    /// <summary>The glyphs' source text, e.g. <c>&amp;&amp;</c> or <c>||</c>.</summary>
    string Text { get; }
}

/// <summary>
/// An expression in predicate (boolean) position.
/// </summary>
public interface IPredicateOperand
{
    /// <summary>Decomposes this predicate node into a <see cref="PredicateNode"/>, given the current translation context.</summary>
    PredicateNode DecomposePredicateNode(PredicateDecompositionContext context);

    /// <summary>
    /// The expression this one delegates its predicate reading to, or <c>null</c> when it is the
    /// whole predicate itself.
    /// </summary>
    IPredicateOperand? GetInnerOperand();
}

/// <summary>
/// An operand that may carry a unary sign — a signed numeric literal (<c>-1</c>, <c>+1</c>).
/// </summary>
public interface ISignedLiteralOperand
{
    /// <summary>True when the literal carries a leading negative sign.</summary>
    bool IsNegation { get; }

    /// <summary>The bare-literal operand the sign applies to.</summary>
    IPredicateOperand GetSignedOperand();
}

/// <summary>
/// A SQL expression in <b>value position</b> (scalar-valued, not boolean).
/// </summary>
public interface IValueExpressionShape
{
    /// <summary>
    /// Derives this expression's <see cref="ValueNode"/> classification through the visitor.
    /// </summary>
    ValueNode Accept(IValueExpressionVisitor visitor);

    /// <summary>The expression as written in source.</summary>
    string RenderSource();
}

/// <summary>
/// The syntax a <c>LIKE</c> pattern is written in.
/// </summary>
public enum LikePatternSyntax
{
    /// <summary>
    /// The two syntaxes differ in whether bracketed character classes are read as part of the
    /// pattern.
    /// </summary>
    Standard,
    /// <summary>
    /// Keep the set of members in step with every switch that reads a pattern; a member added here
    /// has no handling until those switches are updated.
    /// </summary>
    BracketCharacterClass
}

/// <summary>
/// The quantifier applied to a <c>LIKE</c> test.
/// </summary>
public enum LikeQuantifier
{
    /// <summary>
    /// None marks a plain LIKE test; Any and All mark the quantified forms.
    /// </summary>
    None,
    /// <summary>
    /// Any and All take a list of patterns rather than one.
    /// </summary>
    Any,
    /// <summary>
    /// Appending members keeps existing numeric values; inserting one before All shifts the values
    /// of those after it.
    /// </summary>
    All
}

/// <summary>
/// The closed set of <see cref="ValueNode"/> kind tags.
/// </summary>
public static class ValueKinds
{
    /// <summary>A string/numeric literal.</summary>
    public const string Literal = "literal";

    /// <summary>A column expression.</summary>
    public const string ColumnExpression = "column_expression";

    /// <summary>A parameter reference.</summary>
    public const string ParameterExpression = "parameter_expression";

    /// <summary>A constant reference.</summary>
    public const string ConstantExpression = "constant_expression";

    /// <summary>An aggregation function (e.g. <c>max</c>).</summary>
    public const string Aggregate = "aggregate";

    /// <summary>A nondeterministic function (e.g. <c>rand</c>).</summary>
    public const string Nondeterministic = "nondeterministic";

    /// <summary>A run date.</summary>
    public const string RunDate = "run_date";

    /// <summary>The latest run date.</summary>
    public const string LatestRunDate = "latest_run_date";

    /// <summary>A function call that is not invertible.</summary>
    public const string NonInvertible = "non_invertible";

    /// <summary>A call to an unknown function.</summary>
    public const string UnknownFunction = "unknown_function";

    /// <summary>An expression that could not be classified.</summary>
    public const string OpaqueExpression = "opaque_expression";

    /// <summary>A compound assignment (<c>+=</c>/<c>-=</c>).</summary>
    public const string CompoundAssignment = "compound_assignment";

    /// <summary>A projection.</summary>
    public const string Projection = "projection";
}
