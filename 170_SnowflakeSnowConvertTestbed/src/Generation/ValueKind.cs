/*
 * Nine public value kinds, from integer and string to binary, time and XML.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public enum ValueKind
{
    Integer = 0,
    Number = 1,
    String = 2,
    Date = 3,
    Boolean = 4,
    Binary = 5,
    DateTime = 6,
    Time = 7,
    Xml = 8,
}
