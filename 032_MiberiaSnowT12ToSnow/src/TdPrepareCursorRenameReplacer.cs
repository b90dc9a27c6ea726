/*
 * Renames references to prepared cursors when the code is being migrated to Snow Scripting.
 * IsApplicable uses the context's cursor-to-query map, its set of local prepared statements and
 * its opened-cursor map to decide whether a simple name must change. NewNode then swaps in the
 * name recorded for the opened cursor, or else the current scoped prepare cursor name.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdPrepareCursorRenameReplacer : TdSingleReplaceAstDelegate<SqlSimpleName, SqlSimpleName, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlSimpleName node, T12ToSnowReplacerContext context)
        {
            bool needsRename = context.CursorPrepareWithQueryNames.ContainsKey(node.Name);
            bool isRefToRename = TdDecorations.GetDecorationIsPrepareCursorNameRefToRename(node, context.ItemInstance);
            string cursorQueryName = null;
            // When the name maps to a query that is a local prepared statement, this branch alone
            // decides. The name is never renamed inside an OPEN statement, and it must also be
            // recorded as an opened cursor.
            if (context.CursorPrepareWithQueryNames.TryGetValue(node.Name, out cursorQueryName) && context.LocalPreparedCursorStatements.Contains(cursorQueryName))
            {
                return context.ShouldMigrateToSnowScript && isRefToRename && !(context.Parent is SqlOpenStatement) && context.OpenedPreparedCursorNames.ContainsKey(node.Name);
            }

            // A non-empty scoped cursor name is required here because NewNode falls back to it.
            // Prepare patterns inside anonymous blocks are not renamed.
            return isRefToRename && needsRename
                && !string.IsNullOrEmpty(context.CurrentPrepareCursorNameScoped)
                && context is not null
                && context.ShouldMigrateToSnowScript
                && !context.IsPreparePatternInsideAnonymousBlock;
        }

        protected override SqlSimpleName NewNode(SqlSimpleName node, T12ToSnowReplacerContext ctx)
        {
            // The name recorded for an opened prepared cursor takes precedence over the scoped
            // name.
            if (ctx.OpenedPreparedCursorNames.TryGetValue(node.Name, out var preparedQueryName))
            {
                return Sql.SimpleName(Sql.Ident(preparedQueryName));
            }

            return Sql.SimpleName(Sql.Ident(ctx.CurrentPrepareCursorNameScoped));
        }
    }
}
