/*
 * Replaces TO_CLOB with TO_VARCHAR applied to the first argument only, so TO_CLOB(x, y) becomes
 * TO_VARCHAR(x). The old call's decorations are copied first. The new call then always gets a
 * manual-review issue, plus one transformation-not-available issue for each dropped argument.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraToClobFunctionReplacer
    {
        private const string ToClob = "TO_CLOB";

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return FunctionArgumentUtils.GetFunctionName(node).Equals(ToClob, StringComparison.OrdinalIgnoreCase);
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var sqlEmit = SqlEmit.Instance;
            // With no arguments, Take(1) yields TO_VARCHAR(), and the loop below adds no
            // per-argument issues.
            var argumentList = Sequence.Create<SqlArgumentBase, SqlComma>(node.ArgumentList.Arguments.Take(1).ToList());
            var result = sqlEmit.FunctionExpr(sqlEmit.SingleNameExpr(sqlEmit.Ident("TO_VARCHAR")), sqlEmit.ArgumentList(argumentList));
            ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node);
            SetWarningDecorationsAboutFunctionArguments(node, result, ctx);

            return result;
        }

        private static void SetWarningDecorationsAboutFunctionArguments(SqlFunctionExpr inputNode, SqlFunctionExpr resultNode, OraToSnowContext ctx)
        {
            var fullIntputFunction = inputNode.GetNodeName();
            ctx.EwiProcessor.AddEwiDecoration(resultNode, ctx, IssueName.ManualReviewRequired);

            // Starts at 1 because index 0 is the argument kept in the result. Each issue names the
            // original call and the first token of the dropped argument.
            for (int i = 1; i < inputNode.ArgumentList.Arguments.Count; i++)
            {
                var inputArgText = inputNode.ArgumentList.Arguments[i].GetStart().Text;
                var commentParams = new string[] { fullIntputFunction, inputArgText };
                ctx.EwiProcessor.AddEwiDecoration(resultNode, ctx, IssueName.TransformationNotAvailable, CommentPos.Start, commentParams);
            }
        }
    }
}
