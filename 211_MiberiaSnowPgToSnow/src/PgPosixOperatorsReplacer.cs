/*
 * Turns the four POSIX regex match operators, case-sensitive or not and negated or not, into a
 * REGEXP_COUNT comparison. IsApplicable and NewNode both classify the node through
 * TryGetMatchSemantics. The left operand becomes the subject through the injected helper, and the
 * right operand becomes the pattern through the overridable GetPattern. For example, the negated
 * case-insensitive operator on a and 'x' yields REGEXP_COUNT(a, 'x', 1, 'msi') = 0.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgPosixOperatorsReplacer : SingleReplaceAstDelegate<PgBinaryOperatorBase, SqlExpr, PgToSnowContext>
    {

        /// <summary>
        /// Regex parameter strings passed as the fourth REGEXP_COUNT argument; the insensitive form
        /// differs only by the added i.
        /// </summary>
        private const string CaseSensitiveParameters = "ms";
        private const string CaseInsensitiveParameters = "msi";

        /// <summary>
        /// Supplies the subject expression built from the left operand.
        /// </summary>
        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public PgPosixOperatorsReplacer([Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
        {
            PatternMatchingHelper = patternMatchingHelper;
        }

        protected override bool IsApplicable(PgBinaryOperatorBase node, PgToSnowContext context)
        {
            // Any other binary operator yields an empty parameter string and is left untouched.
            return TryGetMatchSemantics(node, out _, out _);
        }

        protected override SqlExpr NewNode(PgBinaryOperatorBase node, PgToSnowContext ctx)
        {
            // The result is not checked here because IsApplicable has already confirmed the
            // operator is one of the four.
            TryGetMatchSemantics(node, out string parameters, out bool negated);

            var pattern = PatternMatchingHelper.GetConditionExpression(node.Left, ctx);
            var search = GetPattern(node, ctx);
            // Start position 1 makes the search cover the whole subject.
            var parameter1 = Sql.SignedNumericLiteral(1);
            var parametersExpr = Sql.LiteralExpr(parameters);

            var arguments = Sql.ArgumentList(
                Sql.Argument(pattern),
                Sql.Argument(search),
                Sql.Argument(parameter1),
                Sql.Argument(parametersExpr));

            var regexpCountFunction = Sql.FunctionExpr(
                Sql.SingleNameExpr("REGEXP_COUNT"),
                arguments);

            // A match count above zero means a match, and a count of zero means a negated match.
            return CreateComparisonOperation(regexpCountFunction, negated);
        }

        /// <summary>
        /// Override point for subclasses that must rewrite the pattern; the base returns the right
        /// operand unchanged.
        /// </summary>
        protected virtual SqlExpr GetPattern(PgBinaryOperatorBase node, PgToSnowContext ctx)
        {
            return node.Right;
        }

        private static bool TryGetMatchSemantics(PgBinaryOperatorBase node, out string parameters, out bool negated)
        {
            (parameters, negated) = node switch
            {
                PgMatchSensitiveOperator => (CaseSensitiveParameters, false),
                PgNotMatchSensitiveOperator => (CaseSensitiveParameters, true),
                PgMatchInsensitiveOperator => (CaseInsensitiveParameters, false),
                PgNotMatchInsensitiveOperator => (CaseInsensitiveParameters, true),
                _ => (string.Empty, false)
            };

            // The empty string is the sentinel for an unrecognised operator.
            return parameters.Length > 0;
        }

        private static SqlComparisonOperation CreateComparisonOperation(SqlFunctionExpr regexpCountFunction, bool negated)
        {
            var zero = Sql.SignedNumericLiteral(0);

            return negated
                ? Sql.Eql(regexpCountFunction, zero)
                : Sql.Gt(regexpCountFunction, zero);
        }
    }
}
