using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks every CAST in an ANSI DATE source session (Session Mode DATE=ANSIDATE), so emission
    /// knows how the cast target behaves there. A CAST that is not inside a script-level data
    /// statement (a DML statement or a CREATE TABLE ... AS subquery) is additionally marked as
    /// deferred.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdAnsiDateSessionCastPreProcess : BaseSearchAstDelegate<SqlCast, T12PreProcessContext>
    {
        /// <summary>
        /// Outside an ANSI DATE session no CAST is touched.
        /// </summary>
        protected override bool IsApplicable(SqlCast node, T12PreProcessContext ctx)
        {
            return ctx.IsAnsiDateSession;
        }

        protected override void EnterNodeLogic(SqlCast node, T12PreProcessContext ctx)
        {
            TdDecorations.MarkAsAnsiDateSessionCast(node, ctx.ItemInstance);

            // The deferred mark is added on top of the session mark, never instead of it.
            if (!IsInScriptLevelDataStatement(ctx))
            {
                TdDecorations.MarkAsAnsiDateSessionDeferredCast(node, ctx.ItemInstance);
            }
        }

        private static bool IsInScriptLevelDataStatement(T12PreProcessContext ctx)
        {
            // The nearest enclosing semicolon-terminated statement decides; with none, element is
            // null and the cast counts as deferred.
            IScriptTopLevelElement element = ctx.GetParents().FirstOfType<TdsStatementSColon>(ctx)?.Statement;
            // A CREATE TABLE counts only when its contents come from an AS subquery; other CREATE
            // TABLE forms leave the cast deferred.
            return element is ISqlDml
                || element is SqlCreateTable createTable
                && createTable.TableContentsSource is { } source
                && source.Value is SqlAsSubqueryClause;
        }
    }
}
