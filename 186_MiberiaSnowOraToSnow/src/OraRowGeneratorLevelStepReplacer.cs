/*
 * Rewrites a name expression that decorations mark as the stepped LEVEL inside a row generator
 * into LEVEL + 1, or (LEVEL + 1) when it was marked parenthesized. The rewrite is withheld when
 * the innermost SELECT's row-generator rewrite is declined by the lift check.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowGeneratorLevelStepReplacer
        : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
        {
            if (!OraDecorations.IsLevelSteppedInRowGenerator(node, context.ItemInstance))
                return false;

            // With no SELECT on the stack, or an empty one, the rewrite goes ahead; otherwise only
            // the top entry is checked, using the same test that AdmitsRowGeneratorRewrite uses.
            var select = context.CurrentSelect;
            return select is null || select.Count <= 0 ||
                   !OraRowGeneratorLiftExtensions.IsRowGeneratorRewriteDeclinedByLift(select.Peek(), context);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // The literal 1 is built with no sign token, so the result reads LEVEL + 1.
            SqlExpr rewritten = Sql.Plus(Sql.SingleNameExpr("LEVEL"), Sql.SignedNumericLiteral(1, null));
            // Parentheses are kept when the original step had them, so the surrounding operators
            // bind as they did before.
            return OraDecorations.IsLevelStepParenthesized(node, ctx.ItemInstance)
                ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(rewritten))
                : rewritten;
        }
    }
}
