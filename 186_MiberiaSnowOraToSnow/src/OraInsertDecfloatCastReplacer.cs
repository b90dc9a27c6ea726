using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces a SqlLiteralExpr with a DECFLOAT cast of it when the inserted value requires it
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInsertDecfloatCastReplacer : OraSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void EnterNode(SqlLiteralExpr node, OraToSnowContext ctx)
        {
            // Children are skipped so parts inside the literal are not visited again after it is
            // wrapped in a cast.
            ctx.Visitor.SkipChildren(true);
            base.EnterNode(node, ctx);
        }

        protected override bool IsApplicable(SqlLiteralExpr node, OraToSnowContext context)
        {
            return IsNumericLiteral(node) && OraInsertValuesHelper.ShouldCastToDecfloat(node, context);
        }

        protected override SqlExpr NewNode(SqlLiteralExpr node, OraToSnowContext ctx)
        {
            return OraInsertValuesHelper.CreateDecfloatCast(node);
        }

        private static bool IsNumericLiteral(SqlLiteralExpr literal)
        {
            // String literal kinds (national, and the Oracle quoted string NlString) are also
            // accepted here; ShouldCastToDecfloat decides the rest. A bind variable is a host
            // parameter, not a literal, in this parser.
            return literal.Literal.Kind is LiteralKind.NUMERIC_LITERAL or LiteralKind.UNICODE_STRING or LiteralKind.NlString;
        }
    }
}
