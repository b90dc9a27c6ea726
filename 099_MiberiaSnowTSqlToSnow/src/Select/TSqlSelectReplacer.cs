/*
 * Keeps top-level SELECT statements unchanged in the TSql and Sy pipelines, while keeping
 * ctx.WindowClauses in step with the current SELECT so nested nodes see the innermost WINDOW
 * clause.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    [Export ("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectReplacer : TSqlTopLevelQueryReplaceAstDelegate<SqlSelect,
        SqlSelect>
    {
        protected override void BeforeChildren(SqlSelect node, TSqlToSnowContext ctx)
        {
            // Pushed even when null, so each pop in AfterChildren matches this push.
            ctx.WindowClauses.Push(node.SelectBody.WindowsClause);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlSelect node, TSqlToSnowContext ctx)
        {
            ctx.WindowClauses.TryPop(out var _);
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Reports success with the same node, so the top-level step changes nothing.
        /// </summary>
        protected override bool ReplaceTopLevel(SqlSelect node, TSqlToSnowContext ctx,
            out SqlSelect result)
        {
            result = node;
            return true;
        }
    }
}
