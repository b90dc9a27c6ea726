/*
 * Holds the schema name PUBLIC in uppercase.
 */
namespace Miberia.Snow.Constants;

public static class SnowflakeSchemaNames
{
    public const string Public = "PUBLIC";
}
