/*
 * Holds a fixed set of Spark column operator and method names, both symbols such as "===", "<=>"
 * and "=!=" and words such as "when", "otherwise" and "over". It answers, by exact lookup, whether
 * a given string is one of them.
 */
using System;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Scala.Parser
{
    /// <summary>
    /// Class that contains all Apache Spark operators.
    /// </summary>
    /// <remarks>
    /// https://spark.apache.org/docs/3.5.1/api/scala/org/apache/spark/sql/ColumnName.html
    /// </remarks>
    public static class ApacheSparkIdentOperators
    {
        /// <summary>
        /// Built once and immutable, so lookups can be shared freely with no copying or locking.
        /// </summary>
        private static readonly ImmutableHashSet<string> ApacheSparkIdentOperatorsList = ImmutableHashSet.Create(
            "%",
            "&&",
            "*",
            "+",
            "++",
            "::",
            "-",
            "/",
            "<",
            "<=",
            "<=>",
            "=!=",
            "===",
            ">",
            ">=",
            "||",
            "==",
            "and",
            "or",
            "otherwise",
            "over",
            "as",
            "when"
        );

        public static bool IsApacheSparkIdentOperator(string value)
        {
            // Uses the set's default string comparer, so matching is exact and case-sensitive:
            // "and" matches, "AND" does not.
            return ApacheSparkIdentOperatorsList.Contains(value);
        }
    }
}
