// Added: the token kinds of the Spark script parser (Miberia.Spark.Script.Parser, not in the first commit),
// which 208's Databricks Tokens extends: those of the Hive script parser (159), which cuts the script into
// statements for the nested Spark SQL parser.
namespace Miberia.Spark.Script.Parser;

public class Tokens : Miberia.Hv.Script.Parser.Tokens
{
    public static new readonly int NEXT_TOKEN_KIND = Miberia.Hv.Script.Parser.Tokens.NEXT_TOKEN_KIND;

    public static new readonly int Extent = Miberia.Hv.Script.Parser.Tokens.Extent;
}
