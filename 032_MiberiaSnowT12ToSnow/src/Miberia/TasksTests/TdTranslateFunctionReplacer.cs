/*
 * Handles Teradata TRANSLATE(expr USING name). When the argument has a value and the USING name
 * ends in TO_UNICODE or TO_LATIN, the call is replaced by the bare expression. Any other form
 * keeps the call, adds an unsupported-function issue naming it, and marks the original node's
 * migration status as Transformation.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;

namespace Miberia.TasksTests
{

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTranslateFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string ToUnicode = "TO_UNICODE";
        private const string ToLatin = "TO_LATIN";

        protected override object SelectionKey => "TRANSLATE";

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr expr;
            // Assumes the first argument is composite and that its first post-argument is a USING
            // expression over a single name.
            var firstArgument = (SqlCompositeArgument)node.ArgumentList.Arguments.First;
            var name = ((SqlSingleNameExpr)((SqlUsingExpression)firstArgument.PostArguments.First).Expr).GetName(NameFormat.Simple).ToUpper();
            // The name is matched by suffix, ignoring case, so a qualified name ending in TO_LATIN
            // also matches.
            if (firstArgument.Argument.HasValue && (name.EndsWith(ToUnicode, StringComparison.OrdinalIgnoreCase) || name.EndsWith(ToLatin, StringComparison.OrdinalIgnoreCase)))
            {
                expr = FunctionArgumentUtils.GetExpression(firstArgument);
            }
            else
            {
                expr = node;
                EwiProcessor.AddEwiDecoration(expr, ctx, IssueName.UniqueNotSupportedFunction, CommentPos.Default, name);
                // The status is set on the context's original node, not on the returned one.
                AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            return expr;
        }
    }
}
