/*
 * Translates a three-argument SSIS FINDSTRING call into SQL, choosing the target form from the
 * translated arguments. All three arguments are first translated with a fresh
 * SsisExpressionTranslator. A literal search string with a literal occurrence of 1 becomes
 * POSITION. A non-literal search string becomes a call to FINDSTRING_UDF. A literal search string
 * with any other occurrence becomes REGEXP_INSTR over a regex-escaped pattern. Calls with another
 * name or argument count return null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SsisExpr.AST;
using Miberia.Snow.Common;
using System;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FunctionTranslators
{
    public class SsisFindStringFunctionTranslator : ISsisSpecialFunctionTranslator
    {
        private const string FindStringFunctionName = "FINDSTRING";
        private const string PositionFunctionName = "POSITION";
        private const string RegexpInstrFunctionName = "REGEXP_INSTR";
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string UdfName = "FINDSTRING_UDF";

        public SqlExpr ConvertFunctionCall(SsisExprCall call, SsisExpressionTranslationContext ctx)
        {
            if (!IsFindStringCall(call))
            {
                return null;
            }

            var (characterExpression, searchString, occurrence) = TranslateArguments(call, ctx);

            // Extract string values if they are literals
            string occurrenceValue = (occurrence as SqlLiteralExpr)?.Literal.Text;
            // occurrenceValue is null unless the occurrence translated to a literal, and its text
            // is compared exactly. An occurrence written as an expression, such as 2 - 1,
            // therefore skips the POSITION form.
            bool searchStringIsLiteral = searchString is SqlLiteralExpr;

            // Optimization 1: occurrence is 1 and searchString is a literal -> POSITION
            // FINDSTRING(Character_Expression, searchString, 1) = POSITION(searchString, Character_Expression)
            // Special case occurrence is 1
            if (occurrenceValue == "1" && searchStringIsLiteral)
            {
                return GeneratePositionCall(searchString, characterExpression);
            }

            // It is NOT a literal -> UDF
            if (!searchStringIsLiteral)
            {
                // The UDF receives all three arguments in the original FINDSTRING order, whether
                // or not the occurrence is literal.
                return GenerateUdfCall(characterExpression, searchString, occurrence, ctx);
            }

            // Optimization 2: It IS a literal -> REGEXP_INSTR
            // FINDSTRING(str, 'pattern', occurrence) = REGEXP_INSTR(str, 'escaped_pattern', 1, occurrence)
            var searchStringLiteral = searchString as SqlLiteralExpr;
            // Escaping stops characters such as '.' or '*' from acting as regex operators.
            // FINDSTRING(col, 'a.b', 2) therefore finds the second literal a.b rather than any
            // character between a and b.
            var escapedPattern = SsisStringExpressionUtils.EscapeRegexSpecialCharacters(searchStringLiteral.Literal.Text);
            var escapedPatternExpr = Sql.LiteralExpr(Sql.Literal(escapedPattern));
            return GenerateRegexpInstrCall(characterExpression, escapedPatternExpr, occurrence);
        }
        private bool IsFindStringCall(SsisExprCall call)
        {
            // The name comparison ignores case. Exactly three arguments are required, so any other
            // count is not handled here.
            return call.FunctionName.Text.Equals(FindStringFunctionName, StringComparison.InvariantCultureIgnoreCase) &&
                   call.Args.Count == 3;
        }

        private (SqlExpr characterExpression, SqlExpr searchString, SqlExpr occurrence) TranslateArguments(SsisExprCall call, SsisExpressionTranslationContext ctx)
        {
            var translator = new SsisExpressionTranslator();
            var characterExpression = translator.Translate(call.Args[0], ctx);
            var searchString = translator.Translate(call.Args[1], ctx);
            var occurrence = translator.Translate(call.Args[2], ctx);
            return (characterExpression, searchString, occurrence);
        }

        private SqlExpr GeneratePositionCall(SqlExpr searchString, SqlExpr characterExpression)
        {
            // POSITION takes the search string first and the searched text second, the reverse of
            // the FINDSTRING argument order.
            SqlArgumentList args = Sql.ArgumentList(new[] {
                Sql.Argument(searchString),
                Sql.Argument(characterExpression)
            });
            return Sql.FunctionExpr(Sql.SingleNameExpr(PositionFunctionName), args);
        }

        private SqlExpr GenerateRegexpInstrCall(SqlExpr characterExpression, SqlExpr escapedPatternExpression, SqlExpr occurrenceExpression)
        {
            // The fixed third argument 1 starts the search at the first character. The occurrence
            // expression is passed through unchanged.
            SqlArgumentList args = Sql.ArgumentList(new[] {
                Sql.Argument(characterExpression),
                Sql.Argument(escapedPatternExpression),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(1))),
                Sql.Argument(occurrenceExpression)
            });
            return Sql.FunctionExpr(Sql.SingleNameExpr(RegexpInstrFunctionName), args);
        }

        private SqlExpr GenerateUdfCall(SqlExpr characterExpression, SqlExpr searchString, SqlExpr occurrence, SsisExpressionTranslationContext ctx)
        {
            SqlArgumentList args = Sql.ArgumentList(new[] {
                Sql.Argument(characterExpression),
                Sql.Argument(searchString),
                Sql.Argument(occurrence)
            });

            // Use the UDF manager when it is available
            if (ctx != null && ctx.UdfManager != null && ctx.UdfProcessorContext != null)
            {
                // All three context members must be non-null for this path. The manager resolves
                // the invocation for the UDF name with SSIS as the source language.
                var result = ctx.UdfManager.GetUdfInvocation(
                    UdfName,
                    args,
                    ctx.UdfProcessorContext,
                    udfSourceLanguage: SourceLanguage.SSIS
                );

                return result;
            }
            else
            {
                // Fallback: Generate UDF call with explicit schema
                var udfName = $"PUBLIC.{UdfName}"; // Default to PUBLIC schema
                // Without a usable context the manager is not consulted, and the call name is
                // fixed to the PUBLIC schema.
                var udfCallName = Sql.SingleNameExpr(udfName);
                var udfInvocation = Sql.FunctionExpr(udfCallName, args);
                return udfInvocation;
            }
        }


    }
}
