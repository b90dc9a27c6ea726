/*
 * Declares an internal class with no members except one private long constant.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    internal class SpartSetDropNotNull
    {
        private const long uniqueKey = 638399711373837530L;
    }
}
