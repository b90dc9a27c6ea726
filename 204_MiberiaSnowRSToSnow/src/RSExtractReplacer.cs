/*
 * Handles EXTRACT calls whose date part is DECADE, MICROSECONDS or MILLISECONDS, matched without
 * regard to case. IsApplicable accepts a call only when its first argument is a composite argument
 * (the part, then FROM and an expression) and the part text is in RedshiftDateParts. NewNode then
 * reads the part and the FROM expression again. DECADE goes to the builder's
 * CreateCeilOfExtractYearDiv with a divisor of 10, and the two sub-second parts are derived from
 * the nanosecond part with FLOOR and MOD.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExtractReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        private static readonly HashSet<string> RedshiftDateParts = new(StringComparer.OrdinalIgnoreCase)
        {
            "DECADE",
            "MICROSECONDS",
            "MILLISECONDS"
        };

        private readonly IPgExtractBuilder ExtractBuilder;

        [ImportingConstructor]
        public RSExtractReplacer(
            [Import(AllowDefault = true)] IPgExtractBuilder extractBuilder)
        {
            this.ExtractBuilder = extractBuilder;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        protected override object SelectionKey => "EXTRACT";

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // A first argument of any other shape, such as a plain expression, makes the call
            // ineligible for this replacer.
            if (node.ArgumentList.Arguments.First is not SqlCompositeArgument compositeArgument)
            {
                return false;
            }

            string datePart = this.ExtractBuilder.GetDatePartText(compositeArgument);
            return RedshiftDateParts.Contains(datePart);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var compositeArgument = FunctionArgumentUtils
                .GetArgumentAt<SqlCompositeArgument>(node.ArgumentList.Arguments, position: 0);
            string unit = this.ExtractBuilder.GetDatePartText(compositeArgument);
            // The FROM expression is read for every part, though only the sub-second arms use it.
            SqlExpr timestampExpression = FunctionArgumentUtils
                .GetFirstPostArgumentOfType<SqlFromExprPostArgument>(compositeArgument).Expr;

            // The set lookup ignores case but the switch does not, so the unit is upper-cased
            // before matching. The default arm only runs for a part outside the set.
            return unit.ToUpperInvariant() switch
            {
                "DECADE" => this.ExtractBuilder.CreateCeilOfExtractYearDiv(node, compositeArgument, divisor: 10, ctx),
                "MICROSECONDS" => CreateModOfFloorNanosecondDiv(timestampExpression, divisor: 1000),
                "MILLISECONDS" => CreateModOfFloorNanosecondDiv(timestampExpression, divisor: 1_000_000),
                _ => throw new InvalidOperationException($"Unexpected Redshift date part: {unit}")
            };
        }

        /// <summary>
        /// Builds MOD(FLOOR(nanos / divisor), 1000000000 / divisor). For 123456789 ns, divisor 1000
        /// gives 123456 microseconds; divisor 1000000 gives 123 milliseconds.
        /// </summary>
        private SqlFunctionExpr CreateModOfFloorNanosecondDiv(SqlExpr timestampExpr, int divisor)
        {
            SqlDiv division = Sql.Div(
                this.ExtractBuilder.CreateDatePartNanosecond(timestampExpr),
                Sql.SignedNumericLiteral(divisor, null));
            SqlFunctionExpr flooredDivision = PgFunctionUtils.CreateNewFunction("FLOOR", Sql.Argument(division));

            return PgFunctionUtils.CreateNewFunction(
                "MOD",
                Sql.Argument(flooredDivision),
                Sql.Argument(Sql.SignedNumericLiteral(1_000_000_000 / divisor, null)));
        }
    }
}
