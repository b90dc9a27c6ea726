/*
 * Replaces EXTRACT(SEC FROM a - b) with MOD(DATEDIFF(MICROSECOND, b, a) / 1000000.0, 60), but only
 * when both a and b classify as timestamps. The result is the seconds part of the difference. Both
 * the applicability test and the rewrite go through the base's SEC match and timestamp-difference
 * predicate.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExtractSecTimestampDifferenceReplacer : RSExtractSecReplacerBase
    {
        private const string Microsecond = "MICROSECOND";

        [ImportingConstructor]
        public RSExtractSecTimestampDifferenceReplacer(IPgExtractBuilder extractBuilder)
            : base(extractBuilder)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            return TryGetSecInnerExpr(node, out var innerExpr, out _) &&
                   innerExpr is SqlMinus minus &&
                   IsTimestampDifferenceMinus(minus, ctx);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The full check is repeated here, and the original node is returned untouched if it
            // does not hold.
            if (TryGetSecInnerExpr(node, out var innerExpr, out _) &&
                innerExpr is SqlMinus minus &&
                IsTimestampDifferenceMinus(minus, ctx))
            {
                return CreateSecFromTimestampMinus(minus);
            }

            return node;
        }

        private SqlFunctionExpr CreateSecFromTimestampMinus(SqlMinus minus)
        {
            // The right operand is passed first as the start and the left as the end, so the
            // difference has the same sign as a - b.
            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident(Microsecond))),
                Sql.Argument(minus.Right),
                Sql.Argument(minus.Left)
            };

            var datediffExpr = PgFunctionUtils.CreateNewFunction("DATEDIFF", Sql.ArgumentList(args));
            // Dividing by the decimal literal 1000000.0 keeps fractional seconds. For example, a
            // difference of 90.25 seconds is 90250000 microseconds, which becomes 90.25.
            var microsecondsExpr = Sql.Div(
                datediffExpr,
                Sql.SignedNumericLiteral(Sql.Literal("1000000.0", LiteralKind.Number)));

            // MOD by 60 keeps only the seconds within the minute, so 90.25 becomes 30.25.
            return PgFunctionUtils.CreateNewFunction(
                "MOD",
                Sql.Argument(microsecondsExpr),
                Sql.Argument(Sql.SignedNumericLiteral(60)));
        }
    }
}
