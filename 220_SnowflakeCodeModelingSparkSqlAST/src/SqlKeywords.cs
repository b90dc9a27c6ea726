// Brought over from 062_MiberiaSparkSqlAst/src/SqlKeywords.cs: the keyword text constants that SparkCreateDatabaseSchema
// (also brought over from 062) uses, in 220's namespace.
// Added: the keyword text constants SparkCreateDatabaseSchema builds its grammar element name from
// (SqlKeywords.CREATE + SqlKeywords.SPACE + SparkKeywords.DATABASE, in its attribute and in
// GetGrammarElement) but that the first commit does not hold; written from that caller.
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>Text of the SQL keywords used in grammar element names.</summary>
    internal static class SqlKeywords
    {
        public const string CREATE = "CREATE";
        public const string SPACE = " ";
    }

    /// <summary>Text of the Spark keywords used in grammar element names.</summary>
    internal static class SparkKeywords
    {
        public const string DATABASE = "DATABASE";
    }
}
