/*
 * Replaces a tableless extreme-read subquery in a scalar UDF with a single call to the aggregate
 * that IsTablelessExtremeRead reports, passing one argument per contribution in the order given.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

/// <summary>
/// Lowers tableless extreme reads in scalar UDFs to the corresponding aggregate over
/// the guarded contributions, each written as IFF(condition, value, NULL).
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScalarUdfTablelessExtremeReadReplacer
    : TSqlSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(
        SqlSubQuery node,
        TSqlEmbeddedInFunctionContext context)
    {
        var functionPattern = context.FunctionPattern;

        // Applies only when the UDF is lowered to a SQL function; unlike the pick-latest lowering,
        // it requires no correlated-read or lone-return condition.
        return functionPattern is not null
            && functionPattern.Pattern == FunctionTargetTransformation.ToSqlFunction
            && TSqlScalarUdfDecorrelation.IsTablelessExtremeRead(node, out _, out _)
            && TSqlScalarUdfDecorrelation.ReadsRoutineVariable(node);
    }

    protected override SqlExpr NewNode(
        SqlSubQuery node,
        TSqlEmbeddedInFunctionContext ctx)
    {
        if (!TSqlScalarUdfDecorrelation.IsTablelessExtremeRead(node, out var aggregate, out var contributions))
        {
            return node;
        }

        // For example, contributions (a, c1) and (b, no condition) become aggregate(IFF(c1, a,
        // NULL), b); an empty list yields a call with no arguments.
        var arguments = contributions
            .Select(row => Sql.Argument(Contribution(row.Item1, row.Item2)))
            .ToList<SqlArgumentBase>();

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(aggregate),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// An unconditional contribution is passed bare; a guarded one becomes NULL whenever its
    /// condition is not true.
    /// </summary>
    private static SqlExpr Contribution(SqlExpr value, SqlExpr? condition) =>
        condition is null
            ? value
            : Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList([
                    Sql.Argument(condition),
                    Sql.Argument(value),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)))
                ]));
}
