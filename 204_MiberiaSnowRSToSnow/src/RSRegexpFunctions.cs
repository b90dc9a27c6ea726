/*
 * Registers RS->Snow rewrites for regular-expression function calls, each exported as an
 * extensible AST delegate. The REGEXP_INSTR base copies the node unchanged and gives subclasses
 * static checks on its arguments. Two REGEXP_REPLACE replacers extend PgRegexpReplaceReplacer and
 * act on the outcome of GetRegexpReplacement: one substitutes the rewritten replacement literal,
 * the other keeps the base result and adds an EWI decoration. Two REGEXP_SUBSTR replacers split
 * calls by whether every argument is a literal, and both wrap the call in COALESCE with an
 * empty-string default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Abstract REGEXP_INSTR delegate whose NewNode only copies the node with tracker tokens;
    /// subclasses decide applicability using the static checks below.
    /// </summary>
    public abstract class RSRegexpInstrReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        /// <summary>
        /// The parameters string can only be the sixth argument (index 5), so six is also the
        /// largest argument count accepted.
        /// </summary>
        private const int ParameterArgumentCount = 6;

        protected override object SelectionKey => "REGEXP_INSTR";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx) =>
            node.Copy(trackerTokenSource: ctx);

        /// <summary>
        /// Accepts 2 to 6 arguments; the third and fourth must be integer literals of at least 1 or
        /// NULL, and the fifth must be 0, 1 or NULL. For example, REGEXP_INSTR(s, 'a', 1, 2, 0,
        /// 'ie') passes, while the same call with 'ci' or with 0 as its third argument fails.
        /// </summary>
        protected static bool HasStaticallyEquivalentArguments(SqlFunctionExpr node)
        {
            var arguments = node.ArgumentList.Arguments;
            if (arguments.Count < 2 || arguments.Count > ParameterArgumentCount)
            {
                return false;
            }

            if (arguments.Count >= 3 && !IsPositiveIntegerOrNull(arguments[2]))
            {
                return false;
            }

            if (arguments.Count >= 4 && !IsPositiveIntegerOrNull(arguments[3]))
            {
                return false;
            }

            if (arguments.Count >= 5 && !IsReturnOptionOrNull(arguments[4]))
            {
                return false;
            }

            // With fewer than six arguments there is no parameters string left to check.
            if (arguments.Count < ParameterArgumentCount)
            {
                return true;
            }

            // A non-literal sixth argument makes TryGetParameters fail, and an empty literal fails
            // the length test. IsCompatibleParameter is case-sensitive, so 'I' is rejected.
            return TryGetParameters(node, out var parameters) &&
                    parameters.Length > 0 &&
                    parameters.All(IsCompatibleParameter) &&
                    !ContainsBothCaseParameters(parameters);
        }

        /// <summary>
        /// True only for a six-argument call whose last argument is a literal containing 'p' or
        /// 'P'.
        /// </summary>
        protected static bool HasPcreParameter(SqlFunctionExpr node) =>
            TryGetParameters(node, out var parameters) &&
                        parameters.Contains("p", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Reports success only when there are exactly six arguments and the last is a literal;
        /// otherwise the out value is empty and the result is false.
        /// </summary>
        private static bool TryGetParameters(SqlFunctionExpr node, out string parameters)
        {
            var arguments = node.ArgumentList.Arguments;
            if (arguments.Count == ParameterArgumentCount &&
                arguments[5] is SqlArgument { Expr: SqlLiteralExpr literal })
            {
                parameters = literal.GetLiteral();
                return true;
            }

            parameters = string.Empty;
            return false;
        }

        private static bool IsCompatibleParameter(char parameter) =>
            parameter is 'c' or 'e' or 'i';

        private static bool ContainsBothCaseParameters(string parameters) =>
            parameters.Contains("c", StringComparison.OrdinalIgnoreCase) &&
                        parameters.Contains("i", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// An argument that is not a plain SqlArgument never qualifies, even if it holds a number.
        /// </summary>
        private static bool IsPositiveIntegerOrNull(SqlArgumentBase argument) =>
            argument is SqlArgument { Expr: var expression } &&
                (ExpressionUtils.IsNullExpression(expression) ||
                    (TryGetInteger(expression, out var value) && value >= 1));

        private static bool IsReturnOptionOrNull(SqlArgumentBase argument) =>
            argument is SqlArgument { Expr: var expression } &&
                (ExpressionUtils.IsNullExpression(expression) ||
                    (TryGetInteger(expression, out var value) && value is 0 or 1));

        /// <summary>
        /// Accepts an unsigned or plus-signed numeric literal. NumberStyles.None rejects signs,
        /// decimal points, exponents and whitespace in the text, so '2.0' and '1e3' fail. Values
        /// beyond int range also fail, and a minus sign is rejected before parsing.
        /// </summary>
        private static bool TryGetInteger(SqlExpr expression, out int value)
        {
            value = 0;
            if (expression is SqlSignedNumericLiteral signed &&
                !(signed.Sign.HasValue && signed.Sign.Value is SqlMinusOperator))
            {
                return int.TryParse(signed.Literal.Text, System.Globalization.NumberStyles.None,
                    System.Globalization.CultureInfo.InvariantCulture, out value);
            }

            return false;
        }
    }

    /// <summary>
    /// Handles REGEXP_REPLACE calls the Pg base accepts and whose replacement analysis reports
    /// Rewritten.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSRegexpReplaceBackreferenceReplacer : PgRegexpReplaceReplacer
    {
        [ImportingConstructor]
        public RSRegexpReplaceBackreferenceReplacer(IPatternMatchingHelper patternMatchingHelper)
            : base(patternMatchingHelper)
        {
        }

        /// <summary>
        /// High priority makes this replacer run ahead of lower-priority delegates for the same
        /// calls.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context) =>
            base.IsApplicable(node, context) &&
                        node.GetRegexpReplacement(context.ItemInstance).Outcome == RSRegexpReplacementOutcome.Rewritten;

        protected override SqlFunctionExpr CreateResult(SqlFunctionExpr node, List<SqlArgumentBase> arguments,
            PgToSnowContext ctx)
        {
            // Works on a copy so the caller's argument list is left unchanged.
            var rewrittenArguments = arguments.ToList();
            var replacement = node.GetRegexpReplacement(ctx.ItemInstance).LiteralText;
            // Index 2 is the third argument, the replacement string, which is replaced by the
            // analysed literal text.
            rewrittenArguments[2] = Sql.Argument(Sql.LiteralExpr(replacement));
            return base.CreateResult(node, rewrittenArguments, ctx);
        }
    }

    /// <summary>
    /// Handles REGEXP_REPLACE calls whose analysis reports EscapedDollarBeforeDigit. The base
    /// conversion is kept unchanged, and a ConversionStatus EWI is attached.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSRegexpReplaceEscapedDollarDigitReplacer : PgRegexpReplaceReplacer
    {
        [ImportingConstructor]
        public RSRegexpReplaceEscapedDollarDigitReplacer(IPatternMatchingHelper patternMatchingHelper)
            : base(patternMatchingHelper)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context) =>
            base.IsApplicable(node, context) &&
                        node.GetRegexpReplacement(context.ItemInstance).Outcome ==
                            RSRegexpReplacementOutcome.EscapedDollarBeforeDigit;

        protected override SqlFunctionExpr CreateResult(SqlFunctionExpr node, List<SqlArgumentBase> arguments,
            PgToSnowContext ctx)
        {
            var result = base.CreateResult(node, arguments, ctx);
            // The decoration is added to the converted node and placed on its right.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ConversionStatus, CommentPos.Right);
            return result;
        }
    }

    /// <summary>
    /// Handles REGEXP_SUBSTR calls whose arguments are all literals. For example,
    /// REGEXP_SUBSTR('abc', 'x') becomes COALESCE(REGEXP_SUBSTR('abc', 'x'), '').
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSRegexpSubstrLiteralNoMatchReplacer : RSRegexpSubstrNoMatchReplacerBase
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context) =>
            HasSupportedArguments(node) && node.ArgumentList.Arguments.All(IsLiteral);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx) =>
            node.Copy(
                Sql.SingleNameExpr("COALESCE"),
                CreateNoMatchDefaultArguments(node, ctx),
                ctx);
    }

    /// <summary>
    /// Handles REGEXP_SUBSTR calls with at least one non-literal argument; its All test is the
    /// negation of the literal-only replacer's, so no call matches both.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSRegexpSubstrNoMatchReplacer : RSRegexpSubstrNoMatchReplacerBase
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context) =>
            HasSupportedArguments(node) && !node.ArgumentList.Arguments.All(IsLiteral);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // Builds IFF arguments. The condition is one IS NOT NULL test per non-literal
            // argument, joined by OR. The second argument is an untyped NULL and the third is the
            // COALESCE default. IsApplicable guarantees at least one non-literal, so Aggregate
            // never receives an empty sequence.
            List<SqlArgumentBase> iffArguments =
            [
                Sql.Argument(node.ArgumentList
                    .Copy(trackerTokenSource: ctx).Arguments
                    .Where(argument => !IsLiteral(argument))
                    .Select(argument => Sql.NullPredicate(
                        ParenthesizeCompoundOperand(argument.GetExpression()),
                        Sql.NullPredicateIsNotNull())).Aggregate<SqlExpr>((left, right) => Sql.Or(left, right))),
                Sql.Argument(ExpressionUtils.UntypedNullLiteral()),
                Sql.Argument(Sql.FunctionExpr(
                    Sql.SingleNameExpr("COALESCE"),
                    CreateNoMatchDefaultArguments(node, ctx)))
            ];
            return node.Copy(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(iffArguments),
                ctx);
        }

        /// <summary>
        /// Wraps operands other than literals, names, calls, casts and parenthesized expressions,
        /// so the IS NOT NULL test applies to the whole expression. For example, a || b becomes (a
        /// || b).
        /// </summary>
        private static SqlExpr ParenthesizeCompoundOperand(SqlExpr operand) =>
            operand
                is SqlLiteralExpr or SqlExprName or SqlFunctionExpr or SqlParenthesizedExpr or SqlCast
                    ? operand
                    : Sql.ParenthesizedExpr(new List<SqlExpr> { operand });
    }

    /// <summary>
    /// Shared REGEXP_SUBSTR checks and the COALESCE(REGEXP_SUBSTR(...), '') argument builder used
    /// by both no-match replacers.
    /// </summary>
    public abstract class RSRegexpSubstrNoMatchReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        private const int MinArgumentCount = 2;
        private const int MaxArgumentCount = 5;
        /// <summary>
        /// The parameters string is the fifth argument, at index 4.
        /// </summary>
        private const int ParametersIndex = 4;

        protected override object SelectionKey => "REGEXP_SUBSTR";

        /// <summary>
        /// Accepts 2 to 5 arguments, each a SqlArgument holding a non-null expression that is not
        /// NULL. A fifth argument passes if it is not a literal. If it is a literal, every
        /// character must be lowercase c, e or i, and an empty string passes.
        /// </summary>
        protected static bool HasSupportedArguments(SqlFunctionExpr node)
        {
            var arguments = node.ArgumentList.Arguments;
            var count = arguments.Count;
            if (count is < MinArgumentCount or > MaxArgumentCount)
            {
                return false;
            }

            if (!arguments.All(argument =>
                    argument is SqlArgument { Expr: var expression } &&
                    expression is not null &&
                    !expression.IsNullExpression()))
            {
                return false;
            }

            return count <= ParametersIndex || HasSupportedParameters(arguments[ParametersIndex]);
        }

        protected static bool IsLiteral(SqlArgumentBase argument) =>
            argument.GetExpression() is SqlLiteralExpr;

        protected static SqlArgumentList CreateNoMatchDefaultArguments(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // Copies the arguments with tracker tokens so the inner REGEXP_SUBSTR does not share
            // nodes with the original call.
            var copiedArguments = node.ArgumentList.Copy(trackerTokenSource: ctx).Arguments;
            List<SqlArgumentBase> defaultArguments =
            [
                Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_SUBSTR"), Sql.ArgumentList(copiedArguments))),
                Sql.Argument(Sql.LiteralExpr(string.Empty))
            ];
            return Sql.ArgumentList(defaultArguments);
        }

        private static bool HasSupportedParameters(SqlArgumentBase argument) =>
                    argument.GetExpression() is not SqlLiteralExpr literal ||
                        literal.GetLiteral().All(parameter => parameter is 'c' or 'e' or 'i');
    }
}
