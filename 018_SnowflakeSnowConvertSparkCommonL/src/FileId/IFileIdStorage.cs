/*
 * Contract for turning file paths into log names and exposing the map.
 */
namespace Snowflake.SnowConvert.SparkCommon.Logging.FileId;

public interface IFileIdStorage
{
    bool UseShortFileIds { get; }
    string Get(string file);
    IDictionary<string, string> GetStorage();
}
