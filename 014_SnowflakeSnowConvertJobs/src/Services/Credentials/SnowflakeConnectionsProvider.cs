using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// Provides access to Snowflake connection credentials from TOML files.
/// Facade that routes read/write operations to the appropriate file manager
/// based on whether connections.toml exists (snow CLI >= 3.16.0) or config.toml
/// should fall back.
/// </summary>
public class SnowflakeConnectionsProvider
{
    private readonly SnowflakeConnectionsTomlManager _connectionsManager;
    private readonly SnowflakeConfigTomlManager _configManager;
    private readonly ILogger<SnowflakeConnectionsProvider> _logger;

    public SnowflakeConnectionsProvider(
        SnowflakeConnectionsTomlManager connectionsManager,
        SnowflakeConfigTomlManager configManager,
        ILogger<SnowflakeConnectionsProvider> logger)
    {
        _connectionsManager = connectionsManager;
        _configManager = configManager;
        _logger = logger;
    }

    /// <summary>
    /// Reads a connection table from a specific manager. Returns null when the
    /// connection is not defined there, so a caller can move on to another file.
    /// </summary>
    private (TomlTable Table, string Source)? TryGetTable<TModel>(
        string id, SnowflakeTomlFileManagerBase<TModel> manager, string sourceName)
        where TModel : IConnectionsTomlBaseModel, new()
    {
        // Read and parse errors from LookUpConnection are dropped here and handled like "not
        // defined", so FindConnection still falls through to config.toml when connections.toml
        // cannot be parsed.
        if (LookUpConnection(id, manager).Table is { } table)
        {
            _logger.LogDebug("Found connection '{ConnectionId}' in {Source}", id, sourceName);
            return (table, sourceName);
        }

        _logger.LogDebug($"Connection '{id}' not found at {manager.GetFilePath()}");
        return null;
    }

    /// <summary>
    /// Looks for a connection in a single manager's file, returning its table along
    /// with any read/parse error encountered. Returns no table when the file is
    /// missing or doesn't define the connection.
    /// </summary>
    private static (TomlTable? Table, Error? Error) LookUpConnection<TModel>(
        string connectionId, SnowflakeTomlFileManagerBase<TModel> manager)
        where TModel : IConnectionsTomlBaseModel, new()
    {
        if (!manager.Exists())
        {
            return (null, null);
        }

        // A file that exists but cannot be read or parsed gives an error with no table; the caller
        // decides whether that blocks the fallback.
        if (!manager.ReadConnections().TryRead(out var connectionsTable, out var error))
        {
            return (null, error);
        }

        // A key whose value is not a TOML table, such as a plain string, counts as not defined.
        return (connectionsTable.TryGetValue(connectionId, out var connDataValue)
                   ? connDataValue as TomlTable
                   : null, null);
    }

    /// <summary>
    /// Gets the path of the credentials file in use — connections.toml when it
    /// exists (snow >= 3.16.0), otherwise config.toml.
    /// </summary>
    public string? GetCredentialsFilePath()
    {
        // Only the file's existence matters here, not its contents, so an empty connections.toml
        // still takes over from config.toml.
        return _connectionsManager.Exists()
            ? _connectionsManager.GetFilePath()
            : _configManager.GetFilePath();
    }

    /// <summary>
    /// Existence checks for the credentials files. snow CLI 3.16+ treats an existing
    /// connections.toml as the signal to route reads and writes to it, even if it's
    /// empty or holds no connection tables yet.
    /// </summary>
    public virtual bool ConfigFileExists() => _configManager.Exists();
    public virtual bool ConnectionsFileExists() => _connectionsManager.Exists();
    public virtual bool AnyConnectionFileExists() => ConfigFileExists() || ConnectionsFileExists();

    /// <summary>
    /// Reads all connections from the active credentials file.
    /// </summary>
    public Result<TomlTable?> ReadConnections()
    {
        if (_connectionsManager.Exists())
        {
            _logger.LogDebug("Reading credentials from connections.toml");
            return _connectionsManager.ReadConnections();
        }

        _logger.LogDebug("Reading credentials from config.toml");
        return _configManager.ReadConnections();
    }

    /// <summary>
    /// Saves a connection to the active credentials file. Mirrors snow's detection by
    /// consulting connections.toml existence: favoured file when present, else config.toml.
    /// </summary>
    public Result SaveConnection(string connectionId, TomlTable connectionData)
    {
        // Writes go only to connections.toml when it exists, even if this connection is currently
        // defined only in config.toml, so saving it can create a second copy in the other file.
        if (_connectionsManager.Exists())
        {
            _logger.LogDebug("Saving connection {ConnectionId} to connections.toml", connectionId);
            return _connectionsManager.SaveConnection(connectionId, connectionData);
        }

        _logger.LogDebug(
            "connections.toml not found, saving connection {ConnectionId} to config.toml", connectionId);
        return _configManager.SaveConnection(connectionId, connectionData);
    }

    /// <summary>
    /// Renames a connection in the active credentials file, removing the old name
    /// from the same file so the rename doesn't leak across files.
    /// </summary>
    public Result RenameConnection(string existingConnectionId, DbCredentialsToSave newCredentials)
    {
        return _connectionsManager.Exists()
            ? _connectionsManager.RenameConnection(existingConnectionId, newCredentials)
            : _configManager.RenameConnection(existingConnectionId, newCredentials);
    }

    /// <summary>
    /// Deletes a connection from the active credentials file.
    /// </summary>
    public Result DeleteConnection(string connectionId)
    {
        return _connectionsManager.Exists()
            ? _connectionsManager.DeleteConnection(DbType.Snowflake, connectionId)
            : _configManager.DeleteConnection(DbType.Snowflake, connectionId);
    }

    /// <summary>
    /// Gets the default connection name from config.toml.
    /// </summary>
    public Result<string?> GetDefaultConnectionName()
    {
        // The default name always comes from config.toml, whichever file holds the connections.
        return _configManager.GetDefaultConnectionName();
    }

    /// <summary>
    /// Gets the default connection credentials.
    /// </summary>
    public virtual Result<DbCredentials?> GetDefaultConnection()
    {
        var nameResult = _configManager.GetDefaultConnectionName();
        if (!nameResult.Ok)
        {
            return Result<DbCredentials?>.Failure(nameResult.Error);
        }

        var defaultConnectionName = nameResult.Data;
        if (string.IsNullOrEmpty(defaultConnectionName))
        {
            _logger.LogDebug("No default connection name set in config.toml");
            return Result<DbCredentials?>.Success(null);
        }

        _logger.LogDebug("Default connection name from config.toml: {ConnectionName}", defaultConnectionName);
        // The lookup uses the two-file precedence, so the named default may be found in
        // connections.toml.
        return GetConnectionById(defaultConnectionName);
    }

    /// <summary>
    /// Sets the default connection name in config.toml.
    /// </summary>
    public Result SetDefaultConnectionName(string connectionName)
    {
        _logger.LogDebug("Setting default_connection_name in config.toml to {ConnectionName}", connectionName);
        return _configManager.SetDefaultConnectionName(connectionName);
    }

    /// <summary>
    /// Locates the connection table for a given id without parsing it, applying the
    /// same precedence as <see cref="GetConnectionById"/> (connections.toml first,
    /// then config.toml). Used by callers that need the raw TomlTable shape.
    /// </summary>
    public virtual Result<TomlTable?> FindConnectionTable(string? connectionId)
    {
        if (string.IsNullOrEmpty(connectionId))
        {
            return Result<TomlTable?>.Failure("CNX0010");
        }

        var connectionsResult = this.ReadConnectionTable(connectionId, _connectionsManager);
        // Only "not defined" (CNX0010) falls through to config.toml; a read or parse error in
        // connections.toml is returned as is, so a broken connections.toml is never hidden by
        // config.toml. This differs from FindConnection.
        if (connectionsResult.Ok || connectionsResult.Error?.Code != "CNX0010")
        {
            return connectionsResult;
        }

        return this.ReadConnectionTable(connectionId, _configManager);
    }

    private Result<TomlTable?> ReadConnectionTable<TModel>(string connectionId, SnowflakeTomlFileManagerBase<TModel> manager)
        where TModel : IConnectionsTomlBaseModel, new()
    {
        var filePath = manager.GetFilePath();
        try
        {
            var (table, error) = LookUpConnection(connectionId, manager);
            if (error is not null)
            {
                _logger.LogError("Error reading connection '{ConnectionId}' from {Path}: {Error}",
                    connectionId, filePath, error.Message);
                return UnexpectedConnectionError(error.Message, filePath);
            }

            // A missing file and a missing connection both end up as CNX0010.
            return table is not null
                ? Result<TomlTable?>.Success(table)
                : Result<TomlTable?>.Failure("CNX0010");
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Error reading connection '{ConnectionId}' from {Path}", connectionId, filePath);
            return UnexpectedConnectionError(exception.Message, filePath);
        }
    }

    private static Result<TomlTable?> UnexpectedConnectionError(string message, string? path) =>
        Result<TomlTable?>.Failure("CNX0020", ("error", message), ("path", path ?? "unknown"));

    /// <summary>
    /// Locates the table for a connection, preferring connections.toml and falling
    /// back to config.toml when the connection isn't defined there.
    /// </summary>
    private (TomlTable Table, string Source)? FindConnection(string connectionId) =>
        this.TryGetTable(connectionId, _connectionsManager, "connections.toml")
        ?? this.TryGetTable(connectionId, _configManager, "config.toml");

    /// <summary>
    /// Gets a connection by its ID. Checks connections.toml first, then config.toml.
    /// </summary>
    public virtual Result<DbCredentials?> GetConnectionById(string connectionId)
    {
        if (string.IsNullOrEmpty(connectionId))
        {
            return Result<DbCredentials?>.Success(null);
        }

        _logger.LogDebug("Looking for connection '{ConnectionId}'", connectionId);

        var found = this.FindConnection(connectionId);
        // A missing match is destructured as two nulls so that a single table check covers it.
        var (table, source) = found ?? (null, null);
        if (table is null)
        {
            _logger.LogDebug("Connection '{ConnectionId}' not found in any TOML file", connectionId);
            return Result<DbCredentials?>.Success(null);
        }

        try
        {
            // FromToml may return null, and that is passed on as a successful null, not a failure.
            var credentials = BaseSnowflakeCredentials.FromToml(table);
            if (credentials != null)
                credentials.Id = connectionId;
            return Result<DbCredentials?>.Success(credentials);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Error parsing credentials for '{ConnectionId}' from {SourceFile}",
                connectionId, source);
            // Source here is only ever one of the two literal names passed to TryGetTable, so
            // comparing strings picks the right manager's path.
            var filePath = source == "connections.toml"
                ? _connectionsManager.GetFilePath()
                : _configManager.GetFilePath();
            return Result<DbCredentials?>.Failure("CNX0020",
                ("error", exception.Message),
                ("path", filePath ?? "unknown"));
        }
    }

    /// <summary>
    /// Check if snow CLI will be able to resolve the given connection, and emit a
    /// warning if the connection only exists in config.toml while connections.toml
    /// is present. snow CLI 3.16+ reads only connections.toml when it exists, so
    /// SnowConvert's fallback to config.toml creates a state where SC will work but
    /// snow CLI won't.
    /// </summary>
    public virtual Result CheckSnowCliCanResolve(string? connectionName)
    {
        if (string.IsNullOrEmpty(connectionName))
            return Result.Success();
        // With no connections.toml, snow CLI reads config.toml, where every name this tool
        // resolves is visible, so there is nothing to warn about.
        if (!_connectionsManager.Exists())
            return Result.Success();

        var inConnections = this.TryGetTable(connectionName, _connectionsManager, "connections.toml");
        if (inConnections is not null)
            return Result.Success();

        // A name found in neither file is not this check's concern and returns success; resolving
        // it fails elsewhere.
        var inConfig = this.TryGetTable(connectionName, _configManager, "config.toml");
        if (inConfig is not null)
        {
            _logger.LogWarning(
                "Connection '{ConnectionId}' is defined only in config.toml while connections.toml exists; snow CLI cannot resolve it",
                connectionName);
            return Result.Failure("CNX0040",
                ("name", connectionName),
                ("configPath", _configManager.GetFilePath() ?? "config.toml"),
                ("connectionsPath", _connectionsManager.GetFilePath() ?? "connections.toml"));
        }

        return Result.Success();
    }

    /// <summary>
    /// Lists all connection IDs defined in the active credentials file.
    /// </summary>
    public Result<IEnumerable<string>> ListConnectionIds()
    {
        var readResult = ReadConnections();
        if (!readResult.Ok)
        {
            return Result<IEnumerable<string>>.Failure(readResult.Error);
        }

        // Data may be null on success (Result<TomlTable?>), and then the list is empty.
        return Result<IEnumerable<string>>.Success(readResult.Data?.Keys ?? new List<string>());
    }

    /// <summary>
    /// Lists merged connection IDs from both connections.toml and config.toml, tagging
    /// each with the file it came from. Names found in connections.toml take precedence;
    /// names defined only in config.toml are still listed.
    /// </summary>
    public virtual List<(string Name, string Source)> ListConnectionsWithSources()
    {
        var result = new List<(string Name, string Source)>();
        // Names are compared case-sensitively, matching how connections are resolved, so "Dev" in
        // config.toml is still listed alongside "dev" in connections.toml.
        var seen = new HashSet<string>(System.StringComparer.Ordinal);

        // A file that is missing or unreadable adds no entries and is skipped without error, so
        // the list can be partial.
        if (_connectionsManager.Exists())
        {
            var read = _connectionsManager.ReadConnections();
            if (read.Ok && read.Data != null)
            {
                var path = _connectionsManager.GetFilePath() ?? "connections.toml";
                foreach (var key in read.Data.Keys)
                {
                    // Source here is the full file path, unlike the short file names used by
                    // TryGetTable.
                    result.Add((key, path));
                    seen.Add(key);
                }
            }
        }

        if (_configManager.Exists())
        {
            var read = _configManager.ReadConnections();
            if (read.Ok && read.Data != null)
            {
                var path = _configManager.GetFilePath() ?? "config.toml";
                foreach (var key in read.Data.Keys)
                {
                    if (seen.Contains(key))
                        continue;
                    result.Add((key, path));
                    seen.Add(key);
                }
            }
        }

        return result;
    }
}
