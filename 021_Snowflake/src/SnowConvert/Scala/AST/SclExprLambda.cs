/*
 * Abstract base for Scala lambda expression nodes. It holds the arrow operator and the body
 * expression, and it derives a name for the lambda from its source position. Parameter names,
 * parameter types and copying are left to subclasses, and the public Copy forwards to the
 * subclass's CopyExprLambda.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;

public abstract class SclExprLambda: SclExpr
{
    /// <summary>
    /// Name of this node type.
    /// </summary>
    public new const string NodeName = "ExprLambda";

    /// <summary>
    /// Gets the RightArrow slot.
    /// </summary>
    public readonly SclOperator RightArrow;
    /// <summary>
    /// Gets the Expr slot.
    /// </summary>
    [Compound.Last]
    public readonly SclExpr Expr;

    public abstract System.Collections.Generic.IList<string> GetParameterNames();

    public abstract bool HasTypeNames();

    public abstract System.Collections.Generic.IList<string> GetParameterTypes();

    [ExcludeFromCodeCoverage]
    protected abstract SclExprLambda CopyExprLambda(Sequence<SclPunctuator> newLines, SclExpr expr, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Gets the name of this lambda based on location.
    /// </summary>
    public string GetLambdaName(AstLocatorToken locator)
    {
        return $"lambda{GetLine(locator)}_{GetColumn(locator)}";
    }

    private int GetColumn(AstLocatorToken locator)
    {
        return this.GetLocation(locator, out Location location) ? location.Column : 0;
    }

    /// <summary>
    /// The int parameter only gives this overload its own signature; the base constructor receives
    /// a literal 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclExprLambda(Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr, int __filler)
        : base(newLines, 0)
    {
        RightArrow = rightArrow;
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected SclExprLambda(ref LocationInfo locationInfo, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
        : base(ref locationInfo, newLines)
    {
        RightArrow = rightArrow;
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected SclExprLambda(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected SclExprLambda(Sequence<PlainAtom> text)
        : base(text)
    {}

    /// <summary>
    /// This passes true as the error flag, so it builds an error node whose RightArrow and Expr
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclExprLambda(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected SclExprLambda(PlainAtom node)
        : base(node)
    {}

    /// <summary>
    /// Null arguments are passed through unchanged, so each CopyExprLambda implementation decides
    /// what a null means. RightArrow cannot be replaced through this method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclExprLambda Copy(Sequence<SclPunctuator> newLines = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyExprLambda(newLines, expr, trackerTokenSource);
}
