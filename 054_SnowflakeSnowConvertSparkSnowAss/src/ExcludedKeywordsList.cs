/*
 * Holds words that are dropped from the generic scanner's word counts;
 * GenericScannerReader.GetWordCounts checks each word against this set.
 */
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    internal static class ExcludedKeywordsList
    {
        /// <summary>
        /// Matching is case-sensitive, which is why both "Main" and "main" are listed; a lowercase
        /// "select" would not be excluded.
        /// </summary>
        private static readonly ImmutableHashSet<string> ExcludedKeywords = ImmutableHashSet.Create
        (
            "class",
            "def",
            "equals",
            "hashCode",
            "Main",
            "main",
            "object",
            "par",
            "spark",
            "INSERT",
            "SELECT",
            "UPDATE",
            "DELETE",
            "DROP",
            "CREATE",
            "MERGE"
        );

        internal static bool IsExcludedKeyword(string word)
        {
            return ExcludedKeywords.Contains(word);
        }
    }
}
