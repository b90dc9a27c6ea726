/*
 * Translates Informatica date comparison, TO_CHAR, ADD_TO_DATE and GET_DATE_PART calls into
 * Snowflake SQL expression trees built through SqlEmit. Each translator first translates its
 * arguments recursively with Translate. It then picks an output shape based on whether the format
 * or date-part argument is a string literal, some other literal, or an expression known only at
 * runtime. Results that cannot be fully checked at translation time are wrapped with an EWI
 * through ctx.AddEwiToExpression. Both ADD_TO_DATE and GET_DATE_PART resolve literal formats
 * against the shared InformaticaDateFormatMappings table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    public partial class InformaticaExpressionTranslator
    {
        /// <summary>
        /// Builds CASE WHEN a &lt; b THEN -1 WHEN a = b THEN 0 WHEN a &gt; b THEN 1 END with no
        /// ELSE, so a NULL on either side matches no branch and yields NULL. Fewer than two
        /// arguments returns null, and arguments past the second are ignored.
        /// </summary>
        private SqlExpr TranslateDateCompareFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count < 2) return null;

            SqlExpr dateExpr1 = Translate(call.Args[0], ctx);
            SqlExpr dateExpr2 = Translate(call.Args[1], ctx);

            return SqlEmit.Instance.CaseExpr(
                null,
                [SqlEmit.Instance.CaseWhen(SqlEmit.Instance.Lt(dateExpr1, dateExpr2), SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("-1", LiteralKind.Integer))),
                SqlEmit.Instance.CaseWhen(SqlEmit.Instance.Eql(dateExpr1, dateExpr2), SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("0", LiteralKind.Integer))),
                SqlEmit.Instance.CaseWhen(SqlEmit.Instance.Gt(dateExpr1, dateExpr2), SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("1", LiteralKind.Integer)))]
            );
        }

        /// <summary>
        /// A single argument is handled without a format. Otherwise there are three outcomes. A
        /// non-string-literal format is passed through with Ssc691. A literal format with function
        /// mappings is replaced by the expression FormatTransformer builds. Any other literal
        /// format is converted and placed in TO_CHAR. Ssc689 marks literal formats that contain
        /// unsupported elements.
        /// </summary>
        private SqlExpr TranslateToCharFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count == 1)
            {
                return TranslateToCharFunctionWithoutFormat(call, ctx);
            }

            SqlSingleNameExpr toCharFunctionName = SqlEmit.Instance.SingleNameExpr("TO_CHAR");
            SqlExpr datePartArg = Translate(call.Args[0], ctx);
            List<SqlArgument> argList =
            [
                SqlEmit.Instance.Argument(datePartArg)
            ];

            // Formats known only at runtime cannot be converted, so the translated expression is
            // used verbatim as TO_CHAR's second argument and always flagged.
            if (call.Args[1] is not InfExprLiteralExpr formatLiteralExpr
                || formatLiteralExpr.Value.Kind != InfLiteralKind.String)
            {
                InfExprExpression exp = call.Args[1];
                var formatArg = Translate(exp, ctx);
                argList.Add(SqlEmit.Instance.Argument(formatArg));

                var toCharFunc = SqlEmit.Instance.FunctionExpr(
                    toCharFunctionName,
                    SqlEmit.Instance.ArgumentList(argList.ToArray())
                );

                return ctx.AddEwiToExpression(toCharFunc, RuntimeIssues.Ssc691, Array.Empty<object>());
            }

            // Strips quote characters from both ends of the literal text, so 'MM/DD/YYYY' becomes
            // MM/DD/YYYY for the format transformer.
            string formatString = formatLiteralExpr.Value.Text.Trim('\'');

            var to_charTransformationsInformationProvider = new InformaticaToCharDateFormatInformationProvider();
            // Computed once before branching, so both literal paths can attach Ssc689 carrying the
            // original, untransformed format string.
            bool hasUnsupportedElements = FormatTransformer.HasUnsupportedFormatElements(formatString, to_charTransformationsInformationProvider);

            if (FormatTransformer.HasFunctionMappings(formatString, to_charTransformationsInformationProvider))
            {
                // On this path the transformer's result replaces the whole call: argList and the
                // TO_CHAR name are not used, and datePartArg is handed to the transformer instead.
                var expr = FormatTransformer.TransformFormat(formatString, datePartArg, to_charTransformationsInformationProvider, ctx.UdfManager, ctx.UdfProcessorContext);
                if (!hasUnsupportedElements)
                {
                    return expr;
                }
                return ctx.AddEwiToExpression(expr, RuntimeIssues.Ssc689, formatString);
            }

            // Whitespace is kept so the output format keeps the literal's spacing. The result is
            // re-quoted below because the quotes were trimmed earlier.
            var convertedFormatString = FormatTransformer.TransformFormat(formatString, to_charTransformationsInformationProvider, removeWhiteSpaces: false);
            var formatStringExpr = BuildStringLiteralExpr("'" + convertedFormatString + "'");
            argList.Add(SqlEmit.Instance.Argument(formatStringExpr));

            var toCharFunction = SqlEmit.Instance.FunctionExpr(
                toCharFunctionName,
                SqlEmit.Instance.ArgumentList(argList.ToArray())
            );

            if (!hasUnsupportedElements)
            {
                return toCharFunction;
            }

            return ctx.AddEwiToExpression(toCharFunction, RuntimeIssues.Ssc689, formatString);
        }

        /// <summary>
        /// Translates TO_CHAR(expression) without a format.
        /// When the first argument type can be determined, generates a bare TO_CHAR(expressionArg).
        /// When the first argument type cannot be determined, generates TO_CHAR(expressionArg) with an EWI.
        /// </summary>
        private SqlExpr TranslateToCharFunctionWithoutFormat(InfExprCall call, TranslationContext ctx)
        {
            SqlSingleNameExpr toCharFunctionName = SqlEmit.Instance.SingleNameExpr("TO_CHAR");
            SqlExpr expressionArg = Translate(call.Args[0], ctx);

            var toCharFunction = SqlEmit.Instance.FunctionExpr(
                toCharFunctionName,
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(expressionArg))
            );

            // Only a known argument type makes the bare TO_CHAR acceptable. Otherwise Ssc690 marks
            // that the formatting cannot be confirmed.
            if (IsArgumentTypeDeterminable(call.Args[0], ctx))
            {
                return toCharFunction;
            }

            return ctx.AddEwiToExpression(toCharFunction, RuntimeIssues.Ssc690, Array.Empty<object>());
        }

        /// <summary>
        /// Returns true for any literal, for the NULL identifier in any letter case, and for a port
        /// whose recorded data type is non-blank. Function calls, operators and ports without a
        /// type all return false. For example, TO_CHAR(SUBSTR(x,1,2)) is flagged.
        /// </summary>
        private bool IsArgumentTypeDeterminable(InfExprExpression arg, TranslationContext ctx)
        {
            if (arg is InfExprLiteralExpr)
            {
                // String literals or numeric literals (1, 123.5)
                return true;
            }

            if (arg is InfExprIdAccess idAccess)
            {
                // NULL is always determinable
                if (idAccess.Id.Text.Equals(InformaticaNullIdentifier, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Check if the field has a known data type
                string fieldName = idAccess.Id.Text;
                if (ctx.TryGetPortDataType(fieldName, out string dataType) && !string.IsNullOrWhiteSpace(dataType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps ADD_TO_DATE(date, format, amount) to DATEADD(part, amount, date), reordering the
        /// arguments. Any argument count other than three returns null.
        /// </summary>
        private SqlExpr TranslateAddToDateFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count != 3) return null;

            SqlExpr dateExpression = Translate(call.Args[0], ctx);
            SqlExpr numberToAddExpr = Translate(call.Args[2], ctx);

            SqlSingleNameExpr functionName = SqlEmit.Instance.SingleNameExpr("DATEADD");
            SqlExpr datePartToAdd;

            if (call.Args[1] is InfExprLiteralExpr stringLiteral
                && stringLiteral.Value.Kind == InfLiteralKind.String)
            {
                string dateFormat = stringLiteral.Value.Text.Trim('\'');

                // The main table is consulted first, and the additional table only when the format
                // is missing from it. An unknown literal keeps its translated form as the first
                // DATEADD argument and is flagged with Ssc707 naming the format.
                if (InformaticaDateFormatMappings.TryGetValue(dateFormat, out var datePart)
                    || AddToDateAdditionalFormatMappings.TryGetValue(dateFormat, out datePart))
                {
                    datePartToAdd = SqlEmit.Instance.SingleNameExpr(datePart);
                }
                else
                {
                    datePartToAdd = Translate(call.Args[1], ctx);

                    var invalidDateAdd = SqlEmit.Instance.FunctionExpr(
                        functionName,
                        SqlEmit.Instance.ArgumentList(
                            SqlEmit.Instance.Argument(datePartToAdd),
                            SqlEmit.Instance.Argument(numberToAddExpr),
                            SqlEmit.Instance.Argument(dateExpression)
                        )
                    );

                    return ctx.AddEwiToExpression(invalidDateAdd, RuntimeIssues.Ssc707, dateFormat);
                }
            }
            else
            {
                // Non-string literals are used as the date part unchanged and without an EWI.
                if (call.Args[1] is InfExprLiteralExpr)
                {
                    // Any non-string literal (constants, expressions without data flow analysis support, etc...)
                    datePartToAdd = Translate(call.Args[1], ctx);
                }
                else
                {
                    // Any non-literal format is resolved at runtime through a CASE expression
                    // instead.
                    return TranslateAddToDateRuntimeFormat(call, Translate(call.Args[1], ctx), numberToAddExpr, dateExpression, ctx);
                }
            }

            return SqlEmit.Instance.FunctionExpr(
                functionName,
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(datePartToAdd),
                    SqlEmit.Instance.Argument(numberToAddExpr),
                    SqlEmit.Instance.Argument(dateExpression)
                )
            );
        }

        /// <summary>
        /// Translates ADD_TO_DATE with a runtime format expression into a CASE expression over the
        /// known format names. The format value may arrive in any letter case, so it is
        /// upper-cased before matching.
        /// </summary>
        private static SqlExpr TranslateAddToDateRuntimeFormat(
            InfExprCall call,
            SqlExpr formatExpr,
            SqlExpr amountExpr,
            SqlExpr dateExpr,
            TranslationContext ctx)
        {
            // The same UPPER(format) expression feeds every WHEN branch and the row error
            // condition. Matching therefore succeeds only for mapping keys written in upper case.
            var upperFormat = Call("UPPER", formatExpr);
            var mappings = InformaticaDateFormatMappings
                .Concat(AddToDateAdditionalFormatMappings)
                .ToList();
            // Groups format names by their target date part, giving one WHEN per distinct part.
            // For example, if formats A and B both map to part P, the branch is WHEN UPPER(f) IN
            // ('A','B') THEN DATEADD(P, amount, date). With no ELSE, a NULL or unmatched format
            // yields NULL.
            var options = mappings
                .GroupBy(format => format.Value)
                .Select(part => SqlEmit.Instance.CaseWhen(
                    FormatInPredicate(upperFormat, part.Select(format => format.Key), negated: false),
                    Call(
                        "DATEADD",
                        SqlEmit.Instance.SingleNameExpr((SqlIdent)part.Key),
                        amountExpr,
                        dateExpr)))
                .ToArray();
            var caseExpr = SqlEmit.Instance.CaseExpr(null, options);

            // When row errors are being collected and this call is the whole top-level expression,
            // a non-NULL format outside every known name is recorded as a row error condition and
            // no EWI is added. In every other case the CASE is flagged with Ssc708.
            if (ctx.RowErrorConditions != null && ReferenceEquals(call, ctx.TopLevelExpression))
            {
                ctx.RowErrorConditions.Add(SqlEmit.Instance.And(
                    SqlEmit.Instance.NullPredicate(
                        formatExpr,
                        SqlEmit.Instance.NullPredicateIsNotNull(SqlEmit.Instance.NotKeyword())),
                    FormatInPredicate(
                        upperFormat,
                        mappings.Select(format => format.Key),
                        negated: true)));
                return caseExpr;
            }

            return ctx.AddEwiToExpression(caseExpr, RuntimeIssues.Ssc708, Array.Empty<object>());
        }

        /// <summary>
        /// Emits value IN ('f1', 'f2', ...) or value NOT IN (...), wrapping each format name in
        /// single quotes as a string literal.
        /// </summary>
        private static SqlExpr FormatInPredicate(SqlExpr value, IEnumerable<string> formats, bool negated)
        {
            var list = SqlEmit.Instance.ParenthesizedExpr(
                formats.Select(format => BuildStringLiteralExpr("'" + format + "'")).ToArray());
            return negated
                ? SqlEmit.Instance.InPredicate(value, list, SqlEmit.Instance.NotKeyword())
                : SqlEmit.Instance.InPredicate(value, list);
        }

        /// <summary>
        /// Maps GET_DATE_PART(date, format) to DATE_PART(part, date). Any argument count other than
        /// two returns null. Only InformaticaDateFormatMappings is consulted here, not the
        /// ADD_TO_DATE additional table.
        /// </summary>
        private SqlExpr TranslateGetDatePartFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count != 2) return null;

            SqlExpr dateExpression = Translate(call.Args[0], ctx);

            SqlSingleNameExpr functionName = SqlEmit.Instance.SingleNameExpr("DATE_PART");
            SqlExpr datePartExpression;

            if (call.Args[1] is InfExprLiteralExpr stringLiteral
                && stringLiteral.Value.Kind == InfLiteralKind.String)
            {
                string dateFormat = stringLiteral.Value.Text.Trim('\'');

                if (InformaticaDateFormatMappings.TryGetValue(dateFormat, out var datePart))
                {

                    datePartExpression = SqlEmit.Instance.SingleNameExpr(datePart);

                    // Time-of-day parts collapse to 0 when extracted from a DATE value.
                    // Promote a date-only source to TIMESTAMP_NTZ so HOUR/MINUTE/SECOND
                    // extracts the time component.
                    if (TimeOfDayDateParts.Contains(datePart) && IsDateOnlyToDate(call.Args[0]))
                    {
                        dateExpression = CastToTimestampNtz(dateExpression);
                    }
                }
                else
                {
                    // An unrecognised literal part is kept in its translated form and flagged with
                    // Ssc710, which names the format text.
                    datePartExpression = Translate(call.Args[1], ctx);

                    var invalidDatePart = SqlEmit.Instance.FunctionExpr(
                        functionName,
                        SqlEmit.Instance.ArgumentList(
                            SqlEmit.Instance.Argument(datePartExpression),
                            SqlEmit.Instance.Argument(dateExpression)
                        )
                    );

                    return ctx.AddEwiToExpression(invalidDatePart, RuntimeIssues.Ssc710, dateFormat);
                }
            }
            else
            {
                // Non-string-literal part arguments are passed through translated, and any
                // flagging is decided below.
                datePartExpression = Translate(call.Args[1], ctx);
            }

            var datePartFunction = SqlEmit.Instance.FunctionExpr(
                functionName,
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(datePartExpression),
                    SqlEmit.Instance.Argument(dateExpression)
                )
            );

            // Ssc709 is added only for non-literal part arguments. Mapped string literals and
            // other literals return unflagged.
            if (call.Args[1] is not InfExprLiteralExpr)
            {
                return ctx.AddEwiToExpression(datePartFunction, RuntimeIssues.Ssc709, Array.Empty<object>());
            }

            return datePartFunction;
        }
    }
}
