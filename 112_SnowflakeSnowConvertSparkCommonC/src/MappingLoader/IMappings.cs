/*
 * Declares a mapping store that is itself a dictionary from a source name to a list of IMapping
 * entries, so one name can hold several entries.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

public interface IMappings : IDictionary<string, IList<IMapping>>
{
    bool ContainsMapping(string sourceName);

    void AddMapping(string sourceFullName, string targetFullName);
    void AddMapping(string sourceFullName, string targetFullName, string[] sourceParameterTypes, string[] targetParameterTypes);
    IMapping GetMappingValue(string sourceName);
    /// <summary>
    /// The parameter-type array lets a caller pick among entries that share one source name.
    /// </summary>
    IMapping GetMappingValue(string sourceName, string[] sourceParameterTypes);
    void AddRange(IMappings range);
}
