/*
 * Read-only holder pairing a source full name with a target name and a target full name.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class ConversionNamesData(string fullname, string targetName, string targetFullName)
{
    public string SourceFullName { get; } = fullname;
    public string TargetName { get; } = targetName;
    public string TargetFullName { get; } = targetFullName;
}
