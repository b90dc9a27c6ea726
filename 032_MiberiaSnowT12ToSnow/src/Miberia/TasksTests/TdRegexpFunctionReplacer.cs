/*
 * Converts calls to the four Teradata regular-expression functions into target-dialect calls, and
 * registers the converter through MEF as an AST delegate selected by function name. NewNode runs a
 * fixed pipeline: rename the function, translate the match-flag argument, move literal class
 * brackets, and rewrite non-capturing groups for regexp_instr. It then picks one warning branch,
 * escapes the pattern and replacement, adds collation handling, and finally wraps regexp_similar
 * in TO_NUMBER. Several stages return their input instance unchanged when they do nothing, and
 * NewNode compares results by reference to tell which stages rewrote the call. The context `ctx`
 * carries symbols, decorations and the original node across all stages.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using System.ComponentModel.Composition;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.TasksTests
{
    /// <summary>
    /// The TdRegxpFunction:
    /// @ Teradata:
    /// [1]. REGEXP_SIMILAR: Similiar to REGXP_LIKE
    /// [2]. REGXP_INSTR:
    /// [3]. REGXP_SUBSTR:
    /// [4]. REGXP_REPLACE:
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public partial class TdRegexpFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// These names are lowercase because they serve as case labels in a switch over
        /// `functionName.ToLower()` in ProcessMatchArgExpression.
        /// </summary>
        internal const string RegexSimilar = "regexp_similar";
        internal const string RegexSubstr = "regexp_substr";
        internal const string RegexReplace = "regexp_replace";
        internal const string RegexInstr = "regexp_instr";
        /// <summary>
        /// regexp_similar is renamed to this function, and its boolean result is later turned into
        /// a number by BuildIntegerFromBoolean.
        /// </summary>
        private const string RegexLike = "REGEXP_LIKE";
        private const string Collate = "COLLATE";
        private const int BackslashCodePoint = 92; // '\'
        private const int DollarCodePoint = 36;    // '$'
        /// <summary>
        /// Argument positions are zero-based: 1 is the pattern of every supported function, and 2
        /// is the replacement string of regexp_replace.
        /// </summary>
        private const int PatternArgumentIndex = 1;
        private const int ReplacementArgumentIndex = 2;
        private const string WhitespacePattern = @"\s";
        private const string ScapedWhitespacePattern = @"\\s";
        private const string ParenthesisLookaroundPattern = @"(?<=\().*?(?=\))";
        private const string ParenthesisCapturePosixPattern = @"\(([^)\n]*)\)";
        private const string ParenthesisCaptureDotAllPattern = @"\(([^)]*)\)";
        private const string SharedClassEscapes = "dDwWsS";
        private const string SharedBoundaryEscapes = "bB";
        private const int MaxSharedRepetitionCount = 1000;
        private const string RuntimeCountIntervalPrefix = "{0,";
        private const string SharedEscapedPunctuation = ".-/\\+()[]{}*?|^$#<>,:=!@%&~\"_`;";

        /// <summary>
        /// The keys returned here choose which function calls this delegate receives, so the same
        /// array also drives the name check in ReencodesLiteralArgument.
        /// </summary>
        protected override object[] GetSelectionKeys()
        {
            return SupportedRegexpFunctions;
        }


        /// <summary>
        /// Answers whether this converter re-encodes the literal at a given argument position. For
        /// example, regexp_instr at index 2 gives false, while regexp_replace at index 2 gives
        /// true; any unsupported function gives false for every index.
        /// </summary>
        public static bool ReencodesLiteralArgument(SqlFunctionExpr function, int argumentIndex)
        {
            var functionName = FunctionArgumentUtils.GetFunctionName(function);
            // The keys are typed as object, so each is cast to string and compared ignoring case.
            if (!Array.Exists(SupportedRegexpFunctions,
                supported => functionName.Equals(supported as string, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            return argumentIndex == PatternArgumentIndex
                || (argumentIndex == ReplacementArgumentIndex
                    && functionName.Equals(RegexReplace, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Each stage below receives the previous stage's result, so the stages must run in this
        /// order.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var originalFunctionName = FunctionArgumentUtils.GetFunctionName(node);
            var argumentList = node.ArgumentList;
            var newFunctionName = GetTargetFunctionName(originalFunctionName);
            // The new call reuses the original argument list instance under the target name.
            var result = Sql.FunctionExpr(Sql.SingleNameExpr(newFunctionName), argumentList);
            result = ProcessMatchArgExpression(result, ctx, originalFunctionName, newFunctionName);
            var collatedPattern = result;
            result = MoveLiteralClassBrackets(result, ctx);
            // A bracket move only counts when the moved result forms a valid POSIX argument list,
            // and a stage that did nothing returns the same instance.
            var rearrangedBrackets = !ReferenceEquals(collatedPattern, result) && IsValidPosixArgument(result.ArgumentList);
            var retargeted = result;
            result = RewriteNonCapturingGroups(node, result, ctx, originalFunctionName);
            var rewrittenGroups = !ReferenceEquals(retargeted, result);
            var originalFunction = ctx?.OriginalNode as SqlFunctionExpr;
            // True only when both the source pattern and the converted pattern are concatenations
            // of POSIX literals.
            var fixedPosixLiteralOperands = originalFunction != null
                && IsPosixLiteralConcatenation(PatternExpression(originalFunction))
                && IsPosixLiteralConcatenation(PatternExpression(result));
            // Applies only to regexp_similar whose pattern is an integer-count concatenation both
            // before and after conversion.
            var wrappedNonLiteralPosixCount = originalFunctionName.Equals(RegexSimilar, StringComparison.OrdinalIgnoreCase)
                && originalFunction != null
                && IsPosixIntegerCountConcatenation(PatternExpression(originalFunction), ctx)
                && IsPosixIntegerCountConcatenation(PatternExpression(result), ctx);
            // The enclosing select and qualify found here are needed later by
            // EscapePatternBackslashes.
            TryEnclosingRegexpItem(ctx, node, out var enclosingSelect, out var enclosingQualify);
            var parenthesisLookaround = TdDecorations.IsRegexpParenthesisLookaround(node, ctx?.ItemInstance);
            // The extended-group check is skipped when groups were already rewritten or when the
            // lookaround substring rewrite will handle the pattern.
            var extendedGroupInPattern = !rewrittenGroups && !parenthesisLookaround && HasExtendedGroupLiteral(PatternExpression(result));
            // The three branches are exclusive and ordered by priority. A non-literal count takes
            // precedence over plain-literal operands, and both take precedence over the general
            // POSIX warning. When no branch applies, no warning is added.
            if (wrappedNonLiteralPosixCount)
            {
                // The interval is rebuilt in Snowflake's POSIX flavor when its
                // operand is a quoted literal, and wrapped in `'{' || CAST(...)
                // || '}'` when it can be non-literal at runtime. That wrap is
                // still a pattern the documented warning catalog does not cover.
                base.EwiProcessor.AddEwiDecoration(result, ctx,
                    IssueName.ManualReviewRequired, default,
                    newFunctionName);
                AddFixedCharLengthEwi(result, ctx, originalFunctionName);
            }
            else if (fixedPosixLiteralOperands)
            {
                // The whole source pattern is plain-literal concatenations, so
                // only the fixed-character-length semantic can differ.
                AddFixedCharLengthEwi(result, ctx, originalFunctionName);
            }
            else if (extendedGroupInPattern || (!IsValidPosixArgument(argumentList) && !rearrangedBrackets
                                                  && !rewrittenGroups && !parenthesisLookaround
                                                  && !TdDecorations.IsRegexpBackslashConvertible(node, ctx?.ItemInstance)))
            {
                AddEwis(result, ctx, originalFunctionName);
            }
            // The warning checks above inspect the pattern before the escaping steps below change
            // its backslashes.
            result = RewriteParenthesisLookaroundSubstr(node, result, ctx);
            result = EscapePatternBackslashes(result, ctx, enclosingSelect, enclosingQualify);
            result = EscapeReplacementLiterals(result, ctx, originalFunctionName);
            // Collation handling runs after escaping, so it wraps the fully escaped call.
            if (CollationUtils.ArgumentsHaveCollate(node, ctx))
            {
                result = TransformIfCollateArgument(node, ctx, result, originalFunctionName, newFunctionName);
            }
            if (originalFunctionName.Equals(RegexSimilar, StringComparison.OrdinalIgnoreCase))
            {
                // This step runs last so that TO_NUMBER encloses the final call, including any
                // COLLATE wrapper added above.
                result = BuildIntegerFromBoolean(result);
            }
            return result;
        }

        /// <summary>
        /// Builds a TO_NUMBER call whose single argument is the given call, so the boolean from
        /// regexp_like becomes a number.
        /// </summary>
        private static SqlFunctionExpr BuildIntegerFromBoolean(SqlFunctionExpr regexpLike)
        {
            var functionName = Sql.SingleNameExpr("TO_NUMBER");
            var argument = Sql.Argument(regexpLike);
            var argumentList = Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>([argument]));
            return Sql.FunctionExpr(functionName, argumentList);
        }

        /// <summary>
        /// Only regexp_similar gets a new name; every other function keeps its original spelling,
        /// including its case.
        /// </summary>
        private static string GetTargetFunctionName(string functionName)
        {
            return functionName.Equals(RegexSimilar, StringComparison.OrdinalIgnoreCase)
                ? RegexLike
                : functionName;
        }

        /// <summary>
        /// Always adds the general POSIX warning, then leaves the fixed-length check to decide on
        /// its own.
        /// </summary>
        private void AddEwis(SqlFunctionExpr result, T12ToSnowReplacerContext ctx, string functionName)
        {
            base.EwiProcessor.AddEwiDecoration(result, ctx,
                IssueName.WarningPosixRegex, default,
                functionName);
            AddFixedCharLengthEwi(result, ctx, functionName);
        }

        /// <summary>
        /// Adds FixedCharLength only when three things hold: the function is regexp_similar (the
        /// case-insensitive compare makes the ToUpper irrelevant), the first argument names an
        /// object, and that object's symbol is of type CHAR. The first argument must be a plain
        /// SqlArgument for the cast to succeed.
        /// </summary>
        private void AddFixedCharLengthEwi(SqlFunctionExpr result, T12ToSnowReplacerContext ctx, string functionName)
        {
            var stringObjectName = NamingUtils.GetNonTopLevelObjectName(((SqlArgument)result.ArgumentList.Arguments[0]).Expr);
            // An unresolved symbol or type yields null through the null-conditional chain, which
            // means no warning is added.
            var objectType = SymbolUtils.GetSymbol<ISqlTypeSymbol>(ctx, stringObjectName)?.Type?.Value;

            if (functionName.Equals(RegexSimilar.ToUpper(), StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(stringObjectName)
                && objectType == SqlType.Char)
            {
                base.EwiProcessor.AddEwiDecoration(result, ctx,
                    IssueName.FixedCharLength, default,
                    functionName);
            }
        }

        /// <summary>
        /// Finds the match-flag argument by position, and only when the call has exactly the full
        /// argument count. That position is the third argument of regexp_similar, the fifth of
        /// regexp_substr, and the sixth of regexp_replace and regexp_instr. For example,
        /// regexp_substr with four arguments has no match argument and comes back unchanged. Only a
        /// literal match argument is translated.
        /// </summary>
        private SqlFunctionExpr ProcessMatchArgExpression(SqlFunctionExpr node, T12ToSnowReplacerContext ctx,
                                                          string functionName, string newFunctionName)
        {
            var result = node;
            SqlExpr matchArgument = null;
            switch (functionName.ToLower())
            {
                case RegexSimilar:
                    if (node.ArgumentList.Arguments.Count == 3 && node.ArgumentList.Arguments[2] is SqlArgument t12Argument)
                    {
                        matchArgument = t12Argument.Expr;
                    }
                    break;
                case RegexSubstr:
                    if (node.ArgumentList.Arguments.Count == 5 && node.ArgumentList.Arguments[4] is SqlArgument sfArgument)
                    {
                        matchArgument = sfArgument.Expr;
                    }
                    break;
                case RegexReplace:
                case RegexInstr:
                    if (node.ArgumentList.Arguments.Count == 6 && node.ArgumentList.Arguments[5] is SqlArgument sfArgumentMatch)
                    {
                        matchArgument = sfArgumentMatch.Expr;
                    }
                    break;
            }
            if (matchArgument is SqlLiteralExpr literalExpr)
            {
                result = TransformLiteralRegexMatchArg(literalExpr.Literal.Text, newFunctionName, result, ctx);
            }

            return result;
        }

        /// <summary>
        /// Casts the first argument to a string, then rebuilds the call under the new name with the
        /// original comments and decorations. Functions not listed in doesntRequireCollateFunction
        /// are then wrapped as COLLATE(call, 'en-ci').
        /// </summary>
        private SqlFunctionExpr TransformIfCollateArgument(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, SqlFunctionExpr result, string functionName, string newFunctionName)
        {
            var newResultArgs = result.ArgumentList.Arguments.ToList();
            var prevFromFirstArgument = newResultArgs[0];
            newResultArgs.RemoveAt(0);
            newResultArgs.Insert(0, Sql.Argument(Sql.ExplicitCast(prevFromFirstArgument, Sf.StringType())));
            // The comments are cut from the old call and attached to the new one, so they move
            // over rather than being lost.
            var resultComments = CommentUtils.CutNodeComments(ref result, EmbeddedCommentsBehavior.AttachNode);
            var newResult = Sql.FunctionExpr(Sql.SingleNameExpr(newFunctionName), Sql.ArgumentList(new Sequence<SqlArgumentBase,SqlComma>(newResultArgs.ToList()))).AddOriginalComments(resultComments);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(newResult, result, true);
            // The lookup uses the uppercased name, so the list entries must be uppercase.
            if (!doesntRequireCollateFunction.Contains(functionName.ToUpper()))
            {
                newResult = Sql.FunctionExpr(Sql.SingleNameExpr(Collate), Sql.ArgumentList(new Sequence<SqlArgumentBase,SqlComma>([
                    Sql.Argument(newResult),
                    Sql.Argument(Sql.SingleNameExpr("'en-ci'"))])));
            }
            return newResult;
        }

        /// <summary>
        /// Translates the match flags: every n becomes s, and every x and l is removed. For
        /// example, literal text 'inx' becomes 'is' and then is after unquoting. If nothing
        /// remains, the last argument is dropped; otherwise it is replaced with a literal of the
        /// remaining flags.
        /// </summary>
        private SqlFunctionExpr TransformLiteralRegexMatchArg(string matchArgValue, string functionName, SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var newMatchArgValue = matchArgValue.Replace('n', 's');
            newMatchArgValue = Regex.Replace(newMatchArgValue, @"x|l", string.Empty);
            var ignoredValuesAddEwi = matchArgValue.Contains('l');
            var newNodeArgs = node.ArgumentList.Arguments.ToList();
            newMatchArgValue = UnquoteSqlLiteral(newMatchArgValue);
            // Taking the last argument as the match argument is correct because
            // ProcessMatchArgExpression only finds it when the call has its full argument count.
            if (string.IsNullOrEmpty(newMatchArgValue))
            {
                newNodeArgs.RemoveAt(newNodeArgs.Count - 1);
            }
            else
            {
                newNodeArgs[newNodeArgs.Count - 1] = Sql.Argument(Sql.LiteralExpr(newMatchArgValue));
            }

            // The x flag is read from the untranslated text because it was removed above. A
            // literal pattern has its whitespace stripped, while a non-literal pattern gets a
            // whitespace replace wrapped around it.
            if (matchArgValue.Contains('x'))
            {
                var pattern = (SqlArgument)newNodeArgs[1];
                SqlExpr newPattern = pattern.Expr is SqlLiteralExpr literalExpr
                    ? RemoveWhitespacesFromLiteralPattern(literalExpr.Literal.Text)
                    : AddWhitespacesReplaceToPattern(pattern);
                newNodeArgs[1] = Sql.Argument(newPattern);
            }

            var result = Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(new Sequence<SqlArgumentBase,SqlComma>(newNodeArgs)));
            // The l flag has no translation, so dropping it adds WarningRegexMatchArg.
            if (ignoredValuesAddEwi)
            {
                base.EwiProcessor.AddEwiDecoration(result, ctx,
                    IssueName.WarningRegexMatchArg);
            }
            return result;
        }

        /// <summary>
        /// Only regexp_instr is rewritten. Its pattern must be a plain literal or the unchanged
        /// source pattern expression whose variable default is known. Any pattern that cannot be
        /// proven equivalent is left as it was.
        /// </summary>
        private static SqlFunctionExpr RewriteNonCapturingGroups(SqlFunctionExpr node, SqlFunctionExpr result,
                                                                 T12ToSnowReplacerContext ctx, string functionName)
        {
            // REGEXP_INSTR reports the matched substring, where a capturing and a
            // non-capturing group are interchangeable, so `(?:` becomes `(`.
            if (!functionName.Equals(RegexInstr, StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }

            // Resolve the pattern from the converted output: a quoted literal, or
            // the default of a host variable declared in the enclosing
            // cursor/procedure.
            var converted = PatternExpression(result);
            string patternText = null;
            if (converted is SqlLiteralExpr literal && IsPlainStringLiteral(literal))
            {
                patternText = literal.Literal.Text;
            }
            else if (converted is not null && ReferenceEquals(converted, PatternExpression(node)))
            {
                patternText = TdDecorations.GetRegexpPatternVariableDefault(node, ctx?.ItemInstance);
            }
            // A missing pattern text or a rejected rewrite returns the earlier result, so
            // NewNode's reference check sees no change.
            if (patternText == null || !TryRewriteNonCapturingGroups(UnquoteSqlLiteral(patternText), out var rewritten))
            {
                return result;
            }

            var newArgs = result.ArgumentList.Arguments.ToList();
            // The pattern argument is replaced by a literal built from the rewritten text, and
            // every other argument is kept.
            newArgs[PatternArgumentIndex] = Sql.Argument(PatternLiteral(rewritten));
            return result.Copy(null, Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>(newArgs)), ctx);
        }

        /// <summary>
        /// Whether a pattern <b>with</b> <c>(?:</c> is converted exactly:
        /// outside a character class every <c>(?:</c> becomes <c>(</c>, so no
        /// class-member parenthesis can shift an ordinary group, and every escape,
        /// character class and quantifier is identical in both engines. Any
        /// construct this cannot prove equivalent keeps the EWI.
        /// </summary>
        private static bool TryRewriteNonCapturingGroups(string text, out string rewritten)
        {
            // Starting with the input means that a false return still leaves the original text in
            // `rewritten`.
            rewritten = text;
            // A doubled quote inside a quoted literal would be mistaken for two
            // literals; no pattern worth rewriting has one.
            if (text.Contains('\''))
            {
                return false;
            }
            // Scans the pattern left to right, copying escapes and character classes whole and
            // collapsing each `(?:` into `(`. Any construct not shared by both grammars returns
            // false at once.
            var builder = new StringBuilder(text.Length);
            bool collapsed = false;
            for (int index = 0; index < text.Length;)
            {
                char current = text[index];
                if (current == '\\')
                {
                    // CharacterAt yields '\0' past the end, so a trailing backslash is checked as
                    // '\0'.
                    if (!IsSharedEscape(CharacterAt(text, index + 1), false))
                    {
                        return false;
                    }
                    builder.Append(text, index, 2);
                    index += 2;
                }
                else if (current == '[')
                {
                    // The returned end is the first index after the class, so the class is copied
                    // whole and scanning resumes after it.
                    int end = SkipCharacterClass(text, index);
                    if (!HasSharedBracketEscapes(text, index, end))
                    {
                        return false;
                    }
                    builder.Append(text, index, end - index);
                    index = end;
                }
                else if (current == '(' && CharacterAt(text, index + 1) == '?')
                {
                    // Only a non-empty `(?:` is a non-capturing group; `(?` followed
                    // by a modifier, a lookaround, a named capture or a comment is
                    // a different construct.
                    if (CharacterAt(text, index + 2) != ':' || CharacterAt(text, index + 3) == ')')
                    {
                        return false;
                    }
                    builder.Append('(');
                    // The three characters `(?:` are consumed and a single `(` is emitted, so
                    // a(?:bc)d becomes a(bc)d.
                    index += 3;
                    collapsed = true;
                }
                else
                {
                    // A `{` is a quantifier in both grammars only when it parses
                    // as `{n}`, `{n,}` or `{n,m}`; anything else is literal text
                    // in Teradata, so the two engines could disagree on the pattern.
                    if (current == '{' && !HasSharedRepetitionCounts(text, index + 1))
                    {
                        return false;
                    }
                    // A `?` or `+` directly after a quantifier close stacks
                    // repetitions that the two engines disagree about.
                    if (IsQuantifierEnd(current) && IsQuantifierModifier(CharacterAt(text, index + 1)))
                    {
                        return false;
                    }
                    builder.Append(current);
                    index++;
                }
            }
            rewritten = builder.ToString();
            // Success needs at least one collapsed group plus a valid result, so a pattern without
            // `(?:` returns false even when every construct is shared.
            return collapsed && RegexUtils.IsValidRegexPattern(rewritten);
        }

        /// <summary>
        /// Whether a directly written pattern uses a <c>(?</c> group construct
        /// outside escapes and character classes, which only Teradata's regular
        /// expression grammar accepts. Patterns with no such literal keep the
        /// default issue.
        /// </summary>
        private static bool HasExtendedGroupLiteral(SqlExpr pattern)
        {
            // Only a plain string literal is inspected; any other expression returns false.
            if (pattern is not SqlLiteralExpr literal || !IsPlainStringLiteral(literal))
            {
                return false;
            }
            var text = UnquoteSqlLiteral(literal.Literal.Text);
            // Escapes and classes are skipped, so neither `\(?` nor `[(?]` counts. For example,
            // `a(?i)b` returns true, while `a\(?b` returns false.
            for (int index = 0; index < text.Length;)
            {
                if (text[index] == '\\')
                {
                    index = SkipEscape(text, index);
                }
                else if (text[index] == '[')
                {
                    index = SkipCharacterClass(text, index);
                }
                else
                {
                    if (text[index] == '(' && CharacterAt(text, index + 1) == '?')
                    {
                        return true;
                    }
                    index++;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether every escape inside the character class between
        /// <paramref name="start"/> and <paramref name="end"/> is accepted by
        /// both grammars.
        /// </summary>
        private static bool HasSharedBracketEscapes(string text, int start, int end)
        {
            // Walks from just after the opening bracket up to, but not including, end. At each
            // backslash it steps to the escaped character and checks it in bracket mode; for
            // example, `[\d]` checks 'd'.
            for (int index = start + 1; index < end; index++)
            {
                if (text[index] == '\\')
                {
                    index++;
                    if (!IsSharedEscape(CharacterAt(text, index), true))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reading past the end returns '\0' instead of throwing, so lookaheads near the end of the
        /// pattern stay in range.
        /// </summary>
        private static char CharacterAt(string text, int index) =>
            index < text.Length ? text[index] : '\0';

        // A repetition operator directly after a quantifier (`.*+`, `.*?`, `.{2}?`)
        // is possessive in POSIX and lazy in ECMAScript.
        private static bool IsQuantifierEnd(char value) =>
            value == '*' || value == '+' || value == '?' || value == '}';

        /// <summary>
        /// Used together with IsQuantifierEnd to reject stacked repetitions.
        /// </summary>
        private static bool IsQuantifierModifier(char value) => value == '+' || value == '?';
    }
}
