/*
 * Tests whether a column name is an ANSI or Snowflake reserved keyword.
 */
namespace Miberia.Snow.Common;

public interface ISnowflakeReservedKeywords
{
    bool IsAnAnsiOrSnowflakeReservedKeyword(string columnName);
}
