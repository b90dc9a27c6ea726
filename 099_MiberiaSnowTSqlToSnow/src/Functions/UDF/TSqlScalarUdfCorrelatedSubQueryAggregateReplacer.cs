/*
 * Rewrites a correlated read subquery so that it projects MAX of its count expression. It applies
 * only when the function pattern is TopById with a correlated query read, the returned expression
 * is emitted alone, and the subquery reads a routine variable. TSqlScalarUdfDecorrelation decides
 * whether the read can be decorrelated and supplies the read SELECT and the count expression.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

/// <summary>
/// Rewrites a correlated read subquery inside a migrated <c>TopById</c> scalar-function body that
/// reads a routine variable: the read's projection is replaced with <c>MAX(count expression)</c>
/// (see <see cref="TSqlScalarUdfDecorrelation"/>).
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScalarUdfCorrelatedSubQueryAggregateReplacer
    : TSqlSingleReplaceAstDelegate<AnsiSql.AST.SqlSubQuery, AnsiSql.AST.SqlSubQuery, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(AnsiSql.AST.SqlSubQuery node, TSqlEmbeddedInFunctionContext context)
    {
        var pattern = context.FunctionPattern;
        return pattern is { Pattern: FunctionTargetTransformation.TopById, HasCorrelatedQueryRead: true }
            && context.EmitsReturnedExpressionAlone
            && TSqlScalarUdfDecorrelation.ReadsRoutineVariable(node)
            && TSqlScalarUdfDecorrelation.IsDecorrelatableRead(node, out _, out _);
    }

    protected override AnsiSql.AST.SqlSubQuery NewNode(AnsiSql.AST.SqlSubQuery node, TSqlEmbeddedInFunctionContext ctx)
    {
        // The decorrelation check runs again here to obtain its outputs. If it fails, or either
        // output is null, the subquery is returned unchanged.
        if (!TSqlScalarUdfDecorrelation.IsDecorrelatableRead(
                node,
                out var readSelect,
                out var countExpression)
            || readSelect is null
            || countExpression is null)
        {
            return node;
        }

        var maxCount = Sql.FunctionExpr(
            Sql.SingleNameExpr("MAX"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(countExpression) }));

        // The select body is copied with a one-item column list holding the MAX call, and the
        // select and the subquery are then rebuilt around it.
        var selectBody = readSelect.SelectBody.Copy(
            null,
            new List<SqlExpr> { maxCount },
            null,
            ctx);

        var query = readSelect.Copy(selectBody, null, null, null, ctx);

        return node.Copy(null, query, null, ctx);
    }
}
