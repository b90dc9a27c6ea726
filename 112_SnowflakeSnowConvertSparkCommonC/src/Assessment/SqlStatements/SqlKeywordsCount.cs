/*
 * Counts SQL keywords in a statement. Quoted spans are cut out, and the rest is split into
 * upper-cased tokens. Every single token and every run of up to eight tokens is tallied, and only
 * the tallies whose text appears in SqlKeywords.SqlKeywordList are kept. Runs never cross a
 * terminator token, so a multi-word keyword counts only when no terminator sits between its words.
 * Each regex step is capped by a three-second timeout.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements
{
    internal static class SqlKeywordsCount
    {
        internal static readonly string[] KeywordTerminators = [";", "\"", "'", "(", ")", "="];
        internal static readonly string[] WordSeparators = [".", ","];
        internal static readonly char[] WordChars = ['@', '$', '-'];
        private static readonly TimeSpan MatchTimeout = TimeSpan.FromSeconds(3);
        /// <summary>
        /// Example: SELECT * FROM t; tokenizes to SELECT, FROM, T and a semicolon, since * is not a
        /// token. The tallies are SELECT, FROM, T, SELECT FROM, SELECT FROM T and FROM T, once
        /// each, and the result keeps those listed as keywords. Null or empty input returns an
        /// empty dictionary.
        /// </summary>
        internal static IDictionary<string, int> GetKeywordsCount(string sqlStatement)
        {
            var result = new Dictionary<string, int>();
            if (string.IsNullOrEmpty(sqlStatement)) return result;
            sqlStatement = RemoveInnerQuotationMarks(sqlStatement);
            var words = GetWordOccurrences(sqlStatement, maxCompoundWordSize: 8);
            foreach (var keyword in SqlKeywords.SqlKeywordList)
            {
                if (words.ContainsKey(keyword))
                {
                    result[keyword] = words[keyword];
                }
            }
            return result;
        }

        private static string RemoveInnerQuotationMarks(
            string value)
        {
            // Removes each quote character, its content and the next quote of either kind, so 'x'
            // and "x" disappear; a lone quote with no partner is left in place.
            return
                Regex.Replace(
                    value,
                    @"['""]([^'""]*)['""]",
                    string.Empty,
                    RegexOptions.None,
                    MatchTimeout);
        }

        private static IDictionary<string, int> GetWordOccurrences(string sentence, int maxCompoundWordSize)
        {
            var result = new Dictionary<string, int>();
            var words = Regex.Matches(sentence, GetTokenizerPattern(), RegexOptions.None, MatchTimeout)
                             .Select(x => x.Value.ToUpperInvariant())
                             .ToArray();
            for (var i = 0; i < words.Length; i++)
            {
                var keyword = words[i];
                if (KeywordTerminators.Contains(keyword))
                {
                    continue;
                }
                if (result.ContainsKey(keyword))
                {
                    result[keyword]++;
                }
                else
                {
                    result.Add(keyword, 1);
                }

                // j counts the extra tokens, so compounds span two to eight tokens; the loop stops
                // at the end of the array or at the first terminator after position i.
                for (int j = 1; j < maxCompoundWordSize && i + j < words.Length && !KeywordTerminators.Contains(words[i + j]); j++)
                {
                    var group = words[i..(i + j + 1)];
                    var compoundWord = string.Join(' ', group);
                    if (result.ContainsKey(compoundWord))
                    {
                        result[compoundWord]++;
                    }
                    else
                    {
                        result.Add(compoundWord, 1);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Generates a regex pattern that matches words or keyword terminators.
        /// </summary>
        /// <remarks>
        /// The returned regex pattern matches any sequence of characters that form a word,
        /// or any of the keyword terminators ( (, ), ;, ", ', = ).
        /// </remarks>
        /// <returns>A regex pattern as a string.</returns>
        private static string GetTokenizerPattern()
        {
            var escapedKeywordTerminators = WordSeparators.Union(KeywordTerminators).Select(Regex.Escape);
            var escapedSqlWordChars = WordChars.Select(c => Regex.Escape(c.ToString()));

            var escapedTerminatorGroup = string.Join('|', escapedKeywordTerminators);
            var escapedSqlWordCharsGroup = string.Join('|', escapedSqlWordChars);

            return @$"[\w|{escapedSqlWordCharsGroup}]+|{escapedTerminatorGroup}";
        }
    }
}
