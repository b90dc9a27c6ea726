/*
 * Rewrites a cast-with-format node into a call to a date, time, timestamp or char conversion
 * function. The function is chosen from the cast's target type, and its arguments are the cast
 * operand and the format literal with its quotes removed. The Safe_Cast keyword picks the TryTo
 * variant of each date or time function, while a String target maps to ToChar whatever the
 * keyword. The format is scanned for TZH/TZM with its double-quoted sections blanked out, and a
 * hit switches the timestamp choice from the Ntz function to the Tz one. Unmappable targets keep
 * the original node and get an unsupported-syntax issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using static Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCastWithFormatReplacer : SingleReplaceAstDelegate<BQCastWithFormat, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Matches a double-quoted run whose opening and closing quotes are not preceded by a
        /// backslash, so an escaped quote inside does not end it; for example `"T"HH24` matches
        /// `"T"`.
        /// </summary>
        private static readonly Regex QuotedLiteralRegex = new(
            @"(?<!\\)""(?:\\""|[^""])*(?<!\\)""",
            RegexOptions.Compiled
        );

        // Numeric timezone offsets: TZH, TZM (but not TZR/TZD/TZO, which are region/DST info).
        // A preceding letter means this TZ belongs to another word (e.g. "Timezone") — skip.
        private static readonly Regex NumericTzOffsetRegex = new(
            @"(?<![A-Za-z])TZ[HM]",
            RegexOptions.IgnoreCase | RegexOptions.Compiled
        );

        protected override SqlExpr NewNode(BQCastWithFormat node, BQToSnowContext ctx)
        {
            // Only a plain type target can be mapped; any other target form is returned unchanged
            // with an unsupported-syntax issue.
            if (node.Target is not SqlCastTargetType castType)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedSyntaxError, CommentPos.Right, node.GetFriendlyName());
                return node;
            }

            bool isSafeCast = node.Cast.Kind == Miberia.BQ.Sql.Ast.Keyword.Safe_Cast;
            // The `!` assumes the format is a literal; this unquoted text is emitted as the second
            // argument exactly as read, and only the masked copy below is scanned.
            string formatLit = node.FormatString.Literal!.Text.RemoveQuotes();

            // Mask quoted literal contents before checking for TZH/TZM, so "TZH:TZM" inside a format element is not mistaken for numeric tz offsets
            string formatForOffsetCheck = QuotedLiteralRegex.Replace(formatLit, MaskQuotedLiteral);
            // For `HH24:MI TZH:TZM` this is true, for `"TZH" HH24` it is false because the quoted
            // part became spaces, and for `xTZH` the preceding letter blocks the match.
            bool hasNumericTzOffset = NumericTzOffsetRegex.IsMatch(formatForOffsetCheck);

            // Arm order matters: date and time targets are caught before the general date/time
            // arms, and the offset-guarded arm must precede the Ntz fallback; any other type
            // yields null.
            string? fn = castType.TypeTarget switch
            {
                SqlDateTimeType { DateTime: SqlDate } => isSafeCast ? FunctionNames.TryToDate : FunctionNames.ToDate,
                SqlDateTimeType { DateTime: SqlTime } => isSafeCast ? FunctionNames.TryToTime : FunctionNames.ToTime,
                SqlDateTimeType _ when hasNumericTzOffset => isSafeCast ? FunctionNames.TryToTimestampTz : FunctionNames.ToTimestampTz,
                SqlDateTimeType _ => isSafeCast ? FunctionNames.TryToTimestampNtz : FunctionNames.ToTimestampNtz,
                SqlSimpleDataType { Value: SqlType.String } => FunctionNames.ToChar,
                _ => null,
            };

            // A target outside the mapped types, such as a numeric type, is left as the original
            // cast with an issue.
            if (fn == null)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedSyntaxError, CommentPos.Right, node.GetFriendlyName());
                return node;
            }

            // The call is built before the format check so that a partially-unsupported issue
            // attaches to the new call, not to the replaced node.
            var result = Sql.FunctionExpr(
                Sql.SingleNameExpr(fn),
                Sql.ArgumentList([
                    Sql.Argument((SqlExpr)node.CastOperand.Operand.Value),
                    Sql.Argument(Sql.LiteralExpr(formatLit)),
                ]));

            // The masked string is passed, so text inside double quotes is not judged as format
            // elements.
            if (HasUnsupportedFormatElements(formatForOffsetCheck, BQCastFormatInformationProvider.Instance))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PartiallyUnsupportedFunction, CommentPos.Above, formatLit);
            }

            return result;
        }

        /// <summary>
        /// Equal-length blanks keep every later character at its original offset.
        /// </summary>
        private static string MaskQuotedLiteral(Match match) => new(' ', match.Length);
    }
}
