/*
 * Decides whether a regexp_substr pattern argument stays within regex syntax that both dialects
 * read alike, and rewrites pattern arguments that need changes. Pattern concatenations are
 * flattened into one string, with integer TRIM parameters replaced by a placeholder inside
 * repetition intervals. That string is then checked by a scanner over escapes, bracket classes,
 * groups and interval counts. The rewrites turn a marked lookaround pattern into a capture pattern
 * with default trailing arguments, move a '[' that begins an unaccepted POSIX class name out of a
 * class body, and hand backslash rewriting to RewritePatternBackslashes. Each rewrite returns the
 * original node when it does not apply or changes nothing, and otherwise returns a copy built from
 * a new argument list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Text;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;

namespace Miberia.TasksTests
{
    /// <summary>
    /// Rewrites Teradata <c>regexp_substr</c> function invocations to their
    /// Snowflake equivalents via the shared
    /// <see cref="TdSingleReplaceAstDelegate{TSource,TResult,TContext}"/> infrastructure.
    /// </summary>
    public partial class TdRegexpFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Checks if the regexp_substr has a valid Posix pattern literal as its second argument.
        /// </summary>
        private bool IsValidPosixArgument(SqlArgumentList arguments) =>
            arguments.Arguments[1] is SqlArgument arg && arg.Expr is SqlLiteralExpr pattern && RegexUtils.IsPosixPattern(pattern.Literal.Text);

        /// <summary>
        /// True for a pattern built from several plain quoted literals whose joined text passes
        /// IsSharedPosixText. The predicate rejects every non-literal operand, so no runtime parts
        /// are allowed, and a single literal is excluded by the type test.
        /// </summary>
        private static bool IsPosixLiteralConcatenation(SqlExpr? pattern) =>
            pattern is not null and not SqlLiteralExpr &&
            TryJoinPatternFragments(pattern, _ => false, out var text, out _) &&
            IsSharedPosixText(text);

        /// <summary>
        /// Like IsPosixLiteralConcatenation, but integer TRIM parameters may appear, each becoming
        /// RuntimeCountPlaceholder in the joined text. Each one must sit inside a repetition
        /// interval: directly after RuntimeCountIntervalPrefix and directly before '}', with the
        /// prefix outside any bracket class. At least one such parameter is required, and the
        /// context needs a resolver so the parameter can be typed.
        /// </summary>
        private static bool IsPosixIntegerCountConcatenation(SqlExpr? pattern, T12ToSnowReplacerContext? ctx) =>
            pattern is not null and not SqlLiteralExpr && ctx?.SymbolResolver != null &&
            TryJoinPatternFragments(pattern, operand => IsTrimmedIntegerParameter(operand, ctx), out var text, out var countOffsets) &&
            countOffsets.Count > 0 &&
            countOffsets.All(offset =>
            {
                // offset is where the placeholder starts, so the prefix must end exactly there; a
                // negative start means there is no room for it.
                var start = offset - RuntimeCountIntervalPrefix.Length;
                var end = offset + RuntimeCountPlaceholder.Length;
                // CompareOrdinal over the prefix span checks the prefix text; end must be a valid
                // index whose character is the '}' closing the interval.
                return start >= 0 && String.CompareOrdinal(text, start, RuntimeCountIntervalPrefix, 0, RuntimeCountIntervalPrefix.Length) == 0 &&
                    end < text.Length && text[end] == '}' && StartsOutsideBracket(text, start);
            }) && IsSharedPosixText(text);

        /// <summary>
        /// Flattens a pattern expression into one string by a depth-first walk with an explicit
        /// stack, so operands are visited left to right. Plain literals add their unquoted body.
        /// Operands accepted by isRuntimeCount add RuntimeCountPlaceholder and record its offset.
        /// Any other operand makes the whole join fail.
        /// </summary>
        private static bool TryJoinPatternFragments(
            SqlExpr pattern,
            Func<SqlExpr, bool> isRuntimeCount,
            out string text,
            out List<int> countOffsets)
        {
            // Outputs are assigned up front because the loop can return false early; on failure
            // text stays empty.
            text = String.Empty;
            countOffsets = [];
            var builder = new StringBuilder();
            var pending = new Stack<SqlExpr>();
            pending.Push(pattern);
            while (pending.Count > 0)
            {
                var operand = pending.Pop();
                // A false result from TryPushConcatOrParenthesis leaves the operand to be handled
                // here as an n-ary concatenation or as a leaf.
                if (TryPushConcatOrParenthesis(operand, pending.Push) is false)
                {
                    if (operand is TdImplicitConcatenation nary)
                    {
                        // Values are pushed in reverse so they pop in source order: values A, B, C
                        // are pushed as C, B, A and popped as A, B, C.
                        for (var index = nary.Values.Count - 1; index >= 0; index--)
                            pending.Push(nary.Values[index]);
                        continue;
                    }
                    if (operand is SqlLiteralExpr literal && IsPlainStringLiteral(literal))
                        builder.Append(UnquoteSqlLiteral(literal.Literal.Text));
                    else if (isRuntimeCount(operand))
                    {
                        // Recorded before appending, so the offset points at the placeholder's
                        // first character in the final text.
                        countOffsets.Add(builder.Length);
                        builder.Append(RuntimeCountPlaceholder);
                    }
                    else
                        return false;
                }
            }
            text = builder.ToString();
            return true;
        }

        /// <summary>
        /// Accepts text only when the class-bracket rewrite would leave it unchanged, the scanner
        /// finds only shared constructs, and RegexUtils.IsPosixPattern accepts it. The text is
        /// wrapped in single quotes because that check is given quoted literal text elsewhere, as
        /// with Literal.Text in the argument check.
        /// </summary>
        public static bool IsSharedPosixText(string text) =>
            RewriteLiteralClassBrackets(text) == text &&
            UsesSharedRegexSyntax(text) &&
            RegexUtils.IsPosixPattern($"'{text}'");

        /// <summary>
        /// Accepts a TRIM with no trim specification over a bare name, with no character set on the
        /// Teradata operands and no trim character on the Snowflake form. The name must also
        /// resolve to an integer-typed parameter symbol.
        /// </summary>
        private static bool IsTrimmedIntegerParameter(SqlExpr? operand, T12ToSnowReplacerContext ctx)
        {
            if (operand is not SqlTrimFunction
                {
                    Operands: { Specification.HasValue: false, Source: SqlSingleNameExpr name } and not
                        TdTrimOperands { Charset.HasValue: true }
                } trim || trim is SfTrim { Character.HasValue: true })
            {
                return false;
            }

            // A missing symbol or type yields null, which matches none of the types below, so the
            // result is false.
            var type = ctx.GetSymbol<IParameterSymbol>(name.GetName())?.Type?.Value;
            return type is SqlType.Integer or SqlType.Bigint or
                SqlType.Byteint or SqlType.Smallint;
        }

        /// <summary>
        /// Walks from the start, treating each escape and each character class as one unit. offset
        /// lies outside them only when the walk lands exactly on it, because a class spanning
        /// offset carries i past it.
        /// </summary>
        private static bool StartsOutsideBracket(string text, int offset)
        {
            var i = 0;
            while (i < offset)
            {
                if (text[i] == '\\') i = SkipEscape(text, i);
                else if (text[i] == '[') i = SkipCharacterClass(text, i);
                else i++;
            }
            return i == offset;
        }

        /// <summary>
        /// Scans the whole pattern and returns false at the first construct outside the shared
        /// subset: a trailing or non-shared escape, a bracket class rejected by SharedBracketEnd,
        /// any group opening with "(?", or a '{' whose counts exceed MaxSharedRepetitionCount.
        /// </summary>
        private static bool UsesSharedRegexSyntax(string text)
        {
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\')
                {
                    i++;
                    if (i >= text.Length || !IsSharedEscape(text[i], false)) return false;
                }
                else if (text[i] == '[')
                {
                    // i becomes the index of the class's closing ']', or the last index for an
                    // unclosed class, so the loop increment resumes after it.
                    i = SharedBracketEnd(text, i);
                    if (i < 0) return false;
                }
                else if (text[i] == '(' && i + 1 < text.Length && text[i + 1] == '?') return false;
                else if (text[i] == '{' && !HasSharedRepetitionCounts(text, i + 1)) return false;
            }
            return true;
        }

        /// <summary>
        /// Class escapes and escaped punctuation are allowed anywhere; boundary escapes are allowed
        /// only outside a bracket class.
        /// </summary>
        private static bool IsSharedEscape(char escaped, bool inBracket) =>
            SharedClassEscapes.Contains(escaped) || SharedEscapedPunctuation.Contains(escaped) ||
            (!inBracket && SharedBoundaryEscapes.Contains(escaped));

        /// <summary>
        /// Returns the index of the ']' that closes the class opened at openIndex, or -1. It
        /// rejects a non-shared escape, an unknown POSIX class name, and a POSIX class used as a
        /// range endpoint. pendingEndpoint stays set after a range hyphen until the next member,
        /// and lastWasPosixClass marks that the previous member was a POSIX class.
        /// </summary>
        private static int SharedBracketEnd(string text, int openIndex)
        {
            // cursor is the first member position after an optional '^'; a '-' there is a literal,
            // not a range operator.
            var cursor = openIndex + 1;
            if (cursor < text.Length && text[cursor] == '^') cursor++;
            var lastWasPosixClass = false;
            var sawPosixClass = false;
            var pendingEndpoint = false;
            // SkipBracketPrefix also skips a leading ']', which is a literal member rather than
            // the closing bracket.
            for (var index = SkipBracketPrefix(text, openIndex + 1); index < text.Length; index++)
            {
                var current = text[index];
                if (current == '\\')
                {
                    index++;
                    if (index >= text.Length || !IsSharedEscape(text[index], true)) return -1;
                    lastWasPosixClass = pendingEndpoint = false;
                    continue;
                }
                if (current == '[')
                {
                    // A nested '[' must start a shared POSIX class; index is set to end - 1 so the
                    // loop increment lands just past ":]".
                    var end = IndexAfterSharedPosixClass(text, index);
                    if (end < 0 || pendingEndpoint) return -1;
                    lastWasPosixClass = sawPosixClass = true;
                    index = end - 1;
                    continue;
                }
                if (current == ']')
                    return lastWasPosixClass && pendingEndpoint ? -1 : index;
                // A '-' that is neither first nor directly before ']' is a range operator.
                if (current == '-' && index != cursor && (index + 1 >= text.Length || text[index + 1] != ']'))
                {
                    if (lastWasPosixClass) return -1;
                    pendingEndpoint = true;
                    continue;
                }
                lastWasPosixClass = pendingEndpoint = false;
            }
            // No closing ']' was found: a class holding a POSIX class is rejected, otherwise the
            // rest of the text counts as the class.
            return sawPosixClass ? -1 : text.Length - 1;
        }

        /// <summary>
        /// Returns the index just past ":]" when the '[' at openIndex opens "[:name:]" with a name
        /// in SharedPosixClassNames, else -1. For "[[:digit:]]" with openIndex 1, nameStart is 3
        /// and ":]" is found at 8. The name is text[3..8], and the result is 10 if that name is
        /// listed.
        /// </summary>
        private static int IndexAfterSharedPosixClass(string text, int openIndex)
        {
            var nameStart = openIndex + 2;
            // nameStart > text.Length catches a '[' in the last position before text[openIndex +
            // 1] is read.
            if (nameStart > text.Length || text[openIndex + 1] != ':') return -1;
            var close = text.IndexOf(":]", nameStart, StringComparison.Ordinal);
            return close >= 0 && SharedPosixClassNames.Contains(text[nameStart..close]) ? close + 2 : -1;
        }

        /// <summary>
        /// Returns the index of the first class member, past an optional '^' and then a leading
        /// ']', which is literal in that position.
        /// </summary>
        private static int SkipBracketPrefix(string text, int start)
        {
            var cursor = start;
            if (cursor < text.Length && text[cursor] == '^') cursor++;
            if (cursor < text.Length && text[cursor] == ']') cursor++;
            return cursor;
        }

        /// <summary>
        /// Checks the digits and commas that follow '{'; each comma-separated number must not
        /// exceed MaxSharedRepetitionCount. Scanning stops at the first other character, so an
        /// empty interval is accepted. For "{2,15}" the values checked are 2, then 15 after the
        /// comma reset.
        /// </summary>
        private static bool HasSharedRepetitionCounts(string text, int start)
        {
            var value = 0;
            for (var index = start; index < text.Length && (Char.IsAsciiDigit(text[index]) || text[index] == ','); index++)
            {
                if (text[index] == ',')
                {
                    value = 0;
                    continue;
                }
                value = (value * 10) + (text[index] - '0');
                // Returning as soon as the limit is passed stops value from growing further, so
                // long digit runs cannot overflow it.
                if (value > MaxSharedRepetitionCount) return false;
            }
            return true;
        }

        /// <summary>
        /// Only an unannotated plain text literal may contribute pattern text.
        /// Semantic wrappers such as NAMED, DATE, CHARACTER SET and NOT CASESPECIFIC
        /// carry behavior that plain pattern text cannot preserve.
        /// </summary>
        public static bool IsPlainStringLiteral(SqlLiteralExpr literal)
        {
            // Exact type comparisons reject subclasses of both literal types. The length check
            // keeps a lone quote from counting as both the first and the last character.
            var text = literal.Literal.Text;
            return (literal.GetType() == typeof(SqlLiteralExpr) ||
                (literal.GetType() == typeof(TdCharacterStringLiteral) &&
                literal is TdCharacterStringLiteral { CharacterSet.HasValue: false })) &&
                text.Length >= 2 && text[0] == '\'' && text[^1] == '\'';
        }

        /// <summary>
        /// Matches a case-insensitive RegexSubstr call with at least two arguments. Its second
        /// argument must be a literal whose body equals ParenthesisLookaroundPattern by ordinal
        /// comparison.
        /// </summary>
        internal static bool IsParenthesisLookaroundSubstr(SqlFunctionExpr? function) =>
            function is not null &&
            FunctionArgumentUtils.CompareFunctionName(function, RegexSubstr, StringComparison.OrdinalIgnoreCase) &&
            function.ArgumentList?.Arguments.Count >= 2 &&
            function.ArgumentList.Arguments[1] is SqlArgument { Expr: SqlLiteralExpr source } &&
            String.Equals(UnquoteSqlLiteral(source.Literal.Text), ParenthesisLookaroundPattern, StringComparison.Ordinal);

        /// <summary>
        /// Acts only when TdDecorations.IsRegexpParenthesisLookaround marks source for the
        /// context's item, and otherwise returns node as is. The pattern is then replaced with a
        /// capture pattern and missing trailing arguments are filled, so (col, pattern) becomes
        /// (col, capture pattern, 1, 1, 'c', 1).
        /// </summary>
        private SqlFunctionExpr RewriteParenthesisLookaroundSubstr(
            SqlFunctionExpr? source,
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx)
        {
            if (source is null || node is null ||
                !TdDecorations.IsRegexpParenthesisLookaround(source, ctx?.ItemInstance))
                return node;
            if (node.ArgumentList is null || node.ArgumentList.Arguments.Count < 2)
                return node;
            // The argument list is copied, so the rewrite builds a new node through Copy instead
            // of editing node's own list.
            var arguments = node.ArgumentList.Arguments.ToList();
            arguments[1] = Sql.Argument(PatternLiteral(CapturePattern(arguments)));
            AppendRegexpSubstrCaptureArguments(arguments);
            return node.Copy(null, Sql.ArgumentList(arguments), ctx);
        }

        /// <summary>
        /// Adds value only when the list is shorter than minimumCount. Callers use increasing
        /// minimums, so each value lands at index minimumCount - 1, given that the list already
        /// holds minimumCount - 1 items.
        /// </summary>
        private static void AppendArgumentIfShorter(
            List<SqlArgumentBase> arguments,
            int minimumCount,
            SqlExpr value)
        {
            if (arguments.Count < minimumCount)
                arguments.Add(Sql.Argument(value));
        }

        /// <summary>
        /// A fifth argument given as a literal containing 's' selects the dot-all capture pattern;
        /// a non-literal fifth argument falls back to the POSIX one.
        /// </summary>
        private static string CapturePattern(List<SqlArgumentBase> arguments)
        {
            if (arguments.Count >= 5 &&
                arguments[4] is SqlArgument { Expr: SqlLiteralExpr option } &&
                UnquoteSqlLiteral(option.Literal.Text).Contains('s'))
                return ParenthesisCaptureDotAllPattern;
            return ParenthesisCapturePosixPattern;
        }

        /// <summary>
        /// Existing arguments are never replaced. A caller-supplied option keeps its value, and
        /// only absent positions 2 to 5 receive 1, 1, 'c' and 1.
        /// </summary>
        private static void AppendRegexpSubstrCaptureArguments(List<SqlArgumentBase> arguments)
        {
            AppendArgumentIfShorter(arguments, 3, Sql.LiteralExpr(Sql.Literal(1)));
            AppendArgumentIfShorter(arguments, 4, Sql.LiteralExpr(Sql.Literal(1)));
            AppendArgumentIfShorter(arguments, 5, Sql.LiteralExpr("c"));
            AppendArgumentIfShorter(arguments, 6, Sql.LiteralExpr(Sql.Literal(1)));
        }

        /// <summary>
        /// A literal <c>[</c> inside a bracket class that does not open a POSIX
        /// class name is moved out of the class body, so that Snowflake does not
        /// read it as a nested class. Only a pattern argument given as one
        /// single-quoted literal is rewritten.
        /// </summary>
        private SqlFunctionExpr MoveLiteralClassBrackets(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // ArgumentList is read without a null check, so callers must pass a node that has one.
            var arguments = node.ArgumentList.Arguments.ToList();
            if (arguments.Count < 2 || arguments[1] is not SqlArgument { Expr: SqlLiteralExpr pattern })
                return node;

            var full = pattern.Literal.Text;
            // Only a literal whose text begins and ends with a single quote is rewritten; other
            // literal forms are left untouched.
            if (full.Length < 2 || full[0] != '\'' || full[^1] != '\'')
                return node;

            var source = UnquoteSqlLiteral(full);
            var rewritten = RewriteLiteralClassBrackets(source);
            // An unchanged body returns the original node without building a copy.
            if (rewritten == source) return node;

            arguments[1] = Sql.Argument(PatternLiteral(rewritten));
            return node.Copy(null, Sql.ArgumentList(arguments), ctx);
        }

        /// <summary>
        /// Text-only scan over one string literal body: escapes are copied as
        /// pairs, every bracket class is rebuilt with its literal <c>[</c> members
        /// moved; everything else is copied verbatim.
        /// </summary>
        private static string RewriteLiteralClassBrackets(string text)
        {
            // Escapes are copied as pairs, so an escaped '[' never opens a class.
            var builder = new StringBuilder(text.Length);
            var i = 0;
            while (i < text.Length)
            {
                var c = text[i];
                if (c == '\\')
                {
                    i = AppendEscapedPair(text, i, builder);
                }
                else if (c == '[')
                {
                    i = AppendClassWithLiteralBracketsFirst(text, i, builder);
                }
                else
                {
                    builder.Append(c);
                    i++;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Copies a backslash and the character after it and returns the index past both. A
        /// trailing lone backslash is copied alone, and the text's length is returned.
        /// </summary>
        private static int AppendEscapedPair(string text, int index, StringBuilder builder)
        {
            builder.Append('\\');
            index++;
            if (index < text.Length)
            {
                builder.Append(text[index]);
                index++;
            }
            return index;
        }

        /// <summary>
        /// Rebuilds one class starting at its '[' and returns the index after it. A '[' followed by
        /// ':' that IndexAfterPosixClass does not accept is dropped from the body and counted. The
        /// counted brackets are written before the body, or after it when the body must keep its
        /// first member. For "[a[:b]", if "[:b" is rejected, the body becomes "a:b" and the output
        /// "[[a:b]".
        /// </summary>
        private static int AppendClassWithLiteralBracketsFirst(string text, int index, StringBuilder builder)
        {
            builder.Append('[');
            index++;
            if (index < text.Length && text[index] == '^')
            {
                builder.Append('^');
                index++;
            }

            var emittedBracketMember = false;
            // A ']' right after the opening and optional '^' is a literal member and must stay
            // first. It is copied before the body and later keeps moved brackets from being put in
            // front.
            if (index < text.Length && text[index] == ']')
            {
                builder.Append(']');
                index++;
                emittedBracketMember = true;
            }

            var body = new StringBuilder();
            var movedBracketMembers = 0;
            var closed = false;
            while (index < text.Length)
            {
                if (text[index] == '\\')
                {
                    index = AppendEscapedPair(text, index, body);
                    continue;
                }
                if (text[index] == '[' && index + 1 < text.Length && text[index + 1] == ':')
                {
                    var posixEnd = IndexAfterPosixClass(text, index);
                    if (posixEnd >= 0)
                    {
                        body.Append(text, index, posixEnd - index);
                        index = posixEnd;
                        continue;
                    }

                    // The removed '[' may have ended a range such as "A-[";
                    // CloseRangeThatEndedOnBracket closes that range at 'Z', and the moved literal
                    // '[' supplies the character after 'Z'.
                    CloseRangeThatEndedOnBracket(body);
                    movedBracketMembers++;
                    index++;
                    // Only the '[' is skipped; the ':' that followed it stays in the body as a
                    // plain member.
                    continue;
                }
                var value = text[index++];
                // The first unescaped ']' outside a POSIX class closes the class; without one,
                // closed stays false and no ']' is written.
                if (value == ']')
                {
                    closed = true;
                    break;
                }
                body.Append(value);
            }

            // Moved brackets will go before the body, so a leading literal '-' would no longer be
            // first; it is moved to the end, where it stays literal.
            if (movedBracketMembers > 0 && !emittedBracketMember)
                MoveLeadingLiteralHyphenToEnd(body);
            // The body stays first when it begins with a literal ']' or with a range starting at
            // '-', such as "--x"; the moved brackets then follow the body.
            var leaveBodyUnprefixed = emittedBracketMember ||
                (movedBracketMembers > 0 && LeadingHyphenStartsRange(body));
            // Brackets placed after a body that ends in an unescaped '-' would form "-[", which
            // reads as a range. That hyphen is removed here and written after the brackets, just
            // before ']'. For "[]a[:-]" the output is "[]a:[-]" if IndexAfterPosixClass rejects
            // "[:-]".
            var keepTrailingEscapedHyphen = movedBracketMembers > 0 &&
                leaveBodyUnprefixed && closed && EndsWithUnescapedHyphen(body);
            if (keepTrailingEscapedHyphen) body.Length--;

            if (!leaveBodyUnprefixed)
                builder.Append('[', movedBracketMembers);
            builder.Append(body);
            if (leaveBodyUnprefixed)
                builder.Append('[', movedBracketMembers);
            if (keepTrailingEscapedHyphen)
                builder.Append('-');
            if (closed) builder.Append(']');
            return index;
        }

        /// <summary>
        /// Appends 'Z' when the body ends with an open range whose start is below '[', so body "A-"
        /// becomes "A-Z"; starts at or above '[' are left unchanged.
        /// </summary>
        private static void CloseRangeThatEndedOnBracket(StringBuilder body)
        {
            if (SingleCharacterRangeStart(body) is { } start && start < '[')
                body.Append('Z');
        }

        /// <summary>
        /// Returns the character just before a trailing '-', as long as that character is not a
        /// backslash and the hyphen does not itself end a range; otherwise returns null.
        /// </summary>
        private static char? SingleCharacterRangeStart(StringBuilder body)
        {
            if (body.Length < 2 || body[^1] != '-' || HyphenAlreadyEndedRange(body)) return null;
            var escapes = 0;
            var startIndex = body.Length - 2;
            while (startIndex >= 0 && body[startIndex] == '\\') { escapes++; startIndex--; }
            return escapes == 0 && startIndex >= 0 ? body[startIndex] : null;
        }

        /// <summary>
        /// True when the body ends with "x--", x is unescaped (an even number of backslashes before
        /// it) and x is not above '-'. The last '-' then ends the range from x to '-'; "!--" gives
        /// true.
        /// </summary>
        private static bool HyphenAlreadyEndedRange(StringBuilder body)
        {
            if (body.Length < 3 || body[^1] != '-' || body[^2] != '-') return false;
            var startIndex = body.Length - 3;
            var escapes = 0;
            for (var index = startIndex - 1; index >= 0 && body[index] == '\\'; index--) escapes++;
            return escapes % 2 == 0 && body[startIndex] <= '-';
        }

        /// <summary>
        /// Leaves the body alone when it starts with a range from '-'. If the body already ends in
        /// an unescaped '-', the leading one is dropped rather than duplicated; otherwise "-a:b"
        /// becomes "a:b-".
        /// </summary>
        private static void MoveLeadingLiteralHyphenToEnd(StringBuilder body)
        {
            if (body.Length == 0 || body[0] != '-' || LeadingHyphenStartsRange(body)) return;
            body.Remove(0, 1);
            if (!EndsWithUnescapedHyphen(body)) body.Append('-');
        }

        /// <summary>
        /// "--x" is a range from '-' to x; at least three characters are required, so a bare "--"
        /// does not count.
        /// </summary>
        private static bool LeadingHyphenStartsRange(StringBuilder body) =>
            body.Length >= 3 && body[0] == '-' && body[1] == '-';

        /// <summary>
        /// Counts the backslashes before the final '-'; an odd count means the hyphen itself is
        /// escaped.
        /// </summary>
        private static bool EndsWithUnescapedHyphen(StringBuilder body)
        {
            if (body.Length == 0 || body[^1] != '-') return false;
            var escapes = 0;
            for (var index = body.Length - 2; index >= 0 && body[index] == '\\'; index--) escapes++;
            return escapes % 2 == 0;
        }

        /// <summary>
        /// Replaces the pattern argument with its backslash-rewritten form when
        /// the rewrite produces a different expression.
        /// </summary>
        private SqlFunctionExpr EscapePatternBackslashes(
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx,
            SqlSelect? enclosingSelect,
            SqlExpr? selectItem)
        {
            // ArgumentList is read without a null check; the second argument's expression goes to
            // RewritePatternBackslashes together with the enclosing select and item.
            var arguments = node.ArgumentList.Arguments.ToList();
            if (arguments.Count <= 1 || arguments[1] is not SqlArgument { Expr: { } pattern })
                return node;
            var rewritten = RewritePatternBackslashes(
                pattern, ctx, enclosingSelect, selectItem);
            // When the rewrite returns the same expression the original node is kept; otherwise a
            // copy carries the new second argument.
            if (rewritten == pattern) return node;

            arguments[1] = Sql.Argument(rewritten);
            return node.Copy(null, Sql.ArgumentList(arguments), ctx);
        }

        /// <summary>
        /// Returns the second argument's expression, or null when there are fewer than two
        /// arguments or the second is not a SqlArgument with an expression.
        /// </summary>
        private static SqlExpr? PatternExpression(SqlFunctionExpr node) =>
            node.ArgumentList.Arguments.Count >= 2 && node.ArgumentList.Arguments[1] is SqlArgument { Expr: { } pattern }
                ? pattern
                : null;

        /// <summary>
        /// True only when PatternOperandLiterals reports no unproven backslash and every literal it
        /// gathers passes RegexUtils.IsPosixPattern. Any literal without single-quote delimiters
        /// must hold no backslash, and at least one quoted literal body must contain one.
        /// </summary>
        private static bool IsPosixBackslashConcatenation(
            SqlExpr? pattern,
            SqlSelect? enclosingSelect,
            SqlExpr? selectItem,
            IAnsiSymbolResolver? resolver)
        {
            if (pattern is null) return false;
            var patternLiterals = PatternOperandLiterals(pattern, enclosingSelect, selectItem, resolver);
            if (patternLiterals.UnprovenBackslash) return false;

            var foundBackslash = false;
            foreach (var literal in patternLiterals.Literals)
            {
                if (!RegexUtils.IsPosixPattern(literal.Literal.Text)) return false;
                var raw = literal.Literal.Text;
                if (raw.Length < 2 || raw[0] != '\'' || raw[^1] != '\'')
                {
                    if (raw.Contains('\\')) return false;
                    continue;
                }
                if (UnquoteSqlLiteral(raw).Contains('\\')) foundBackslash = true;
            }
            return foundBackslash;
        }
    }
}
