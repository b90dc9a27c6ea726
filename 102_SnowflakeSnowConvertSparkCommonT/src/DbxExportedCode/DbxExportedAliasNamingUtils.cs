/*
 * Records which exported source file each generated notebook path came from. Unknown paths map
 * back to themselves.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;

public class DbxExportedAliasNamingUtils
{
    private readonly IDictionary<string, string> namingCollection = new ConcurrentDictionary<string, string>();

    public void AddAlias(string alias, string source)
    {
        // Throws ArgumentException when the same notebook path is added twice.
        namingCollection.Add(alias, source);
    }

    public string GetSource(string alias)
    {
        if (!namingCollection.ContainsKey(alias))
        {
            return alias;
        }

        return namingCollection[alias];
    }

    /// <summary>
    /// True only for paths that were registered as generated notebooks.
    /// </summary>
    public bool IsEngineTemporalDbxNotebook(string filePath)
    {
        return namingCollection.ContainsKey(filePath);
    }
}
