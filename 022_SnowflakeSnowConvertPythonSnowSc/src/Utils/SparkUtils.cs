/*
 * Tests whether a library name or a symbol belongs to Spark by a prefix match against the
 * org.apache.spark package.
 */
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;

public static class SparkUtils
{
    private static readonly IList<string> SparkReferences = new List<string> { "org.apache.spark" };

    public static bool IsSparkReference(this string libraryName)
    {
        return !string.IsNullOrEmpty(libraryName)
            && SparkReferences.Any(r => libraryName.StartsWith(r));
    }

    public static bool IsSparkSymbol(ISclSymbol symbol)
    {
        // A null symbol yields a null name, which gives false.
        return IsSparkReference(symbol?.FullName);
    }
}
