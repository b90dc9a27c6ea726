/*
 * Matches every CURSOR_STATUS call and does not rewrite it. It attaches an issue saying the
 * function has no Snowflake equivalent, placed to the right of the call, and returns the same
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlCursorStatusFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "CURSOR_STATUS";

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TSqlFunctionNotHaveEquivalentInSnowflake, CommentPos.Right);
            return node;
        }
    }
}
