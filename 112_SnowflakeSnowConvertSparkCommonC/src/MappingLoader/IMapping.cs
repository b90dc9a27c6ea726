/*
 * Read-only view of one mapping: source and target names in full and simple form, their parameter
 * arrays, and an issue flag.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

public interface IMapping
{
    bool HasIssue { get; }
    string SourceFullName { get; }
    string TargetFullName { get; }
    string SourceSimpleName { get; }
    string TargetSimpleName { get; }
    string[] SourceParameters { get; }
    string[] TargetParameters { get;  }
    
}
