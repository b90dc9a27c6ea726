/*
 * Rewrites a two-argument JSON_ARRAY_LENGTH call whose flag is computed (neither a literal nor a
 * null expression) into ARRAY_SIZE over a parse chosen at run time. NewNode nests two IFF calls:
 * the outer one yields NULL when the flag is null, and the inner one picks TRY_PARSE_JSON when the
 * flag is true and PARSE_JSON otherwise. The input must be varchar-typed or a JSON_SERIALIZE call.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Handles the helper flag form when the flag argument is not a literal.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonArrayLengthComputedFlagReplacer : RSJsonArrayLengthReplacerBase
    {
        /// <summary>
        /// This is lower than the High-based priorities of the literal-flag sibling replacers.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 2;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            return IsVarcharJsonInput(node, context)
                && TryGetFlag(node, out var flag)
                && flag is not SqlLiteralExpr
                && !ExpressionUtils.IsNullExpression(flag);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            return CreateArraySize(CreateRuntimeParseChoice(node, context));
        }

        /// <summary>
        /// Grouping keeps IS NOT NULL applied to the whole comparison, giving (a = b) IS NOT NULL
        /// rather than letting it bind to b alone.
        /// </summary>
        private static SqlExpr ParenthesizeComparison(SqlExpr expr)
        {
            return expr is SqlComparisonOperation
                ? Sql.ParenthesizedExpr(new[] { expr })
                : expr;
        }

        private static SqlExpr CreateRuntimeParseChoice(SqlFunctionExpr node, RSToSnowContext context)
        {
            // Two separate copies are taken because the input and flag each appear twice in the
            // output tree.
            var helperArgs = node.ArgumentList
                .Copy(null, context)
                .Arguments;
            var tryParseInput = FunctionArgumentUtils.GetExpression(helperArgs[0]);
            var flagArg = FunctionArgumentUtils.GetExpression(helperArgs[1]);

            var arguments = node.ArgumentList
                .Copy(null, context)
                .Arguments;
            var inputArg = FunctionArgumentUtils.GetExpression(arguments[0]);
            var flagArg2 = FunctionArgumentUtils.GetExpression(arguments[1]);

            var innerIff = Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(
                    Sql.Argument(flagArg2),
                    Sql.Argument(CreateParseCall(tryParseInput, "TRY_PARSE_JSON")),
                    Sql.Argument(CreateParseCall(inputArg, "PARSE_JSON"))));

            // For JSON_ARRAY_LENGTH(col, f) the result is IFF(f IS NOT NULL, IFF(f,
            // TRY_PARSE_JSON(col), PARSE_JSON(col)), NULL).
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.NullPredicate(ParenthesizeComparison(flagArg), Sql.NullPredicateIsNotNull())),
                    Sql.Argument(innerIff),
                    Sql.Argument(Sql.LiteralExpr(SqlLiteral.Null))));
        }
    }
}
