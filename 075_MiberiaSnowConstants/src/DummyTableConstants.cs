/*
 * Holds the single-row system table names of Oracle (DUAL) and Db2 (SYSIBM.SYSDUMMY1).
 */
namespace Miberia.Snow.Constants;

public static class DummyTableConstants
{
    public const string OracleDummyTableName = "DUAL";
    public const string Db2SystemSchemaName = "SYSIBM";
    public const string Db2DummyTableName = "SYSDUMMY1";
}
