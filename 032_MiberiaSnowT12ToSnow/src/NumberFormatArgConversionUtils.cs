/*
 * Turns a numeric expression and a number format string, plus an optional NLS parameter string,
 * into a Snowflake expression built from TO_CHAR or helper UDFs. ConvertFormatArg drives a fixed
 * sequence: it restores and then fills the shared static map of separator and currency text,
 * normalises the format, scales for V and takes out the currency element. It then applies the
 * format with TO_CHAR or the PR wrapper UDF, translates separators, and wraps the result in the
 * currency insert UDF. The format string and the expression pass by ref through these steps, so
 * each step sees what the previous ones removed or wrapped. Because the map is static, every call
 * first restores the defaults, so NLS values from one call do not reach the next.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    public class NumberFormatArgConversionUtils
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Matches one NLS setting written with doubled single quotes and one space on each side of
        /// =, such as NLS_NUMERIC_CHARACTERS = '',.''.
        /// </summary>
        static Regex nlsParamRegex = new Regex(@"NLS_(NUMERIC_CHARACTERS|CURRENCY|DUAL_CURRENCY|ISO_CURRENCY) = \'\'[^\']*\'\'", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        static Regex nlsParamValueRegex = new Regex(@"''[^']*''", RegexOptions.Compiled);
        static NumberFormatArgConversionUtils instance = new NumberFormatArgConversionUtils();

        private const string DefaultRadixSeparator = ".";
        private const string DefaultGroupSeparator = ",";
        private const string DefaultCurrency = "$";
        private const string DefaultDualCurrency = "$";
        private const string DefaultIsoCurrency = "\"USD\"";

        private const string CurrencyParamName = "CURRENCY";
        private const string DualCurrencyParamName = "DUAL_CURRENCY";
        private const string IsoCurrencyParamName = "ISO_CURRENCY";
        private const string SeparatorsParamName = "NUMERIC_CHARACTERS";

        private const string InsertCurrencyUDF = "INSERT_CURRENCY_UDF";
        private const string WrapWithBracketsUDF = "WRAP_NEGATIVE_WITH_ANGLE_BRACKETS_UDF";



        /// <summary>
        /// Output text for the C, G, L, U and D format elements. Currency values keep their
        /// surrounding double quotes, which GenerateCurrencyInsertUDF trims.
        /// </summary>
        static Dictionary<string, string> formatElementsMap = new Dictionary<string, string>
        {
            {"C",      DefaultIsoCurrency},
            {"G",      DefaultGroupSeparator},
            {"L",      DefaultCurrency},
            {"U",      DefaultDualCurrency},
            {"D",      DefaultRadixSeparator}
        };

        private NumberFormatArgConversionUtils() { }

        public static NumberFormatArgConversionUtils Instance => instance;


        /// <summary>
        /// Example: L999D99 with no NLS parameters becomes L999D00 after ReplaceSpecialCases, then
        /// 999D00 once L at index 0 is removed, then TO_CHAR(x, '999D00'). No TRANSLATE is added
        /// because the separators are defaults, and the result is
        /// PUBLIC.INSERT_CURRENCY_UDF(TO_CHAR(x, '999D00'), 2, '$').
        /// </summary>
        public SqlExpr ConvertFormatArg(SqlExpr numericArgument, string formatArg, T12ToSnowReplacerContext context, string nlsParams = null)
        {
            SqlExpr toCharResult = numericArgument;
            string currentFormatArg = formatArg.ToUpper();

            ResetToDefaultValues();

            if (nlsParams != null)
            {
                SetFormatElementsMappingValues(nlsParams);
            }

            currentFormatArg = ReplaceSpecialCases(currentFormatArg);

            ConvertVParameter(ref toCharResult, ref currentFormatArg);

            var currencyInformation = GetCurrencyInformation(currentFormatArg);

            bool requiresCurrencyChange = !string.IsNullOrEmpty(currencyInformation.currency);
            if (requiresCurrencyChange)
            {
                // Only the first C, L or U is removed, so the format given to TO_CHAR no longer
                // holds it; its index is kept for placing the currency afterwards.
                currentFormatArg = currentFormatArg.Remove(currencyInformation.startingIndex, 1);
            }

            GeneratePRelementUDF(ref toCharResult, ref currentFormatArg, context);

            GenerateSeparatorsReplace(ref toCharResult, currentFormatArg);

            if (requiresCurrencyChange)
            {
                GenerateCurrencyInsertUDF(ref toCharResult, currentFormatArg, currencyInformation.currency, currencyInformation.startingIndex, context);
            }

            return toCharResult;
        }

        private void GenerateCurrencyInsertUDF(ref SqlExpr toCharResult, string formatArg, string currencyFormatElement, int currencyIndex, T12ToSnowReplacerContext context)
        {
            var functionName = "PUBLIC" + "." + InsertCurrencyUDF;
            context.UdfManager?.AddUDF(InsertCurrencyUDF, context);
            // The insert position is one past the currency's index when the remaining format holds
            // S or MI, otherwise two past; index 0 in 999D00 gives 2.
            var udfArgumentPosition = formatArg.Contains("S") || formatArg.Contains("MI") ? currencyIndex + 1 : currencyIndex + 2;
            var functionArgumentList = new List<SqlArgumentBase>
            {
                 Sql.Argument(toCharResult),
                 Sql.Argument(Sql.LiteralExpr(udfArgumentPosition)),
                 Sql.Argument(Sql.LiteralExpr(formatElementsMap[$"{currencyFormatElement}"].Trim('"'))),
            };
            toCharResult = Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(functionArgumentList));
        }


        private void ConvertVParameter(ref SqlExpr numericArgument, ref string formatArg)
        {
            int position = formatArg.IndexOf("V");
            if (position >= 0)
            {
                // Counts only the 9 characters after V: for 999V99 the count is 2, so the argument
                // is multiplied by 100 and the format becomes 99999.
                var decimalDigits = formatArg.Split('V')[1].Split('9').Length - 1;
                int zeroesCount = (int)Math.Pow(10, decimalDigits);
                numericArgument = Sql.Mult(numericArgument, Sql.SignedNumericLiteral(zeroesCount));
                formatArg = formatArg.Remove(position, 1);
            }
        }

        private void GeneratePRelementUDF(ref SqlExpr currentExpr, ref string formatArg, T12ToSnowReplacerContext context)
        {
            int position = formatArg.IndexOf("PR");
            string functionName;
            List<SqlArgumentBase> functionArgumentList;
            if (position >= 0)
            {
                // PR is removed through ref, so the wrap UDF gets the format without it, and so do
                // the later separator and currency steps.
                formatArg = formatArg.Remove(position, 2);
                functionName = "PUBLIC" + "." + WrapWithBracketsUDF;
                context.UdfManager?.AddUDF(WrapWithBracketsUDF, context);
                functionArgumentList = new List<SqlArgumentBase>
                {
                    Sql.Argument(currentExpr),
                    Sql.Argument(Sql.LiteralExpr(formatArg))
                };
                currentExpr = Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(functionArgumentList));
            }
            else
            {
                // Without PR, a plain TO_CHAR call applies the format.
                functionName = "TO_CHAR";
                functionArgumentList = new List<SqlArgumentBase>
                {
                    Sql.Argument(currentExpr),
                    Sql.Argument(Sql.LiteralExpr(formatArg))
                };
                currentExpr = Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(functionArgumentList));
            }
        }

        private void GenerateSeparatorsReplace(ref SqlExpr toCharResult, string formatArg)
        {
            var containsFormats = formatArg.Contains("D") || formatArg.Contains("G");
            // TRANSLATE is added only when the format uses D or G and an NLS setting changed a
            // separator. It maps '.' to the D text and ',' to the G text, so NUMERIC_CHARACTERS
            // set to ,. swaps the two.
            var formatsChanged = formatElementsMap["D"] != "." || formatElementsMap["G"] != ",";
            if (containsFormats && formatsChanged)
            {
                var functionArgumentList = new List<SqlArgumentBase>
                {
                    Sql.Argument(toCharResult),
                    Sql.Argument(Sql.LiteralExpr(".,")),
                    Sql.Argument(Sql.LiteralExpr(formatElementsMap["D"] +formatElementsMap["G"]))
                };
                toCharResult = Sql.FunctionExpr(Sql.SingleNameExpr("TRANSLATE"), Sql.ArgumentList(functionArgumentList));
            }
        }

        private (string currency, int startingIndex) GetCurrencyInformation(string formatArg)
        {
            var currencyFormats = new char[] { 'C', 'L', 'U' };
            int position = formatArg.IndexOfAny(currencyFormats);
            if (position >= 0)
            {
                return (formatArg[position].ToString(), position);
            }

            return (string.Empty, -1);
        }

        private string GetNlsParameterValue(string nlsParam)
        {
            // The doubled single quotes around the value become double quotes: a value written as
            // ''ab'' comes back as "ab", quotes included.
            return nlsParamValueRegex
                        .Match(nlsParam)
                        .Value
                        .Replace("''", "\"");
        }

        private string ReplaceSpecialCases(string formatArg)
        {
            char[] radixSeparators = new char[] { '.', 'D' };
            char[] decimalCharacters = new char[] { '9', '0' };

            string originalFormatArg = formatArg;

            int dollarSignPosition = formatArg.IndexOf("$");

            // A $ that is not already first is moved to the front.
            if (dollarSignPosition > 0)
            {
                originalFormatArg = originalFormatArg.Remove(dollarSignPosition, 1);
                originalFormatArg = originalFormatArg.Insert(0, "$");
            }

            int radixSeparatorPosition = originalFormatArg.IndexOfAny(radixSeparators);
            bool containsRadixSeparator = radixSeparatorPosition >= 0;
            // Digits after the radix separator change from 9 to 0, so 999.99 becomes 999.00. The
            // split uses both '.' and D, and the separator found is put back between the two
            // parts.
            if (containsRadixSeparator)
            {
                var items = originalFormatArg.Split(radixSeparators);
                originalFormatArg = items[0] + originalFormatArg[radixSeparatorPosition] + items[1].Replace(decimalCharacters[0], decimalCharacters[1]);
            }

            int exponentPosition = originalFormatArg.IndexOf("EEEE");
            if (exponentPosition >= 0)
            {
                // With EEEE, digits before the character just ahead of the cut-off are dropped,
                // and that character becomes a single 9: 99.9EEEE turns into 99.0EEEE above and
                // then 9.0EEEE here.
                var cutOffPosition = containsRadixSeparator ? radixSeparatorPosition : exponentPosition;
                originalFormatArg = originalFormatArg.Substring(0, cutOffPosition - 1).Replace("9", String.Empty).Replace("0", String.Empty)
                                                         + '9' + originalFormatArg.Substring(cutOffPosition);
            }

            return originalFormatArg;
        }

        private void ResetToDefaultValues()
        {
            formatElementsMap["C"] = DefaultIsoCurrency;
            formatElementsMap["G"] = DefaultGroupSeparator;
            formatElementsMap["L"] = DefaultCurrency;
            formatElementsMap["U"] = DefaultDualCurrency;
            formatElementsMap["D"] = DefaultRadixSeparator;
        }

        private void SetFormatElementsMappingValues(string nlsParams)
        {
            var matches = nlsParamRegex.Matches(nlsParams);

            foreach (Match match in matches)
            {
                string paramValue = GetNlsParameterValue(match.Value);

                if (match.Value.ContainsIgnoringCase(SeparatorsParamName))
                {
                    // Index 0 of the value is its opening double quote, so indexes 1 and 2 are the
                    // first two characters inside it, used as D and G.
                    formatElementsMap["D"] = paramValue[1].ToString();
                    formatElementsMap["G"] = paramValue[2].ToString();
                    continue;
                }

                // DUAL_CURRENCY and ISO_CURRENCY are tested before CURRENCY because both names
                // contain CURRENCY and would otherwise set L.
                if (match.Value.ContainsIgnoringCase(DualCurrencyParamName))
                {
                    formatElementsMap["U"] = paramValue;
                    continue;
                }

                if (match.Value.ContainsIgnoringCase(IsoCurrencyParamName))
                {
                    formatElementsMap["C"] = paramValue;
                    continue;
                }

                if (match.Value.ContainsIgnoringCase(CurrencyParamName))
                {
                    formatElementsMap["L"] = paramValue;
                    continue;
                }
            }
        }
    }
}
