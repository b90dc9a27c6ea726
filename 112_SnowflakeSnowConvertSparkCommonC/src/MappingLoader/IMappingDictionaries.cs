/*
 * Groups field, package, type and function mappings, gives them all through GetAllMaps, and tests
 * a source name.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

public interface IMappingDictionaries
{
    IMappings FieldMaps { get; }
    IMappings PackageMaps { get; }
    IMappings TypeMaps { get; }
    IMappings FunctionMaps { get; }

    IMappings GetAllMaps();

    bool ContainsMapping(string sourceName);
}
