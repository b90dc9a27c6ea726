using System.Collections.Immutable;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    /// <summary>
    /// Contains a list of words that are going to be removed from the word count results
    /// </summary>
    public static class ExcludedKeywordsList
    {
        /// <summary>
        /// Matching is case sensitive, so "select" or "Spark" are still counted; this set holds
        /// Python keywords plus a few SQL verbs and spark.
        /// </summary>
        private static readonly ImmutableHashSet<string> ExcludedKeywords = ImmutableHashSet.Create(
            "async", "assert", "as", "and", "await", "break", "continue", "class", "del", "def", "elif", "except", "else", "False", "from",
            "for", "finally", "global", "if", "is", "in", "import", "lambda", "map", "None", "not", "nonlocal", "or", "pass", "return",
            "raise", "True", "try", "with", "while", "yield", "spark", "INSERT", "SELECT", "UPDATE", "DELETE", "DROP", "CREATE", "MERGE"
        );

        /// <summary>
        /// Verifies if a word is an excluded keyword and returns a boolean
        /// </summary>
        /// <param name="word">Word to verify</param>
        /// <returns>Boolean to indicate if the word is excluded</returns>
        internal static bool IsExcludedKeyword(string word)
        {
            return ExcludedKeywords.Contains(word);
        }
    }
}
