/*
 * Removes COMMENT clauses that are not on a column definition and stores their unquoted text in
 * the conversion context under the key Description.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvCommentReplacer : SingleReplaceAstDelegate<SqlCommentClause, SqlCommentClause, HvToSnowContext>
    {
        private static string Comment { get => "Description"; }

        protected override SqlCommentClause NewNode(SqlCommentClause node, HvToSnowContext ctx)
        {
            // Comments whose parent is a column definition stay in place unchanged.
            if(ctx.Parent is SqlColumnDefinition)
            {
                return node;
            }

            var clean = node.Literal.Literal.Text.RemoveMultipleQuotes();

            // If the context does not accept the comment, the clause stays. Once it is stored,
            // returning null drops the clause from the tree.
            if (!ctx.TryAddComment(Comment, clean))
                return node;

            //totaly remove the comment
            return null;
        }
    }
}
