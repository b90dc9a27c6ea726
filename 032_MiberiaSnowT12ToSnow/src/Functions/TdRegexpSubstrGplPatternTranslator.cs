/*
 * Decides whether a T12 REGEXP_SUBSTR pattern can go to Snowflake as is, and builds the text to
 * send. TryTranslate first applies the extended-literal rewrite when the letters include 'x', then
 * swaps one fixed lazy field pattern for its POSIX form. Any other pattern is split into a flat
 * list of atoms, parens, alternations and anchors. The tokens record which parens pair up and
 * which group encloses each token, and the empty-match, end-anchor and line-feed checks walk these
 * links. Only when every check passes is each '$' rewritten to also accept a final line feed,
 * while IsSupportedMatchArg and SnowflakeParameters handle the match-letter argument on their own.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Functions
{
    /// <summary>
    /// Translates T12 REGEXP_SUBSTR patterns whose POSIX text is also a Snowflake
    /// regular expression. Patterns whose anchors or match letters would make the
    /// engines disagree stay untranslated.
    /// </summary>
    public static class TdRegexpSubstrGplPatternTranslator
    {
        /// <summary>
        /// Fallback parameters when no letter is left after SnowflakeParameters drops 'x'.
        /// </summary>
        public const string CaseSensitiveMatch = "c";

        /// <summary>
        /// Compared by exact ordinal text, after any 'x' rewrite; a match is replaced whole and
        /// never tokenized.
        /// </summary>
        private const string LazyFieldPattern = @"(.+?)(,|$)";
        private const string PosixFieldPattern = @"(.[^,\n]*)(,|\n?$)";
        /// <summary>
        /// Replacement for each '$' that stands outside an escape or bracket expression.
        /// </summary>
        private const string FinalLineFeedEnd = @"\n?$";
        /// <summary>
        /// Match letters the argument may contain; any other letter rejects the whole argument.
        /// </summary>
        private const string SupportedMatchLetters = "cimnx";
        /// <summary>
        /// The only letters allowed with the fixed field pattern; for example "cn" rejects it.
        /// </summary>
        private const string FieldPatternMatchLetters = "ci";
        private const string WhitespaceClassEscape = @"\s";
        private const string NegatedBracketStart = "[^";
        private const string PosixClassStart = "[:";
        private const char ExtendedLetter = 'x';
        private const char MultiLineLetter = 'm';
        private const char DotAllLetter = 'n';
        private const char SnowflakeDotAllLetter = 's';
        private const char LineFeed = '\n';

        /// <summary>
        /// An empty string is rejected; otherwise IndexOfAnyExcept returns -1 only when every
        /// letter is in the supported set, so "ix" passes and "ig" fails.
        /// </summary>
        public static bool IsSupportedMatchArg(string letters)
        {
            return letters.Length > 0 &&
                   letters.AsSpan().IndexOfAnyExcept(SupportedMatchLetters.AsSpan()) < 0;
        }

        /// <summary>Copies the match letters Snowflake applies directly, spelling 'n' as 's'.</summary>
        public static string SnowflakeParameters(string letters)
        {
            // Every 'x' is removed and 'n' becomes 's', so "inx" yields "is" and "x" alone yields
            // the empty string.
            string parameters = letters
                .Replace(ExtendedLetter.ToString(), string.Empty, System.StringComparison.Ordinal)
                .Replace(DotAllLetter, SnowflakeDotAllLetter);
            // An empty result would leave the Snowflake parameter slot blank, so "c" is sent
            // instead.
            return parameters.Length > 0 ? parameters : CaseSensitiveMatch;
        }

        /// <summary>
        /// Reports whether the pattern means the same to Snowflake as to T12 for this
        /// call and letter set, and returns that expression. 'group' 0 selects the
        /// whole match.
        /// </summary>
        public static bool TryTranslate(
            string pattern,
            string letters,
            int position,
            int occurrence,
            int group,
            out string translated)
        {
            // The out value is set before any return, so callers always get text; on the
            // field-pattern path it becomes PosixFieldPattern even when the method returns false.
            translated = pattern;
            if (letters.Contains(ExtendedLetter))
            {
                // Runs first so that the field-pattern comparison and the tokenizer both see the
                // rewritten text.
                translated = Miberia.TasksTests.TdRegexpFunctionReplacer.RewriteExtendedLiteralPattern(translated);
            }

            if (translated.Equals(LazyFieldPattern, StringComparison.Ordinal))
            {
                translated = PosixFieldPattern;
                // Position and occurrence are not checked on this path; empty letters pass,
                // because IndexOfAnyExcept on an empty span returns -1.
                return group == 1
                    && letters.AsSpan().IndexOfAnyExcept(FieldPatternMatchLetters.AsSpan()) < 0;
            }

            // Short-circuit order matters: tokens exist only after the shared-text check and
            // TryTokenize succeed. A group number above the count of '(' fails, and the
            // empty-match test runs only when occurrence is above 1.
            if (!Miberia.TasksTests.TdRegexpFunctionReplacer.IsSharedPosixText(translated) ||
                !TryTokenize(translated, out List<PatternToken> tokens, out int groupCount) ||
                group > groupCount ||
                (occurrence > 1 && !LaterOccurrencesKeepSelection(tokens, group)) ||
                !EndAnchorsKeepSelection(translated, tokens, group, letters.Contains(DotAllLetter)))
            {
                return false;
            }

            // A caret, or a \b or \B boundary, is allowed only when matching starts at position 1,
            // and no '^' or '$' may appear when the 'm' letter is set.
            bool hasCaret = tokens.Exists(t => t.Kind == TokenKind.Caret);
            bool hasDollar = tokens.Exists(t => t.Kind == TokenKind.Dollar);
            if ((hasCaret || tokens.Exists(t => t.Kind == TokenKind.Boundary)) && position != 1 ||
                letters.Contains(MultiLineLetter) && (hasCaret || hasDollar))
            {
                return false;
            }

            if (hasDollar)
            {
                // Runs last, on text whose tokens have already passed every check.
                translated = RewriteEndAnchors(translated);
            }

            return true;
        }

        /// <summary>
        /// Builds one token per atom, escape, bracket expression, paren, '|', '^' or '$';
        /// quantifiers attach to the previous token instead of adding one. Returns false for a
        /// misplaced quantifier or unbalanced parens.
        /// </summary>
        private static bool TryTokenize(
            string text,
            out List<PatternToken> tokens,
            out int groupCount)
        {
            tokens = new List<PatternToken>();
            groupCount = 0;
            // openTokens holds the token index of each unclosed '(', and openGroups holds its
            // group number counted from 1 in order of appearance.
            Stack<int> openTokens = new Stack<int>();
            Stack<int> openGroups = new Stack<int>();
            int index = 0;
            while (index < text.Length)
            {
                char current = text[index];
                int end = index + 1;
                if (IsQuantifierAt(text, index, out int quantifierEnd, out bool noRepetition))
                {
                    // A quantifier needs an unquantified atom or ')' before it, so a leading '*',
                    // "a**" and "^*" all fail.
                    if (tokens.Count == 0 || tokens[^1] is not { Quantifier: null, Kind: TokenKind.Atom or TokenKind.Close })
                    {
                        return false;
                    }

                    PatternToken quantified = tokens[^1];
                    // Only the first character is kept, so a bound is stored as '{'.
                    quantified.Quantifier = current;
                    quantified.AllowsNoRepetition = noRepetition;
                    index = quantifierEnd;
                    continue;
                }

                // Token index of the innermost unclosed '(', or -1 at top level.
                int enclosingOpen = openTokens.TryPeek(out int open) ? open : -1;
                PatternToken token = new PatternToken(TokenKind.Atom, index, enclosingOpen);
                switch (current)
                {
                    case '\\':
                        // An escape spans two characters, or one when the backslash ends the text.
                        end = Math.Min(index + 2, text.Length);
                        if (end == index + 2 && text[index + 1] is 'b' or 'B')
                        {
                            token.Kind = TokenKind.Boundary;
                        }

                        break;
                    case '[':
                        // A whole bracket expression becomes a single atom; BracketEnd returns the
                        // index of its ']'.
                        end = BracketEnd(text, index) + 1;
                        break;
                    case '(':
                        token.Kind = TokenKind.Open;
                        // Every '(' counts as a group, which is what the group argument is checked
                        // against.
                        groupCount++;
                        openTokens.Push(tokens.Count);
                        openGroups.Push(groupCount);
                        break;
                    case ')':
                        if (!openTokens.TryPop(out int opener))
                        {
                            return false;
                        }

                        openGroups.Pop();
                        token.Kind = TokenKind.Close;
                        // Both parens point at each other, and the ')' takes the enclosing paren
                        // of its '(' so that it sits at the level outside the group.
                        token.Partner = opener;
                        tokens[opener].Partner = tokens.Count;
                        token.EnclosingOpen = tokens[opener].EnclosingOpen;
                        break;
                    case '|':
                        token.Kind = TokenKind.Alternation;
                        break;
                    case '^':
                        token.Kind = TokenKind.Caret;
                        break;
                    case '$':
                        token.Kind = TokenKind.Dollar;
                        // Stack.ToArray lists the open groups innermost first;
                        // EndAnchorsKeepSelection checks the selected group against them.
                        token.EnclosingGroups = openGroups.ToArray();
                        break;
                }

                token.End = end;
                tokens.Add(token);
                index = end;
            }

            // Any '(' still open makes the pattern fail.
            return openTokens.Count == 0;
        }

        // Only '*', '+', '?' and bounds that start with a minimum count are
        // quantifiers. 'allowsNoRepetition' reports whether the operand may appear
        // zero times: '*', '?' or a bound whose minimum is zero.
        private static bool IsQuantifierAt(string text, int index, out int end, out bool allowsNoRepetition)
        {
            end = index + 1;
            // Set before the character is tested, so '*' and '?' return true for no repetition and
            // '+' returns false.
            allowsNoRepetition = text[index] is '*' or '?';
            if (text[index] is '*' or '+' or '?')
            {
                return true;
            }

            if (text[index] != '{')
            {
                return false;
            }

            // Scans the digits and at most one comma, counting only the digits before the comma as
            // the minimum; "{0,3}" allows no repetition, "{2}" does not, and "{00}" counts as
            // zero.
            int cursor = index + 1;
            int minimumDigits = 0;
            int commas = 0;
            bool minimumIsZero = true;
            while (cursor < text.Length &&
                   (char.IsAsciiDigit(text[cursor]) || (text[cursor] == ',' && commas == 0)))
            {
                if (text[cursor] == ',')
                {
                    commas++;
                }
                else if (commas == 0)
                {
                    minimumDigits++;
                    minimumIsZero &= text[cursor] == '0';
                }

                cursor++;
            }

            // With no minimum, as in "{,3}", or with no closing '}', this is not a quantifier, and
            // TryTokenize keeps the '{' as a plain atom.
            if (minimumDigits == 0 || cursor >= text.Length || text[cursor] != '}')
            {
                return false;
            }

            end = cursor + 1;
            allowsNoRepetition = minimumIsZero;
            return true;
        }

        /// <summary>
        /// Reports whether later occurrences keep the selection: the pattern must not
        /// be able to match empty, and without a selected group not even when '$'
        /// counts as empty.
        /// </summary>
        private static bool LaterOccurrencesKeepSelection(List<PatternToken> tokens, int group)
        {
            // With '$' treated as non-empty, for example "a|$" with group 0 passes here but fails
            // the next check, where '$' counts as empty.
            if (CanMatchEmpty(tokens, endAnchorIsEmpty: false))
            {
                return false;
            }

            if (group <= 0 && CanMatchEmpty(tokens, endAnchorIsEmpty: true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the tokens once, keeping one frame per open group. Caret and boundary tokens fall
        /// through the switch, so they never stop an alternative from matching empty.
        /// </summary>
        private static bool CanMatchEmpty(List<PatternToken> tokens, bool endAnchorIsEmpty)
        {
            // 'earlier' means some alternative already matched empty before the
            // current alternative could; 'matches' is whether the current one can.
            Stack<EmptyMatchFrame> frames = new Stack<EmptyMatchFrame>();
            EmptyMatchFrame frame = new EmptyMatchFrame();
            foreach (PatternToken token in tokens)
            {
                switch (token.Kind)
                {
                    case TokenKind.Atom:
                        // An atom that cannot repeat zero times keeps its alternative
                        // from matching empty at the scan position.
                        frame.Alternative &= token.AllowsNoRepetition;
                        break;
                    case TokenKind.Dollar:
                        // Whether '$' counts as empty is the caller's choice.
                        frame.Alternative &= endAnchorIsEmpty;
                        break;
                    case TokenKind.Open:
                        frames.Push(frame);
                        frame = new EmptyMatchFrame();
                        break;
                    case TokenKind.Alternation:
                        // Once any alternative of the current level can match empty, that result
                        // is kept, and the next alternative starts over as empty.
                        frame.Earlier |= frame.Alternative;
                        frame.Alternative = true;
                        break;
                    case TokenKind.Close:
                        // For example "(a|b*)c": the group can match empty because of "b*", but
                        // the trailing 'c' makes the outer alternative, and so the result, false.
                        bool groupMatchesEmpty = frame.Earlier || frame.Alternative || token.AllowsNoRepetition;
                        frame = frames.Pop();
                        frame.Alternative &= groupMatchesEmpty;
                        break;
                }
            }

            return frame.Earlier || frame.Alternative;
        }

        /// <summary>
        /// Reports whether a match can end directly after every '$', and whether each
        /// '$' the selection covers follows a repetition that matches a line feed.
        /// </summary>
        private static bool EndAnchorsKeepSelection(
            string text,
            List<PatternToken> tokens,
            int group,
            bool dotAll)
        {
            // Each '$' must be able to end the match. Each '$' inside the selected group, or any
            // '$' when the group is 0, must also follow a line-feed-matching repetition.
            for (int index = 0; index < tokens.Count; index++)
            {
                PatternToken token = tokens[index];
                if (token.Kind != TokenKind.Dollar)
                {
                    continue;
                }

                if (!CanEndAfter(tokens, index))
                {
                    return false;
                }

                if ((group == 0 || Array.IndexOf(token.EnclosingGroups, group) >= 0) &&
                    !FollowsLineFeedRepetition(text, tokens, index, dotAll))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports whether a match can end directly after this token, following close
        /// parens, and alternations that leave their group.
        /// </summary>
        private static bool CanEndAfter(List<PatternToken> tokens, int index)
        {
            // A ')' is stepped over, and a '|' jumps to the ')' that closes its group, or ends the
            // search at top level. Any other token means more must match, so "(a$|b)c" fails at
            // 'c' and "a$|b" passes.
            int next = index + 1;
            while (next < tokens.Count)
            {
                PatternToken token = tokens[next];
                if (token.Kind == TokenKind.Close)
                {
                    next++;
                    continue;
                }

                if (token.Kind != TokenKind.Alternation)
                {
                    return false;
                }

                if (token.EnclosingOpen < 0)
                {
                    return true;
                }

                next = tokens[token.EnclosingOpen].Partner;
            }

            return true;
        }

        /// <summary>
        /// Reports whether the operand before the token at the index is an atom
        /// repeated with '*' or '+' that can match a line feed.
        /// </summary>
        private static bool FollowsLineFeedRepetition(
            string text,
            List<PatternToken> tokens,
            int index,
            bool dotAll)
        {
            // Steps back over '(' tokens. A '|' inside a group jumps to the group's '(' and then
            // to the token before it, so "(x*|$)" finds nothing before it and fails; a top-level
            // '|' fails at once.
            int previous = index - 1;
            while (previous >= 0 && tokens[previous].Kind is TokenKind.Open or TokenKind.Alternation)
            {
                if (tokens[previous].Kind == TokenKind.Alternation)
                {
                    if (tokens[previous].EnclosingOpen < 0)
                    {
                        return false;
                    }

                    previous = tokens[previous].EnclosingOpen;
                }

                previous--;
            }

            if (previous < 0)
            {
                return false;
            }

            PatternToken operand = tokens[previous];
            // A ')' whose '(' is two tokens back wraps exactly one token, so "(.*)$" looks at
            // ".*".
            if (operand is { Kind: TokenKind.Close, Quantifier: null } && operand.Partner == previous - 2)
            {
                operand = tokens[previous - 1];
            }

            // Only '*' and '+' count; an operand with '?' or a bound never satisfies this check.
            if (operand is { Kind: TokenKind.Atom, Quantifier: '*' or '+' })
            {
                return MatchesLineFeed(text[operand.Start..operand.End], dotAll);
            }

            return false;
        }

        // A negated bracket matches a line feed unless it lists one, directly or
        // inside a range.
        private static bool MatchesLineFeed(string atom, bool dotAll)
        {
            // '.' matches a line feed only when the 'n' letter is set.
            if (atom == ".")
            {
                return dotAll;
            }

            if (atom == WhitespaceClassEscape)
            {
                return true;
            }

            // Needs at least one character between "[^" and ']', so "[^]" is rejected and "[^,]"
            // is accepted.
            if (!atom.StartsWith(NegatedBracketStart, StringComparison.Ordinal) ||
                atom.Length < NegatedBracketStart.Length + 2 ||
                atom[^1] != ']')
            {
                return false;
            }

            string body = atom[NegatedBracketStart.Length..^1];
            // Escapes, POSIX classes and a literal line feed are all treated as possibly listing
            // it.
            if (body.Contains('\\') || body.Contains(PosixClassStart, StringComparison.Ordinal) ||
                body.Contains(LineFeed))
            {
                return false;
            }

            // Only inner positions are checked, so a '-' at the start or end of the body is taken
            // literally.
            for (int span = 1; span < body.Length - 1; span++)
            {
                if (body[span] == '-' && body[span - 1] <= LineFeed && LineFeed <= body[span + 1])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the index of the closing ']'. A ']' right after '[' or "[^" is taken as a
        /// literal, escapes skip two characters, and "[:...:]" classes are skipped whole.
        /// Unterminated text gives the last index, so the atom runs to the end.
        /// </summary>
        private static int BracketEnd(string text, int openIndex)
        {
            int index = openIndex + 1;
            if (index < text.Length && text[index] == '^')
            {
                index++;
            }

            if (index < text.Length && text[index] == ']')
            {
                index++;
            }

            while (index < text.Length)
            {
                if (text[index] == '\\')
                {
                    index += 2;
                    continue;
                }

                if (text[index] == '[' && index + 1 < text.Length && text[index + 1] == ':')
                {
                    int close = text.IndexOf(":]", index + 2, StringComparison.Ordinal);
                    if (close >= 0)
                    {
                        index = close + 2;
                        continue;
                    }
                }

                if (text[index] == ']')
                {
                    return index;
                }

                index++;
            }

            return text.Length - 1;
        }

        /// <summary>
        /// Escapes and bracket expressions are copied whole, so any '$' inside them stays; for
        /// example "a$" becomes "a\n?$".
        /// </summary>
        private static string RewriteEndAnchors(string text)
        {
            // The capacity allows for one replacement; more replacements only grow the builder.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length + FinalLineFeedEnd.Length);
            int index = 0;
            while (index < text.Length)
            {
                int next = index + 1;
                if (text[index] == '\\')
                {
                    next = Math.Min(index + 2, text.Length);
                }
                else if (text[index] == '[')
                {
                    next = BracketEnd(text, index) + 1;
                }
                else if (text[index] == '$')
                {
                    builder.Append(FinalLineFeedEnd);
                    index = next;
                    continue;
                }

                builder.Append(text, index, next - index);
                index = next;
            }

            return builder.ToString();
        }

        /// <summary>
        /// One tokenizer entry; Start and End give its slice of the pattern, and Kind is settable
        /// because the tokenizer changes it after construction.
        /// </summary>
        private sealed class PatternToken
        {
            public PatternToken(TokenKind kind, int start, int enclosingOpen)
            {
                Kind = kind;
                Start = start;
                EnclosingOpen = enclosingOpen;
            }

            public TokenKind Kind { get; set; }

            public int Start { get; }

            public int End { get; set; }

            /// <summary>
            /// Null when no quantifier follows; otherwise '*', '+', '?' or '{'.
            /// </summary>
            public char? Quantifier { get; set; }

            public bool AllowsNoRepetition { get; set; }

            /// <summary>Token index of the matching paren.</summary>
            public int Partner { get; set; } = -1;

            /// <summary>Numbers of the groups open at a '$'.</summary>
            public int[] EnclosingGroups { get; set; } = Array.Empty<int>();

            /// <summary>
            /// Token index of the innermost '(' around this token, or -1 at top level; a ')' takes
            /// the value of its '('.
            /// </summary>
            public int EnclosingOpen { get; set; }
        }

        /// <summary>
        /// Nesting state for CanMatchEmpty, where Alternative starts true because an alternative
        /// with no tokens yet matches empty.
        /// </summary>
        private sealed class EmptyMatchFrame
        {
            public bool Earlier { get; set; }

            public bool Alternative { get; set; } = true;
        }

        private enum TokenKind
        {
            Atom,
            /// <summary>
            /// Stands for the \b and \B escapes, which TryTranslate allows only at position 1.
            /// </summary>
            Boundary,
            Caret,
            Dollar,
            Open,
            Close,
            Alternation,
        }
    }
}
