/*
 * Immutable records that shape JSON output for listing connections: the summary result nests
 * Snowflake connections and one entry per source database type, each with its connections and
 * default name. A separate record describes one connection in detailed form.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection.List;

public sealed record ListConnectionSummarySnowflakeConnectionJson(
    string Name,
    string FilePath,
    bool IsDefault
);

public sealed record ListConnectionSummarySourceConnectionJson(string Name, bool IsDefault);

public sealed record ListConnectionSummarySourceJson(
    string DbType,
    string ConfigPath,
    string DefaultConnectionName,
    IReadOnlyList<ListConnectionSummarySourceConnectionJson> Connections
);

/// <summary>
/// DistinctConfigPaths is stored separately from each connection's own FilePath.
/// </summary>
public sealed record ListConnectionSummarySnowflakeJson(
    string DefaultConnectionName,
    IReadOnlyList<ListConnectionSummarySnowflakeConnectionJson> Connections,
    IReadOnlyList<string> DistinctConfigPaths
);

/// <summary>
/// HasAnyConnections is a stored flag, not computed from Snowflake or Sources.
/// </summary>
public sealed record ListConnectionSummaryJsonResult(
    string Mode,
    bool HasAnyConnections,
    ListConnectionSummarySnowflakeJson Snowflake,
    IReadOnlyList<ListConnectionSummarySourceJson> Sources
);

public sealed record ListConnectionDetailedConnectionJson(
    string Name,
    string ConnectionType,
    string CredentialsMaskedJson,
    bool IsDefault
);
