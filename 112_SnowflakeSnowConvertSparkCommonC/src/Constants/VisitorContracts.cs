/*
 * Four const strings; their values are compiled into each caller, so edits need rebuilding
 * callers.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
public static class VisitorContracts
{
    public const string SparkToSnowpark = "Spark->Snowpark";
    public const string LiteralSqlProcessing = "LiteralSql";
    public const string UsagesInventory = "UsagesInventory";
    public const string SnowparkConnect = "SnowparkConnect";
}
