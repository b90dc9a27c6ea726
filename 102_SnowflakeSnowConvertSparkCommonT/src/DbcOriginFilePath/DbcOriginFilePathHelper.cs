/*
 * Keeps a thread-safe map from a source file to the path it originally came from. The map is
 * filled once per file and read later by other code.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbcOriginFilePath;

public class DbcOriginFilePathHelper : IOriginFilePathHelper
{
    private readonly IDictionary<string, string> originFilePathStorage;

    public DbcOriginFilePathHelper()
    {
        originFilePathStorage = new ConcurrentDictionary<string, string>();
    }

    public void AddOriginFilePath(string sourceFile, string originFilePath)
    {
        // IDictionary.Add on a ConcurrentDictionary throws ArgumentException when the key already
        // exists, so each source file can be registered only once.
        originFilePathStorage.Add(sourceFile, originFilePath);
    }

    public string GetOriginFilePath(string sourceFile)
    {
        // An unknown source file gives an empty string rather than an exception.
        if (!originFilePathStorage.ContainsKey(sourceFile))
        {
            return string.Empty;
        }

        return originFilePathStorage[sourceFile];
    }
}
