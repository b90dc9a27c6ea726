/*
 * Lists the accepted source languages; Python is the only member.
 */
namespace Snowflake.SnowConvert.PythonSnow.Common;

public enum SourceLanguage
{
    Python,
}
