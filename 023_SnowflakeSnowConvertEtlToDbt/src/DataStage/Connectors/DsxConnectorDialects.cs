using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Maps a DataStage standalone-connector stage type to the
/// <see cref="SourceLanguage"/> used to parse its free-text <c>SqlQuery</c> / <c>Query</c> property.
/// <para>
/// Two kinds of connector stage exist:
/// <list type="bullet">
///   <item><b>Fixed-dialect connectors</b> (<c>DB2ConnectorPX</c>, <c>*PX</c> Teradata/Oracle)
///   speak one database and always use its dialect regardless of their <c>DataSource</c>.</item>
///   <item><b>Generic ODBC connectors</b> (<c>ODBCConnectorPX</c>, <c>ODBCConnector</c>) speak
///   whichever dbms their <c>DataSource</c> names, resolved through a DBMS→dialect map and
///   defaulting to Teradata.</item>
/// </list>
/// Stage type matching is case-sensitive.
/// </para>
/// </summary>
public static class DsxConnectorDialects
{
    /// <summary>
    /// Keys use the default ordinal, case-sensitive comparer, so "odbcconnectorpx" is not a
    /// connector; both ODBC types default to Teradata until a map overrides them.
    /// </summary>
    private static readonly Dictionary<string, SourceLanguage> StageTypeDialects = new()
    {
        ["TeradataConnectorPX"] = SourceLanguage.Teradata,
        ["TeradataConnector"]   = SourceLanguage.Teradata,
        ["OracleConnectorPX"]   = SourceLanguage.Oracle,
        ["OracleConnector"]     = SourceLanguage.Oracle,
        ["DB2ConnectorPX"]      = SourceLanguage.DB2,
        ["DB2Connector"]        = SourceLanguage.DB2,
        ["ODBCConnectorPX"]     = SourceLanguage.Teradata,
        ["ODBCConnector"]       = SourceLanguage.Teradata,
    };

    /// <summary>True when the stage type is one this converter treats as a standalone Connector.</summary>
    public static bool IsConnectorStageType(string stageType) => StageTypeDialects.ContainsKey(stageType);

    /// <summary>
    /// Resolution WITHOUT a mapping: a connector stage yields its default dialect, a
    /// non-connector stage yields null.
    /// </summary>
    public static SourceLanguage? Resolve(string stageType) =>
        StageTypeDialects.TryGetValue(stageType, out var dialect) ? dialect : null;

    /// <summary>
    /// Resolution WITH a DBMS→dialect map. A generic ODBC connector (<c>ODBCConnectorPX</c> /
    /// <c>ODBCConnector</c>) has no fixed dialect — it speaks whichever dbms its <c>DataSource</c>
    /// names — so its dialect is resolved by a case-insensitive lookup of the DataSource value
    /// (stripped of any enclosing <c>#</c> job-parameter delimiters) against the map's
    /// <c>odbcDialects</c>. A DataSource the map does not name keeps the stage's default dialect;
    /// a mapped name that does not parse falls back to Teradata with a warning.
    /// </summary>
    public static SourceLanguage? Resolve(string stageType, string? dataSource, OdbcDialectMappingData? map, ILogger? logger = null)
    {
        // Non-connector stages return null before the map is consulted.
        if (!StageTypeDialects.TryGetValue(stageType, out var dialect))
            return null;
        // Fixed-dialect connectors ignore both the map and the DataSource; an ODBC stage with no
        // map or a blank DataSource keeps Teradata.
        if (!IsOdbcStageType(stageType) || map == null || string.IsNullOrWhiteSpace(dataSource))
            return dialect;

        var key = StripDataSourceKey(dataSource);
        if (!TryGetMappedDialectName(map, key, out var dialectName))
            return dialect;

        if (TryParseDialect(dialectName, out var mapped))
            return mapped;

        logger?.LogWarning(
            "ODBC dialect mapping for '{Key}' has unparseable dialect '{Dialect}'; defaulting to Teradata",
            key,
            dialectName);
        // An entry that is present but unparseable returns Teradata directly rather than the
        // stage's default dialect, which is Teradata only for the ODBC types reaching this line.
        return SourceLanguage.Teradata;
    }

    /// <summary>Every SQL dialect a connector stage type maps to by default.</summary>
    public static IReadOnlySet<SourceLanguage> AllDialects =>
        StageTypeDialects.Values.ToHashSet();

    /// <summary>
    /// Every SQL dialect a DataStage job's connectors can speak: <see cref="AllDialects"/> plus the
    /// dialects named by <paramref name="map"/>'s <c>odbcDialects</c>.
    /// </summary>
    public static IReadOnlySet<SourceLanguage> AllDialectsIncluding(OdbcDialectMappingData? map)
    {
        // The defaults are always included; map names that fail to parse are skipped silently,
        // with no warning as in Resolve.
        var result = new HashSet<SourceLanguage>(StageTypeDialects.Values);
        if (map?.OdbcDialects == null) return result;
        foreach (var dialectName in map.OdbcDialects.Values)
            if (TryParseDialect(dialectName, out var dialect))
                result.Add(dialect);
        return result;
    }

    private static bool IsOdbcStageType(string stageType) =>
        stageType == "ODBCConnectorPX" || stageType == "ODBCConnector";

    /// <summary>
    /// Strips the job-parameter delimiters around a DataSource value: a job-parameter
    /// DataSource is written as <c>#Param#</c>, and only the enclosed name is the map key.
    /// </summary>
    private static string StripDataSourceKey(string dataSource)
    {
        var key = dataSource.Trim();
        // "#DSN#" becomes "DSN", but "#" alone or "#DSN" stays as is, because both ends must carry
        // a delimiter and at least two characters are required.
        return key.Length >= 2 && key[0] == '#' && key[^1] == '#' ? key[1..^1] : key;
    }

    /// <summary>Case-insensitive map lookup.</summary>
    private static bool TryGetMappedDialectName(OdbcDialectMappingData map, string key, out string dialectName)
    {
        dialectName = string.Empty;
        if (map.OdbcDialects == null || map.OdbcDialects.Count == 0)
            return false;
        // Keys are scanned linearly instead of looked up by hash, so case-insensitive matching
        // works whatever comparer the map's dictionary was built with; the first match wins.
        foreach (var (mappedKey, mappedDialectName) in map.OdbcDialects)
            if (string.Equals(mappedKey, key, StringComparison.OrdinalIgnoreCase))
            {
                dialectName = mappedDialectName;
                return true;
            }
        return false;
    }

    /// <summary>Parses a map dialect name (case-insensitive) to a supported dialect.</summary>
    private static bool TryParseDialect(string dialectName, out SourceLanguage dialect)
    {
        // Pig parses but is rejected as a connector dialect, and it is also the value of the out
        // parameter on failure, which callers must ignore.
        if (Enum.TryParse<SourceLanguage>(dialectName, ignoreCase: true, out dialect)
            && dialect != SourceLanguage.Pig)
            return true;
        dialect = SourceLanguage.Pig;
        return false;
    }
}
