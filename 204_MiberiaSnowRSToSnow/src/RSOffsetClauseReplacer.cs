/*
 * Puts a LIMIT NULL clause in front of an OFFSET clause. IsApplicable limits this to offsets
 * directly under a select body that has no LIMIT. NewNodes then returns the new limit first and
 * the original offset second.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSOffsetClauseReplacer : MultiReplaceAstDelegate<SqlResultOffsetClause, SqlSelectBodyClause, RSToSnowContext>
    {
        /// <summary>
        /// An existing LIMIT, or a parent that is not a SqlSelectBody, leaves the offset as it is.
        /// </summary>
        protected override bool IsApplicable(SqlResultOffsetClause node, RSToSnowContext context)
        {
            return context.Parent is SqlSelectBody queryExpressionBody &&
                   queryExpressionBody.LimitClause == null;
        }

        /// <summary>
        /// The order matters: the LIMIT NULL clause comes before the untouched OFFSET node in the
        /// returned array.
        /// </summary>
        protected override SqlSelectBodyClause[] NewNodes(SqlResultOffsetClause node, RSToSnowContext ctx)
        {
            return new SqlSelectBodyClause[]
            {
                Sql.LimitClause(
                    Sql.SingleNameExpr("NULL"),
                    null
                ),
                node
            };
        }
    }
}
