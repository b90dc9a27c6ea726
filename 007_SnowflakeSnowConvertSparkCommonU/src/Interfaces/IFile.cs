/*
 * Contract for a file with a settable full name and content.
 */
namespace Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;

public interface IFile
{
    public string FullName {get; set;}
    public string Content {get; set;}
}
