// Not in the first commit: written from its caller (SqlKeywordsCount.GetKeywordsCount), which counts each entry,
// upper case with single spaces between words, in the SQL text of a Spark/Python sql() call.
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements
{
    internal static class SqlKeywords
    {
        internal static readonly string[] SqlKeywordList =
        [
            "SELECT", "FROM", "WHERE", "GROUP BY", "ORDER BY", "HAVING", "JOIN", "LEFT JOIN", "RIGHT JOIN", "INNER JOIN",
            "FULL OUTER JOIN", "CROSS JOIN", "UNION", "UNION ALL", "DISTINCT", "LIMIT", "WITH", "INSERT INTO",
            "INSERT OVERWRITE", "UPDATE", "DELETE FROM", "MERGE INTO", "CREATE TABLE", "CREATE OR REPLACE TABLE",
            "CREATE VIEW", "CREATE OR REPLACE VIEW", "CREATE TEMPORARY VIEW", "CREATE OR REPLACE TEMPORARY VIEW",
            "CREATE DATABASE", "CREATE SCHEMA", "CREATE FUNCTION", "DROP TABLE", "DROP VIEW", "ALTER TABLE",
            "TRUNCATE TABLE", "DESCRIBE", "SHOW TABLES", "USE", "CACHE TABLE", "REFRESH TABLE", "LATERAL VIEW",
            "PARTITION BY", "CLUSTER BY", "DISTRIBUTE BY", "SORT BY", "OVER", "CASE", "EXPLODE", "PIVOT", "UNPIVOT"
        ];
    }
}
