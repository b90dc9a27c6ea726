using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;

/// <summary>
/// Base class for managing Snowflake TOML configuration files with a standard filename.
/// Extends <see cref="TomlConnectionsManagerBase{TModel}"/> with file-existence checks
/// and filename-aware method overloads.
/// </summary>
public abstract class SnowflakeTomlFileManagerBase<TModel> : TomlConnectionsManagerBase<TModel>
    where TModel : IConnectionsTomlBaseModel, new()
{
    /// <summary>
    /// The standard filename for this config file (e.g., "connections.toml", "config.toml").
    /// </summary>
    protected abstract string FileName { get; }

    /// <summary>Constructor</summary>
    protected SnowflakeTomlFileManagerBase(
        IHomeDirectoryProvider homeDirectoryProvider,
        TomlReaderService reader,
        TomlWriterService writer,
        ILogger logger)
        : base(homeDirectoryProvider, reader, writer, logger)
    {
    }

    /// <summary>
    /// Checks if the configuration file exists.
    /// </summary>
    public bool Exists()
    {
        var filePath = GetFilePath();
        // Returns false rather than throwing when the home directory cannot be resolved.
        return filePath is not null && Reader.Exists(filePath);
    }

    /// <summary>
    /// Returns the full path to this configuration file, or null if the home directory
    /// could not be resolved.
    /// </summary>
    public override string? GetFilePath(DbType dbType = DbType.Snowflake)
    {
        // dbType is ignored; every instance resolves to the same Snowflake config directory plus
        // FileName.
        var configPath = EnvironmentUtils.GetSnowflakeConfigDirectory(HomeDirectoryProvider.ResolveHomeDirectory());
        return configPath is null ? null : Path.Combine(configPath, FileName);
    }

    /// <summary>
    /// Reads connections from the configuration file.
    /// </summary>
    public Result<TomlTable> ReadConnections() => ReadConnections(DbType.Snowflake);

    /// <summary>
    /// Saves a connection to the configuration file.
    /// </summary>
    public Result SaveConnection(string connectionId, TomlTable connectionData) =>
        SaveConnection(DbType.Snowflake, connectionId, connectionData);

    /// <summary>
    /// Renames a connection in the configuration file.
    /// </summary>
    public Result RenameConnection(string existingConnectionId, DbCredentialsToSave newCredentials) =>
        RenameConnection(DbType.Snowflake, existingConnectionId, newCredentials);
}
