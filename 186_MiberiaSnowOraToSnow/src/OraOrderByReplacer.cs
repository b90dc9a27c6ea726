/*
 * Handles ORDER BY nodes for Snow. While an ORDER BY's children are visited, true sits on top of
 * the context's ShouldNlssortBeConverted stack, and it is popped afterwards. NewNode removes
 * SIBLINGS from an Oracle ORDER BY by rebuilding the clause from its columns and marking it
 * unsupported.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraOrderByReplacer : OraSingleReplaceAstDelegate<SqlOrderBy, SqlOrderBy, OraToSnowContext>
    {
        protected override void BeforeChildren(SqlOrderBy node, OraToSnowContext ctx)
            => ctx.ShouldNlssortBeConverted.Push(true);

        /// <summary>
        /// This pop pairs with the push in BeforeChildren, so a nested ORDER BY hands back the
        /// value that was on the stack before it.
        /// </summary>
        protected override void AfterChildren(SqlOrderBy node, OraToSnowContext ctx)
            => ctx.ShouldNlssortBeConvertedPop();

        protected override SqlOrderBy NewNode(SqlOrderBy node, OraToSnowContext ctx)
        {
            var result = node;

            if (node is OraOrderBy orderBy && orderBy.Siblings.HasValue)   // 'SIBLINGS' is not supported
            {
                // Only the columns are carried into the new node; nothing else from the original
                // clause is kept.
                result = Sql.OrderBy(node.Columns);
                ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SCpUNSUPPORTED_ARGUMENT, CommentPos.After);
            }

            return result;
        }
    }
}
