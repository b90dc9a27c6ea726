/*
 * Rewrites an Oracle TO_DATE call into Snowflake SQL, exported as an Ora->Snow AST delegate that
 * is selected by the TO_DATE key. CreateResultFunction first tries three exact formats, each only
 * when the first argument is a plain value: the seconds-since-midnight form, the short-year forms
 * and RRRRMM. Otherwise it turns RR and RRRR year elements in a literal format into Y elements.
 * Every path except the first two goes through AddCastToFirstArgumentIfIsNotASqlLiteralExpr, which
 * renders a non-literal value as text and prunes an ignorable third argument. When an R year
 * element was found, the result is then wrapped in RR century handling, either inline or through a
 * UDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToDateFunctionReplacer : OraCastingFunctionBaseReplacer
    {
        /// <summary>
        /// These are the R-year elements matched in the format text, with RRRR tried before RR; YY
        /// and YYYY are the elements that replace them.
        /// </summary>
        private const string DOUBLE_R_FORMAT = "RR";

        private const string DOUBLE_Y_FORMAT = "YY";
        private const string QUADRUPLE_R_FORMAT = "RRRR";
        private const string QUADRUPLE_Y_FORMAT = "YYYY";
        /// <summary>
        /// This is the name of the UDF that AddDateToRRFormatUDF invokes when the pivot is not
        /// built inline.
        /// </summary>
        private const string DATE_TO_RR_FORMAT_UDF = "DATE_TO_RR_FORMAT_UDF";
        protected override object SelectionKey => "TO_DATE";
        protected override string[] UnsupportedFormats { get; } = {"FX", "FM", "DDD", "MONTH", "RM", "SSSSS", "Y,YYY", "DS", "DL", "TZR", "X"};
        /// <summary>
        /// These are exactly the formats that CreateResultFunction handles through its own early
        /// returns: YYYYMMDDSSSSS, RRRRMM and each short-year format.
        /// </summary>
        protected override string[] RewrittenFormats { get; } = ["YYYYMMDDSSSSS", "RRRRMM", .. OraCompoundDateFormatUtils.ShortYearFormats];

        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Medium + 1; }
        }

        public OraToDateFunctionReplacer() : base()
        {
        }

        protected override SqlFunctionExpr CreateResultFunction(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // This is a mutable copy of the arguments; later steps overwrite the format at index
            // 1, and GetNewArgumentList sets index 0 and may remove index 2.
            var arguments = node.ArgumentList.Arguments.ToList();
            var hasPlainValueArgument = OraCompoundDateFormatUtils.HasPlainValueArgument(node);
            // The exact-format branches need a plain value argument and are checked in this order,
            // so YYYYMMDDSSSSS is tried before any short-year format, and both are tried before
            // RRRRMM.
            if (hasPlainValueArgument && OraCompoundDateFormatUtils.TryGetExactFormat(node, "YYYYMMDDSSSSS", out var fullFormat))
            {
                return OraCompoundDateFormatUtils.BuildDateAndSecondsSinceMidnight(node, GetFirstArgumentExpr(node), fullFormat);
            }

            foreach (var shortYearFormat in OraCompoundDateFormatUtils.ShortYearFormats)
            {
                if (hasPlainValueArgument && OraCompoundDateFormatUtils.TryGetExactFormat(node, shortYearFormat, out var matchedFormat))
                {
                    return OraCompoundDateFormatUtils.BuildShortYearDate(GetFirstArgumentExpr(node), matchedFormat);
                }
            }

            if (hasPlainValueArgument && OraCompoundDateFormatUtils.TryGetExactFormat(node, "RRRRMM", out var twoDigitYearFormat))
            {
                // Only the year element of the matched format changes; the new literal replaces
                // the format argument, and the value still goes through the text rendering.
                var rewrittenFormat = OraCompoundDateFormatUtils.ReplaceYearRElementWithY(twoDigitYearFormat);

                arguments[1] = Sql.Argument(Sql.LiteralExpr((AnsiSql.AST.SqlLiteral)rewrittenFormat));
                return AddCastToFirstArgumentIfIsNotASqlLiteralExpr(node, arguments, ctx);
            }

            string fourDigitYearElementFormat = null;
            // Both calls scan the same literal, so they succeed or fail together. For example,
            // DD-MON-RR yields DD-MON-YY and DD-MON-YYYY. If the first call fails, the second is
            // skipped and fourDigitYearElementFormat stays null, which turns off the RR handling
            // below.
            if (arguments.Count > 1 && TryGetDoubleRFormat(arguments[1], DOUBLE_Y_FORMAT, out string doubleYFormat) &&
                TryGetDoubleRFormat(arguments[1], QUADRUPLE_Y_FORMAT, out fourDigitYearElementFormat))

            {
                // Single quote characters are removed from the YY text before it becomes the new
                // format literal.
                arguments[1] = Sql.Argument(Sql.LiteralExpr((AnsiSql.AST.SqlLiteral)doubleYFormat.Replace("'", String.Empty)));
            }

            var resultFunction = AddCastToFirstArgumentIfIsNotASqlLiteralExpr(node, arguments, ctx);
            // A plain value gets the four-digit fallback built by ApplyRRYear; any other value
            // gets only the century pivot.
            if (fourDigitYearElementFormat != null && hasPlainValueArgument)
            {
                resultFunction = ApplyRRYear(resultFunction, fourDigitYearElementFormat, ctx);
            }
            else if (fourDigitYearElementFormat != null)
            {
                resultFunction = ApplyRRCenturyPivot(resultFunction, ctx);
            }

            return resultFunction;
        }

        /// <summary>
        /// Builds four expressions and hands them to OraRrCenturyPivotUtils to combine: TRY_TO_DATE
        /// with the YY format, a call and a TRY_TO_DATE with the four-digit format, and the
        /// century-pivoted YY TRY_TO_DATE.
        /// </summary>
        private SqlFunctionExpr ApplyRRYear(SqlFunctionExpr twoDigitYearDate, string fourDigitYearFormat, OraToSnowContext ctx)
        {
            var arguments = twoDigitYearDate.ArgumentList.Arguments.ToList();

            var tryToDataFunction = twoDigitYearDate.Copy(Sql.SingleNameExpr("TRY_TO_DATE"), null, ctx);
            var newTwoDigitYearDateFormat = Sql.Argument(Sql.LiteralExpr((AnsiSql.AST.SqlLiteral)fourDigitYearFormat.Replace("'", String.Empty)));
            // The arguments variable is a separate list, so replacing its format leaves the
            // arguments of twoDigitYearDate and tryToDataFunction unchanged.
            arguments[1] = newTwoDigitYearDateFormat;

            var tryToDataFourDigitsFunctionArgumentList = Sql.ArgumentList(arguments);
            var tryToDateFourDigits = twoDigitYearDate.Copy(null, tryToDataFourDigitsFunctionArgumentList, ctx);
            var tryToDateFourDigitsCopy = tryToDateFourDigits.Copy(Sql.SingleNameExpr("TRY_TO_DATE"), null, ctx);

            return OraRrCenturyPivotUtils.BuildRrDateWithFourDigitYearFallback(tryToDataFunction, tryToDateFourDigitsCopy, tryToDateFourDigits, ApplyRRCenturyPivot(tryToDataFunction,ctx));
        }

        private SqlFunctionExpr ApplyRRCenturyPivot(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // When ProceduralContext.To reports a function-kind JavaScript target, the pivot is
            // built inline by BuildRrDate; otherwise the date is passed to DATE_TO_RR_FORMAT_UDF.
            var lambdaMode = ctx.ProceduralContext.To(ProceduralObjectKind.Function, TargetLanguages.JavaScript);

            return lambdaMode ? OraRrCenturyPivotUtils.BuildRrDate(node) : AddDateToRRFormatUDF(node, ctx);
        }

        private SqlFunctionExpr AddDateToRRFormatUDF(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var args = new List<SqlArgumentBase> { Sql.Argument(node) };

            // The UdfManager produces the invocation, with the converted date as its only
            // argument.
            return ctx.UdfManager.GetUdfInvocation(DATE_TO_RR_FORMAT_UDF, Sql.ArgumentList(args), ctx);
        }

        /// <summary>
        /// Succeeds only for a non-null argument whose expression is a literal containing at least
        /// one R year element; on failure the out value is empty.
        /// </summary>
        private static bool TryGetDoubleRFormat(SqlArgumentBase argument, string yearElement, out string doubleYFormat)
        {
            if (argument != null && FunctionArgumentUtils.GetExpression(argument) is SqlLiteralExpr literalExpr && TryReplaceDoubleRWithDoubleYFormat(literalExpr.Literal.Text, yearElement, out doubleYFormat))
            {
                return true;
            }

            doubleYFormat = String.Empty;
            return false;
        }

        private static bool TryReplaceDoubleRWithDoubleYFormat(string text, string yearElement, out string doubleYFormat)
        {
            // Copies the text and replaces each RR or RRRR outside double quotes with yearElement.
            // For example, RRRR-MM with YY matches RRRR at index 0, appends YY and resumes at
            // index 4, which gives YY-MM.
            var builder = new System.Text.StringBuilder(text.Length);
            var replaced = false;
            var insideQuotedLiteral = false;

            for (var index = 0; index < text.Length; index++)
            {
                var character = text[index];

                if (character == '"')
                {
                    // A double quote toggles literal mode and is copied unchanged.
                    insideQuotedLiteral = !insideQuotedLiteral;
                    builder.Append(character);
                    continue;
                }

                // Quoted text is literal text of the format and is not replaced.
                if (!insideQuotedLiteral && TryMatchRYearElementAt(text, index, out var elementLength))
                {
                    builder.Append(yearElement);
                    // Skips the rest of the matched element; the loop increment supplies the final
                    // step.
                    index += elementLength - 1;
                    replaced = true;
                    continue;
                }

                builder.Append(character);
            }

            doubleYFormat = builder.ToString();
            return replaced;
        }

        private static bool TryMatchRYearElementAt(string text, int index, out int elementLength)
        {
            // RRRR is tested first so that it is not read as two RR elements; otherwise RRRR with
            // YY would become YYYY instead of YY.
            if (IsFormatElementAt(text, index, QUADRUPLE_R_FORMAT))
            {
                elementLength = QUADRUPLE_R_FORMAT.Length;
                return true;
            }

            if (IsFormatElementAt(text, index, DOUBLE_R_FORMAT))
            {
                elementLength = DOUBLE_R_FORMAT.Length;
                return true;
            }

            elementLength = 0;
            return false;
        }

        private static bool IsFormatElementAt(string text, int index, string element)
        {
            // The bounds test runs first, so Compare never reads past the end; the comparison
            // ignores case, so rr also matches.
            return index + element.Length <= text.Length &&
                string.Compare(text, index, element, 0, element.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private SqlFunctionExpr AddCastToFirstArgumentIfIsNotASqlLiteralExpr(SqlFunctionExpr node, List<SqlArgumentBase> argumentsList, OraToSnowContext ctx)
        {
            // The value is taken from the node's own arguments rather than from argumentsList, so
            // it is the unconverted first argument.
            var firstArgument = node.ArgumentList.Arguments[0];
            var firstExpression = FunctionArgumentUtils.GetExpression(firstArgument);

            if (NeedsVarcharCast(firstExpression))
            {
                // RenderAsParsableText reads argumentsList[1] before GetNewArgumentList changes
                // the list, so it sees any format already rewritten by the caller.
                var varcharArgument = Sql.Argument(RenderAsParsableText(firstExpression, argumentsList, ctx));

                return node.Copy(null, GetNewArgumentList(varcharArgument, argumentsList,node), ctx);
            }

            return node.Copy(null, GetNewArgumentList(firstArgument, argumentsList, node), ctx);
        }

        /// <summary>
        /// Renders the value that is parsed with the conversion format. A date-time value with a
        /// literal format is rendered with TO_VARCHAR and that format; any other value keeps the
        /// VARCHAR cast.
        /// </summary>
        private SqlExpr RenderAsParsableText(SqlExpr value, List<SqlArgumentBase> argumentsList, OraToSnowContext ctx)
        {
            // The date-time test looks at the first argument of ctx.OriginalNode, not of the node
            // passed in here.
            if (IsDateTimeValued(ctx) && argumentsList.Count > 1 && FunctionArgumentUtils.GetExpression(argumentsList[1]) is SqlLiteralExpr format)
            {
                var arguments = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(value), Sql.Argument(format.Copy(null, ctx)) });
                return Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"), arguments);
            }

            return BuildVarcharCast(value);
        }

        private static bool IsDateTimeValued(OraToSnowContext ctx)
        {
            // Without a symbol resolver or an original function node, the value counts as not
            // date-time and gets the VARCHAR cast.
            if (ctx.SymbolResolver == null || ctx.OriginalNode is not SqlFunctionExpr originalFunction)
            {
                return false;
            }

            var expression = FunctionArgumentUtils.GetExpression(originalFunction.ArgumentList.Arguments[0]);
            // Symbols are looked up through the resolver; a null result leaves type null, which
            // matches none of the three date-time types.
            var type = OraTypeSolver.Instance.GetType(expression, key => ctx.SymbolResolver.GetSymbol(key))?.Value;
            return type == SqlType.Date ||
                type == SqlType.Timestamp ||
                type == SqlType.Timestamptz;
        }

        private SqlExpr GetFirstArgumentExpr(SqlFunctionExpr node)
        {
            var firstArgument = node.ArgumentList.Arguments[0];
            var firstExpression = FunctionArgumentUtils.GetExpression(firstArgument);
            if (NeedsVarcharCast(firstExpression))
            {
                return BuildVarcharCast(firstExpression);
            }

            return firstExpression;
        }

        /// <summary>
        /// Because the test compares the exact type, a subclass of SqlLiteralExpr is still cast,
        /// while an OraCastFunction is left as it is.
        /// </summary>
        private static bool NeedsVarcharCast(SqlExpr expr) => expr.GetType() != typeof(SqlLiteralExpr) && expr is not OraCastFunction;

        private static SqlExpr BuildVarcharCast(SqlExpr expr)
        {
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
            var castTarget = Sql.CastTargetType(dataType);
            var operand = Sql.CastOperand(expr);

            return OraEmit.Instance.CastFunction(operand, castTarget, null, null);
        }

        private AnsiSql.AST.SqlArgumentList GetNewArgumentList(AnsiSql.AST.SqlArgumentBase firstArgument, List<SqlArgumentBase> arguments, SqlFunctionExpr node)
        {
            // This is computed from node before the list changes; when it is true the third
            // argument is removed, so the list must then hold at least three entries.
            var ignoreParam = OraNlsParameterUtils.IsIgnorableNlsParam(node);

            // This overwrites the caller's list in place, so the caller's argumentsList also holds
            // the new first argument.
            arguments[0] = firstArgument;

            if (ignoreParam)
            {
                arguments.RemoveAt(2);
            }

            return Sql.ArgumentList(arguments);
        }
    }
}
