/*
 * Splits a file inventory into Python, Scala, SQL, Hive and notebook groups by each item's
 * Technology value. Each public extension method pairs with a private predicate, and notebooks
 * never fall into the plain-language groups.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class TableRowsUtils
{
    /// <summary>
    /// Where is deferred, so the filter runs only when the result is enumerated.
    /// </summary>
    public static IEnumerable<FileInventoryItem> GetPythonFiles(this IEnumerable<FileInventoryItem> files)
        => files.Where(IsPythonSourceCode);

    public static IEnumerable<FileInventoryItem> GetScalaFiles(this IEnumerable<FileInventoryItem> files)
        => files.Where(IsScalaSourceCode);

    public static IEnumerable<FileInventoryItem> GetSqlFiles(this IEnumerable<FileInventoryItem> files)
        => files.Where(IsSqlSourceCode);

    public static IEnumerable<FileInventoryItem> GetHiveFiles(this IEnumerable<FileInventoryItem> files)
        => files.Where(IsHiveSourceCode);

    public static IEnumerable<FileInventoryItem> GetNotebookFiles(this IEnumerable<FileInventoryItem> files)
        => files.Where(IsNotebook);

    private static bool IsPythonSourceCode(FileInventoryItem fileInventoryItem)
        => fileInventoryItem.Technology == Technology.Python;

    private static bool IsScalaSourceCode(FileInventoryItem fileInventoryItem)
        => fileInventoryItem.Technology == Technology.Scala;

    private static bool IsSqlSourceCode(FileInventoryItem fileInventoryItem)
        => fileInventoryItem.Technology == Technology.Sql;

    /// <summary>
    /// Hql and HqlDbx both count as Hive, and neither counts as SQL.
    /// </summary>
    private static bool IsHiveSourceCode(FileInventoryItem fileInventoryItem)
        => fileInventoryItem.Technology is Technology.Hql or Technology.HqlDbx;

    /// <summary>
    /// A ScalaDbxNotebook, for example, is returned here but not by GetScalaFiles.
    /// </summary>
    private static bool IsNotebook(FileInventoryItem fileInventoryItem)
        => fileInventoryItem.Technology is Technology.JupyterNotebook
            or Technology.PythonDbxNotebook
            or Technology.ScalaDbxNotebook
            or Technology.SqlDbxNotebook
            or Technology.HqlNotebook;
}
