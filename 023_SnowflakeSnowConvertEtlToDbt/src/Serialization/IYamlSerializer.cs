/*
 * Converts any object to a YAML string, and reads YAML back into a requested type T.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Serialization;

public interface IYamlSerializer
{
    string Serialize(object obj);
    T Deserialize<T>(string yaml);
}
