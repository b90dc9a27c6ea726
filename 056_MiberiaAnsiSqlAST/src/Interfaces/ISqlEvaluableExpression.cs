// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlEvaluableExpression : ISqlCompound
{
    /// <summary>Evaluates the expression's value(s) in <paramref name="context"/> (dynamic SQL analysis).</summary>
    IExpressionEvalResult Eval(IExpressionEvaluationContext context);
}
