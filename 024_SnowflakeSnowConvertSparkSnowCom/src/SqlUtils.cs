/*
 * Turns raw strings into SQL-related values: a SQL flavor, a source-language name, a function
 * category, and whether a file name has a SQL or HQL extension. The methods are independent, and
 * each one falls back to a default for text it does not recognise.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using System.IO;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class SqlUtils
{
    public static SqlFlavor GetFlavorOrDefault(string inputFlavor)
    {
        // When parsing fails, including on null, flavor keeps default(SqlFlavor), the enum member
        // with value zero, so the boolean result is discarded.
        _ = System.Enum.TryParse(inputFlavor, ignoreCase: true, out SqlFlavor flavor);
        return flavor;
    }

    public static string GetSourceLanguange(string sqlFlavorParam)
    {
        // The match is exact and case-sensitive, so "hivesql" is returned unchanged.
        return sqlFlavorParam switch
        {
            nameof(SqlFlavor.HiveSql) => SourceLanguage.Hive.ToString(),
            nameof(SqlFlavor.SparkSql) => SourceLanguage.Spark.ToString(),
            _ => sqlFlavorParam
        };
    }

    public static SqlFunctionCategory GetFunctionCategory(string value)
    {
        return value switch
        {
            "Built-In" => SqlFunctionCategory.Built_In,
            "User-Defined" => SqlFunctionCategory.User_Defined,
            _ => SqlFunctionCategory.Not_Categorized
        };
    }

    public static bool IsSqlFile(string fileName)
    {
        var extension = Path.GetExtension(fileName);

        // Equals is ordinal and case-sensitive, so "A.SQL" gives false.
        var isSqlExtension = extension.Equals(".sql");
        var isHqlExtension = extension.Equals(".hql");

        return isSqlExtension || isHqlExtension;
    }
}
