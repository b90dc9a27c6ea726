/*
 * Holds static lookup tables for the conversion: dependency coordinates to add, a dependency
 * prefix to remove, file patterns to exclude from projects, and regular expressions keyed by SQL
 * statement keyword.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.PythonSnow.Configuration
{
    [ExcludeFromCodeCoverage]
    public static class SparkSnowConfiguration
    {

        /// <summary>
        /// Each entry is a colon-separated group, artifact and version coordinate.
        /// </summary>
        public static readonly string[] DependenciesToAdd = new string[] {
            "com.snowflake:snowpark_2.12:1.17.0",
            "net.miberia.snowpark-extensions:snowparkextensions:0.0.14"
            };


        /// <summary>
        /// This is a group prefix, so it covers every artifact under it.
        /// </summary>
        public static readonly string[] DependenciesToRemove = new string[] { "org.apache.spark" };

        /// <summary>
        /// These mix wildcard patterns with exact file names.
        /// </summary>
        public static readonly string[] ExcludedProjectFiles = new string[] { "*.png", "glacial.miberia", "*.DS_Store" };

        /// <summary>
        /// Every pattern starts with (?i) for case-insensitive matching and (?s) so that "." also
        /// matches newlines. The lazy (.*?) stops at the first terminator word, so "select a,\nb
        /// from t" captures " a,\nb " before "from". Most single-keyword entries require the
        /// keyword followed by one literal space. Because of the \b after each keyword, EXEC does
        /// not match inside "execute".
        /// </summary>
        public static readonly IDictionary<string, string> SqlRegExExtractionDictionary = new Dictionary<string, string>()
        {
             {"SELECT","(?i)(?s)\\b(select)\\b(.*?)\\b(from)\\b"},
            { "INSERT", "(?i)(?s)\\b(insert)\\b(.*?)\\b(into)\\b" },
            { "UPDATE", "(?i)(?s)\\b(update)\\b(.*?)\\b(set)\\b" },
            { "DELETE", "(?i)(?s)\\b(delete)(.*?)\\b(from)\\b" },
            { "COMMIT", "(?i)(?s)\\b(commit)\\b( )(.*?)\\b" },
            { "CONNECT", "(?i)(?s)\\b(connect)\\b( )(.*?)\\b" },
            { "DISCONNECT", "(?i)(?s)\\b(disconnect)\\b( )(.*?)\\b" },
            { "FETCH", "(?i)(?s)\\b(fetch)\\b( )(.*?)\\b" },
            { "ROLLBACK", "(?i)(?s)\\b(rollback)\\b( )(.*?)\\b" },
            { "DESCRIBE", "(?i)(?s)\\b(describe)\\b( )(.*?)\\b" },
            { "CREATE", "(?i)(?s)\\b(create)\\b( )(.*?)\\b" },
            { "ALTER", "(?i)(?s)\\b(alter)\\b( )(.*?)\\b" },
            { "PROCEDURE", "(?i)(?s)\\b(procedure)\\b( )(.*?)\\b" },
            { "FUNCTION", "(?i)(?s)\\b(function)\\b( )(.*?)\\b" },
            { "AUTHORIZATION", "(?i)(?s)\\b(authorization)\\b( )(.*?)\\b" },
            { "TRIGGER", "(?i)(?s)\\b(trigger)\\b( )(.*?)\\b" },
            { "USER", "(?i)(?s)\\b(create)\\b(.*?)\\b(user)\\b" },
            { "VIEW", "(?i)(?s)\\b(view)\\b( )(.*?)\\b" },
            { "GRANT", "(?i)(?s)\\b(grant)\\b( )(.*?)\\b" },
            { "DROP", "(?i)(?s)\\b(drop)\\b( )(.*?)\\b" },
            { "EXECUTE", "(?i)(?s)\\b(execute)\\b( )(.*?)\\b" },
            { "EXEC", "(?i)(?s)\\b(exec)\\b( )(.*?)\\b" },
            { "TRUNCATE", "(?i)(?s)\\b(truncate)\\b( )(.*?)\\b" },
            { "MERGE", "(?i)(?s)\\b(merge)\\b( )(.*?)\\b" },
            { "INDEX", "(?i)(?s)\\b(index)\\b( )(.*?)\\b" },
            { "SAVEPOINT", "(?i)(?s)\\b(savepoint)\\b( )(.*?)\\b" }
        };
    }
}
