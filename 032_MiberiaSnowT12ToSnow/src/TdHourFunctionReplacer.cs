/*
 * Narrows HOUR calls to those whose single argument already carries a full time value, then
 * re-emits them under the name HOUR and marks the original call as pending migration. IsApplicable
 * accepts time and timestamp literals whose text has the expected shape. It also accepts casts to
 * a plain TIMESTAMP from a verified name, a timestamp literal or canonical timestamp text, and
 * casts of a timestamp literal to a plain TIME. Every other operand is rejected.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHourFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => "HOUR";

        /// <summary>
        /// The pattern matches the whole string, since \A and \z anchor both ends. It needs two
        /// digits each for hours, minutes and seconds, plus an optional fraction of one to six
        /// digits, so 12:34:56.5 matches but 1:2:3 or a seven-digit fraction does not.
        /// </summary>
        private static readonly Regex TimeLiteral = new(
            @"\A[0-9]{2}:[0-9]{2}:[0-9]{2}(?:\.[0-9]{1,6})?\z",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Same time shape, after a four-two-two digit date and a single space, with an optional
        /// signed hh:mm offset; the unquoted literal text is tested, so quotes never reach the
        /// pattern.
        /// </summary>
        private static readonly Regex TimestampLiteral = new(
            @"\A[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}(?:\.[0-9]{1,6})?(?:[+-][0-9]{2}:[0-9]{2})?\z",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Each guard short-circuits: the call must pass the base check, be named HOUR in any
            // letter case, and have exactly one argument that resolves to a regular expression
            // argument.
            if (!base.IsApplicable(node, context) || node.Name is not SqlSingleNameExpr name ||
                !name.Name.Text.Equals("HOUR", StringComparison.OrdinalIgnoreCase) ||
                node.ArgumentList.Arguments.Count != 1 ||
                FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[0])?.Expr is not SqlExpr operand)
            {
                return false;
            }

            return operand switch
            {
                SqlTimestampLiteral timestamp => TimestampLiteral.IsMatch(
                    timestamp.GetLiteral(LiteralFormat.Unquoted)),
                SqlTimeLiteral time => TimeLiteral.IsMatch(time.GetLiteral(LiteralFormat.Unquoted)),
                SqlCastSpecification
                {
                    // Only a plain TIMESTAMP target qualifies: a time zone, data attribute or
                    // WITH/WITHOUT TIME ZONE clause on the cast rejects it before the operand is
                    // inspected.
                    CastOperand.Operand: { HasValue1: true, Value1: SqlExpr value },
                    Target: TdDateCastTarget
                    {
                        Timezone.HasValue: false,
                        DataAttribute.HasValue: false,
                        DateTime: SqlTimestamp { WithWithoutTimeZone.HasValue: false }
                    }
                } => IsTimestampCastOperand(
                    value, node, context),
                SqlCastSpecification
                {
                    // A timestamp literal cast to a plain TIME is accepted outright, with no text
                    // check.
                    CastOperand.Operand: { HasValue1: true, Value1: SqlLiteralExpr { Literal.Kind: Miberia.AnsiSql.AST.LiteralKind.Timestamp } },
                    Target: TdDateCastTarget
                    {
                        Timezone.HasValue: false,
                        DataAttribute.HasValue: false,
                        DateTime: SqlTime { WithWithoutTimeZone.HasValue: false }
                    }
                } => true,
                _ => false
            };
        }

        /// <summary>
        /// A bare name counts only when a decoration on this call marks it verified; a string
        /// literal must hold canonical timestamp text once its quotes are stripped.
        /// </summary>
        private static bool IsTimestampCastOperand(
            SqlExpr operand,
            SqlFunctionExpr call,
            T12ToSnowReplacerContext context)
        {
            return operand switch
            {
                SqlSingleNameExpr => TdDecorations.IsVerifiedHourTextCall(call, context.ItemInstance),
                SqlLiteralExpr
                {
                    Literal.Kind: Miberia.AnsiSql.AST.LiteralKind.Timestamp
                } => true,
                SqlLiteralExpr { Literal: SqlNlString literal } =>
                    TdHourTextSourceProof.IsCanonicalTimestampText(
                        LiteralEmitterUtils.RemoveQuotes(literal.Text)),
                _ => false
            };
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Status is recorded only when the original node is a function call; otherwise the
            // copy is still returned.
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                AssessmentDecorations.SetMigrationStatus(
                    original,
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Pending);
            }

            return node.Copy(Sql.SingleNameExpr("HOUR"), null, ctx);
        }
    }
}
