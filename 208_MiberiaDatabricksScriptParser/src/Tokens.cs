/*
 * Re-exposes the Spark token constants under the Databricks namespace with identical values.
 */
namespace Miberia.Databricks.Script.Parser
{
    public class Tokens : Miberia.Spark.Script.Parser.Tokens
    {
        public static new readonly int NEXT_TOKEN_KIND = Miberia.Spark.Script.Parser.Tokens.NEXT_TOKEN_KIND;

        public static new readonly int Extent = Miberia.Spark.Script.Parser.Tokens.Extent;
    }
}
