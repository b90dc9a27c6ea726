/*
 * Rewrites DB2 DEFAULT options into ANSI default clauses, except when the default is an EMPTY_BLOB
 * function call. EnterNode detects that case, stores the answer in the per-node
 * ShouldItSkipContext and stops the visitor from descending into the node. NewNode reads the same
 * flag. If it is set, NewNode keeps the node, tags it NotSupported and comments it out; otherwise
 * it wraps the option in a new default clause.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DefaultOptionReplacer : SingleReplaceAstDelegate<Db2DefaultOption, SqlDefaultClause, Db2ToSnowContext, ShouldItSkipContext> {

        protected override void EnterNode(Db2DefaultOption node, Db2ToSnowContext ctx, ref ShouldItSkipContext localCtx) {
            // The decision is kept in localCtx because NewNode runs later for the same node and
            // must take the same branch.
            localCtx.ItShouldSkipChildren = IsEmptyBlob(node);
            if (localCtx.ItShouldSkipChildren) {
                ctx.Visitor.SkipChildren();
            }
        }

        protected override SqlDefaultClause NewNode(Db2DefaultOption node, Db2ToSnowContext ctx, ref ShouldItSkipContext localCtx) {
            SqlDefaultClause dr;
            if (localCtx.ItShouldSkipChildren) {
                // The original node is returned unchanged, which works because it is assignable to
                // the result type.
                dr = node;
                EwiProcessor.AddEwiDecoration(dr, ctx, IssueName.NotSupported, CommentPos.LineBefore, "THE FOLLOWING NODE IS");
                PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            } else {
                // Casts the DB2 option to the ANSI default option type for the new clause.
                dr = Sql.DefaultClause((SqlDefaultOption)node.DefaultOption);
            }
            return dr;
        }

        /// <summary>
        /// Returns true only for a default whose expression is a function call with a single name
        /// equal to EMPTY_BLOB, compared case-insensitively, so DEFAULT empty_blob() matches. A
        /// missing option, a non-expression option or any other expression gives false.
        /// </summary>
        private bool IsEmptyBlob(Db2DefaultOption node) {
            var defaultOption = node.DefaultOption ;

            if (!defaultOption.HasValue)
                return false;

            var expressionDefaultOption = defaultOption.Value is SqlDefaultOptionExpression expr? expr : null;
            if(expressionDefaultOption == null)
                return false;

            if (expressionDefaultOption.ValueExpression is SqlFunctionExpr functionExpr && functionExpr.Name is SqlSingleNameExpr name) {
                return name.GetName().Equals("EMPTY_BLOB", System.StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
    }
}
