/*
 * Removes T-SQL OPTION clauses through the base remover unless one of the hints names LABEL. In
 * that case the clause is kept, warned about, and marked so the pretty printer emits it as a
 * comment. The label check lives in a separate static detector that the replacer calls first.
 */
using Zenletia.Common.Tools;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    internal static class TSqlOptionLabelDetector
    {
        private const string LabelHintName = "LABEL";

        /// <summary>
        /// Returns false for a null clause or null hint list; only name-expression hints are
        /// inspected, and the name is uppercased and then compared case-insensitively.
        /// </summary>
        public static bool HasLabelHint(TSqlOptionClause node)
        {
            if (node?.QueryHints == null)
            {
                return false;
            }

            foreach (var hint in node.QueryHints)
            {
                if (hint is TSqlNameExprQueryHint nameExprHint &&
                    string.Equals(
                        nameExprHint.Value?.Name?.GetName(NameFormat.Uppercase),
                        LabelHintName,
                        StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOptionClauseReplacer : BaseRemoveNodeReplacer<TSqlOptionClause, TSqlToSnowContext>
    {
        protected override bool ReplaceNode(TSqlOptionClause node, TSqlToSnowContext ctx, out TSqlOptionClause result)
        {
            if (!TSqlOptionLabelDetector.HasLabelHint(node))
            {
                // Without a LABEL hint the clause goes to the base remover unchanged.
                return base.ReplaceNode(node, ctx, out result);
            }

            // LABEL query hints are Transact-specific and are not supported by Snowflake.
            // Keep the clause and warn instead of removing it.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TransactSqlOptionLabel, CommentPos.Above);

            // Mark the whole OPTION clause for the pretty printer to emit it as a comment
            // instead of printing the SQL.
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            // The comment-out request and the marker are both tied to the current item instance.
            Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
            return true;
        }
    }
}
