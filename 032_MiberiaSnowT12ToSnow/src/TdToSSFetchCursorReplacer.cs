/*
 * Replaces each FETCH statement with a copy that drops its orientation. Inside a loop it also
 * attaches a warning decoration, unless the fetch reads from a local prepared cursor. That check
 * reads cursor maps in the shared context, which must already be filled when this runs.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSFetchCursorReplacer : TdSingleReplaceAstDelegate<SqlFetchStatement, SqlFetchStatement, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.BelowNormal;

        protected override SqlFetchStatement NewNode(SqlFetchStatement node, T12ToSnowReplacerContext ctx)
        {
            // The copy clears the orientation option and takes ctx as its token source; only this
            // copy gets decorated.
            var newFetch = node.Copy(orientationFrom: Zenletia.Common.AST.Option.Empty, trackerTokenSource: ctx);
            AddWarningIfFetchInsideWhileStatement(ctx, newFetch);
            return newFetch;
        }

        private void AddWarningIfFetchInsideWhileStatement(T12ToSnowReplacerContext ctx, SqlFetchStatement newFetch)
        {
            // A positive counter means the fetch is nested in at least one loop.
            if (ctx.LoopCounter > 0 && !IsSingleFetchFromLocalPreparedCursor(ctx))
            {
                EwiProcessor.AddEwiDecoration(newFetch, ctx, Issues.IssueName.SCInitialReplaceFetchInsideWhileStatement);
            }
        }

        private static bool IsSingleFetchFromLocalPreparedCursor(T12ToSnowReplacerContext ctx)
        {
            // The original node is inspected, not the copy; returning false here keeps the
            // warning.
            if (!ctx.ShouldMigrateToSnowScript
                || ctx.OriginalNode as SqlFetchStatement is not { } originalFetch)
            {
                return false;
            }

            var cursorName = TdDecorations.GetSingleFetchCursorName(originalFetch, ctx.ItemInstance);

            if (!ctx.CursorPrepareWithQueryNames.TryGetValue(cursorName, out var preparedAliasName))
            {
                return false;
            }

            // Both conditions must hold: the prepared alias is local, and the cursor itself was
            // opened.
            return ctx.LocalPreparedCursorStatements.Contains(preparedAliasName)
                && ctx.OpenedPreparedCursorNames.ContainsKey(cursorName);
        }
    }
}
