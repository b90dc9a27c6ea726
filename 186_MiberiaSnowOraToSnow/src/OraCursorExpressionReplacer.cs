/*
 * Leaves Oracle CURSOR expressions unchanged when they appear under a SELECT and attaches a
 * not-supported cursor-expression issue to them.
 */
namespace Miberia.Snow.OraToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCursorExpressionReplacer : OraSingleReplaceAstDelegate<OraCursorExpression, OraCursorExpression, OraToSnowContext>
    {
        protected override bool IsApplicable(OraCursorExpression node, OraToSnowContext ctx)
        {
            // Applies only when some ancestor in the context's parent chain is a SqlSelect.
            return ctx.GetParents().HasOfType<SqlSelect>(ctx);
        }

        protected override OraCursorExpression NewNode(OraCursorExpression node, OraToSnowContext ctx)
        {
            // The node itself is returned, so the output keeps the cursor expression and only
            // gains the issue decoration.
            var result = node;

            this.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.NECURSOREXPRESSION);

            return result;
        }
    }
}
