/*
 * Drops ST_AREA's second argument and keeps the geography. Calls with one argument pass through
 * unchanged. A behavior-change issue and Direct status are added only when the dropped argument is
 * anything other than literal FALSE.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQStAreaReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
    protected override object SelectionKey => "ST_AREA";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        Sequence<SqlArgumentBase, SqlComma> args = node.ArgumentList!.Arguments;
        if (args.Count <= 1)
        {
            return node;
        }

        SqlArgumentList argumentList = Sql.ArgumentList([args[0]]);
        SqlFunctionExpr result = node.Copy(null, argumentList, ctx);

        // For example, ST_AREA(g, FALSE) becomes ST_AREA(g) silently. ST_AREA(g, TRUE) or
        // ST_AREA(g, flag) becomes ST_AREA(g) with the issue attached.
        if (!BQSpheroidArgumentHelper.IsLiteralFalse(args[1]))
        {
            // If the original node is not a function expression, both the issue and the status are
            // skipped.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.FunctionBehaviorChange, CommentPos.Right);
                AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Direct);
            }
        }

        return result;
    }
}
