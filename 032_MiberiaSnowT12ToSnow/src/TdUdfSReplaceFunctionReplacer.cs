/*
 * Handles UDFSREPLACE in two stages: IsApplicable requires exactly four plain arguments and a
 * convertible flags literal, and NewNode re-reads those flags to choose the output form. REPLACE
 * is used when it gives the same result as the regex; otherwise REGEXP_REPLACE is built. When the
 * replacement is not a plain literal, or contains a backslash or dollar sign, the regex call
 * writes a CHR(1) placeholder and an outer REPLACE swaps it for the original replacement. The
 * original function is also marked as transformed for assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts UDFSREPLACE(text, pattern, replacement, flags) calls whose flags are the
    /// literal 'g' or 'gi'. Plain literal patterns use REPLACE directly; all other
    /// patterns use REGEXP_REPLACE with the matching case parameter.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUdfSReplaceFunctionReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Only these exact lowercase strings convert. Both produce replace-all output; 'gi' alone
        /// selects case-insensitive matching.
        /// </summary>
        private const string GlobalFlag = "g";
        private const string GlobalIgnoreCaseFlag = "gi";
        private const int ExpectedArgumentCount = 4;
        private const int PatternArgumentIndex = 1;
        private const int ReplacementArgumentIndex = 2;
        private const int FlagsArgumentIndex = 3;
        /// <summary>
        /// Argument passed to CHR to build the placeholder that stands in for the replacement
        /// inside REGEXP_REPLACE.
        /// </summary>
        private const int RegexpReplacementPlaceholderCodePoint = 1;
        /// <summary>
        /// Any of these in a literal pattern forces the REGEXP_REPLACE path, because REPLACE would
        /// match them literally rather than as regex syntax.
        /// </summary>
        private static readonly char[] RegexMetacharacters = new[]
        {
            '\\', '|', '.', '*', '+', '?', '(', ')', '[', ']', '{', '}', '^', '$'
        };

        public override PriorityLevel SCPriority => PriorityLevel.Usual;

        protected override object SelectionKey => "UDFSREPLACE";

        /// <summary>
        /// True only for index 2, the replacement, of a four-argument UDFSREPLACE call with
        /// convertible flags. The count test must precede the flags test because
        /// TryGetConvertibleFlags indexes the fourth argument.
        /// </summary>
        public static bool KeepsLiteralArgumentSpelling(SqlFunctionExpr function, int argumentIndex)
        {
            return argumentIndex == ReplacementArgumentIndex &&
                FunctionArgumentUtils.CompareFunctionName(function, "UDFSREPLACE", StringComparison.OrdinalIgnoreCase) &&
                function.ArgumentList.Arguments.Count == ExpectedArgumentCount &&
                TryGetConvertibleFlags(function, out _);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            if (node.ArgumentList.Arguments.Count != ExpectedArgumentCount)
            {
                return false;
            }

            // Every argument must convert to a regular argument, because the builders read .Expr
            // from the converted arguments without further checks.
            foreach (SqlArgumentBase argument in node.ArgumentList.Arguments)
            {
                if (FunctionArgumentUtils.ToRegularArgument(argument) == null)
                {
                    return false;
                }
            }

            return TryGetConvertibleFlags(node, out _);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // If the flags are not convertible, the node is returned unchanged.
            if (!TryGetConvertibleFlags(node, out string flags))
            {
                return node;
            }

            var arguments = node.ArgumentList.Arguments;
            SqlExpr patternExpression = FunctionArgumentUtils.ToRegularArgument(arguments[PatternArgumentIndex]).Expr;
            SqlFunctionExpr result = CanUseLiteralReplacement(patternExpression, flags)
                ? BuildReplace(node, arguments, ctx)
                : BuildRegexpReplace(node, arguments, flags, ctx);

            // Marks the original call, not the new node, as a transformation for this item
            // instance.
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
            {
                originalFunction.SetMigrationStatus(
                    ctx.ItemInstance,
                    Assessment.FunctionMigrationStatus.Transformation);
            }

            return result;
        }

        /// <summary>
        /// Keeps the text, pattern and replacement arguments in order and drops the flags, so
        /// UDFSREPLACE(t,'-','_','g') becomes REPLACE(t,'-','_').
        /// </summary>
        private SqlFunctionExpr BuildReplace(
            SqlFunctionExpr node,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            T12ToSnowReplacerContext context)
        {
            var replaceArguments = new List<SqlArgumentBase>(ExpectedArgumentCount - 1)
            {
                arguments[0],
                arguments[PatternArgumentIndex],
                arguments[ReplacementArgumentIndex],
            };

            return node.Copy(
                Sql.SingleNameExpr("REPLACE"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)replaceArguments),
                context);
        }

        private SqlFunctionExpr BuildRegexpReplace(
            SqlFunctionExpr node,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            string flags,
            T12ToSnowReplacerContext context)
        {
            // 'gi' selects parameter i for case-insensitive matching; 'g' selects c for
            // case-sensitive matching.
            string matchParameter = flags.Equals(GlobalIgnoreCaseFlag, StringComparison.Ordinal) ? "i" : "c";
            SqlArgumentBase replacementArgument = arguments[ReplacementArgumentIndex];
            SqlExpr replacementExpression = FunctionArgumentUtils
                .ToRegularArgument(replacementArgument)
                .Expr;

            // A replacement not shown to be free of backslash and dollar takes the guarded form,
            // so its text is inserted by REPLACE rather than by REGEXP_REPLACE.
            if (NeedsRegexpReplacementGuard(replacementExpression))
            {
                return BuildGuardedRegexpReplace(node, arguments, matchParameter, context);
            }

            return BuildUnguardedRegexpReplace(
                node,
                arguments,
                replacementArgument,
                matchParameter,
                context);
        }

        /// <summary>
        /// Produces REPLACE(REGEXP_REPLACE(text, pattern, CHR(1), 1, 0, p), CHR(1), replacement),
        /// building a separate CHR(1) node for each position.
        /// </summary>
        private SqlFunctionExpr BuildGuardedRegexpReplace(
            SqlFunctionExpr node,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            string matchParameter,
            T12ToSnowReplacerContext context)
        {
            SqlFunctionExpr regexpCall = BuildUnguardedRegexpReplace(
                node,
                arguments,
                Sql.Argument(BuildRegexpReplacementPlaceholder()),
                matchParameter,
                context);

            var replaceArguments = new List<SqlArgumentBase>(ExpectedArgumentCount - 1)
            {
                Sql.Argument(regexpCall),
                Sql.Argument(BuildRegexpReplacementPlaceholder()),
                arguments[ReplacementArgumentIndex],
            };

            return node.Copy(
                Sql.SingleNameExpr("REPLACE"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)replaceArguments),
                context);
        }

        /// <summary>
        /// Builds REGEXP_REPLACE(text, pattern, replacement, 1, 0, param). Position 1 starts at the
        /// first character and occurrence 0 replaces every match; the capacity 4*2-2 = 6 fits the
        /// six arguments.
        /// </summary>
        private SqlFunctionExpr BuildUnguardedRegexpReplace(
            SqlFunctionExpr node,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            SqlArgumentBase replacementArgument,
            string matchParameter,
            T12ToSnowReplacerContext context)
        {
            var regexpArguments = new List<SqlArgumentBase>(ExpectedArgumentCount * 2 - 2)
            {
                arguments[0],
                arguments[PatternArgumentIndex],
                replacementArgument,
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(1))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(0))),
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)matchParameter)),
            };

            return node.Copy(
                Sql.SingleNameExpr("REGEXP_REPLACE"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)regexpArguments),
                context);
        }

        private SqlFunctionExpr BuildRegexpReplacementPlaceholder()
        {
            var replacementArguments = new List<SqlArgumentBase>(1)
            {
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(RegexpReplacementPlaceholderCodePoint))),
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CHR"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)replacementArguments));
        }

        /// <summary>
        /// Flags must be a plain, Unicode or national string literal whose unquoted text equals g
        /// or gi under ordinal comparison, so G or ig fail. The out value is empty on every
        /// failure.
        /// </summary>
        private static bool TryGetConvertibleFlags(SqlFunctionExpr node, out string flags)
        {
            flags = string.Empty;
            if (FunctionArgumentUtils
                    .ToRegularArgument(node.ArgumentList.Arguments[FlagsArgumentIndex])
                    ?.Expr is not SqlLiteralExpr flagsExpression ||
                flagsExpression.Literal.Kind != LiteralKind.UnicodeString &&
                flagsExpression.Literal.Kind != LiteralKind.String &&
                flagsExpression.Literal.Kind != LiteralKind.NationalString)
            {
                return false;
            }

            flags = flagsExpression.GetLiteral(LiteralFormat.Unquoted);
            return flags.Equals(GlobalFlag, StringComparison.Ordinal) ||
                flags.Equals(GlobalIgnoreCaseFlag, StringComparison.Ordinal);
        }

        /// <summary>
        /// Non-literal replacements always need the guard because their content is unknown at
        /// conversion time.
        /// </summary>
        private static bool NeedsRegexpReplacementGuard(SqlExpr replacementExpression)
        {
            if (replacementExpression is not SqlLiteralExpr replacementLiteral ||
                replacementLiteral.Literal.Kind != LiteralKind.UnicodeString &&
                replacementLiteral.Literal.Kind != LiteralKind.String &&
                replacementLiteral.Literal.Kind != LiteralKind.NationalString)
            {
                return true;
            }

            string replacementText = replacementLiteral.GetLiteral(LiteralFormat.Unquoted);
            return replacementText.Contains('\\') || replacementText.Contains('$');
        }

        /// <summary>
        /// With g, a metacharacter-free literal pattern can use case-sensitive REPLACE. With gi it
        /// can only when no character has case: '12-3' passes while 'ab' fails, since REPLACE
        /// cannot ignore case.
        /// </summary>
        private bool CanUseLiteralReplacement(SqlExpr patternExpression, string flags)
        {
            if (patternExpression is not SqlLiteralExpr patternLiteral ||
                patternLiteral.Literal.Kind != LiteralKind.UnicodeString &&
                patternLiteral.Literal.Kind != LiteralKind.String &&
                patternLiteral.Literal.Kind != LiteralKind.NationalString)
            {
                return false;
            }

            string patternText = patternLiteral.GetLiteral(LiteralFormat.Unquoted);
            if (patternText.IndexOfAny(RegexMetacharacters) >= 0)
            {
                return false;
            }

            if (flags.Equals(GlobalFlag, StringComparison.Ordinal))
            {
                return true;
            }

            foreach (char character in patternText)
            {
                // A character whose upper and lower forms are equal, such as a digit or
                // punctuation, matches the same way with or without case folding.
                if (char.ToUpperInvariant(character) != char.ToLowerInvariant(character))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
