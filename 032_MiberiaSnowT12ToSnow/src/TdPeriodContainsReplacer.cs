using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles PERIOD CONTAINS. When <see cref="T12ToSnowReplacerContext.UsePeriodDatatype"/>
/// is true a native PERIOD_CONTAINS predicate is emitted; otherwise the expression is
/// rewritten as a call to the PERIOD_CONTAINS_UDF helper, registered through the
/// UdfManager and decorated with an issue.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodContainsReplacer : TdSingleReplaceAstDelegate<SqlPeriodContainsExpression, SqlExpr, T12ToSnowReplacerContext>
{
    private const string PeriodContains = "PERIOD_CONTAINS_UDF";

    private readonly UdfManager UdfManager;

    [ImportingConstructor]
    public TdPeriodContainsReplacer([Import(AllowDefault = true)] UdfManager udfManager)
    {
        UdfManager = udfManager;
    }

    protected override SqlExpr NewNode(SqlPeriodContainsExpression node, T12ToSnowReplacerContext ctx)
    {
        // This replacer has no IsApplicable override, so with the flag off every PERIOD CONTAINS
        // goes through the helper path.
        if (ctx.UsePeriodDatatype)
        {
            return TdPeriodOperatorsHelper.BuildNativePredicate(node.Left, node.Right, "PERIOD_CONTAINS");
        }

        // UdfManager is an optional import and may be null; the helper call and issue are still
        // emitted, only the UDF registration is skipped.
        UdfManager?.AddUDF(PeriodContains, ctx);

        // The helper is schema-qualified with PUBLIC and keeps the original left and right
        // operands in order.
        var function = Sql.FunctionExpr(
            Sql.QualifiedNameExpr(Sql.SingleNameExpr("PUBLIC"), Sql.SingleNameExpr(PeriodContains)),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(node.Left),
                Sql.Argument(node.Right)
            ))
        );

        EwiProcessor.AddEwiDecoration(function, ctx, IssueName.UnsupportedFeature, CommentPos.After);
        return function;
    }
}
