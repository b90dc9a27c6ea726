/*
 * Declares a lookup that pairs a source file with an origin file path.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
public interface IOriginFilePathHelper
{
    void AddOriginFilePath(string sourceFile, string originFilePath);
    string GetOriginFilePath(string sourceFile);
}
