/*
 * Recognises Power BI M-language query text with a hand-written cursor parser. Each Is/Try/Expect
 * helper takes a string and a start index and, on success, reports the index just past its match,
 * so callers chain them with && and restore the entry index on failure. Connector bindings flow
 * from VerifyIsConnectionPattern through IsMethodCall and IsParameterList into
 * IsCommaSeparatedList, whose item parsers try concatenations, literals, names and [key=value]
 * lists; a regex then appends SQL written after the connector's arguments. Other scanners count
 * let bindings and collect Table.RenameColumns pairs. The SQL helpers build a code mask that hides
 * quotes, brackets and comments, and the keyword finders and comma splitter consult it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Reads Power BI M-language connector expressions and the SQL embedded in them.
    /// </summary>
    public class PbiConnectorReaderHelper : IMLanguageReader
    {
        /// <summary>
        /// TryGetLetIndex finds this as a plain substring, ignoring case. ExpectWord instead
        /// requires a whole identifier with exact case.
        /// </summary>
        private const string LetExpressionString = "let";
        private const char DoubleQuoteSymbol = '"';
        private const char UnderscoreSymbol = '_';
        private const char NumberHashtagSymbol = '#';
        private const char EqualSymbol = '=';
        private const char ClosingRightSquareBracketSymbol = ']';
        private const char OpeningLeftSquareBracketSymbol = '[';
        private const char ClosingRightParenthesisSymbol = ')';
        private const char OpeningLeftParenthesisSymbol = '(';
        private const char ClosingRightCurlyBraceSymbol = '}';
        private const char OpeningLeftCurlyBraceSymbol = '{';
        private const char DotSymbol = '.';
        private const char AmpersandSymbol = '&';
        private const char BackslashSymbol = '\\';
        private const char CommaSymbol = ',';
        /// <summary>
        /// TryGetInIndex looks for the last spaced form first and falls back to the newline form,
        /// so an in that starts the line after the bindings is still found.
        /// </summary>
        private const string InKeywordWithSpaces = " in ";
        private const string InKeywordWithNewline = "\nin";
        /// <summary>
        /// FormatQueryText replaces these M escape sequences with the real line feed, tab and
        /// carriage return characters.
        /// </summary>
        private const string PowerBiLineFeedEscape = "#(lf)";
        private const string PowerBiTabEscape = "#(tab)";
        private const string PowerBiCarriageReturnEscape = "#(cr)";
        private const string LineFeedCharacter = "\n";
        private const string TabCharacter = "\t";
        private const string CarriageReturnCharacter = "\r";
        /// <summary>
        /// M writes a quote inside a string literal as two quotes; the un-escaping methods collapse
        /// each such pair to one quote.
        /// </summary>
        private const string EscapedDoubleQuote = "\"\"";
        private const string SingleDoubleQuote = "\"";

        #region Instance Properties

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the shared instance once, on the first read of
        /// Instance, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<PbiConnectorReaderHelper> LazyInstance =
            new Lazy<PbiConnectorReaderHelper>(() => new PbiConnectorReaderHelper());

        /// <summary>
        /// Separator between a binding or property name and its value in the connection,
        /// bare-reference and property patterns.
        /// </summary>
        protected internal readonly char equalExpressionChar = '=';

        #endregion Instance Properties

        #region Class Properties

        /// <summary>
        /// Item separator for IsCommaSeparatedList, IsPropertyList and TrySkipToNextDelimiter.
        /// </summary>
        protected internal readonly char commaExpressionChar = ',';

        public static PbiConnectorReaderHelper Instance => LazyInstance.Value;

        /// <summary>
        /// Property key that marks embedded SQL. The dictionaries built by IsPropertyList use the
        /// default comparer, so for them the lookup is case-sensitive.
        /// </summary>
        protected internal readonly string queryExpressionString = "Query";

        protected internal readonly string schemaExpressionString = "Schema";

        protected internal readonly string nameExpressionString = "Name";

        protected internal readonly string itemExpressionString = "Item";

        // start of the SQL literal that follows the connector call
        private static readonly string StartPatternString = "\"\\s*\\)\\s*,\\s*\"";

        // end of the SQL literal, followed by the EnableFolding options
        private static readonly string EndPatternString =
            "\"\\s*,\\s*null\\s*,\\s*\\[EnableFolding\\s*=\\s*(?:true|false)\\s*]\\)";

        /// <summary>
        /// Start pattern, a lazy capture, then the end pattern. For "db"), "SELECT 1", null,
        /// [EnableFolding=true]) group 1 is SELECT 1. The lazy .*? stops at the first end pattern,
        /// and Singleline lets . cross the line breaks of multi-line SQL.
        /// </summary>
        private static readonly string FullRegexPatternString =
            $"{StartPatternString}(.*?){EndPatternString}";

        /// <summary>
        /// Built once and shared by TryExtractOutsideOfParamsSqlPattern and IsParameterList.
        /// </summary>
        private static readonly Regex CompiledOutsideOfConnectorSqlExtractorRegex = new(FullRegexPatternString,
            RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion

        /// <summary>
        /// Null or blank text counts as having no connections. Otherwise the result is true only
        /// when SourceConnectorMapper counts two or more connection calls.
        /// </summary>
        public bool HasMultipleDatabaseConnections(string mQuery)
        {
            if (string.IsNullOrWhiteSpace(mQuery))
            {
                return false;
            }
            return SourceConnectorMapper.CountDatabaseConnectionCalls(mQuery) > 1;
        }

        /// <summary>
        /// Reports whether an &amp; appears outside every string literal, which marks the text as
        /// an M concatenation. For "a" &amp; b the result is true. For "a &amp; b" the &amp; lies
        /// inside the literal, so the result is false.
        /// </summary>
        public bool IsConcatenationExpression(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return false;
            }
            bool insideString = false;
            for (int idx = 0; idx < query.Length; idx++)
            {
                char current = query[idx];

                if (current == '"')
                {
                    // Inside a literal a doubled quote is an escaped quote. Both characters are
                    // skipped so the in-string state does not flip; "say ""x"" & y" keeps the &
                    // inside the literal and returns false.
                    if (insideString && idx + 1 < query.Length && query[idx + 1] == '"')
                    {
                        idx++;
                        continue;
                    }
                    insideString = !insideString;
                }
                else if (!insideString && current == '&')
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the Query key exists with a non-null value, which is handed back
        /// through embeddedQuery. For a null or empty dictionary, or a missing key, embeddedQuery
        /// stays null.
        /// </summary>
        internal bool ContainsEmbeddedSqlInConnector(Dictionary<string, string> propDict, out string? embeddedQuery)
        {
            embeddedQuery = null;
            if (propDict is null || propDict.Count == 0)
                return false;
            return propDict.TryGetValue(queryExpressionString, out embeddedQuery) &&
                   embeddedQuery is not null;
        }

        /// <summary>
        /// Turns an M string literal into plain text in three ordered steps. Stripping the outer
        /// quotes before collapsing pairs matters: """" (a literal holding one quote) becomes ""
        /// and then ", while collapsing first would leave an empty string. Example: "SELECT
        /// ""a""#(lf)FROM t" gives SELECT "a", a line break, then FROM t.
        /// </summary>
        public string FormatQueryText(string queryText)
        {
            // Null and empty input come back unchanged, so a null is never turned into an empty
            // string here.
            if (string.IsNullOrEmpty(queryText))
                return queryText;

            // 1. Replace PowerBI M-language escape sequences with actual characters
            queryText = queryText
                .Replace(PowerBiLineFeedEscape, LineFeedCharacter)
                .Replace(PowerBiTabEscape, TabCharacter)
                .Replace(PowerBiCarriageReturnEscape, CarriageReturnCharacter);

            // 2. Remove surrounding double quotes (PowerBI paired new expression string)
            if (queryText.Length >= 2 && queryText[0] == DoubleQuoteSymbol &&
                queryText[^1] == DoubleQuoteSymbol)
            {
                queryText = queryText[1..^1];
            }

            // 3. Unescape embedded double quotes ("" -> ")
            queryText = queryText.Replace(EscapedDoubleQuote, SingleDoubleQuote);

            return queryText;
        }

        /// <summary>
        /// Counts let bindings as the top-level commas between the first let and the last in, plus
        /// one. For let A = 1, B = f(x, y) in B the section has one comma outside f(...), so the
        /// result is 2; the comma inside the call sits at depth 1 and is not counted.
        /// </summary>
        internal int CountVariableBindingsInMQuery(string mQuery)
        {
            if (string.IsNullOrWhiteSpace(mQuery) || !TryGetLetIndex(mQuery, out int letIndex) ||
                !TryGetInIndex(mQuery, letIndex, out int inIndex))
            {
                // Blank text, or text without a let followed later by an in, is treated as a
                // single expression and counts as one binding.
                return 1;
            }

            string bindingsSection = ExtractBindingsSection(mQuery, letIndex, inIndex);
            return CountTopLevelCommas(bindingsSection) + 1;
        }

        /// <summary>
        /// Collects string literals that appear as target column (new name) in Table.RenameColumns(source, {{"Old", "New"}, ...}).
        /// </summary>
        internal HashSet<string> ExtractRenameColumnTargetsFromSuffix(string suffix)
        {
            // Case-insensitive set, so New and new from different rename calls are stored once.
            var targets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(suffix))
                return targets;
            // Each ordinal match of Table.RenameColumns is tried in turn. When a step fails, the
            // search resumes one character past that match, so one malformed call does not hide
            // later ones.
            int scan = 0;
            while (true)
            {
                int renameIdx = suffix.IndexOf("Table.RenameColumns", scan, StringComparison.Ordinal);
                if (renameIdx < 0)
                    break;
                int pos = renameIdx + "Table.RenameColumns".Length;
                // HasWhitespace always returns true; it is called here only to move pos past
                // spaces before the opening parenthesis.
                HasWhitespace(suffix, pos, out pos);
                if (!ExpectChar(suffix, pos, '(', out pos))
                {
                    scan = renameIdx + 1;
                    continue;
                }

                // The first argument is the input table, which may contain nested calls, lists and
                // strings. This step lands pos on the comma that separates it from the rename
                // list.
                if (!SkipPastFirstArgToTopLevelComma(suffix, pos, out pos))
                {
                    scan = renameIdx + 1;
                    continue;
                }

                // SkipPastFirstArgToTopLevelComma leaves pos on the comma itself, so the comma is
                // consumed here.
                if (!ExpectChar(suffix, pos, ',', out pos))
                {
                    scan = renameIdx + 1;
                    continue;
                }

                HasWhitespace(suffix, pos, out pos);
                // Only an inline list literal is read. A rename list held in a variable or built
                // by a call fails this check, and the match is skipped.
                if (!ExpectChar(suffix, pos, '{', out pos))
                {
                    scan = renameIdx + 1;
                    continue;
                }

                // The end position reported by the collector is not used. Scanning restarts one
                // character after this match, so a rename nested in the first argument is found by
                // a later search.
                CollectRenameTargetsFromPairList(suffix, pos, targets, out pos);
                scan = renameIdx + 1;
            }

            return targets;
        }

        /// <summary>
        /// Skips the first argument of Table.RenameColumns until the next top-level comma.
        /// </summary>
        private bool SkipPastFirstArgToTopLevelComma(string s, int start, out int pos)
        {
            // On failure pos stays at start.
            pos = start;
            int depth = 0;
            bool inString = false;
            char prev = '\0';
            for (int i = start; i < s.Length; i++)
            {
                char c = s[i];
                // Every quote flips the string state, so brackets and commas inside literals are
                // ignored.
                if (IsStringDelimiter(c, prev))
                    inString = !inString;
                else if (!inString)
                {
                    switch (c)
                    {
                        case '(':
                        case '[':
                        case '{':
                            depth++;
                            break;
                        case ')':
                        case ']':
                        case '}':
                            // A closer at depth 0 means the call ended before any top-level comma,
                            // as in a one-argument call, so there is no second argument to reach.
                            if (depth == 0)
                                return false;
                            depth--;
                            break;
                        // Example: from Prev, {{"A","B"}}) pos becomes the index of the comma
                        // after Prev. In f(x, y), {...} the comma inside f is at depth 1 and is
                        // passed over.
                        case ',' when depth == 0:
                            pos = i;
                            return true;
                    }
                }

                prev = c;
            }

            return false;
        }

        /// <summary>
        /// Returns the zero-based argumentIndex-th argument of a call, but only when that argument
        /// is exactly one M string literal; start is the index just past the call's opening
        /// parenthesis. For Sql.Database("srv", "db") with index 1, the comma at depth 0 moves to
        /// argument 1, the ) ends it, and TryParseMStringArgument yields db.
        /// </summary>
        internal bool TryGetNthTopLevelStringArgument(string text, int start, int argumentIndex, out string argument)
        {
            argument = string.Empty;
            int currentArgumentIndex = 0;
            int argumentStart = start;
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                char current = text[i];
                if (current == '"')
                {
                    // String literals are skipped whole, so commas and brackets inside them do not
                    // count, and an unterminated literal fails the search. i is set one before the
                    // literal's end because the loop increments it.
                    if (!IsEscapeStringLiteral(text, i, out _, out int stringEnd))
                        return false;
                    i = stringEnd - 1;
                    continue;
                }

                switch (current)
                {
                    case '(':
                    case '[':
                    case '{':
                        depth++;
                        continue;
                    case ']':
                    case '}':
                        depth--;
                        continue;
                }

                // A ) at depth 0 closes the call itself, so reaching it before the wanted index
                // means the call has too few arguments.
                if (depth == 0 && (current == ')' || current == ','))
                {
                    if (currentArgumentIndex == argumentIndex)
                        return TryParseMStringArgument(text, argumentStart, i, out argument);
                    if (current == ')')
                        return false;
                    currentArgumentIndex++;
                    argumentStart = i + 1;
                    continue;
                }

                // A ) above depth 0 closes a nested call.
                if (current == ')')
                    depth--;
            }

            // Text that ends before the call closes also fails.
            return false;
        }

        /// <summary>
        /// Trims whitespace from the [start, end) span, then requires a single literal to fill the
        /// rest exactly; "a" &amp; x fails because the literal ends before end. The quotes are
        /// removed and doubled quotes collapsed, so "a""b" surrounded by spaces becomes a"b.
        /// </summary>
        private static bool TryParseMStringArgument(string text, int start, int end, out string argument)
        {
            argument = string.Empty;
            while (start < end && char.IsWhiteSpace(text[start]))
                start++;
            while (end > start && char.IsWhiteSpace(text[end - 1]))
                end--;
            if (start >= end || !IsEscapeStringLiteral(text, start, out string stringLiteral, out int literalEnd) ||
                literalEnd != end)
            {
                return false;
            }

            argument = stringLiteral[1..^1].Replace(EscapedDoubleQuote, SingleDoubleQuote, StringComparison.Ordinal);
            return true;
        }

        /// <summary>
        /// Parses the body of Table.RenameColumns(openBrace) and adds each second element of {\"Old\", \"New\"} to targets.
        /// </summary>
        private void CollectRenameTargetsFromPairList(string s, int start, HashSet<string> targets, out int end)
        {
            int pos = start;
            end = start;
            // Walks the outer list from just after its opening brace. Commas and unexpected
            // characters are passed one at a time, and a } at this level ends the list. For {"A",
            // "B"}, {"C", "D"}} the targets gain B and D.
            while (pos < s.Length)
            {
                HasWhitespace(s, pos, out pos);
                if (pos >= s.Length)
                    break;
                char c = s[pos];
                if (c == CommaSymbol)
                {
                    pos++;
                    continue;
                }

                if (c == '}')
                    break;
                if (c != '{')
                {
                    pos++;
                    continue;
                }

                pos++;
                HasWhitespace(s, pos, out pos);
                // A pair that does not start with a string literal is abandoned one character
                // further on, and the loop resynchronises on the next { or }.
                if (!IsEscapeStringLiteral(s, pos, out _, out pos))
                {
                    pos++;
                    continue;
                }

                HasWhitespace(s, pos, out pos);
                // Without a comma after the old name the pair is dropped, and the scan continues
                // from the current position.
                if (!ExpectChar(s, pos, ',', out pos))
                {
                    continue;
                }

                HasWhitespace(s, pos, out pos);
                if (IsEscapeStringLiteral(s, pos, out string newLiteral, out pos))
                {
                    // Only the second literal, the new name, is kept, with its outer quotes
                    // removed.
                    targets.Add(newLiteral.Length >= 2 ? newLiteral[1..^1] : newLiteral);
                }

                HasWhitespace(s, pos, out pos);
                if (pos < s.Length && s[pos] == '}')
                    pos++;
            }
            // end is the index of the list's closing } or the text length.
            end = pos;
        }

        /// <summary>
        /// Extracts rename pairs with their positions.
        /// </summary>
        internal List<(string L, string R, int BlockStart, int OpenBrace)> ExtractRenamePairsWithPositionsFromSuffix(string suffix)
        {
            // Same Table.RenameColumns scan as ExtractRenameColumnTargetsFromSuffix, but every
            // pair is kept with both names and offsets into suffix, duplicates included, in text
            // order.
            var pairs = new List<(string L, string R, int BlockStart, int OpenBrace)>();
            if (string.IsNullOrEmpty(suffix))
                return pairs;

            int scan = 0;
            while (true)
            {
                int renameIdx = suffix.IndexOf("Table.RenameColumns", scan, StringComparison.Ordinal);
                if (renameIdx < 0) break;

                int pos = renameIdx + "Table.RenameColumns".Length;
                HasWhitespace(suffix, pos, out pos);
                if (!ExpectChar(suffix, pos, '(', out pos)) { scan = renameIdx + 1; continue; }

                // Skip first argument to the next top-level comma
                if (!SkipPastFirstArgToTopLevelComma(suffix, pos, out pos)) { scan = renameIdx + 1; continue; }

                if (!ExpectChar(suffix, pos, ',', out pos)) { scan = renameIdx + 1; continue; }

                HasWhitespace(suffix, pos, out pos);
                if (!ExpectChar(suffix, pos, '{', out pos)) { scan = renameIdx + 1; continue; }

                // Collect the pairs of the list
                CollectRenamePairsWithPositions(suffix, pos, pairs, out pos);
                // Restarting one character past the match lets a rename nested in the first
                // argument be found by a later search.
                scan = renameIdx + 1;
            }

            return pairs;
        }

        /// <summary>
        /// Private helper that builds the tuple list.
        /// </summary>
        private void CollectRenamePairsWithPositions(string s, int start, List<(string L, string R, int BlockStart, int OpenBrace)> pairs, out int end)
        {
            // Example: for s = {{"A", "B"}} and start 1, the literal "A" begins at 2 and ends
            // before 5, so the tuple added is (A, B, 2, 5), and end becomes 11, the outer closing
            // brace.
            int pos = start;
            end = start;

            while (pos < s.Length)
            {
                HasWhitespace(s, pos, out pos);
                if (pos >= s.Length) break;

                char c = s[pos];
                if (c == '}') break; // End of the outer list
                if (c == CommaSymbol) { pos++; continue; }

                if (c == '{') // Found start of a {"Old", "New"} pair
                {
                    pos++;
                    HasWhitespace(s, pos, out pos);

                    int blockStart = pos; // Record the starting character of the 'Old' name literal

                    // A pair whose first element is not a literal is skipped one character at a
                    // time.
                    if (!IsEscapeStringLiteral(s, pos, out string oldLiteral, out pos)) { pos++; continue; }

                    int openBrace = pos; // Record the position right after the 'Old' name literal

                    HasWhitespace(s, pos, out pos);
                    // With no comma after the old name the pair is dropped, and scanning resumes
                    // from here.
                    if (!ExpectChar(s, pos, ',', out pos)) { continue; }

                    HasWhitespace(s, pos, out pos);
                    if (IsEscapeStringLiteral(s, pos, out string newLiteral, out pos))
                    {
                        // Clean quotes from strings
                        string cleanOld = oldLiteral.Length >= 2 ? oldLiteral[1..^1] : oldLiteral;
                        string cleanNew = newLiteral.Length >= 2 ? newLiteral[1..^1] : newLiteral;

                        // A pair is recorded only when both names are literals. A pair whose new
                        // name is a name or an expression is dropped.
                        pairs.Add((cleanOld, cleanNew, blockStart, openBrace));
                    }

                    // Fast-forward past the closing '}'
                    HasWhitespace(s, pos, out pos);
                    if (pos < s.Length && s[pos] == '}') pos++;
                }
                else
                {
                    pos++;
                }
            }

            end = pos;
        }

        /// <summary>
        /// Finds the first occurrence of let as a plain substring, ignoring case.
        /// </summary>
        private bool TryGetLetIndex(string mQuery, out int letIndex)
        {
            letIndex = mQuery.IndexOf(LetExpressionString, StringComparison.OrdinalIgnoreCase);
            return letIndex != -1;
        }

        /// <summary>
        /// Uses the last in, so nested let ... in blocks inside the bindings do not cut the section
        /// short. The newline form is tried only when the spaced form is absent or not after let;
        /// let\n A = 1\nin\n A has no " in ", so the \nin match is used.
        /// </summary>
        private bool TryGetInIndex(string mQuery, int letIndex, out int inIndex)
        {
            inIndex = mQuery.LastIndexOf(InKeywordWithSpaces, StringComparison.OrdinalIgnoreCase);
            if (IsValidInIndex(inIndex, letIndex))
                return true;

            inIndex = mQuery.LastIndexOf(InKeywordWithNewline, StringComparison.OrdinalIgnoreCase);
            return IsValidInIndex(inIndex, letIndex);
        }

        /// <summary>
        /// The section runs from just after let up to the space or line break that starts the in
        /// keyword.
        /// </summary>
        private string ExtractBindingsSection(string mQuery, int letIndex, int inIndex)
        {
            int startOfSection = letIndex + LetExpressionString.Length;
            return mQuery.Substring(startOfSection, inIndex - startOfSection);
        }

        /// <summary>
        /// Counts commas outside string literals and outside any (), [] or {} nesting.
        /// </summary>
        private int CountTopLevelCommas(string bindingsSection)
        {
            int commaCount = 0;
            int depth = 0;
            bool inString = false;
            char prev = '\0';

            foreach (char current in bindingsSection)
            {
                if (IsStringDelimiter(current, prev))
                    inString = !inString;
                else if (!inString)
                    depth = UpdateDepthAndCountCommas(current, depth, ref commaCount);
                prev = current;
            }

            return commaCount;
        }

        /// <summary>
        /// Toggles the string state on any quote. M escapes quotes by
        /// doubling them, and a doubled quote toggles twice, which leaves the state unchanged.
        /// </summary>
        private bool IsStringDelimiter(char currentChar, char previousChar)
        {
            return currentChar == DoubleQuoteSymbol;
        }

        /// <summary>
        /// Returns the new nesting depth. The comma count is raised through the ref parameter only
        /// for a comma at depth 0.
        /// </summary>
        private int UpdateDepthAndCountCommas(char currentChar, int depth, ref int commaCount)
        {
            switch (currentChar)
            {
                case OpeningLeftParenthesisSymbol:
                case OpeningLeftSquareBracketSymbol:
                case OpeningLeftCurlyBraceSymbol:
                    return depth + 1;
                case ClosingRightParenthesisSymbol:
                case ClosingRightSquareBracketSymbol:
                case ClosingRightCurlyBraceSymbol:
                    return depth - 1;
                case CommaSymbol when depth == 0:
                    commaCount++;
                    break;
            }

            return depth;
        }

        /// <summary>
        /// A missing in gives -1, which never exceeds a found let index, so -1 is rejected without
        /// a separate check.
        /// </summary>
        private bool IsValidInIndex(int inIndex, int letIndex)
        {
            return inIndex > letIndex;
        }

        /// <summary>
        /// Checks only that the Query key is present. Unlike ContainsEmbeddedSqlInConnector, a null
        /// value still passes.
        /// </summary>
        internal bool IsValidQueryExpressionStringPattern(Dictionary<string, string> propDict)
        {
            if (propDict is null || propDict.Count == 0)
                return false;

            return propDict.ContainsKey(queryExpressionString);
        }

        /// <summary>
        /// Always returns true, with or without whitespace, so it can sit inside &amp;&amp; chains
        /// purely to advance the index. From 0 in "  x" newIdx is 2; in "x" it stays 0. An index at
        /// or past the end is returned unchanged.
        /// </summary>
        public bool HasWhitespace(string line, int currentIdx, out int newIdx)
        {
            var tmpIdx = currentIdx;
            while (line.Length > tmpIdx && char.IsWhiteSpace(line[tmpIdx]))
                tmpIdx++;
            newIdx = tmpIdx;
            return true;
        }

        /// <summary>
        /// Skips leading whitespace and, when the next identifier is exactly let, advances tmpIdx
        /// past it through the ref parameter.
        /// </summary>
        public bool VerifyIsLetExpression(string mQuery, ref int tmpIdx)
        {
            HasWhitespace(mQuery, tmpIdx, out tmpIdx);
            return !ExpectWord(mQuery, tmpIdx, LetExpressionString, out tmpIdx);
        }

        /// <summary>
        /// Matches a binding of the form Name = A.B(args), or the wrapped Source =
        /// Value.NativeQuery(Sql.Database(...), "..."). A failed match returns the tuple captured
        /// before parsing: its fDef is the empty string and its list is the one first allocated,
        /// because later out assignments replace the locals but not the tuple's copy. tmpIdx is not
        /// reset on failure and stays where the chain stopped.
        /// </summary>
        public (string? fDef, string? methodRef, List<object>? @params) VerifyIsConnectionPattern(
            string mQuery, ref int tmpIdx)
        {
            string fieldDef = string.Empty;
            string methodRef = string.Empty;
            List<object> args = new();
            var retError = (fDef: fieldDef, methodRef: methodRef, @params: args);

            if (IsIdentifier(mQuery, tmpIdx, out fieldDef, out tmpIdx) &&
                HasWhitespace(mQuery, tmpIdx, out tmpIdx) &&
                ExpectChar(mQuery, tmpIdx, equalExpressionChar, out tmpIdx) &&
                HasWhitespace(mQuery, tmpIdx, out tmpIdx) &&
                IsMethodCall(mQuery, tmpIdx, out methodRef, out args, out tmpIdx))
            {
                return (fDef: fieldDef, methodRef: methodRef, @params: args);
            }

            return retError;
        }

        /// <summary>
        /// Matches a binding whose value is only another name, as in Source = Previous. The
        /// right-hand name must not be followed, after whitespace, by . or (, so Source =
        /// Sql.Database(...) and Source = f(1) fail. On success tmpIdx is just past the referenced
        /// name; on failure it is restored to the entry index. A quoted name such as #"Changed
        /// Type" is returned with its # and quotes.
        /// </summary>
        public bool VerifyIsBareReferencePattern(string mQuery, ref int tmpIdx, out string firstBinding, out string referencedName)
        {
            firstBinding = string.Empty;
            referencedName = string.Empty;
            int entryIdx = tmpIdx;
            if (IsIdentifier(mQuery, tmpIdx, out string bName, out tmpIdx) &&
                HasWhitespace(mQuery, tmpIdx, out tmpIdx) &&
                ExpectChar(mQuery, tmpIdx, equalExpressionChar, out tmpIdx) &&
                HasWhitespace(mQuery, tmpIdx, out tmpIdx) &&
                IsIdentifier(mQuery, tmpIdx, out string rhsName, out int afterRhs))
            {
                int probe = afterRhs;
                HasWhitespace(mQuery, probe, out probe);
                // The end of the text also counts as a bare reference.
                if (probe >= mQuery.Length || (mQuery[probe] != '.' && mQuery[probe] != '('))
                {
                    firstBinding = bName;
                    referencedName = rhsName;
                    tmpIdx = afterRhs;
                    return true;
                }
            }

            tmpIdx = entryIdx;
            return false;
        }

        /// <summary>
        /// Matches a symbol, then a binding name, then trailing whitespace. With ',' it reads the
        /// next binding of a let block: ", Next = ..." gives Next, with tmpIdx at the =. On failure
        /// tmpIdx is restored.
        /// </summary>
        protected internal bool TryGetBindingAfterSymbolPattern(string mQuery, ref int tmpIdx, out string? binding, char symbolPatternToEvaluate)
        {
            binding = null;
            int entryIdx = tmpIdx;
            if(ExpectChar(mQuery, tmpIdx, symbolPatternToEvaluate, out tmpIdx) &&
                        HasWhitespace(mQuery, tmpIdx, out tmpIdx) &&
                        IsIdentifier(mQuery, tmpIdx, out binding, out tmpIdx) &&
                        HasWhitespace(mQuery, tmpIdx, out tmpIdx)) 
                return true;
            tmpIdx = entryIdx;
            return false;
        }

        /// <summary>
        /// Matches a symbol followed by a navigation step such as =
        /// Source{[Schema="dbo",Item="Orders"]}[Data]. On failure tmpIdx is restored and
        /// dataProperties is reset to null, though sourceVarName may keep a partly matched name.
        /// </summary>
        protected internal bool TryGetDataAccessExpressionPattern(string mQuery, ref int tmpIdx, out string sourceVarName, out Dictionary<string,string> dataProperties, char symbolPatternToEvaluate)
        {
            sourceVarName = null;
            dataProperties = null;
            int entryIdx = tmpIdx;
            if(ExpectChar(mQuery, tmpIdx, symbolPatternToEvaluate, out tmpIdx) && 
                        HasWhitespace(mQuery, tmpIdx, out tmpIdx) && 
                        IsDataAccessExpr(mQuery, tmpIdx, out sourceVarName, out dataProperties, out tmpIdx))
                return true;
            tmpIdx = entryIdx;
            dataProperties = null;
            return false;
        }

        /// <summary>
        /// Expected character
        /// </summary>
        /// <param name="line"></param>
        /// <param name="currentIdx"></param>
        /// <param name="expectedChar"></param>
        /// <param name="newIdx"></param>
        /// <returns></returns>
        private static bool ExpectChar(string line, int currentIdx, char expectedChar, out int newIdx)
        {
            newIdx = currentIdx;
            // if our string is greater than our current index and the current index char is as expected, our new index increases
            if (line.Length > currentIdx && line[currentIdx] == expectedChar)
            {
                newIdx += 1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads an M string literal that starts at a quote and returns it with its outer quotes
        /// and any doubled quotes as written; for "a""b" rest the literal is "a""b" and newIdx is
        /// 6. The character at currentIdx is read without a bounds check, so the index must lie
        /// inside line. An unterminated literal returns false with newIdx unchanged.
        /// </summary>
        private static bool IsEscapeStringLiteral(string line, int currentIdx, out string? stringLiteral, out int newIdx)
        {
            newIdx = currentIdx;
            // initialize as empty but not null
            stringLiteral = string.Empty;
            int tmpIdx = currentIdx;
            var accumulator = new StringBuilder();

            if (line[tmpIdx] == '"')
            {
                _ = accumulator.Append(line[tmpIdx]);
                tmpIdx++;
                while (tmpIdx < line.Length)
                {
                    var current = line[tmpIdx];
                    _ = accumulator.Append(current);

                    tmpIdx++;
                    if (current == '"')
                    {
                        // A quote followed by another quote is an escaped quote, so both are kept
                        // and the scan continues. Any other quote closes the literal.
                        if (tmpIdx < line.Length && line[tmpIdx] == '"')
                        {
                            _ = accumulator.Append(current);
                            tmpIdx++;
                        }
                        else
                        {
                            newIdx = tmpIdx;
                            stringLiteral = accumulator.ToString();
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads a name that starts with a letter or underscore and continues with letters, digits
        /// or underscores; char.IsLetter accepts any Unicode letter. From 0 in Sql.Database it
        /// returns Sql with newIdx 3.
        /// </summary>
        private static bool IsSimpleIdentifier(string line, int currentIdx, out string identifierText, out int newIdx)
        {
            newIdx = currentIdx;
            // initialize as empty but not null
            identifierText = string.Empty;
            int tmpIdx = currentIdx;
            var accumulator = new StringBuilder();

            if (line.Length > tmpIdx)
            {
                // identifiers may start with letter '_'
                if (char.IsLetter(line[tmpIdx]) || line[tmpIdx] == '_')
                {
                    _ = accumulator.Append(line[tmpIdx]);
                    tmpIdx++;
                    // identifiers may contain both digits, letters and underscores
                    while (tmpIdx < line.Length && (char.IsLetterOrDigit(line[tmpIdx]) || line[tmpIdx] == '_'))
                    {
                        _ = accumulator.Append(line[tmpIdx]);
                        tmpIdx++;
                    }

                    newIdx = tmpIdx;
                    identifierText = accumulator.ToString();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads an M quoted name such as #"Changed Type" and returns it with the # and quotes
        /// kept, with newIndx just past the closing quote.
        /// </summary>
        private static bool IsQuotedIdentifier(string line, int currentIdx, out string newIdentifier, out int newIndx)
        {
            newIndx = currentIdx;
            // initialize as empty but not null
            newIdentifier = string.Empty;
            int tmpIdx;
            if (ExpectChar(line, currentIdx, '#', out tmpIdx) &&
                IsEscapeStringLiteral(line, tmpIdx, out string? quotedString, out tmpIdx))
            {
                newIdentifier = "#" + quotedString;
                newIndx = tmpIdx;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Plain names are tried first. A quoted name starts with #, which a plain name cannot, so
        /// at most one form can match.
        /// </summary>
        private static bool IsIdentifier(string line, int currentIdx, out string newIdentifier, out int newIndx)
        {
            return IsSimpleIdentifier(line, currentIdx, out newIdentifier, out newIndx) ||
                   IsQuotedIdentifier(line, currentIdx, out newIdentifier, out newIndx);
        }

        // Helper method to parse alternative patterns with function calls or property access
        private (string key, string value)? TryParseAlternativePattern(string line, int currentIdx, out int newIdx)
        {
            // Parses name = value, trying the value as a #-prefixed call, then a concatenation,
            // then a single literal or name. The literal test comes last because a literal is the
            // first operand of a concatenation: for Query = "SELECT " & T it would stop after
            // "SELECT " and leave & T unread. Returns null, with newIdx unchanged, when no form
            // matches.
            newIdx = currentIdx;
            int tmpIdx = currentIdx;

            // Check if it starts with a simple identifier (property name)
            HasWhitespace(line, tmpIdx, out tmpIdx);
            if (!TryParseIdentifier(line, tmpIdx, out string propertyName, out tmpIdx))
                return null;

            // Check for equal sign
            HasWhitespace(line, tmpIdx, out tmpIdx);
            if (!ExpectChar(line, tmpIdx, EqualSymbol, out tmpIdx))
                return null;

            HasWhitespace(line, tmpIdx, out tmpIdx);

            // Try to parse function calls like #"Sybase ASE"(...) or other identifier patterns
            if (TryParseFunctionCall(line, tmpIdx, out string? functionResult, out tmpIdx))
            {
                newIdx = tmpIdx;
                return (propertyName, functionResult!);
            }
            else if (IsExtendedConcatenationExpression(line, tmpIdx, out string? extConcatenation, out tmpIdx))
            {
                newIdx = tmpIdx;
                return (propertyName, extConcatenation!);
            }
            else if (IsConcatenationExpression(line, tmpIdx, out string? concatenation, out tmpIdx))
            {
                newIdx = tmpIdx;
                return (propertyName, concatenation!);
            }
            else if (IsLiteralOrId(line, tmpIdx, out string? literals, out tmpIdx))
            {
                newIdx = tmpIdx;
                return (propertyName, literals!);
            }

            return null;
        }

        // Helper method to parse function calls like #"Sybase ASE"("Server", "dbname")
        private bool TryParseFunctionCall(string line, int currentIdx, out string? functionCall, out int newIdx)
        {
            // For #"Sybase ASE"("srv", "db"), x the result is the text from # through the matching
            // ), and newIdx lands on the comma. The name may be a literal or a plain identifier,
            // as in #duration(0,0,5,0), and the ( must follow it directly.
            functionCall = null;
            newIdx = currentIdx;
            int tmpIdx = currentIdx;

            if (tmpIdx >= line.Length || line[tmpIdx] != '#') return false;

            tmpIdx++; // Skip '#'

            // parse on the function name
            if (!((tmpIdx < line.Length && IsEscapeStringLiteral(line, tmpIdx, out _, out tmpIdx)) ||
                  TryParseIdentifier(line, tmpIdx, out string? functionName, out tmpIdx)))
                return false;

            if (!ExpectChar(line, tmpIdx, OpeningLeftParenthesisSymbol, out tmpIdx))
                return false;

            // Count open parenthesis to handle nested cases
            int pCount = 1;
            int startIdx = currentIdx;
            tmpIdx = MatchClosingParenthesisWithProperNesting(line, tmpIdx, ref pCount); // Now tmpIdx is correctly at the end of the function call expression

            if (pCount != 0) return false; // Unmatched parentheses

            // startIdx is currentIdx, so the returned text includes the leading #.
            functionCall = line[startIdx..tmpIdx];
            newIdx = tmpIdx;
            return true;
        }

        // Helper method to handle proper parenthesis matching
        private int MatchClosingParenthesisWithProperNesting(string line, int tmpIdx, ref int parenCount)
        {
            while (tmpIdx < line.Length && parenCount > 0)
            {
                if (line[tmpIdx] == OpeningLeftParenthesisSymbol) parenCount++;
                else if (line[tmpIdx] == ClosingRightParenthesisSymbol) parenCount--;
                tmpIdx++;
            }
            return tmpIdx;
        }

        // Helper method to skip to next delimiter (comma or closing brace)
        private bool TrySkipToNextDelimiter(string line, int currentIdx, char closeChar, out int newIdx)
        {
            newIdx = currentIdx;
            for (int tmpIdx = currentIdx; tmpIdx < line.Length; tmpIdx++)
            {
                if (line[tmpIdx] == commaExpressionChar || line[tmpIdx] == closeChar)
                {
                    newIdx = tmpIdx;
                    return true;
                }
            }

            return false;
        }

        // Helper method to parse identifiers
        private bool TryParseIdentifier(string line, int currentIdx, out string? identifier, out int newIdx)
        {
            identifier = null;
            newIdx = currentIdx;
            int tmpIdx = currentIdx;

            if (tmpIdx >= line.Length || (!char.IsLetter(line[tmpIdx]) && line[tmpIdx] != '_'))
                return false;

            // start with the first char which should be a letter or '_' in case of an identifier and continue parsing the expression property name until the '=' symbol
            int identifierStartIdx = tmpIdx;

            // keep parsing while '_' symbol or a digit is available
            while (tmpIdx < line.Length && (char.IsLetterOrDigit(line[tmpIdx]) || line[tmpIdx] == '_'))
            {
                tmpIdx++;
            }
            // if we reached the last character or while loop condition failed, construct the name as action
            if (tmpIdx > identifierStartIdx)
            {
                identifier = line.Substring(identifierStartIdx, tmpIdx - identifierStartIdx);
                newIdx = tmpIdx;
                return true;
            }

            return false;
        }

        // Helper method to parse a list of items between an opening and a closing character, separated by commas
        private bool IsCommaSeparatedList<T>(string line, int currentInx, char openChar, char closeChar,
            Func<string, int, (T, int)?> itemParser, out List<T>? props, out int newIdx)
        {
            int tmpIdx = currentInx;
            props = new List<T>();
            newIdx = currentInx;

            // Start with opening character '(' or '{'
            if (!ExpectChar(line, tmpIdx, openChar, out tmpIdx))
            {
                return false;
            }

            bool hasMoreTokens = true;
            // iterate expression line until close char return
            while (hasMoreTokens)
            {
                HasWhitespace(line, tmpIdx, out tmpIdx);

                // Check if we have reached the closing character
                if (SkipClosingCharacterInCommaSeparatedList<T>(line, closeChar, tmpIdx)) break;

                // Try to parse using the provided item parser first to evaluate if it does exist
                (T, int)? itemResult = itemParser(line, tmpIdx);

                if (!ProcessCommaSeparatedListPatterns(line, closeChar, ref props, itemResult, ref tmpIdx))
                    return false;


                HasWhitespace(line, tmpIdx, out tmpIdx);

                // Check for comma separator
                if (ExpectChar(line, tmpIdx, commaExpressionChar, out int separatorIdx))
                {
                    tmpIdx = separatorIdx;
                    hasMoreTokens = true; // Continue parsing more items
                }
                else
                {
                    hasMoreTokens = false;
                }
            }

            if (ExpectChar(line, tmpIdx, closeChar, out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the item parser's value and moves tmpIdx to its end. Otherwise it hands over to the
        /// name = value pattern and its skip fallback.
        /// </summary>
        private bool ProcessCommaSeparatedListPatterns<T>(string line, char closeChar, ref List<T>? props,
            (T, int)? itemResult, ref int tmpIdx)
        {
            // Use the item parser result if available (parentheses matching with quotes)
            if (itemResult.HasValue)
            {
                tmpIdx = itemResult.Value.Item2;
                props ??= new List<T>();
                props.Add(itemResult.Value.Item1);
            }
            else
            {
                // Handle alternative patterns with quotes and parentheses mixed

                (string key, string value)? alternativeResult =
                    TryParseAlternativePattern(line, tmpIdx, out int advancedIdx);

                if (!ProcessExtendedAlternativePattern(line, closeChar, ref props,
                        alternativeResult, advancedIdx, ref tmpIdx))
                    return false;
            }

            return true;
        }

        private bool SkipClosingCharacterInCommaSeparatedList<T>(string line, char closeChar, int tmpIdx)
        {
            return Lookahead(line, tmpIdx, closeChar);
        }

        /// <summary>
        /// Stores a parsed name = value pair. Otherwise tmpIdx stays put when it is already at the
        /// closer, or moves to the next comma or closer, and the whole list fails only when neither
        /// exists.
        /// </summary>
        private bool ProcessExtendedAlternativePattern<T>(string line, char closeChar, ref List<T>? props,
            (string key, string value)? alternativeResult, int advancedIdx, ref int tmpIdx)
        {
            if (alternativeResult is not null)
            {
                tmpIdx = advancedIdx;
                props ??= new List<T>();
                ConvertResultType(props, alternativeResult);
            }
            else
            {
                // Skip to next comma or closing brace if we can't parse this item, as less than terminal token
                if (!Lookahead(line, tmpIdx, closeChar) && !TrySkipToNextDelimiter(line, tmpIdx, closeChar, out tmpIdx))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// For Tuple&lt;string, string&gt; the pair is rebuilt as a reference tuple. For any other
        /// T the boxed (string key, string value) value tuple is cast, which succeeds for object,
        /// as IsParameterList uses, or for the value tuple type itself, and throws
        /// InvalidCastException otherwise.
        /// </summary>
        private void ConvertResultType<T>(List<T> props, (string key, string value)? alternativeResult)
        {
            // Convert result based on type T
            if (typeof(T) == typeof(Tuple<string, string>))
            {
                // For Tuple<string, string>
                var tuple = Tuple.Create(alternativeResult.Value.key, alternativeResult.Value.value);
                props.Add((T)(object)tuple);
            }
            else
            {
                // For (string, string) value tuple
                props.Add((T)(object)alternativeResult.Value);
            }
        }

        /// <summary>
        /// Searches the whole text for the first connector call followed by SQL and returns the SQL
        /// still in M form, with doubled quotes and #(lf)-style escapes untouched. For
        /// Value.NativeQuery(Sql.Database("s", "d"), "SELECT 1", null, [EnableFolding=true]) the
        /// result is SELECT 1, and newIdx is just past the final ). When there is no match,
        /// extractedSql is null and newIdx is 0.
        /// </summary>
        public bool TryExtractOutsideOfParamsSqlPattern(string sourceText, out string extractedSql, out int newIdx)
        {
            newIdx = 0;
            var match = CompiledOutsideOfConnectorSqlExtractorRegex.Match(sourceText);

            if (match.Success)
            {
                extractedSql = match.Groups[1].Value; // The captured SQL
                newIdx = match.Index + match.Length; // End index after "]\")"
                return true;
            }

            extractedSql = null;
            return false;
        }

        /// <summary>
        /// Reads a name = value entry of a property list, trying the value as a #-prefixed call, an
        /// &amp; chain, a concatenation, then a literal or name; values keep their source text,
        /// quotes included. In [Query="SELECT 1", CommandTimeout=#duration(0,0,5,0)] the values are
        /// "SELECT 1" and #duration(0,0,5,0).
        /// </summary>
        private bool IsPropVsLitOrId(string line, ref int tmpIdx, out string propName, out string value)
        {
            // default values
            value = string.Empty;

            // line could start with an id hence it is considered a value of the property key value pair.
            // continue parsing line to see if it contains a function within it e.g. StyleSegmentationFilter:"select * "
            // or starting with id and ends with equal symbol e.g. "PRD_EVNT = ..."
            if (IsSimpleIdentifier(line, tmpIdx, out propName, out int valueIdx) &&
                HasWhitespace(line, valueIdx, out valueIdx) && ExpectChar(line, valueIdx, equalExpressionChar, out valueIdx) &&
                HasWhitespace(line, valueIdx, out valueIdx))
            {
                // Try to parse function calls or complex patterns
                if (TryParseFunctionCall(line, valueIdx, out value!, out tmpIdx))
                {
                    return true;
                }
                else if (IsExtendedConcatenationExpression(line, valueIdx, out value, out tmpIdx))
                {
                    return true;
                }
                else if (IsConcatenationExpression(line, valueIdx, out value, out tmpIdx))
                {
                    return true;
                }
                // it could be an expression with single or double quotes wrapping a select statement
                else if (IsLiteralOrId(line, valueIdx, out value, out tmpIdx))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts a string literal with its quotes, or a plain or #-quoted name. A number such as
        /// 5 is neither, so it fails.
        /// </summary>
        private static bool IsLiteralOrId(string line, int currentIdx, out string s, out int newIdx)
        {
            int tmpIdx = currentIdx;
            newIdx = currentIdx;
            if (IsEscapeStringLiteral(line, currentIdx, out s, out tmpIdx) ||
                IsIdentifier(line, currentIdx, out s, out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }

            return false;
        }

        private static bool TryParseConcatenationOperand(string line, int currentIdx, out string operand, out int newIdx)
        {
            if (IsEscapeStringLiteral(line, currentIdx, out operand, out newIdx))
                return true;

            // M language concatenates through free functions, not through member access,
            // so an operand is a dotted path whose innermost segment may be invoked with
            // an argument list.
            if (!IsIdentifier(line, currentIdx, out _, out int afterIdx))
            {
                operand = string.Empty;
                newIdx = currentIdx;
                return false;
            }

            // Each dot must be followed directly by another name, so Table.Column passes and a
            // trailing dot fails the operand.
            while (afterIdx < line.Length && line[afterIdx] == '.')
            {
                if (!IsIdentifier(line, afterIdx + 1, out _, out afterIdx))
                {
                    operand = string.Empty;
                    newIdx = currentIdx;
                    return false;
                }
            }

            // At most one argument list is taken after the path, and it must be balanced:
            // Text.From(x) & "a" yields the operand Text.From(x).
            if (afterIdx < line.Length && line[afterIdx] == '(' &&
                !TryAdvancePastBalancedInvocation(line, afterIdx, out afterIdx))
            {
                operand = string.Empty;
                newIdx = currentIdx;
                return false;
            }

            operand = line.Substring(currentIdx, afterIdx - currentIdx);
            newIdx = afterIdx;
            return true;
        }

        /// <summary>
        /// Scans from the opening ( to its matching ), skipping parentheses inside string literals
        /// and treating a doubled quote inside a literal as an escaped quote. For f("a)", (b)) the
        /// ) inside the literal is ignored and the nested (b) is balanced, so newIdx lands after
        /// the last ). If the text ends first, newIdx is the opening index and the result is false.
        /// </summary>
        private static bool TryAdvancePastBalancedInvocation(string line, int openingParenthesis, out int newIdx)
        {
            int depth = 0;
            bool inString = false;
            for (int scan = openingParenthesis; scan < line.Length; scan++)
            {
                if (line[scan] == '"')
                {
                    if (inString && scan + 1 < line.Length && line[scan + 1] == '"')
                    {
                        scan++;
                        continue;
                    }

                    inString = !inString;
                }
                else if (!inString)
                {
                    if (line[scan] == '(')
                    {
                        depth++;
                    }
                    else if (line[scan] == ')' && --depth == 0)
                    {
                        newIdx = scan + 1;
                        return true;
                    }
                }
            }

            newIdx = openingParenthesis;
            return false;
        }

        /// <summary>
        /// Matches exactly two operands joined by one &amp;, with optional whitespace, and returns
        /// their source text: "SELECT * FROM " &amp; Table gives the whole span. A longer chain
        /// matches only its first two operands.
        /// </summary>
        private static bool IsConcatenationExpression(string line, int currentIdx, out string concatenationExpr,
            out int newIdx)
        {
            concatenationExpr = String.Empty;
            newIdx = currentIdx;

            // Save the starting position to use for extraction if needed
            int startIdx = currentIdx;
            int tmpIdx = currentIdx;

            if (!TryParseConcatenationOperand(line, tmpIdx, out _, out tmpIdx))
            {
                return false; // Not a string literal or identifier
            }
            int tmpIdx2 = tmpIdx;
            // Skip whitespace
            if (!TryAdvanceIndexOverWhitespaceInLine(line, tmpIdx, out tmpIdx))
                tmpIdx = tmpIdx2;

            // Look for concatenation operator
            if (!ExpectChar(line, tmpIdx, '&', out tmpIdx))
            {
                return false; // No concatenation operator found
            }

            int tmpIdx3 = tmpIdx;
            // Skip whitespace
            if (!TryAdvanceIndexOverWhitespaceInLine(line, tmpIdx, out tmpIdx))
                tmpIdx = tmpIdx3;

            // check the next piece of string after concatenation is a string or id

            // Parse the second operand (string literal or identifier)
            if (!TryParseConcatenationOperand(line, tmpIdx, out _, out tmpIdx))
            {
                return false; // Second operand is not valid
            }

            // Extract the full concatenation expression
            concatenationExpr = line.Substring(startIdx, tmpIdx - startIdx);
            newIdx = tmpIdx;
            return true;
        }

        /// <summary>
        /// Matches an operand followed by one or more &amp; operand steps. For "a" &amp; b &amp;
        /// "c" , next it returns "a" &amp; b &amp; "c", with newIdx just after "c", because the
        /// index is reset before trailing whitespace when no further &amp; follows. A dangling
        /// &amp; with no operand after it fails the whole match.
        /// </summary>
        private bool IsExtendedConcatenationExpression(string line, int currentIdx, out string concatenationExpr,
            out int newIdx)
        {
            concatenationExpr = string.Empty;
            newIdx = currentIdx;

            int startIdx = currentIdx;
            int tmpIdx = currentIdx;

            if (!TryParseConcatenationOperand(line, tmpIdx, out _, out tmpIdx))
            {
                return false;
            }

            int tmpIdx2 = tmpIdx;
            if (!TryAdvanceIndexOverWhitespaceInLine(line, tmpIdx, out tmpIdx))
                tmpIdx = tmpIdx2;
            if (!ExpectChar(line, tmpIdx, '&', out tmpIdx))
            {
                return false;
            }

            bool hasMoreConcatenations = true;

            while (hasMoreConcatenations)
            {
                int tmpIdx3 = tmpIdx;
                if (!TryAdvanceIndexOverWhitespaceInLine(line, tmpIdx, out tmpIdx))
                    tmpIdx = tmpIdx3;

                if (!TryParseConcatenationOperand(line, tmpIdx, out _, out tmpIdx))
                {
                    return false;
                }

                int tmpIdx4 = tmpIdx;
                if (!TryAdvanceIndexOverWhitespaceInLine(line, tmpIdx, out tmpIdx))
                    tmpIdx = tmpIdx4;

                // Check if there's another concatenation operator
                if (ExpectChar(line, tmpIdx, '&', out tmpIdx))
                {
                    hasMoreConcatenations = true;
                }
                else
                {
                    tmpIdx = tmpIdx4;
                    hasMoreConcatenations = false;
                }
            }

            concatenationExpr = line.Substring(startIdx, tmpIdx - startIdx);
            newIdx = tmpIdx;
            return true;
        }

        /// <summary>
        /// newIdx is always past any whitespace; the result only says whether any whitespace was
        /// consumed.
        /// </summary>
        private static bool TryAdvanceIndexOverWhitespaceInLine(string line, int currentIdx, out int newIdx)
        {
            int tmpIdx = currentIdx;
            while (tmpIdx < line.Length && char.IsWhiteSpace(line[tmpIdx]))
                tmpIdx++;
            newIdx = tmpIdx;
            return tmpIdx > currentIdx;
        }

        /// <summary>
        /// Compares a whole plain name with ordinal, case-sensitive equality, so neither letter nor
        /// LET matches let.
        /// </summary>
        private static bool ExpectWord(string line, int currentIdx, string expectedWord, out int newIdx)
        {
            int tmpIdx = currentIdx;
            newIdx = tmpIdx;
            if (IsSimpleIdentifier(line, currentIdx, out string extractedWord, out tmpIdx))
            {
                if (extractedWord.Equals(expectedWord))
                {
                    newIdx = tmpIdx;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads exactly Name.Name with no spaces around the dot, such as Sql.Database. A bare Sql
        /// fails, and A.B.C yields A.B with newIdx on the second dot.
        /// </summary>
        private static bool IsDottedIdentifier(string line, int currentInx, out string identifier, out int newIdx)
        {
            int tmpIdx = currentInx;
            newIdx = tmpIdx;
            identifier = string.Empty;

            // Parse the first simple identifier
            if (IsSimpleIdentifier(line, tmpIdx, out string firstIdentifier, out tmpIdx))
            {
                // Check if there's a dot followed by another identifier
                if (ExpectChar(line, tmpIdx, '.', out tmpIdx) &&
                    IsSimpleIdentifier(line, tmpIdx, out string secondIdentifier, out tmpIdx))
                {
                    identifier = firstIdentifier + "." + secondIdentifier;
                    newIdx = tmpIdx;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses a connector argument list through IsCommaSeparatedList with a local item parser.
        /// It then checks whether SQL follows the list in the NativeQuery shape and, if so, appends
        /// the raw SQL text as one more string argument.
        /// </summary>
        private bool IsParameterList(string line, int currentInx, out List<object>? args, out int newIdx)
        {
            // Define parser function to handle different types of parameters
            (object, int)? ParameterParser(string lineTxt, int idx)
            {
                // Order matters: check extended concatenation first, then concatenation, then literal, then property list

                int tmpIdx = idx;
                string result;
                int tIdx;

                // Check for extended concatenation (multiple & operators)
                if (IsExtendedConcatenationExpression(lineTxt, tmpIdx, out string? extConcat, out tIdx))
                    return (extConcat!, tIdx);

                // Check for concatenation expression ("text" & id)
                if (IsConcatenationExpression(lineTxt, tmpIdx, out string? concat, out tIdx))
                    return (concat!, tIdx);

                // Check for string literal or identifier
                if (IsLiteralOrId(lineTxt, tmpIdx, out result, out tIdx))
                    return (result, tIdx);

                // Check for property list [key=value]
                if (IsPropertyList(lineTxt, tmpIdx, out Dictionary<string, string>? props, out tIdx))
                    return (props!, tIdx);

                // Returning null sends IsCommaSeparatedList to its name = value and skip
                // fallbacks.
                return null;
            }

            // The SQL pattern is only accepted when the list parsed and the match starts at the
            // closing quote of its last argument.
            bool hasParams = IsCommaSeparatedList(line, currentInx, '(', ')', ParameterParser, out args, out newIdx);
            // SQL that follows the connector arguments is appended as an extra argument
            if (hasParams)
            {
                // newIdx is just past the list's ), so stepping back two characters and over any
                // whitespace lands on the last argument's closing quote, where the regex's start
                // pattern begins. For Sql.Database("srv", "db"), "SELECT 1", null,
                // [EnableFolding=true]) the match starts at the quote after db, SELECT 1 is
                // appended, and newIdx moves past the final ).
                int quoteIdx = newIdx - 2;
                while (quoteIdx > currentInx && char.IsWhiteSpace(line[quoteIdx]))
                    quoteIdx--;
                var sqlMatch = CompiledOutsideOfConnectorSqlExtractorRegex.Match(line, quoteIdx);
                // Regex.Match with a start index searches onward from that index, so the index
                // check rejects a match that begins later in the text.
                if (sqlMatch.Success && sqlMatch.Index == quoteIdx)
                {
                    args.Add(sqlMatch.Groups[1].Value);
                    newIdx = sqlMatch.Index + sqlMatch.Length;
                }
            }
            return hasParams;
        }

        /// <summary>
        /// Peeks without advancing, and returns false past the end of the text.
        /// </summary>
        private static bool Lookahead(string line, int tmpIdx, char p2)
        {
            return line.Length > tmpIdx && line[tmpIdx] == p2;
        }

        /// <summary>
        /// Parses [name = value, ...] into a dictionary of source-text values: [Query="SELECT 1",
        /// CreateNavigationProperties=false] gives "SELECT 1" with its quotes and false as a name.
        /// [] succeeds with no entries, and an entry that neither pattern reads is passed over to
        /// the next comma or ].
        /// </summary>
        public bool IsPropertyList(string line, int currentInx, out Dictionary<string, string> props, out int newIdx)
        {
            // INFO: Expects in line [p1 = v1, p2 = v2 ,...]
            props = new Dictionary<string, string>();
            int tmpIdx = currentInx;
            newIdx = currentInx;
            if (!ExpectChar(line, tmpIdx, '[', out tmpIdx))
            {
                return false;
            }

            bool hasMoreTokens = true;
            while (hasMoreTokens)
            {
                HasWhitespace(line, tmpIdx, out tmpIdx);

                if (Lookahead(line, tmpIdx, ']'))
                {
                    break;
                }

                // Try standard property pattern first
                if (IsPropVsLitOrId(line, ref tmpIdx, out string prop, out string litOrId))
                {
                    // The indexer lets a repeated name keep its last value instead of throwing as
                    // Add would.
                    props[prop] = litOrId;
                }
                else
                {
                    // Try alternative patterns and this is either function call or it could be an expression with single or double quotes wrapping a select statement
                    var alternativeResult = TryParseAlternativePattern(line, tmpIdx, out int advancedIdx);
                    if (alternativeResult is not null)
                    {
                        var (key, value) = ((string key, string value))alternativeResult;
                        props[key] = value;
                        tmpIdx = advancedIdx;
                    }
                    else
                    {
                        // Skip to next comma or closing bracket if we can't parse
                        if (!Lookahead(line, tmpIdx, ']') && !TrySkipToNextDelimiter(line, tmpIdx, ']', out tmpIdx))
                        {
                            return false;
                        }
                    }
                }

                HasWhitespace(line, tmpIdx, out tmpIdx);

                if (ExpectChar(line, tmpIdx, commaExpressionChar, out int separatorIdx))
                {
                    tmpIdx = separatorIdx;
                    hasMoreTokens = true; // Continue parsing
                }
                else
                {
                    hasMoreTokens = false;
                }
            }

            if (ExpectChar(line, tmpIdx, ']', out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries the direct form A.B(args) first, then the wrapped form A.B(C.D(args)...).
        /// Value.NativeQuery(Sql.Database("s", "d"), ...) fails the direct form because its first
        /// item reads only as the name Sql, after which the list meets . instead of a comma or ).
        /// The wrapped form then succeeds with methodRef Sql.Database.
        /// </summary>
        public bool IsMethodCall(string line, int currentInx, out string? methodRef, out List<object>? args, out int newIdx)
        {
            int tmpIdx = currentInx;
            newIdx = tmpIdx;
            methodRef = string.Empty;
            args = new List<object>();
            if (IsCallToNativeConnector(line, currentInx, ref methodRef, ref args, out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }

            if (IsCallWrappedNativeQueryConnector(line, currentInx, ref methodRef, ref args, out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips leading whitespace, then needs a dotted name followed directly by its argument
        /// list.
        /// </summary>
        private bool IsCallToNativeConnector(string line, int currentInx, ref string methodRef,
            ref List<object> args, out int tmpIdx)
        {
            HasWhitespace(line, currentInx, out tmpIdx);
            if (IsDottedIdentifier(line, tmpIdx, out methodRef, out tmpIdx))
            {
                if (IsParameterList(line, tmpIdx, out args, out tmpIdx))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// methodRef first holds the wrapper's name and is then overwritten by the inner
        /// connector's name, so callers see Sql.Database rather than Value.NativeQuery. SQL that
        /// follows the inner call in the NativeQuery shape is appended to args by IsParameterList.
        /// </summary>
        private bool IsCallWrappedNativeQueryConnector(string line, int currentInx, ref string methodRef,
            ref List<object> args, out int tmpIdx)
        {
            HasWhitespace(line, currentInx, out tmpIdx);

            // Check for dotted identifier first (e.g., Value.NativeQuery)
            if (IsDottedIdentifier(line, tmpIdx, out methodRef, out tmpIdx))
            {
                // Must be followed by an opening parenthesis for NativeQuery wrapper. e.g Value.NativeQuery(function
                if (!Lookahead(line, tmpIdx, '('))
                {
                    return false;
                }

                tmpIdx++; // skip (
                if (IsDottedIdentifier(line, tmpIdx, out methodRef, out tmpIdx) &
                    IsParameterList(line, tmpIdx, out args, out tmpIdx))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Expects a source line of identifier, binding and an extended data property that denotes the return of a database connection and sql query.
        /// Expression lines are of Expression.EBNF
        /// </summary>
        /// <param name="source"></param>
        /// <param name="currentIdx"></param>
        /// <param name="varName"></param>
        /// <param name="properties"></param>
        /// <param name="newIdx"></param>
        /// <returns></returns>
        public bool IsDataAccessExpr(string source, int currentIdx, out string varName,
            out Dictionary<string, string>? properties, out int newIdx)
        {
            // Requires Name{[...]}[Step] with no whitespace between the parts.
            // Source{[Schema="dbo",Item="Orders"]}[Data] gives varName Source and properties
            // Schema and Item with their quoted values. The step name in the final brackets is
            // checked but not returned.
            int tmpIdx = currentIdx;
            varName = null!;
            properties = null;
            newIdx = tmpIdx;

            if (IsIdentifier(source, tmpIdx, out varName, out tmpIdx) &&
                ExpectChar(source, tmpIdx, '{', out tmpIdx) &&
                IsPropertyList(source, tmpIdx, out properties, out tmpIdx) &&
                ExpectChar(source, tmpIdx, '}', out tmpIdx) &&
                ExpectChar(source, tmpIdx, '[', out tmpIdx) &&
                IsSimpleIdentifier(source, tmpIdx, out string dbAction, out tmpIdx) &&
                ExpectChar(source, tmpIdx, ']', out tmpIdx))
            {
                newIdx = tmpIdx;
                return true;
            }

            return false;
        }

        // Strips the M-language quoting and un-escapes embedded double quotes,
        // leaving a plain SQL string.
        internal static string StripMLanguageQuoting(string mFormattedSql)
        {
            // Null or empty input becomes the empty string.
            if (string.IsNullOrEmpty(mFormattedSql))
            {
                return string.Empty;
            }

            // Unlike FormatQueryText, surrounding whitespace is trimmed first, so a padded literal
            // still loses its quotes, and #(lf)-style escapes are left as written. Example:
            // "SELECT ""x"" FROM t" with spaces around it gives SELECT "x" FROM t.
            string sql = mFormattedSql.Trim();

            // Strip outer double-quotes (M-language string literal)
            if (sql.Length >= 2 && sql[0] == DoubleQuoteSymbol && sql[^1] == DoubleQuoteSymbol)
            {
                sql = sql[1..^1];
            }

            // Un-escape embedded double-quotes: "" → "
            sql = sql.Replace(EscapedDoubleQuote, SingleDoubleQuote);

            return sql;
        }

        // Finds the FROM keyword at nesting depth 0, tracking parentheses and skipping comments and string literals
        internal int FindTopLevelFrom(string sql, int startPos)
        {
            // In SELECT (SELECT 1 FROM b) AS x FROM a the inner FROM is at depth 1 and skipped, so
            // the outer one's index is returned. In SELECT from_date FROM t the from of from_date
            // fails the word-boundary test because _ follows it. Returns -1 when no match is found
            // at or after startPos.
            int depth = 0;
            // The mask covers the whole text, so quote and comment state opened before startPos is
            // still honoured.
            bool[] codeMask = CreateSqlCodeMask(sql, out _);
            for (int i = startPos; i < sql.Length - 3; i++)
            {
                if (!codeMask[i])
                {
                    continue;
                }

                char c = sql[i];
                if (c == '(')
                {
                    depth++;
                    continue;
                }

                if (c == ')')
                {
                    depth--;
                    continue;
                }

                // Both neighbours are checked against the mask, so a FROM that touches a comment
                // or quoted text still counts as a whole word.
                if (depth == 0 && i + 4 <= sql.Length && sql.Substring(i, 4).Equals("FROM", StringComparison.OrdinalIgnoreCase) &&
                         IsSqlWordBoundary(sql, codeMask, i - 1) && IsSqlWordBoundary(sql, codeMask, i + 4))
                {
                    return i;
                }
            }

            return -1;
        }
        // Splits comma-separated tokens while respecting nesting depth and string literals
        internal List<string> SplitByTopLevelCommas(string text)
        {
            // Splits at commas outside parentheses, quotes, brackets and comments, without
            // trimming the tokens. a, f(b, c), 'x,y' gives a, " f(b, c)" and " 'x,y'". A trailing
            // comma yields no empty last token, a leading comma yields an empty first token, and
            // empty text gives an empty list.
            var tokens = new List<string>();
            int depth = 0;
            int tokenStart = 0;

            bool[] codeMask = CreateSqlCodeMask(text, out _);

            for (int i = 0; i < text.Length; i++)
            {
                if (!codeMask[i])
                {
                    continue;
                }

                char c = text[i];
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    tokens.Add(text.Substring(tokenStart, i - tokenStart));
                    tokenStart = i + 1;
                }
            }

            // Add the last token
            if (tokenStart < text.Length)
            {
                tokens.Add(text.Substring(tokenStart));
            }

            return tokens;
        }

        // Finds the AS keyword at nesting depth 0 in the segment
        internal int FindTopLevelAsKeyword(string segment)
        {
            // In CAST(x AS INT) AS total the inner AS is at depth 1, so the outer AS is returned.
            // In alias the as is preceded by a letter and rejected.
            int depth = 0;
            bool[] codeMask = CreateSqlCodeMask(segment, out _);
            for (int i = 0; i < segment.Length - 2; i++)
            {
                if (!codeMask[i])
                {
                    continue;
                }

                char c = segment[i];
                if (c == '(')
                {
                    depth++;
                    continue;
                }

                if (c == ')')
                {
                    depth--;
                    continue;
                }

                if (depth == 0 && i + 2 < segment.Length && segment.Substring(i, 2).Equals("AS", StringComparison.OrdinalIgnoreCase) &&
                    IsSqlWordBoundary(segment, codeMask, i - 1) && IsSqlWordBoundary(segment, codeMask, i + 2))
                {
                    return i;
                }
            }

            return -1;
        }
        // Blanks comments, EWI markers and "!!!" runs so that the SQL parser can tokenize the query.
        internal string CreateParserSafeSql(string sql)
        {
            // The output has the same length as the input, so character positions in the result
            // match the original SQL.
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }

            // Comments are blanked in place, keeping their line breaks.
            CreateSqlCodeMask(sql, out bool[] commentMask);
            const string invalidCommaToken = "!!!RESOLVE EWI!!!";
            char[] chars = sql.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Line breaks inside comments are kept so line and column positions survive. The
                // break that ends a line comment is itself flagged in the comment mask, which is
                // why both break characters are tested here.
                if (commentMask[i] && chars[i] != '\r' && chars[i] != '\n')
                {
                    chars[i] = ' ';
                }
            }

            // Every occurrence of the marker is found in the original text, ignoring case and
            // including inside literals or comments, and is blanked in place.
            for (int invalidTokenIdx = sql.IndexOf(invalidCommaToken, StringComparison.OrdinalIgnoreCase);
                 invalidTokenIdx >= 0;
                 invalidTokenIdx = sql.IndexOf(invalidCommaToken, invalidTokenIdx + invalidCommaToken.Length, StringComparison.OrdinalIgnoreCase))
            {
                for (int i = invalidTokenIdx; i < invalidTokenIdx + invalidCommaToken.Length; i++)
                {
                    chars[i] = ' ';
                }
            }

            // A "!!!" run lexes as no token at all; blank the run.
            for (int i = 0; i + 2 < chars.Length; i++)
            {
                if (chars[i] == '!' && chars[i + 1] == '!' && chars[i + 2] == '!')
                {
                    chars[i] = chars[i + 1] = chars[i + 2] = ' ';
                }
            }

            return new string(chars);
        }


        /// <summary>
        /// A position counts as a boundary when it lies outside the text, is not code, or holds a
        /// character other than a letter, digit, _ or $.
        /// </summary>
        private static bool IsSqlWordBoundary(string text, bool[] codeMask, int index)
        {
            return index < 0 ||
                   index >= text.Length ||
                   !codeMask[index] ||
                   (!char.IsLetterOrDigit(text[index]) && text[index] is not ('_' or '$'));
        }

        /// <summary>
        /// Single-pass state machine that marks each character of plain SQL code. Text inside
        /// '...', "..." and [...] is not code, delimiters included, and '', "" and ]] inside them
        /// are escapes; comment characters go to commentMask. Only one state is active at a time,
        /// so -- inside a string is not a comment and a quote inside a comment opens nothing.
        /// Example: in a -- b\nc only a, the following space and c are code.
        /// </summary>
        private static bool[] CreateSqlCodeMask(string text, out bool[] commentMask)
        {
            var codeMask = new bool[text.Length];
            commentMask = new bool[text.Length];
            // An unterminated literal, bracket name or comment leaves the rest of the text out of
            // the code mask.
            bool inString = false;
            bool inDoubleQuote = false;
            bool inBracket = false;
            bool inLineComment = false;
            bool inBlockComment = false;

            // Every character of a line or block comment, delimiters included, is flagged in the comment mask.
            for (int i = 0; i < text.Length; i++)
            {
                char current = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';

                if (inLineComment)
                {
                    commentMask[i] = true;
                    // The line break that ends the comment is flagged too. For \r\n only the \r is
                    // flagged, and the \n is then read as code.
                    if (current is '\n' or '\r')
                    {
                        inLineComment = false;
                    }

                    continue;
                }

                if (inBlockComment)
                {
                    commentMask[i] = true;
                    if (current == '*' && next == '/')
                    {
                        commentMask[++i] = true;
                        inBlockComment = false;
                    }

                    continue;
                }

                if (inString)
                {
                    // A doubled quote inside the literal is an escaped quote, so both characters
                    // are passed over without ending the string.
                    if (current == '\'' && next == '\'')
                    {
                        i++;
                    }
                    else if (current == '\'')
                    {
                        inString = false;
                    }

                    continue;
                }

                if (inDoubleQuote)
                {
                    if (current == '"' && next == '"')
                    {
                        i++;
                    }
                    else if (current == '"')
                    {
                        inDoubleQuote = false;
                    }

                    continue;
                }

                if (inBracket)
                {
                    if (current == ']' && next == ']')
                    {
                        i++;
                    }
                    else if (current == ']')
                    {
                        inBracket = false;
                    }

                    continue;
                }

                if (current == '-' && next == '-')
                {
                    commentMask[i] = true;
                    commentMask[++i] = true;
                    inLineComment = true;
                    continue;
                }

                if (current == '/' && next == '*')
                {
                    commentMask[i] = true;
                    commentMask[++i] = true;
                    inBlockComment = true;
                    continue;
                }

                if (current == '\'')
                {
                    inString = true;
                    continue;
                }

                if (current == '"')
                {
                    inDoubleQuote = true;
                    continue;
                }

                if (current == '[')
                {
                    inBracket = true;
                    continue;
                }

                // Only characters that reach this point are code. Opening and closing delimiters
                // of strings and brackets take the continue paths above.
                codeMask[i] = true;
            }

            return codeMask;
        }
    }

}
