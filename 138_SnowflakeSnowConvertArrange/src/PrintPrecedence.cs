/*
 * Orders objects sharing one file; TSqlTypeRule defaults its Precedence to First.
 */
namespace Snowflake.SnowConvert.Arrange;

public enum PrintPrecedence
{
    First,
    Last
}
