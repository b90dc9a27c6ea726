/*
 * Measures SQL text that a subclass extracts from a parsed node. The base class splits that text
 * into quoted literals and other pieces, joins the literal contents with spaces, and reports their
 * length, the literal and non-literal counts, and keyword tallies in a SqlLiteralInfo. The
 * subclass supplies the interpolation count, for which two static regex helpers are provided. All
 * regex steps share a three-second timeout, so very long input raises a match timeout instead of
 * running unbounded.
 */
using System.Text.RegularExpressions;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements
{
    /// <summary>
    /// Result of GetLiteralInformation: the joined literal text, its length, piece counts and
    /// keyword tallies.
    /// </summary>
    public class SqlLiteralInfo
    {
        public SqlLiteralInfo() { }

        public SqlLiteralInfo(
            string concatenatedStrings,
            int size,
            int literalCount,
            int nonLiteralCount,
            int interpolationCount,
            IDictionary<string, int> keywordsCount)
        {
            ConcatenatedStrings = concatenatedStrings;
            Size = size;
            LiteralCount = literalCount;
            NonLiteralCount = nonLiteralCount;
            InterpolationCount = interpolationCount;
            KeywordsCount = keywordsCount;
        }

        public string ConcatenatedStrings { get; init; }
        public int Size { get; init; }
        public int LiteralCount { get; init; }
        public int NonLiteralCount { get; init; }
        public int InterpolationCount { get; init; }
        public IDictionary<string, int> KeywordsCount { get; init; }
    }

    public abstract class SqlProcessor<TNode>
        where TNode : class, IAst
    {
        protected const char DoubleQuote = '"';
        protected const char SingleQuote = '\'';

        protected const string TripleDoubleQuote = "\"\"\"";
        protected const string TripleSingleQuote = "'''";

        protected static readonly TimeSpan MatchTimeout = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Alternatives are tried in order at each position. Triple-quoted strings therefore win
        /// over plain quotes, and a call such as run("x") is taken whole as one non-literal piece,
        /// which hides any literals inside its parentheses. GetSubstrings applies Singleline and
        /// IgnorePatternWhitespace, so triple-quoted strings can span lines and the inline # notes
        /// are ignored.
        /// </summary>
        protected virtual string SubstringsPattern
        {
            get
            {
                return @"
        (?:                                              # Start of non-capturing group
            (?<=^|[^""])\""{3}(.*?)(?<!\\)\""{3}(?![""]) # Triple double quotes strings.
            |                                            # OR
            (?<=^|[^'])\'{3}(.*?)(?<!\\)\'{3}(?!['])     # Triple single quotes strings.
            |                                            # OR
            ""([^""\\]*(\\.[^""\\]*)*)""                 # Double quotes strings.
            |                                            # OR
            '([^'\\]*(\\.[^'\\]*)*)'                     # Single quotes strings.
            |                                            # OR
            %\s*\([^)]+\)|%\s*\S+                        # Expressions such as: % ... or %(...). That is, string formatting with % operator)
            |                                            # OR
            \b\w+\s*\(\s*(?:[^()]+)\s*\)                 # Method invocations
            |                                            # OR
            \b\w+(?!['""]{1,3})\b                        # Words that are not followed by single quotes, double quotes, triple single quotes, or triple double quotes
        )                                                # End of non-capturing group
      ";
            }
        }

        /// <summary>
        /// Example: "SELECT * " + tbl + ' WHERE x=1' splits into the double-quoted literal, the
        /// word tbl and the single-quoted literal. The result has ConcatenatedStrings "SELECT *
        /// WHERE x=1", LiteralCount 2 and NonLiteralCount 1. Pieces that GetStringLiteralValue
        /// rejects, such as words, % formatting and calls, are only counted.
        /// </summary>
        public SqlLiteralInfo GetLiteralInformation(TNode node)
        {
            var sqlString = GetSqlStatementArgumentValue(node);
            var substrings = GetSubstrings(sqlString);
            List<string> concatenated = [];
            var nonLiteralCandidateSize = 0;
            foreach (var substring in substrings)
            {
                var literalValue = GetStringLiteralValue(substring);
                if (literalValue != null)
                {
                    concatenated.Add(literalValue);
                    continue;
                }
                nonLiteralCandidateSize++;
            }
            var finalString = string.Join(" ", concatenated.ToArray());
            // Line endings are normalized to CRLF before measuring, so each line break counts as
            // two characters whatever the source used.
            var characterLength = finalString.ReplaceLineEndings("\r\n").Length;
            var literalCount = concatenated.Count;
            var interpolationCount = GetInterpolationCount(node, sqlString);
            var keywordsCount = SqlKeywordsCount.GetKeywordsCount(finalString);
            return new SqlLiteralInfo(
                finalString,
                characterLength,
                literalCount,
                nonLiteralCandidateSize,
                interpolationCount,
                keywordsCount);
        }

        /// <summary>
        /// Counts brace groups inside strings that carry a format prefix; for example, f"a {x} b
        /// {y}" adds 2.
        /// </summary>
        protected static int GetInterpolationCountFromPrefixString(string sqlLiteral)
        {
            // Capture F-strings. See https://docs.python.org/3.4/reference/lexical_analysis.html#string-and-bytes-literals
            var stringInterpolationPattern =
          @"
          (?:f|F|rf|RF|rF|Rf|fr|FR|fR|Fr)  # String prefixes
          ('''|""""""|'|"")                # Opening quotes
          (?:[^""']+|'[^']*'|""[^""]*"")*  # Any sequence of characters (allowing for single or double quoted strings within the text)
          ('''|""""""|'|"")                # Closing quotes
      ";
            int interpolationCandidateCount = 0;
            foreach (Match matchedFormattedString in Regex.Matches(sqlLiteral, stringInterpolationPattern, RegexOptions.IgnorePatternWhitespace, MatchTimeout))
            {
                var interpolations = new Regex(@"\{(.*?)\}", RegexOptions.None, MatchTimeout).Matches(matchedFormattedString.Value);
                interpolationCandidateCount += interpolations.Count;
            }
            return interpolationCandidateCount;
        }

        /// <summary>
        /// For each quoted string that is followed by % and a name or parenthesized values, counts
        /// the % markers in its body: "SELECT %s FROM %s" % (a, b) splits into three parts and adds
        /// 2.
        /// </summary>
        protected static int GetInterpolationCountFromModuloFormatting(string sqlLiteral)
        {
            int interpolationCandidateCounter = 0;
            var moduloInterpolationPattern =
          @"
          ('''|""""""|'|"")   # Matches triple single quotes, triple double quotes, single quotes or double quotes (opening quotes)
          (.*?)               # Matches any character except newline in a lazy way
          (\1\s*%\s*          # Matches the same quotes captured in group 1 (closing quotes) followed by the modulo operator ('%')
          (\((.*?)\)|(\w+)))  # Matches the variables that contain the values to substitute.
      ";
            // See https://docs.python.org/3.4/library/stdtypes.html#old-string-formatting
            foreach (Match matchingModulo in Regex.Matches(sqlLiteral, moduloInterpolationPattern, RegexOptions.IgnorePatternWhitespace, MatchTimeout))
            {
                var incrementBy = matchingModulo.Groups[2].Value.Split('%').Length - 1;
                interpolationCandidateCounter += incrementBy;
            }
            return interpolationCandidateCounter;
        }

        /// <summary>
        /// Subclasses return the raw source text whose quotes and pieces the base class then
        /// parses.
        /// </summary>
        protected abstract string GetSqlStatementArgumentValue(TNode node);

        /// <summary>
        /// Subclasses supply this count; the two static helpers above are available for it.
        /// </summary>
        protected abstract int GetInterpolationCount(TNode node, string sqlLiteral);

        /// <summary>
        /// Triple quotes are checked first, so """ab""" yields ab rather than ""ab""; both triple
        /// forms are three characters long, which lets one length serve both. An empty pair ""
        /// yields an empty literal, and anything not wrapped in matching quotes yields null, which
        /// marks it as non-literal.
        /// </summary>
        protected virtual string GetStringLiteralValue(string substring)
        {
            return
                substring is not null && substring.StartsWith(TripleDoubleQuote) && substring.EndsWith(TripleDoubleQuote) ||
                substring is not null && substring.StartsWith(TripleSingleQuote) && substring.EndsWith(TripleSingleQuote)
                    ? substring[TripleDoubleQuote.Length..(substring.Length - TripleDoubleQuote.Length)]
                    : substring is not null && substring.StartsWith(DoubleQuote) && substring.EndsWith(DoubleQuote) ||
                      substring is not null && substring.StartsWith(SingleQuote) && substring.EndsWith(SingleQuote)
                        ? substring[1..(substring.Length - 1)]
                        : null;
        }

        /// <summary>
        /// Match values are trimmed before use; when nothing matches, the array is empty, giving
        /// zero counts and an empty ConcatenatedStrings.
        /// </summary>
        private string[] GetSubstrings(string sqlStatement)
        {
            return Regex.Matches(
                    sqlStatement,
                    SubstringsPattern,
                    RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
                    MatchTimeout)
                .Select(static m => m.Value.Trim())
                .ToArray();
        }
    }
}
