/*
 * Rewrites EXTRACT of a seconds part whose source is a timestamp minus a day offset, turning the
 * subtraction into DATEADD by the negated offset. IsApplicable and NewNode run the same test
 * through the base class helpers TryGetSecInnerExpr and IsTimestampMinusDayOffset. NewNode returns
 * the node unchanged when that test fails or no composite argument is found. The rebuilt call
 * keeps the original date part text and replaces only the FROM expression.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Converts:
    /// EXTRACT(SEC FROM (TIMESTAMP1 - DAY_OFFSET));
    /// Into:
    /// EXTRACT(SEC FROM DATEADD(DAY, 0 - DAY_OFFSET, TIMESTAMP1));
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExtractSecDayOffsetReplacer : RSExtractSecReplacerBase
    {
        [ImportingConstructor]
        public RSExtractSecDayOffsetReplacer(IPgExtractBuilder extractBuilder) : base(extractBuilder)
        {
        }

        /// <summary>
        /// High is above the Medium priority declared by the other EXTRACT replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            return TryGetSecInnerExpr(node, out var innerExpr, out _)
                && innerExpr is SqlMinus minus
                && IsTimestampMinusDayOffset(minus, ctx);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            if (TryGetSecInnerExpr(node, out var innerExpr, out var compositeArg)
                && compositeArg != null)
            {
                if (innerExpr is SqlMinus minus && IsTimestampMinusDayOffset(minus, ctx))
                {
                    return CreateSecFromTimestampMinusDayOffset(node, compositeArg, minus, ctx);
                }
            }

            return node;
        }

        private SqlFunctionExpr CreateSecFromTimestampMinusDayOffset(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, SqlMinus minus, RSToSnowContext ctx)
        {
            // DATEADD only adds, so subtracting days is written as adding 0 minus the offset, and
            // TS - 3 becomes DATEADD(DAY, 0 - 3, TS). Parentheses around either operand are
            // removed first.
            SqlMinus minusExpr = Sql.Minus(Sql.SignedNumericLiteral(0, null), GetNonParenthesizedExpr(minus.Right));
            var dateAddFunction = PgFunctionUtils.CreateNewFunction("DATEADD",
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.SingleNameExpr(Sql.Ident("DAY"))), Sql.Argument(minusExpr), Sql.Argument(GetNonParenthesizedExpr(minus.Left)) }));

            var datePart = GetDatePartText(compositeArgument);

            var newExtractArguments = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                compositeArgument.Copy(
                    preArguments: null,
                    Sql.Argument(Sql.SingleNameExpr(Sql.Ident(datePart))),
                    postArguments: new List<ISqlPostArgument> { Sql.FromExprPostArgument(dateAddFunction) },
                    trackerTokenSource: ctx),
            });

            return node.Copy(name: null, newExtractArguments, ctx);
        }
    }
}
