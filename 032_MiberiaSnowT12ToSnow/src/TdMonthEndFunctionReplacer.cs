/*
 * Exported as an IExtensibleAstDelegate under the "T12->SqlSnow" contract, it renames a
 * single-argument function call whose argument is a date operand to LAST_DAY and marks the
 * original call as a transformation for assessment.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMonthEndFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => "TD_MONTH_END";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        if (!base.IsApplicable(node, context))
        {
            return false;
        }

        // Only the one-argument form qualifies; calls with zero or several arguments are left to
        // other delegates.
        if (node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        // A null expression from the argument, or one that TdDateOperandChecker does not accept as
        // a date operand, rejects the node.
        var expression = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
        return expression is not null && TdDateOperandChecker.IsDateOperand(expression, context);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // The status goes on the original node held by the context, not on the node being rebuilt,
        // and is skipped when that original is not a function call.
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return node.Copy(Sql.SingleNameExpr("LAST_DAY"), argumentList: null, ctx);
    }
}
