using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// Provides CRUD operations for source connections stored in TOML configuration files.
/// Each source (SqlServer, Redshift, Postgresql, BigQuery, AzureSynapse, Db2) has its own TOML file.
/// </summary>
public class SourceConnectionsProvider : TomlConnectionsManagerBase<SourceConnectionsTomlModel>
{
    private readonly IHomeDirectoryProvider _homeDirectoryProvider;
    private readonly TomlReaderService _reader;
    private readonly TomlWriterService _writer;
    private readonly ILogger<SourceConnectionsProvider> _logger;

    public SourceConnectionsProvider(
        IHomeDirectoryProvider homeDirectoryProvider,
        TomlReaderService reader,
        TomlWriterService writer,
        ILogger<SourceConnectionsProvider> logger)
        : base(homeDirectoryProvider, reader, writer, logger)
    {
        _homeDirectoryProvider = homeDirectoryProvider;
        _reader = reader;
        _writer = writer;
        _logger = logger;
    }

    /// <summary>
    /// Gets the TOML file path based on the database type enum.
    /// File name follows lowercase convention: sqlserver.toml, redshift.toml, postgresql.toml,
    /// bigquery.toml, azuresynapse.toml, db2.toml.
    /// </summary>
    public override string? GetFilePath(DbType dbType) => GetFilePathForStem(dbType.ToString().ToLowerInvariant());

    /// <summary>
    /// Gets the TOML file path for an ETL platform's connection store: <c>&lt;platform&gt;.toml</c>.
    /// Returns null when the home directory can't be located, or when <paramref name="platform"/> is not on the
    /// shared ETL platform manifest.
    /// </summary>
    public string? GetEtlFilePath(string platform)
    {
        // A name not on the manifest yields a null path, which every ETL read, save, delete and
        // default call then receives instead of a file name.
        if (!EtlPlatformManifest.IsValidName(platform))
        {
            return null;
        }
        return GetFilePathForStem(platform);
    }

    /// <summary>Reads all ETL connections for a platform keyed by connection ID.</summary>
    /// <param name="platform">Platform identifier such as "slt", "sspt", "ebtcsv", or "ebtpls".</param>
    /// <returns>Success with a TomlTable of connections (empty when the file does not exist), or Failure with an error message.</returns>
    public Result<TomlTable> ReadEtlConnections(string platform) => ReadConnectionsAt(GetEtlFilePath(platform));

    /// <summary>Saves an ETL connection for a platform to the platform-specific connections file.</summary>
    /// <param name="platform">Platform identifier such as "slt", "sspt", "ebtcsv", or "ebtpls".</param>
    /// <param name="connectionId">Unique identifier for the connection.</param>
    /// <param name="connectionData">The connection data as a TomlTable containing platform-specific fields.</param>
    /// <returns>Success, or Failure with an error message.</returns>
    public Result SaveEtlConnection(string platform, string connectionId, TomlTable connectionData) =>
        SaveConnectionAt(GetEtlFilePath(platform), connectionId, connectionData);

    /// <summary>Deletes an ETL connection for a platform by connection ID.</summary>
    /// <param name="platform">Platform identifier such as "slt", "sspt", "ebtcsv", or "ebtpls".</param>
    /// <param name="connectionId">The connection identifier to delete.</param>
    /// <returns>Success, or Failure with an error message.</returns>
    public Result DeleteEtlConnection(string platform, string connectionId) =>
        DeleteConnectionAt(GetEtlFilePath(platform), connectionId);

    /// <summary>Gets the default ETL connection name for a platform.</summary>
    /// <param name="platform">Platform identifier such as "slt", "sspt", or "ebtpls".</param>
    /// <returns>Success with the default connection name, or Failure with an error message.</returns>
    public Result<string?> GetDefaultEtlConnectionName(string platform) => GetDefaultConnectionNameAt(GetEtlFilePath(platform));

    /// <summary>Sets the default ETL connection name for a platform.</summary>
    /// <param name="platform">Platform identifier such as "slt", "sspt", or "ebtpls".</param>
    /// <param name="connectionName">The connection name to save as the default.</param>
    /// <returns>Success, or Failure with an error message.</returns>
    public Result SetDefaultEtlConnectionName(string platform, string connectionName) =>
        SetDefaultConnectionNameAt(GetEtlFilePath(platform), connectionName);

    private string? GetFilePathForStem(string fileStem)
    {
        var homeDirectory = _homeDirectoryProvider.ResolveHomeDirectory();
        // Only the presence of the config directory is checked; the home directory itself is
        // passed on even when this check is the only gate.
        if (EnvironmentUtils.GetSnowflakeConfigDirectory(homeDirectory) == null)
        {
            return null;
        }
        // The connection file name is the stem plus ".toml", e.g. DbType.Redshift gives
        // "redshift.toml".
        return ScaiHomePaths.AdoptConnectionFile(homeDirectory, $"{fileStem}.toml", _logger);
    }

    /// <summary>
    /// Lists all connection IDs for the given database type.
    /// </summary>
    public Result<IEnumerable<string>> ListConnectionIds(DbType dbType)
    {
        // Connection IDs are the top-level keys of the table read for this database type; a failed
        // read passes its error through unchanged.
        var readResult = ReadConnections(dbType);
        return !readResult.Ok
            ? Result<IEnumerable<string>>.Failure(readResult.Error)
            : Result<IEnumerable<string>>.Success(readResult.Data!.Keys);
    }

    /// <summary>
    /// Gets the default connection name for the given database type.
    /// </summary>
    public Result<string?> GetDefaultConnectionName(DbType dbType) => GetDefaultConnectionNameAt(GetFilePath(dbType));

    private Result<string?> GetDefaultConnectionNameAt(string? filePath)
    {
        // The lock is taken before the existence check, so a writer cannot create or replace the
        // file between the check and the read.
        using var _ = FileLock.EnterScope();

        // A missing path or a missing file is not an error here: both yield success with no
        // default name, so callers cannot tell "no file" from "no default set".
        if (filePath is null || !_reader.Exists(filePath))
        {
            return Result<string?>.Success(null);
        }

        var readResult = _reader.Read<SourceConnectionsTomlModel>(filePath);
        if (!readResult.Ok)
        {
            return Result<string?>.Failure(readResult.Error);
        }

        return Result<string?>.Success(readResult.Data?.DefaultConnectionName);
    }

    /// <summary>
    /// Sets the default connection name for the given database type.
    /// </summary>
    public Result SetDefaultConnectionName(DbType dbType, string connectionName) => SetDefaultConnectionNameAt(GetFilePath(dbType), connectionName);

    private Result SetDefaultConnectionNameAt(string? filePath, string connectionName)
    {
        // The lock spans the read, the change and the write, so two concurrent setters cannot each
        // read the old file and overwrite the other's result.
        using var _ = FileLock.EnterScope();

        if (filePath is null)
        {
            // A null path means the home directory or platform could not be resolved; unlike the
            // getter, setting a default then fails instead of succeeding silently.
            return Result.Failure("TML0004");
        }

        // Starts from an empty model so that setting a default on a platform with no file yet
        // creates the file holding only the default name.
        var model = new SourceConnectionsTomlModel();

        if (_reader.Exists(filePath))
        {
            var readResult = _reader.Read<SourceConnectionsTomlModel>(filePath);
            if (!readResult.Ok)
            {
                return Result.Failure(readResult.Error);
            }
            // A successful read with no data is treated like an absent file, so the write still
            // happens with the empty model.
            if (readResult.Data is not null)
            {
                model = readResult.Data;
            }
        }

        _logger.LogDebug(
            "Setting default_connection_name in {FilePath} to {ConnectionName}", filePath, connectionName);

        // The name is stored as given; nothing here checks that a connection with that ID exists
        // in the file.
        model.DefaultConnectionName = connectionName;
        return _writer.Write(model, filePath);
    }

    /// <summary>
    /// Maps a TOML table to the credentials type for each supported source; any other DbType throws
    /// NotSupportedException rather than returning a partial object.
    /// </summary>
    private static DbCredentials FromToml(TomlTable table, DbType dbType) => dbType switch
    {
        DbType.SqlServer => BaseSqlServerCredentials.FromToml(table),
        DbType.Redshift => BaseRedshiftCredentials.FromToml(table),
        DbType.Postgresql => BasePostgresqlCredentials.FromToml(table),
        DbType.BigQuery => BaseBigQueryCredentials.FromToml(table),
        DbType.AzureSynapse => BaseAzureSynapseCredentials.FromToml(table),
        DbType.Db2 => BaseDb2Credentials.FromToml(table),
        _ => throw new NotSupportedException($"Unsupported DbType for source connections: {dbType}")
    };
}
