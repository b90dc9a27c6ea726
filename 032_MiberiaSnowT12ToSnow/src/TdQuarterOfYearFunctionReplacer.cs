/*
 * Rewrites a one-argument TD_QUARTER_OF_YEAR call whose argument carries a time zone into
 * QUARTER(CONVERT_TIMEZONE('UTC', argument)). IsApplicable uses IsTimeZoneArgument to decide this.
 * It accepts timestamp literals that end in an offset, COALESCE calls whose non-NULL arguments all
 * qualify, and expressions the type solver reports as Timestamptz or Timetz. NewNode first runs
 * PreserveTimeZoneIn over the argument, which turns offset-bearing literals, including those
 * inside COALESCE, into TO_TIMESTAMP_TZ calls so the offset is kept before conversion to UTC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdQuarterOfYearFunctionReplacer : TdSingleReplaceAstDelegate<
        SqlFunctionExpr,
        SqlFunctionExpr,
        T12ToSnowReplacerContext
    >
    {
        /// <summary>
        /// Matches a sign, one or two digits and an optional colon with two more digits, anchored
        /// at the very end of the text, so a literal ending in "+05:30" or "-8" matches while one
        /// ending in plain seconds with no sign does not.
        /// </summary>
        private static readonly Regex TimeZoneOffsetPattern = new Regex(
            @"[-+]\d{1,2}(:\d{2})?$",
            RegexOptions.Compiled
        );

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override object SelectionKey => "TD_QUARTER_OF_YEAR";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext context
        )
        {
            // Any other argument count leaves the call untouched, which lets NewNode read argument
            // 0 without a bounds check.
            if (node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            var argument = FunctionArgumentUtils.GetArgumentAt(node, 0)?.GetExpression();

            return argument != null && IsTimeZoneArgument(argument, context);
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx
        )
        {
            // The migration status is recorded on the pre-rewrite node held by the context, and
            // only when that node is itself a function expression.
            if (ctx.OriginalNode is SqlFunctionExpr functionExpr)
            {
                AssessmentDecorations.SetMigrationStatus(
                    functionExpr,
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Transformation
                );
            }

            // The null-forgiving operators rely on IsApplicable having already found exactly one
            // argument with a non-null expression.
            var timestampArgument = PreserveTimeZoneIn(
                FunctionArgumentUtils.GetArgumentAt(node, 0)!.GetExpression()!,
                ctx
            );

            // Example: TD_QUARTER_OF_YEAR(TIMESTAMP '...+05:30') becomes
            // QUARTER(CONVERT_TIMEZONE('UTC', TO_TIMESTAMP_TZ('...+05:30'))).
            var originalUtcTime = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CONVERT_TIMEZONE"),
                Sql.ArgumentList(
                    [
                        Sql.Argument(Sql.LiteralExpr((SqlLiteral)"UTC")),
                        Sql.Argument(timestampArgument),
                    ]
                )
            );

            return node.Copy(
                Sql.SingleNameExpr((SqlIdent)"QUARTER"),
                Sql.ArgumentList([Sql.Argument(originalUtcTime)]),
                ctx
            );
        }

        private static bool IsTimeZoneArgument(
            SqlExpr argument,
            T12ToSnowReplacerContext context
        )
        {
            // Parentheses are stripped first so ((x)) is judged as x, and the unwrapped form is
            // what the type solver sees.
            argument = UnwrapParentheses(argument);

            if (HasTimeZoneOffset(argument))
            {
                return true;
            }

            // Untyped NULL arguments are skipped, every other argument must qualify through
            // recursion (so nested COALESCE works), and at least one must qualify: COALESCE(NULL,
            // NULL) gives false while COALESCE(NULL, tz_column) gives true.
            if (AsCoalesce(argument) is { } coalesce)
            {
                var coalesceArguments = coalesce.ArgumentList.Arguments;

                // An empty list, or any argument without an expression, rejects the whole
                // COALESCE.
                if (coalesceArguments == null || !coalesceArguments.Any())
                {
                    return false;
                }

                var hasTimeZoneArgument = false;

                foreach (var coalesceArgument in coalesceArguments)
                {
                    var expression = coalesceArgument.GetExpression();

                    if (expression == null)
                    {
                        return false;
                    }

                    if (ExpressionUtils.IsUntypedNullLiteral(UnwrapParentheses(expression)))
                    {
                        continue;
                    }

                    if (!IsTimeZoneArgument(expression, context))
                    {
                        return false;
                    }

                    hasTimeZoneArgument = true;
                }

                return hasTimeZoneArgument;
            }

            // Everything else falls back to the inferred type, with names resolved through the
            // context's symbol resolver.
            var argumentType = TdTypeSolver.Instance.GetType(
                argument,
                key => context.SymbolResolver.GetSymbol(key)
            );

            return argumentType == SqlType.Timestamptz
                || argumentType == SqlType.Timetz;
        }

        private static SqlExpr UnwrapParentheses(SqlExpr argument)
        {
            // Only parentheses around a single expression are unwrapped; a parenthesized list of
            // several expressions is returned as it is.
            while (argument is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
            {
                argument = parenthesized.Expr[0];
            }

            return argument;
        }

        private static SqlFunctionExpr? AsCoalesce(SqlExpr argument)
        {
            // The name is read without schema and quotes and compared case-insensitively, so
            // coalesce and COALESCE both match.
            return argument is SqlFunctionExpr functionExpr
                && FunctionArgumentUtils
                    .GetFunctionName(functionExpr, NameFormat.OmitSchemaAndQuotes)
                    .Equals("COALESCE", StringComparison.OrdinalIgnoreCase)
                ? functionExpr
                : null;
        }

        private static bool HasTimeZoneOffset(SqlExpr argument)
        {
            // Quotes are removed before matching so the closing quote does not block the
            // end-anchored pattern.
            return argument is SqlTimestampLiteral timestampLiteral
                && TimeZoneOffsetPattern.IsMatch(
                    LiteralEmitterUtils.RemoveQuotes(timestampLiteral.Literal.Text)
                );
        }

        private static SqlExpr PreserveTimeZoneIn(
            SqlExpr argument,
            T12ToSnowReplacerContext context
        )
        {
            // Because of this unwrapping, redundant parentheses around the argument are dropped
            // from the output.
            argument = UnwrapParentheses(argument);

            if (AsCoalesce(argument) is { } coalesce)
            {
                var arguments = new List<SqlArgumentBase>();
                foreach (var coalesceArgument in coalesce.ArgumentList.Arguments)
                {
                    var expression = coalesceArgument.GetExpression();
                    // Arguments without an expression are kept as they are; the others are rebuilt
                    // by recursion so literals in nested COALESCE calls are converted too.
                    if (expression == null)
                    {
                        arguments.Add(coalesceArgument);
                    }
                    else
                    {
                        arguments.Add(
                            Sql.Argument(PreserveTimeZoneIn(expression, context))
                        );
                    }
                }

                return coalesce.Copy(coalesce.Name, Sql.ArgumentList(arguments), context);
            }

            return PreserveTimeZone(argument);
        }

        private static SqlExpr PreserveTimeZone(SqlExpr argument)
        {
            // Non-literals and literals without an offset, such as a time-zone column or an
            // untyped NULL, pass through unchanged.
            if (argument is not SqlTimestampLiteral timestampLiteral || !HasTimeZoneOffset(argument))
            {
                return argument;
            }

            // The original literal token is reused as the string argument, so TIMESTAMP
            // '...+05:30' becomes TO_TIMESTAMP_TZ('...+05:30').
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_TIMESTAMP_TZ"),
                Sql.ArgumentList([Sql.Argument(Sql.LiteralExpr(timestampLiteral.Literal))])
            );
        }
    }
}
