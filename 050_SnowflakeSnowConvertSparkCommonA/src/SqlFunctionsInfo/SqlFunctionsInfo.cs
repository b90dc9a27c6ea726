/*
 * Holds a catalog of SQL functions per flavor, read from a CSV resource in the PythonSnow
 * assessment assembly. LoadFunctionsInfo fills a dictionary keyed by upper-cased name and flavor,
 * then returns the same instance so it can be chained after the constructor. GetFunctionInfoItem
 * upper-cases its input, which makes lookups case-insensitive. A miss yields a new item with
 * category Unknown.
 */
using System.Reflection;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using static Snowflake.SnowConvert.SparkCommon.Contracts.Enums.SqlFunctionCategory;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SqlFunctionsInfo;

public class SqlFunctionInfoItem
{
    /// <summary>
    /// Used for fallback items through init setters. Flavor and MigrationStatus then hold their
    /// enum defaults.
    /// </summary>
    public SqlFunctionInfoItem()
    {
    }

    public SqlFunctionInfoItem(
        string sourceName,
        SqlFlavor flavor,
        SqlFunctionCategory category,
        SqlConversionStatus migrationStatus)
    {
        SourceName = sourceName;
        Flavor = flavor;
        Category = category;
        MigrationStatus = migrationStatus;
    }

    public string SourceName { get; init; }
    public SqlFlavor Flavor { get; }
    public SqlFunctionCategory Category { get; init; }
    public SqlConversionStatus MigrationStatus { get; }

    public struct Key : IEquatable<Key>
    {
        private readonly string sourceName;
        private readonly SqlFlavor flavor;

        public Key(string sourceName, SqlFlavor flavor)
        {
            this.sourceName = sourceName;
            this.flavor = flavor;
        }

        public bool Equals(Key other)
        {
            return sourceName == other.sourceName && flavor == other.flavor;
        }

        public override int GetHashCode()
        {
            return (sourceName, flavor).GetHashCode();
        }
    }
}

/// <summary>
/// Class to store a information about sql elements. It comes from
/// a resource (csv default) file. If the file don't contains an element,
/// it return a default information
/// </summary>
public class SqlFunctionsInfo
{
    // CSV columns indices
    private const int Element = 0;
    private const int Flavor = 1;
    private const int Category = 2;
    private const int MigrationStatus = 3;

    private const string InformationFile =
        "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog.SqlFunctionsInfo.csv";

    private const string AssemblyName = "Snowflake.SnowConvert.PythonSnow.Assessment.dll";

    private readonly Dictionary<SqlFunctionInfoItem.Key, SqlFunctionInfoItem> data;

    public SqlFunctionsInfo()
    {
        data = new Dictionary<SqlFunctionInfoItem.Key, SqlFunctionInfoItem>();
    }

    /// <summary>
    /// A name and flavor repeated in the file, or a second call on the same instance, makes
    /// Dictionary.Add throw. Nothing here catches it.
    /// </summary>
    public SqlFunctionsInfo LoadFunctionsInfo()
    {
        var assembly = AssembliesHelper.GetAssembly(AssemblyName);
        // Skip(1): we skip the header of the file
        foreach (var values in CsvFilesHelper.ReadAllLinesCSV(InformationFile, assembly).Skip(1))
        {
            var infoItem = GetInventoryItem(values);
            data.Add(new SqlFunctionInfoItem.Key(infoItem.SourceName, infoItem.Flavor), infoItem);
        }

        return this;
    }

    public SqlFunctionInfoItem GetFunctionInfoItem(string functionName, SqlFlavor flavor)
    {
        // For example, "concat" is looked up as "CONCAT", matching the upper-cased names stored at
        // load time.
        var key = new SqlFunctionInfoItem.Key(functionName.ToUpper(), flavor);
        if (!data.TryGetValue(key, out var value))
        {
            // Each miss creates a new item that keeps the caller's original casing.
            return new SqlFunctionInfoItem { SourceName = functionName, Category = Unknown };
        }

        return value;
    }

    private SqlFunctionInfoItem GetInventoryItem(string[] values)
    {
        var element = values[Element].ToUpper();
        // Parsing ignores case. An unparsable value leaves the enum at its default, and no error
        // is raised.
        Enum.TryParse(values[MigrationStatus], true, out SqlConversionStatus migrationStatus);
        Enum.TryParse(values[Flavor], true, out SqlFlavor flavor);
        var category = SqlUtils.GetFunctionCategory(values[Category]);
        return new SqlFunctionInfoItem(element, flavor, category, migrationStatus);
    }
}
