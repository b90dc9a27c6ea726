/*
 * Turns Teradata MSUM and MAVG calls into window functions. Argument 0 is the value, argument 1 is
 * a numeric width literal, and the arguments from index 2 on give the sort list. The width minus
 * one, together with the matching SUM or AVG operation, is passed to GenerateWindowFunction.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.TasksTests
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdWindowFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlWindowFunctionExpr, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Avg;
        public TdWindowFunctionReplacer()
        {
        }

        readonly Dictionary<string, ComputationalOperationKeyword> functionApplied = new()
        {
            ["MSUM"] = ComputationalOperationKeyword.Sum,
            ["MAVG"] = ComputationalOperationKeyword.Avg
        };

        protected override object[] GetSelectionKeys() => new object[] { "MSUM", "MAVG", };

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Every MSUM or MAVG call selected by key is accepted.
            return true;
        }

        protected override SqlWindowFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var window = FunctionArgumentUtils.GetExpression<SqlSignedNumericLiteral>(FunctionArgumentUtils.GetArgumentAt(node, 1));
            var expr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
            // Argument 1 must be a signed numeric literal holding an integer; a width of 3 becomes
            // 2.
            var windowLiteral = int.Parse(window.Literal.Text) - 1;
            var literal = SqlEmit.Instance.SignedNumericLiteral(windowLiteral);
            // The name is upper-cased to match the dictionary keys; an unmatched name leaves op at
            // the enum's default value.
            functionApplied.TryGetValue(FunctionArgumentUtils.GetFunctionName(node).ToUpper(), out var op);
            // Every argument after the first two forms the ordering list.
            var listOrderBy = node.ArgumentList.Arguments.GetSubSequenceForSort(2);

            return TdToSnowTransformationUtilities.GenerateWindowFunction(ctx, listOrderBy, expr, literal, op );
        }
    }
}
