/*
 * Builds Snowflake SQL for Informatica INSTR with a start position counted from the end, and for
 * REG_EXTRACT, REG_REPLACE and NULL arguments. Every result is an AST expression built through
 * SqlEmit.Instance. For INSTR, the code first cuts the subject down to a prefix with SUBSTR.
 * REGEXP_INSTR with a greedy '^.*(...)' pattern then returns the start of the rightmost match
 * inside that prefix. For later occurrences, each new call is nested inside a shorter prefix
 * derived from the previous result. When an argument has no exact equivalent, the translators
 * still emit a call but attach an issue marker through the TranslationContext.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.InfExpr.AST;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    /// <summary>
    /// Translates Informatica expressions to SQL expressions (AnsiSql.AST.SqlExpr).
    /// </summary>
    public partial class InformaticaExpressionTranslator
    {
        #region RegExp Function Translations

        /// <summary>
        /// Returns SQL giving the start of the occurrence-th match counted leftward from a start
        /// point that sits startOffsetFromEnd characters before the end of the subject. For
        /// example, with subject 'hello world', search 'o' and offset 3, the start point is 11-3=8.
        /// The prefix is SUBSTR(subject,1,8+1), which is 'hello wor', so the rightmost 'o' is found
        /// at 8.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateInstrNthMatchBeforeStart(
            InfExprCall call,
            Miberia.AnsiSql.AST.SqlExpr subjectExpr,
            Miberia.AnsiSql.AST.SqlExpr searchExpr,
            Miberia.AnsiSql.AST.SqlExpr escapedPattern,
            int startOffsetFromEnd,
            int occurrence,
            TranslationContext ctx
        )
        {
            Miberia.AnsiSql.AST.SqlExpr searchArgumentLengthExpr;
            Miberia.AnsiSql.AST.SqlExpr regexpPatternExpr;
            // A string literal search argument gives its length as a constant and its pattern as
            // one literal, so no LENGTH call or concatenation is emitted.
            if (
                call.Args[1] is InfExprLiteralExpr searchLiteral
                && searchLiteral.Value.Kind == InfLiteralKind.String
            )
            {
                var searchLiteralText = searchLiteral.Value.Text;
                // The surrounding quote characters are stripped before counting. Counting runes
                // rather than UTF-16 chars keeps characters outside the BMP at a length of one.
                searchArgumentLengthExpr = SqlEmit.Instance.LiteralExpr(
                    (SqlLiteral)
                        searchLiteralText
                            .Substring(1, searchLiteralText.Length - 2)
                            .EnumerateRunes()
                            .Count()
                );
                var escapedLiteralTextStringExpr = Snowflake.SnowConvert
                    .EtlToDbt.SsisStringExpressionUtils.EscapeRegexSpecialCharacters(
                        searchLiteral.Value.Text
                    );
                // The greedy '^.*' consumes as much text as possible before the group, so group 1
                // lands on the last match in the searched text.
                regexpPatternExpr = BuildStringLiteralExpr(
                    $"'^.*({escapedLiteralTextStringExpr})'"
                );
            }
            else
            {
                // A non-literal search argument needs its length computed at run time, and its
                // pattern built by concatenating around the already escaped expression.
                searchArgumentLengthExpr = CreateLengthCall(searchExpr);
                regexpPatternExpr = SqlEmit.Instance.Concatenation(
                    SqlEmit.Instance.Concatenation(
                        BuildStringLiteralExpr("'^.*('"),
                        escapedPattern
                    ),
                    BuildStringLiteralExpr("')'")
                );
            }

            var rightmostPositionArgs = new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(
                    SqlEmit.Instance.Minus(
                        CreateLengthCall(subjectExpr),
                        SqlEmit.Instance.LiteralExpr((SqlLiteral)startOffsetFromEnd)
                    )
                ),
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)0)),
            };
            // GREATEST clamps the start point at 0 when the offset exceeds the subject length, so
            // SUBSTR never receives a negative length.
            var adjustedStartExpr = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"GREATEST"),
                SqlEmit.Instance.ArgumentList(rightmostPositionArgs)
            );

            // The prefix adds the search length to the start point, so a match beginning exactly
            // at the start point still fits entirely inside the searched text.
            var rightmostCall = CreateRightmostMatchCall(
                CreateSubjectPrefix(
                    subjectExpr,
                    SqlEmit.Instance.Plus(adjustedStartExpr, searchArgumentLengthExpr)
                ),
                regexpPatternExpr
            );

            // Each iteration wraps the whole previous expression, so the emitted SQL grows with
            // occurrence.
            for (var matchNumber = 1; matchNumber < occurrence; matchNumber++)
            {
                // The new prefix ends one character before the end of the previous match, so that
                // match no longer fits, while earlier overlapping matches still can. For 'ababab'
                // and 'ab', the first match is at 5. The next prefix length is 5+2-2=5, giving
                // 'ababa', and the next match is found at 3.
                var previousStartExpr = SqlEmit.Instance.Minus(
                    SqlEmit.Instance.Plus(rightmostCall, searchArgumentLengthExpr),
                    SqlEmit.Instance.LiteralExpr((SqlLiteral)2)
                );
                rightmostCall = CreateRightmostMatchCall(
                    CreateSubjectPrefix(subjectExpr, previousStartExpr),
                    regexpPatternExpr
                );
            }

            // Only a fifth argument that is present and not the zero literal counts as a binary
            // comparison; otherwise the result is flagged.
            if (!HasBinaryComparison(call))
            {
                rightmostCall = ctx.AddEwiToExpression(
                    rightmostCall,
                    IssueName.InstrNonBinaryComparisonNotSupported
                );
            }

            return rightmostCall;
        }

        /// <summary>
        /// A missing argument means the first occurrence. A present argument must be a number
        /// literal of plain digits from 1 to 10, because NumberStyles.None rejects signs, spaces
        /// and decimal points. On a false result, occurrence may still hold a parsed out-of-range
        /// value such as 11, so callers should ignore it.
        /// </summary>
        private static bool TryGetPositiveIntegerOccurrence(
            InfExprExpression occurrenceArg,
            out int occurrence
        )
        {
            if (occurrenceArg == null)
            {
                occurrence = 1;
                return true;
            }

            occurrence = 0;
            var occurrenceLiteral = occurrenceArg as InfExprLiteralExpr;
            return occurrenceLiteral != null
                && occurrenceLiteral.Value.Kind
                    == Snowflake.SnowConvert.InfExpr.AST.LiteralKind.Number
                && int.TryParse(
                    occurrenceLiteral.Value.Text,
                    System.Globalization.NumberStyles.None,
                    System.Globalization.CultureInfo.InvariantCulture,
                    out occurrence
                )
                // MAX_OCCURRENCE: 10
                && occurrence >= 1
                && occurrence <= 10;
        }

        /// <summary>
        /// Creates an expression that returns the 1-based start position of the
        /// rightmost match for a regular expression pattern.
        /// </summary>
        private static Miberia.AnsiSql.AST.SqlExpr CreateRightmostMatchCall(
            Miberia.AnsiSql.AST.SqlExpr subjectExpr,
            Miberia.AnsiSql.AST.SqlExpr patternExpr
        )
        {
            // The 's' parameter lets '.' match newlines, so '^.*' can span multi-line subjects.
            // Subexpression 1 with return option 0 yields the start of the captured group rather
            // than the start of the whole match, which is always 1 because of '^'.
            var args = new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(subjectExpr), // subject
                SqlEmit.Instance.Argument(patternExpr), // pattern
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)1)), // start
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)1)), // occurrence
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)0)), // return option: start candidate position
                SqlEmit.Instance.Argument(BuildStringLiteralExpr("'s'")), // regex parameters
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)1)), // subexpr argument
            };

            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_INSTR"),
                SqlEmit.Instance.ArgumentList(args)
            );
        }

        /// <summary>
        /// Creates SUBSTR(subjectExpr, 1, lengthExpr) so REGEXP_INSTR can
        /// search only the text at or before a computed rightmost start position.
        /// </summary>
        private static Miberia.AnsiSql.AST.SqlExpr CreateSubjectPrefix(
            Miberia.AnsiSql.AST.SqlExpr subjectExpr,
            Miberia.AnsiSql.AST.SqlExpr lengthExpr
        )
        {
            // Positions are 1-based, so a length of n covers characters 1 through n.
            var args = new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(subjectExpr),
                SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr((SqlLiteral)1)),
                SqlEmit.Instance.Argument(lengthExpr),
            };

            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"SUBSTR"),
                SqlEmit.Instance.ArgumentList(args)
            );
        }

        /// <summary>
        /// Creates LENGTH(expr).
        /// </summary>
        private static Miberia.AnsiSql.AST.SqlExpr CreateLengthCall(
            Miberia.AnsiSql.AST.SqlExpr expr
        )
        {
            var args = new SqlArgumentBase[] { SqlEmit.Instance.Argument(expr) };

            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"LENGTH"),
                SqlEmit.Instance.ArgumentList(args)
            );
        }

        /// <summary>
        /// The compare argument is the fifth, at index 4; calls with fewer arguments report false.
        /// </summary>
        private bool HasBinaryComparison(InfExprCall call)
        {
            var compareArg = call.Args.Count >= 5 ? call.Args[4] : null;
            return compareArg != null && !IsZeroLiteral(compareArg);
        }

        /// <summary>
        /// Translates REG_EXTRACT(subject, pattern [, subexp [, case_sensitive]]) to Snowflake REGEXP_SUBSTR.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateRegExtractFunction(
            InfExprCall call,
            TranslationContext ctx
        )
        {
            // Any other argument count returns null rather than a translation.
            if (call.Args.Count < 2 || call.Args.Count > 4)
            {
                return null;
            }

            var subjectExpr = Translate(call.Args[0], ctx);
            var regexpPatternExpr = TranslateRegexStringLiteralArg(call.Args[1], ctx);

            // With no subexp argument, the first capture group is extracted.
            var subExpArg =
                call.Args.Count >= 3
                    ? Translate(call.Args[2], ctx)
                    : SqlEmit.Instance.LiteralExpr(
                        SqlEmit.Instance.Literal("1", Miberia.AnsiSql.AST.LiteralKind.Integer)
                    );

            var nameExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_SUBSTR");
            var position = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("1", Miberia.AnsiSql.AST.LiteralKind.Integer)
            );
            var occurrence = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("1", Miberia.AnsiSql.AST.LiteralKind.Integer)
            );
            // Return option 'e' makes REGEXP_SUBSTR return the chosen subexpression instead of the
            // whole match.
            var returnOption = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("'e'", Miberia.AnsiSql.AST.LiteralKind.String)
            );
            var args = SqlEmit.Instance.ArgumentList(
                new[]
                {
                    SqlEmit.Instance.Argument(subjectExpr),
                    SqlEmit.Instance.Argument(regexpPatternExpr),
                    SqlEmit.Instance.Argument(position),
                    SqlEmit.Instance.Argument(occurrence),
                    SqlEmit.Instance.Argument(returnOption),
                    SqlEmit.Instance.Argument(subExpArg),
                }
            );

            var regExtractCall = SqlEmit.Instance.FunctionExpr(nameExpr, args);

            // The call is still emitted when flagged; only a literal whose text is exactly "0"
            // passes unmarked, and any other value or a non-literal expression gets the issue.
            if (
                call.Args.Count == 4
                && !(call.Args[3] is InfExprLiteralExpr lit && lit.Value.Text == "0")
            )
            {
                return ctx.AddEwiToExpression(regExtractCall, IssueName.RegExtractUnsupportedArgument);
            }

            return regExtractCall;
        }

        /// <summary>
        /// Translates REG_REPLACE(subject, pattern, replace [, replaceCount]) to Snowflake REGEXP_REPLACE.
        /// REG_REPLACE performs regular expression substitution. It replaces all occurrences of the specified pattern in
        /// subject with the string in replace. The replaceCount argument specifies how many times to replace the pattern
        /// with the replace string. If you omit this optional argument, REG_REPLACE replaces all occurrences of the pattern.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateRegReplaceFunction(
            InfExprCall call,
            TranslationContext ctx
        )
        {
            // Fewer than three or more than four arguments yield null.
            if (call.Args.Count < 3 || call.Args.Count > 4)
            {
                return null;
            }

            var subjectExpr = Translate(call.Args[0], ctx);
            var regexpPatternExpr = TranslateRegexStringLiteralArg(call.Args[1], ctx);
            var regReplacementText = TranslateRegexStringLiteralArg(call.Args[2], ctx);

            var nameExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_REPLACE");

            if (call.Args.Count == 4)
            {
                var translateCountExpr = Translate(call.Args[3], ctx);
                // This fills REGEXP_REPLACE's fourth parameter, the starting position, with 1 so
                // that the count can go in the fifth parameter.
                var groupsArg = SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal("1", Miberia.AnsiSql.AST.LiteralKind.Integer)
                );

                var argsWithCount = SqlEmit.Instance.ArgumentList(
                    new[]
                    {
                        SqlEmit.Instance.Argument(subjectExpr),
                        SqlEmit.Instance.Argument(regexpPatternExpr),
                        SqlEmit.Instance.Argument(regReplacementText),
                        SqlEmit.Instance.Argument(groupsArg),
                        SqlEmit.Instance.Argument(translateCountExpr),
                    }
                );
                var regReplaceCall = SqlEmit.Instance.FunctionExpr(nameExpr, argsWithCount);
                // Informatica: replaceCount 0 = replace all occurrences; 1 = replace first match.
                // Snowflake REGEXP_REPLACE 5th argument is occurrence: 0 = all occurrences, 1 = first only.
                if (
                    !(
                        call.Args[3] is InfExprLiteralExpr countLit
                        && (
                            countLit.Value.Text == "0"
                            || countLit.Value.Text == "1"
                        )
                    )
                )
                {
                    // The count expression is still passed through, but anything other than the
                    // literal text "0" or "1", including computed values, is marked as
                    // unsupported.
                    return ctx.AddEwiToExpression(regReplaceCall, IssueName.RegReplaceCountNotSupported);
                }
                return regReplaceCall;
            }

            // With only three arguments, REGEXP_REPLACE replaces every match, which agrees with
            // omitting replaceCount.
            var argsExp = SqlEmit.Instance.ArgumentList(
                new[]
                {
                    SqlEmit.Instance.Argument(subjectExpr),
                    SqlEmit.Instance.Argument(regexpPatternExpr),
                    SqlEmit.Instance.Argument(regReplacementText),
                }
            );
            return SqlEmit.Instance.FunctionExpr(nameExpr, argsExp);
        }

        /// <summary>
        /// In Informatica, literal NULL as a function argument is an empty string; Snowflake rejects untyped NULL in CONCAT.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateOrEmptyIfNull(
            InfExprExpression arg,
            TranslationContext ctx
        )
        {
            // The identifier comparison ignores case, so any spelling of the null identifier
            // becomes an empty string literal.
            if (
                arg is InfExprIdAccess idAccess
                && idAccess.Id.Text.Equals(
                    InformaticaNullIdentifier,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                return SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal("''", Miberia.AnsiSql.AST.LiteralKind.String)
                );
            }

            // Every other argument is translated normally, with no empty-string substitution.
            return Translate(arg, ctx);
        }
        #endregion
    }
}
