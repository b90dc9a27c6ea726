/*
 * Rewrites TIMESTAMP 'epoch' + value * INTERVAL one second, with the interval on either side of
 * the product, into TO_TIMESTAMP_NTZ(value). IsApplicable checks only the shape. NewNode checks
 * that the interval is exactly one second; any other interval leaves the node unchanged and adds
 * an issue decoration. If the value is an integer division by the literal 1000, either bare or as
 * the only argument of FLOOR, the argument becomes TRUNC(CAST(left AS BIGINT) / 1000). Whether a
 * division is integer is decided from the division in ctx.OriginalNode when one exists, using
 * literal parsing or the type solver.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSTimestampEpochReplacer : SingleReplaceAstDelegate<SqlPlus, SqlExpr, RSToSnowContext>
    {
        /// <summary>
        /// Compared case-insensitively with the timestamp literal's GetValue() text, including the
        /// quotes written into this constant.
        /// </summary>
        private const string EpochLiteral = "'epoch'";
        /// <summary>
        /// Compared ordinally with the divisor's literal text, so a divisor written as 1000.0 does
        /// not match and the value is passed through untouched.
        /// </summary>
        private const string MillisecondsDivisor = "1000";
        /// <summary>
        /// Matches a one-second interval text with optional quotes, such as '1 second', "1 SECS" or
        /// 1s; '2 seconds' or '1 minute' fail.
        /// </summary>
        private static readonly Regex OneSecondIntervalRegex = new Regex(
            @"^\s*['""]?1['""]?\s*(s|sec|secs|second|seconds)\b['""]?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Type names accepted case-insensitively when the solved type's enum value is not one that
        /// IsIntegerType accepts.
        /// </summary>
        private static readonly HashSet<string> IntegerTypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "INT",
            "INTEGER",
            "SMALLINT",
            "BIGINT",
            "EXACTNUMERIC",
            "BYTEINT",
            "TINYINT",
            "INT8",
        };

        /// <summary>
        /// The interval's value is not checked here, so intervals other than one second still reach
        /// NewNode, where they are flagged instead of being skipped.
        /// </summary>
        protected override bool IsApplicable(SqlPlus node, RSToSnowContext context)
        {
            if (node.Left is SqlTimestampLiteral epochLiteral &&
                epochLiteral.GetValue().Equals(EpochLiteral, StringComparison.OrdinalIgnoreCase) &&
                node.Right is SqlMult mult)
            {
                return mult.Left is SqlIntervalLiteral ||
                       mult.Right is SqlIntervalLiteral;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlPlus node, RSToSnowContext ctx)
        {
            if (!(node.Right is SqlMult mult))
            {
                return node;
            }

            // If both operands are interval literals, the right one is taken as the interval.
            SqlIntervalLiteral intervalLiteral =
                mult.Right as SqlIntervalLiteral ?? mult.Left as SqlIntervalLiteral;
            // On an invalid interval, the original node is kept and a
            // CustomReplacerChangesSemantics issue is placed above it with an empty message.
            if (intervalLiteral == null || !IsValidInterval(intervalLiteral))
            {
                EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    IssueName.CustomReplacerChangesSemantics,
                    CommentPos.Above,
                    string.Empty);
                return node;
            }

            // The value is the operand that is not the chosen interval, matching the choice made
            // above.
            SqlExpr valueExpr =
                mult.Right is SqlIntervalLiteral
                    ? mult.Left.GetExpr()
                    : mult.Right.GetExpr();

            SqlArgument timestampArgument = Sql.Argument(
                BuildTimestampArgument(valueExpr, ctx));

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
                Sql.ArgumentList(new List<SqlArgumentBase> { timestampArgument }));
        }

        /// <summary>
        /// Returns valueExpr unchanged unless it holds an integer division whose divisor is the
        /// literal 1000. In that case it builds TRUNC(CAST(left AS BIGINT) / divisor) and reuses
        /// the original divisor node. Any FLOOR wrapper is dropped.
        /// </summary>
        private static SqlExpr BuildTimestampArgument(SqlExpr valueExpr, RSToSnowContext ctx)
        {
            SqlDiv millisDiv = GetMillisecondsDivision(valueExpr, ctx);
            if (millisDiv == null ||
                !(millisDiv.Right is SqlSignedNumericLiteral divisorLiteral) ||
                !divisorLiteral.Literal.Text.Equals(MillisecondsDivisor, StringComparison.Ordinal))
            {
                return valueExpr;
            }

            SqlSimpleDataType resultType = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Bigint));
            SqlExpr divisionLeft = millisDiv.Left;

            // An operand that is already CAST(x AS BIGINT) is unwrapped to x, so the result does
            // not become CAST(CAST(x AS BIGINT) AS BIGINT).
            if (millisDiv.Left is SqlCastSpecification existingCast &&
                existingCast.CastOperand != null &&
                existingCast.CastOperand.Operand.HasValue1 &&
                existingCast.CastOperand.Operand.Value1 is SqlExpr castedExpr &&
                IsBigintCastTarget(existingCast.Target))
            {
                divisionLeft = castedExpr;
            }

            SqlCastSpecification castSpecification = Sql.CastSpecification(
                Sql.CastOperand(divisionLeft),
                Sql.CastTargetType(resultType));

            SqlDiv truncatedDivision = Sql.Div(
                castSpecification,
                millisDiv.Right);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TRUNC"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(truncatedDivision),
                }));
        }

        /// <summary>
        /// Looks for the division either as the value itself or as the single argument of FLOOR,
        /// and returns null otherwise. In the FLOOR form, a left operand cast to BIGINT is also
        /// accepted when the integer check fails.
        /// </summary>
        private static SqlDiv GetMillisecondsDivision(SqlExpr valueExpr, RSToSnowContext ctx)
        {
            if (valueExpr is SqlDiv directDivision &&
                IsIntegerDivision(directDivision, ctx))
            {
                return directDivision;
            }

            if (valueExpr is SqlFunctionExpr function &&
                FunctionArgumentUtils.GetFunctionName(function, NameFormat.SimpleQualified).Equals("FLOOR", StringComparison.OrdinalIgnoreCase) &&
                function.ArgumentList.Arguments.Count == 1 &&
                FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]) is SqlDiv floorDivision &&
                (IsIntegerDivision(floorDivision, ctx) ||
                 floorDivision.Left is SqlCastSpecification floorCast &&
                 IsBigintCastTarget(floorCast.Target)))
            {
                return floorDivision;
            }

            return null;
        }

        /// <summary>
        /// Performs the same division lookup as GetMillisecondsDivision, but on the value taken
        /// from ctx.OriginalNode and without any integer check. It returns null when that node does
        /// not have the epoch-plus-product shape.
        /// </summary>
        private static SqlDiv GetOriginalDivision(RSToSnowContext ctx)
        {
            SqlExpr originalValueExpr = GetOriginalValueExpr(ctx);
            switch (originalValueExpr)
            {
                case null:
                    return null;
                case SqlDiv directDivision:
                    return directDivision;
                case SqlFunctionExpr function
                    when FunctionArgumentUtils.GetFunctionName(function, NameFormat.SimpleQualified).Equals("FLOOR", StringComparison.OrdinalIgnoreCase) &&
                         function.ArgumentList.Arguments.Count == 1 &&
                         FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]) is SqlDiv floorDivision:
                    return floorDivision;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Picks the non-interval operand of the original product in the same way NewNode does.
        /// </summary>
        private static SqlExpr GetOriginalValueExpr(RSToSnowContext ctx)
        {
            if (!(ctx.OriginalNode is SqlPlus originalNode) ||
                !(originalNode.Right is SqlMult mult))
            {
                return null;
            }

            return mult.Right is SqlIntervalLiteral
                ? mult.Left.GetExpr()
                : mult.Right.GetExpr();
        }

        /// <summary>
        /// True only for a simple data type whose alias keyword text equals the name of
        /// SqlTypeAlias.Bigint, ignoring case.
        /// </summary>
        private static bool IsBigintCastTarget(SqlCastTarget target)
        {
            return target is SqlCastTargetType targetType &&
                   targetType.TypeTarget is SqlSimpleDataType simpleDataType &&
                   simpleDataType.TypeAlias is SqlTypeAliasKeyword aliasKeyword &&
                   aliasKeyword.Text.Equals(SqlTypeAlias.Bigint.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whenever the original tree yields a division, its operands are checked in place of those
        /// of the division passed in, so the types come from the tree in ctx.OriginalNode.
        /// </summary>
        private static bool IsIntegerDivision(SqlDiv division, RSToSnowContext ctx)
        {
            SqlDiv originalDivision = GetOriginalDivision(ctx) ?? division;

            return IsIntegerExpr(originalDivision.Left, ctx) &&
                   IsIntegerExpr(originalDivision.Right, ctx);
        }

        private static bool IsIntegerExpr(SqlExpr expr, RSToSnowContext ctx)
        {
            // Fast path for literals: the text "1000" parses as a long and counts as integer,
            // while "1000.0" fails and falls through to the type solver.
            if (expr is SqlSignedNumericLiteral &&
                long.TryParse(
                    ((SqlSignedNumericLiteral)expr).Literal.Text,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out _))
            {
                return true;
            }

            // Column and variable types are resolved through the symbol resolver. A null result
            // counts as not integer, and the rewrite to TRUNC is then skipped.
            SqlSymbolType type = ctx.TypeSolver.GetType(
                expr,
                key => ctx.SymbolResolver.GetSymbol(key, null, default),
                null,
                true);

            return type != null &&
                   (IsIntegerType(type.Value) ||
                    IntegerTypeNames.Contains(type.Name));
        }

        private static bool IsIntegerType(SqlType type)
        {
            return type == SqlType.Integer ||
                   type == SqlType.Bigint ||
                   type == SqlType.Smallint ||
                   type == SqlType.ExactNumeric ||
                   type == SqlType.Byteint ||
                   type == SqlType.Bigint ||
                   type == SqlType.Tinyint;
        }

        /// <summary>
        /// With a qualifier, as in INTERVAL '1' SECOND, the unquoted value must be "1" and the
        /// qualifier must be SECOND, so '60' SECOND and '1' MINUTE both fail. Without a qualifier,
        /// the whole text must match the regex.
        /// </summary>
        private static bool IsValidInterval(SqlIntervalLiteral interval)
        {
            if (interval.IntervalQualifier.HasValue)
            {
                return interval.Literal.Text.Trim('\'', '"')
                           .Equals("1", StringComparison.Ordinal) &&
                       interval.IntervalQualifier.Value.GetText()
                           .Equals("SECOND", StringComparison.OrdinalIgnoreCase);
            }

            return OneSecondIntervalRegex.IsMatch(interval.Literal.Text);
        }
    }
}
