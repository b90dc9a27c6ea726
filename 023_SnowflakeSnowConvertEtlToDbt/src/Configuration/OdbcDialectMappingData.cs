using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Configuration;

/// <summary>
/// Configuration data for ODBC dialect mappings, loaded from external file.
/// </summary>
public class OdbcDialectMappingData
{
    /// <summary>
    /// Gets or sets the ODBC connection type to DBT dialect mappings.
    /// Key: ODBC connection type
    /// Value: DBT dialect adapter name
    /// </summary>
    [JsonPropertyName("odbcDialects")]
    public Dictionary<string, string> OdbcDialects { get; set; } = new();

    /// <summary>
    /// Tries to get the DBT dialect adapter for the specified ODBC connection name.
    /// </summary>
    /// <param name="connectionName">The ODBC connection name to lookup.</param>
    /// <param name="dialectName">The DBT dialect adapter name if found.</param>
    /// <returns>True if mapping found, false otherwise.</returns>
    public bool TryGetDialect(string connectionName, out string dialectName)
    {
        // Null, empty and whitespace-only names never reach the dictionary, because TryGetValue
        // throws on a null key.
        if (string.IsNullOrWhiteSpace(connectionName))
        {
            // The out value is empty rather than null so callers get a non-null string even on a
            // miss.
            dialectName = string.Empty;
            return false;
        }

        // Lookups use the dictionary's default ordinal comparer, so the ODBC connection type must
        // match the configured key's case exactly.
        return OdbcDialects.TryGetValue(connectionName, out dialectName);
    }
}
