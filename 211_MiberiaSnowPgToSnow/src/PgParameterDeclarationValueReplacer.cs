/*
 * Rewrites parameter declarations met inside a COMMENT ON statement so that only the column type
 * remains. It is gated by the context's IsInsideComment flag, as PgObjectArgTypeReplacer is, and
 * keeps visiting children after the base pre-visit step.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    // To handle missing argument names in COMMENT ON ROUTINE
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgParameterDeclarationValueReplacer : SingleReplaceAstDelegate<SqlParameterDeclarationValue, SqlParameterDeclarationValue, PgToSnowContext>
    {
        protected override void BeforeChildren(SqlParameterDeclarationValue node, PgToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);

            // Undoes any child skipping requested by the base BeforeChildren, so nested nodes such
            // as the type are still visited.
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(SqlParameterDeclarationValue node, PgToSnowContext context)
        {
            return context.IsInsideComment;
        }

        protected override SqlParameterDeclarationValue NewNode(SqlParameterDeclarationValue node, PgToSnowContext ctx)
        {
            // Every other part of the declaration is dropped, keeping only the type.
            return Sql.ParameterDeclarationValue(node.ColumnType);
        }
    }
}
