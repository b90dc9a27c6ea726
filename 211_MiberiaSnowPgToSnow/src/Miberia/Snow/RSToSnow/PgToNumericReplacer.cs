/*
 * Rewrites TO_NUMBER calls that have exactly two literal arguments, checking the format literal
 * against the input literal before converting it. If the format has unsupported elements or the
 * input does not fit it, the call is left as it is and tagged with an unrecognized-pattern issue.
 * Otherwise the call is rebuilt with the same name, the same input and a transformed format, and
 * tagged as mapped with transformations. IsValidFormat first compares sign positions, then
 * normalizes both strings and hands them to ValidateFormatSize. ValidateFormatSize builds up
 * TotalDigits and TotalDecimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgToNumericReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, PgToSnowContext>
    {
        protected override object SelectionKey => "TO_NUMBER";

        /// <summary>
        /// These are instance state, filled during validation and reset at the start of each
        /// NewNode call.
        /// </summary>
        private int TotalDigits { get; set; }
        private int TotalDecimals { get; set; }

        /// <summary>
        /// Only the argument shapes are checked here, and format support is judged later in
        /// NewNode.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context) => AreValidArguments(node.ArgumentList);

        protected override SqlExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Resetting first stops counts from an earlier call carrying over into this one.
            TotalDigits = TotalDecimals = 0;

            SqlExpr result;

            SqlLiteralExpr inputValue = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First) as SqlLiteralExpr;
            string inputValueText = inputValue?.Literal.Text ?? string.Empty;
            SqlLiteralExpr formatValue = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) as SqlLiteralExpr;
            // AreValidArguments already requires this argument to be a literal, so formatValue is
            // not null here.
            string formatValueText = formatValue.Literal.Text;

            PgToNumberFormatInformationProvider pgToSnowFormatInformationProvider = new PgToNumberFormatInformationProvider();
            // The unsupported-element check runs first, and IsValidFormat only runs when that
            // check passes.
            if (FormatTransformer.HasUnsupportedFormatElements(formatValueText, pgToSnowFormatInformationProvider) || !IsValidFormat(inputValueText, formatValueText))
            {
                result = node;
                EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, IssueName.UnrecognizedDatePattern, CommentPos.Left, LiteralEmitterUtils.RemoveQuotes(formatValueText));
                return result;
            }
            
            var transformedFormatValue = FormatTransformer.TransformFormat(formatValue.Literal.Text, pgToSnowFormatInformationProvider);
            var arguments = new List<SqlArgumentBase>()
            {
                Sql.Argument(inputValue),
                Sql.Argument(Sql.LiteralExpr(transformedFormatValue))
            };

            SqlArgumentList argumentList = Sql.ArgumentList(arguments);
            result = Sql.FunctionExpr(node.Name, argumentList);

            // A successful rewrite is still tagged, and the tag carries the original format text.
            EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, IssueName.FunctionMappedWithTransformations, CommentPos.Left, formatValueText);
            return result;
        }

        private static bool AreValidArguments(SqlArgumentList arguments) => arguments.Arguments.Count == 2
            && arguments.Arguments.All(arg => FunctionArgumentUtils.GetExpression(arg) is SqlLiteralExpr);

        private bool IsValidFormat(string inputValueText, string formatText)
        {
            int negativeSign = inputValueText.IndexOf('-');
            int positiveSign = inputValueText.IndexOf('+');
            int signPosition = formatText.IndexOf('S');
            // A sign check passes when either sign's index equals the index of S. When there is no
            // sign and no S, all three indexes are -1. For example, '-1.5' with 'S9.9' gives 1 for
            // both the '-' and the 'S'.
            if(negativeSign != signPosition && positiveSign != signPosition)
            {
                return false;
            }

            // For example, 'S9G999D99' becomes 9,999.99, and the input '-1,234.56' becomes
            // 1,234.56.
            formatText = CleanFormat(formatText);
            inputValueText = CleanInput(inputValueText);

            return ValidateFormatSize(formatText, inputValueText);
        }

        private bool ValidateFormatSize(string formatText, string inputValueText)
        {
            string[] formatParts = formatText.Split(',', '.');
            string[] inputParts = inputValueText.Split(',', '.');
            
            // Both sides must have the same number of groups. Using the example above, [9,999,99]
            // and [1,234,56] each have three groups.
            if(formatParts.Length != inputParts.Length)
            {
                return false;
            }

            if(formatText.Contains('.') || formatText.Contains('D', StringComparison.OrdinalIgnoreCase))
            {
               // Only the group after the last separator counts as decimals, so 9,999.99 gives
               // TotalDecimals = 2.
               TotalDecimals = formatParts[formatParts.Length - 1].Length;
            }

            for(int i = 0; i < inputParts.Length; i++)
            {
                if(TotalDecimals > 0 && i == inputParts.Length - 1)
                {
                    string format = formatParts[i];
                    string input = inputParts[i];
                    // With format 90 and input 5, inputZeroes is 1. The unfilled tail "0" contains
                    // a '0', so the input is rejected.
                    int inputZeroes = format.Length - input.Length;
                    if(inputZeroes < 0)
                    {
                        return false;
                    }
                    if(inputZeroes != 0 && format[^inputZeroes..].Contains('0'))
                    {
                        return false;
                    }
                }
                else if (formatParts[i].Length < inputParts[i].Length)
                {
                    return false;
                }
                else
                {
                    // Integer groups add the format width, so for 9,999.99 TotalDigits ends at 1 +
                    // 3 = 4.
                    TotalDigits += formatParts[i].Length;
                }
            }

            return true;
        }

        private string CleanFormat(string format)
        {
            format = format.Trim('\'', '"');
            // Quotes, sign, currency and fill-mode elements are removed whatever their case,
            // leaving only digit and separator characters for the size check.
            format = Regex.Replace(format, @"(SG?)|(PL)|(MI)|(PR)|(FM)|(L)|(\$)", string.Empty, RegexOptions.IgnoreCase);
            format = Regex.Replace(format, "G", ",", RegexOptions.IgnoreCase);
            format = Regex.Replace(format, "D", ".", RegexOptions.IgnoreCase);
            return format;
        }

        /// <summary>
        /// Quotes, signs and '$' are trimmed only from the ends of the input.
        /// </summary>
        private string CleanInput(string inputValue) => inputValue.Trim('\'', '"', '+', '-', '$');
    }
}
