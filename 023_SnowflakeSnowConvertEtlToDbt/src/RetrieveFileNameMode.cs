/*
 * Selects how much of a file path to return: full, name with extension, or name only.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public enum RetrieveFileNameMode
{
    FullyQualified,
    NameAndExtension,
    NameOnly
}
