/*
 * Persists, reads, lists, tests and selects default database connection credentials stored as TOML
 * tables. Snowflake entries go through the Snowflake connections provider and every other
 * supported DbType goes through the source connections provider. Each table read back is turned
 * into a typed credentials object by FromToml, and the entry key becomes its Id. Credentials
 * registered with RegisterTemporaryCredentials sit in a per-DbType in-memory map that
 * LoadCredentialsAsync and the default lookups check before the files. A successful file save is
 * also passed to the injected InMemoryCredentialsManager.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Tomlyn.Model;
#pragma warning disable CS0618, BL0005
namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// Implementation of ICredentialsManager that uses TomlCredentialsProvider for storage
/// </summary>
#pragma warning disable MA0048 // File name must match type name
public class TomlCredentialsManager(
    IDatabaseOperationsFactory dbOperationsFactory,
    SnowflakeConnectionsProvider snowflakeSource,
    ILogger<TomlCredentialsManager> logger,
    SourceConnectionsProvider sourceCredentialsProvider,
    InMemoryCredentialsManager inMemoryManager
) : ITomlCredentialsManager, ICredentialsManager
{
    private readonly IDatabaseOperationsFactory _dbOperationsFactory = dbOperationsFactory;
    private readonly SnowflakeConnectionsProvider _snowflakeSource = snowflakeSource;
    private readonly SourceConnectionsProvider _sourceProvider = sourceCredentialsProvider;
    private readonly InMemoryCredentialsManager _inMemoryManager = inMemoryManager;
    private readonly ILogger<TomlCredentialsManager> _logger = logger;

    /// <summary>
    /// Temporary credentials keyed by DbType, then by id; only RegisterTemporaryCredentials writes
    /// here, and saves never do. Each listed DbType is seeded with an empty inner map, so the
    /// indexer in RegisterTemporaryCredentials throws KeyNotFoundException for any DbType missing
    /// from this list, such as EtlPlatform. ConcurrentDictionary lets registrations and lookups
    /// overlap across threads.
    /// </summary>
    private readonly ConcurrentDictionary<DbType, ConcurrentDictionary<string, DbCredentials>> credentialsMaps = new()
    {
        [DbType.Snowflake] = [],
        [DbType.SqlServer] = [],
        [DbType.Redshift] = [],
        [DbType.Teradata] = [],
        [DbType.Oracle] = [],
        [DbType.Postgresql] = [],
        [DbType.BigQuery] = [],
        [DbType.AzureSynapse] = [],
        [DbType.Db2] = []
    };
#pragma warning restore MA0048 // File name must match type name

    #region Public Methods

    /// <inheritdoc />
    public async Task<MaybeError<string>> CreateOrEditCredentials(DbCredentialsToSave credentials, string? existingId = null)
    {
        // A rename runs only when an existingId is given and differs from the new id. For example,
        // editing "dev" into "dev2" renames first and then saves under "dev2".
        if (!string.IsNullOrEmpty(existingId) && existingId != credentials.Id)
        {
            // HandleRenameAsync only logs a failed rename, so the save below still runs under the
            // new id even if the old entry could not be renamed.
            await HandleRenameAsync(existingId, credentials);
        }

        // The save rewrites the entry under credentials.Id, so the values being saved replace
        // whatever the rename carried over.
        return await SaveCredentialsAsync(credentials);
    }

    /// <inheritdoc />
    public virtual string GetConfigPathForDbType(DbType dbType)
    {
        // Snowflake connections live in their own credentials file, and each other DbType gets its
        // own file path from the source provider.
        return dbType == DbType.Snowflake
            ? _snowflakeSource.GetCredentialsFilePath()
            : _sourceProvider.GetFilePath(dbType);
    }

    /// <inheritdoc />
    public Task<MaybeError<string>> SaveCredentialsAsync(DbCredentialsToSave credentials)
    {
        // Every store is keyed by id, so an empty id fails before any file is touched.
        if (string.IsNullOrEmpty(credentials.Id))
        {
            return Task.FromResult(MaybeError<string>.Failure("Invalid credentials or ID"));
        }

        // ETL platform credentials are saved through their own connection store.
        if (credentials.Credentials.DbType == DbType.EtlPlatform)
        {
            return Task.FromResult(
                MaybeError<string>.Failure(
                    "EtlPlatformCredentials are saved through IEtlConnectionStore, not by DbType"
                )
            );
        }

        // The switch arms return the private tasks without awaiting them, so their results and
        // failures pass straight through to the caller.
        return credentials.Credentials.DbType switch
        {
            DbType.Snowflake => SaveSnowflakeCredentialsAsync(credentials),
            _ => SaveNonSnowflakeCredentialsAsync(credentials),
        };
    }

    /// <inheritdoc />
    public async Task<DbCredentials?> LoadCredentialsAsync(QualifiedCredentialsId qualifiedId)
    {
        // A null or empty id short-circuits to null without consulting the temporary map or any
        // file.
        if (string.IsNullOrEmpty(qualifiedId.Id))
        {
            return null;
        }

        // Check ConcurrentDictionary first
        if (credentialsMaps.TryGetValue(qualifiedId.DbType, out var dbMap))
        {
            // A temporary entry shadows a stored entry with the same id for as long as it stays
            // registered.
            if (dbMap.TryGetValue(qualifiedId.Id, out var credentials))
            {
                return credentials;
            }
        }

        // If nothing is found, both file paths return null rather than throwing.
        return qualifiedId.DbType switch
        {
            DbType.Snowflake => await LoadSnowflakeCredentialsAsync(qualifiedId),
            _ => await LoadNonSnowflakeCredentialsAsync(qualifiedId),
        };
    }

    /// <inheritdoc />
    public Task<DbCredentials?> GetDefaultCredentials(DbType dbType)
    {
        return dbType == DbType.Snowflake
            ? GetDefaultSnowflakeCredentialsAsync()
            : GetDefaultSourceCredentialsAsync(dbType);
    }

    /// <inheritdoc />
    public Task<string?> GetDefaultConnectionName(DbType dbType)
    {
        if (dbType == DbType.Snowflake)
        {
            var result = _snowflakeSource.GetDefaultConnectionName();
            // A provider failure is reported as null, so callers cannot tell "no default set"
            // apart from "read failed".
            return Task.FromResult(result.Ok ? result.Data : null);
        }

        var defaultResult = _sourceProvider.GetDefaultConnectionName(dbType);
        return Task.FromResult(defaultResult.Ok ? defaultResult.Data : null);
    }

    /// <inheritdoc />
    public async Task<string?> LoadConnectionStringAsync(QualifiedCredentialsId qualifiedId)
    {
        var credentials = await LoadCredentialsAsync(qualifiedId);
        // A missing credential yields null, and ToConnectionString is called only on a credential
        // that exists.
        return credentials == null ? null : await credentials.ToConnectionString();
    }

    /// <inheritdoc />
    public async Task<Dictionary<string, DbCredentials>> ListCredentialsAsync(DbType dbType)
    {
        // The listing comes only from the files; temporary credentials are not included.
        return dbType == DbType.Snowflake
            ? await ListSnowflakeCredentialsAsync()
            : await ListNonSnowflakeCredentialsAsync(dbType);
    }

    /// <inheritdoc />
    public async Task<MaybeError<string>> TestCredentialsByIdAsync(QualifiedCredentialsId qualifiedId)
    {
        var credentials = await LoadCredentialsAsync(qualifiedId);
        return credentials == null
            ? MaybeError<string>.Failure("Credentials not found")
            : await TestCredentialsAsync(credentials);
    }

    /// <inheritdoc />
    public virtual async Task<MaybeError<string>> TestCredentialsAsync(DbCredentials credentials)
    {
        // No cancellation is wired in, so a slow connection test runs until the driver gives up or
        // finishes.
        var token = CancellationToken.None;

        try
        {
            if (credentials.DbType == DbType.Snowflake)
            {
                // Proxy settings from the environment are logged for Snowflake tests only.
                var proxySettings = SnowflakeProxyEnvironmentReader.TryRead();
                if (proxySettings != null)
                {
                    SnowflakeProxyEnvironmentReader.LogEnvironmentProxySettings(_logger, proxySettings);
                }
            }

            // Snowflake is the migration target and uses target operations; every other DbType is
            // treated as a source.
            IDatabaseOperations operations = credentials.DbType == DbType.Snowflake
            ? _dbOperationsFactory.CreateTargetOperations(await credentials.ToConnectionString(), token)
            : _dbOperationsFactory.CreateSourceOperations(
                  credentials.DbType,
                  await credentials.ToConnectionString(),
                  token
              );
            return await operations.TestConnectionAsync(token);
        }
        catch (Exception ex)
        {
            // Any exception, including one from building the connection string, becomes a failed
            // result carrying the flattened exception text.
            return MaybeError<string>.Failure(Snowflake.SnowConvert.Databases.Utils.ExceptionUtils.FlattenException(ex));
        }
    }
    #endregion

    #region Private Methods

    private Task<MaybeError<string>> SaveSnowflakeCredentialsAsync(DbCredentialsToSave credentials)
    {
        // This path has no try/catch, so an exception from ToToml or the provider reaches the
        // caller, while the non-Snowflake save converts exceptions into a failure.
        var table = credentials.Credentials.ToToml();

        var result = _snowflakeSource.SaveConnection(credentials.Id, table);
        if (!result.Ok)
        {
            return Task.FromResult(MaybeError<string>.Failure(result.Error!.Message));
        }

        // The in-memory manager is updated only after the file write succeeds, so a failed write
        // leaves it unchanged.
        _inMemoryManager.CreateOrEditCredentials(credentials);
        return Task.FromResult(MaybeError<string>.NoError());
    }

    /// <summary>
    /// The credential class is chosen by DbType. Any exception, including the NotSupportedException
    /// for an unlisted type, is logged and turned into null, so callers only need a null check.
    /// </summary>
    public DbCredentials? FromToml(TomlTable table, DbType dbType)
    {
        try
        {
            return dbType switch
            {
                DbType.Snowflake => BaseSnowflakeCredentials.FromToml(table),
                DbType.SqlServer => BaseSqlServerCredentials.FromToml(table),
                DbType.Redshift => BaseRedshiftCredentials.FromToml(table),
                DbType.Teradata => BaseTeradataCredentials.FromToml(table),
                DbType.Oracle => BaseOracleCredentials.FromToml(table),
                DbType.Postgresql => BasePostgresqlCredentials.FromToml(table),
                DbType.BigQuery => BaseBigQueryCredentials.FromToml(table),
                DbType.AzureSynapse => BaseAzureSynapseCredentials.FromToml(table),
                DbType.Db2 => BaseDb2Credentials.FromToml(table),
                _ => throw new NotSupportedException($"Unsupported DbType: {dbType}"),
            };
        }
        catch (Exception ex)
        {
            _logger.LogError("Failed to create credentials from TOML: {Error}", ex.Message);
            return null;
        }
    }

    private Task<DbCredentials?> LoadSnowflakeCredentialsAsync(QualifiedCredentialsId qualifiedId)
    {
        // The Snowflake provider hands back a typed credential directly, so FromToml is not needed
        // on this path.
        var result = _snowflakeSource.GetConnectionById(qualifiedId.Id);
        return Task.FromResult(result.Ok && result.Data != null ? result.Data : null);
    }

    private Task<Dictionary<string, DbCredentials>> ListSnowflakeCredentialsAsync()
    {
        var result = _snowflakeSource.ReadConnections();
        if (!result.Ok)
        {
            return Task.FromResult(new Dictionary<string, DbCredentials>());
        }

        var credentials = new Dictionary<string, DbCredentials>();
        // Data is dereferenced with ! because Ok is taken to mean Data is set.
        foreach (var kvp in result.Data!)
        {
            // Entries that are not tables or that fail to parse are skipped silently, so one bad
            // entry does not hide the rest.
            if (kvp.Value is TomlTable table && FromToml(table, DbType.Snowflake) is DbCredentials conn)
            {
                // The id comes from the TOML key rather than from the table contents, which keeps
                // it in step with how the entry is looked up.
                conn.Id = kvp.Key;
                credentials[kvp.Key] = conn;
            }
        }

        return Task.FromResult(credentials);
    }

    private Task HandleRenameAsync(string existingId, DbCredentialsToSave credentials)
    {

        // Check if it's Snowflake or another provider
        var result = credentials.Credentials.DbType == DbType.Snowflake
            ? _snowflakeSource.RenameConnection(existingId, credentials)
            : _sourceProvider.RenameConnection(credentials.Credentials.DbType, existingId, credentials);

        if (!result.Ok)
        {
            _logger.LogWarning(
                "Failed to rename credential {ExistingId} for {DbType}: {Error}",
                existingId,
                credentials.Credentials.DbType,
                result.Error?.Message
            );
        }
        // No exception or failure result escapes this method, so a failed rename only leaves a
        // warning in the log.
        return Task.CompletedTask;
    }

    private Task<MaybeError<string>> SaveNonSnowflakeCredentialsAsync(DbCredentialsToSave credentials)
    {
        try
        {
            var table = credentials.Credentials.ToToml();

            // The whole entry is written under credentials.Id for the given DbType, replacing any
            // existing table with that key.
            var result = _sourceProvider.SaveConnection(credentials.Credentials.DbType, credentials.Id, table);
            if (!result.Ok)
            {
                return Task.FromResult(MaybeError<string>.Failure(result.Error!.Message));
            }

            _inMemoryManager.CreateOrEditCredentials(credentials);
            return Task.FromResult(MaybeError<string>.NoError());
        }
        catch (Exception ex)
        {
            // Only the exception message is kept in the failure, so stack details are lost here.
            return Task.FromResult(MaybeError<string>.Failure("Error saving credentials: " + ex.Message));
        }
    }
    private async Task<DbCredentials?> LoadNonSnowflakeCredentialsAsync(
            QualifiedCredentialsId qualifiedId
        )
    {
        try
        {
            // The whole file for this DbType is read on every call; no file contents are cached
            // between calls.
            var result = _sourceProvider.ReadConnections(qualifiedId.DbType);
            if (!result.Ok)
            {
                return null;
            }

            // Three conditions must all hold: the id exists, its value is a TOML table, and
            // FromToml manages to parse it. Otherwise the method returns null.
            if (
                result.Data!.TryGetValue(qualifiedId.Id, out var value)
                && value is TomlTable table
                && FromToml(table, qualifiedId.DbType) is DbCredentials credentials
            )
            {
                // The parsed table does not carry its key, so the id is restored from the lookup
                // key.
                credentials.Id = qualifiedId.Id;
                return credentials;
            }

            return null;
        }
        catch (Exception ex)
        {
            _logger.LogError(
                "Error loading credentials for {DbType} with ID {Id}: {Error}",
                qualifiedId.DbType,
                qualifiedId.Id,
                ex.Message
            );
            return null;
        }

    }

    private Task<Dictionary<string, DbCredentials>> ListNonSnowflakeCredentialsAsync(DbType dbType)
    {
        try
        {
            var result = _sourceProvider.ReadConnections(dbType);

            if (!result.Ok)
            {
                return Task.FromResult(new Dictionary<string, DbCredentials>());
            }

            var credentials = new Dictionary<string, DbCredentials>();

            // Same filtering and id assignment as the Snowflake listing: unparseable or non-table
            // entries are left out.
            foreach (var kvp in result.Data!)
            {
                if (kvp.Value is TomlTable table && FromToml(table, dbType) is DbCredentials conn)
                {
                    conn.Id = kvp.Key;
                    credentials[kvp.Key] = conn;
                }
            }

            return Task.FromResult(credentials);
        }
        catch (Exception ex)
        {
            _logger.LogError("Error listing credentials for {DbType}: {Error}", dbType, ex.Message);
            // Read and parse exceptions are logged and reported as an empty listing, the same as
            // an unreadable file.
            return Task.FromResult(new Dictionary<string, DbCredentials>());
        }
    }

    public virtual async Task<Result> SetDefaultCredentials(DbType dbType, string connectionId)
    {
        if (string.IsNullOrEmpty(connectionId))
        {
            return Result.Failure("CNX0001");
        }

        // The existence check goes through LoadCredentialsAsync, so an id registered only as
        // temporary passes it and can become the default even though no file entry exists.
        var exists = await LoadCredentialsAsync(
            new QualifiedCredentialsId { Id = connectionId, DbType = dbType }
        );

        if (exists is null)
        {
            // The error code depends on the target store: Snowflake and non-Snowflake "not found"
            // cases report different codes, and both include the id and DbType as parameters.
            return Result.Failure(
                dbType == DbType.Snowflake ? "CNX0011" : "CNX0013",
                ("connectionId", connectionId),
                ("dbType", dbType)
            );
        }

        if (dbType == DbType.Snowflake)
        {
            // Only the default name is stored; the credential itself is not written again.
            var sfResult = _snowflakeSource.SetDefaultConnectionName(connectionId);
            return sfResult.Ok
                ? Result.Success()
                : Result.Failure(
                    "CNX0017",
                    ("connectionId", connectionId),
                    ("dbType", dbType),
                    ("error", sfResult.Error)
                );
        }

        var result = _sourceProvider.SetDefaultConnectionName(dbType, connectionId);
        return result.Ok
            ? Result.Success()
            : Result.Failure(
                "CNX0017",
                ("connectionId", connectionId),
                ("dbType", dbType),
                ("error", result.Error)
            );
    }

    private Task<DbCredentials?> GetDefaultSnowflakeCredentialsAsync()
    {
        var result = _snowflakeSource.GetDefaultConnection();
        // A failed read or a missing default both yield null.
        if (!result.Ok || result.Data == null)
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        var id = result.Data.Id;
        // A temporary credential with the same id as the stored default takes precedence over the
        // file copy.
        if (
            !string.IsNullOrEmpty(id)
            && credentialsMaps.TryGetValue(DbType.Snowflake, out var sfMap)
            && sfMap.TryGetValue(id, out var credentials)
        )
        {
            return Task.FromResult<DbCredentials?>(credentials);
        }

        return Task.FromResult<DbCredentials?>(result.Data);
    }

    private Task<DbCredentials?> GetDefaultSourceCredentialsAsync(DbType dbType)
    {
        // The default name is resolved first, then the temporary map, and only then is the file
        // read and parsed.
        var _default = _sourceProvider.GetDefaultConnectionName(dbType);

        if (!_default.Ok)
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        var id = _default.Data;

        if (
            !string.IsNullOrEmpty(id)
            && credentialsMaps.TryGetValue(dbType, out var map)
            && map.TryGetValue(id, out var cred)
        )
        {
            return Task.FromResult<DbCredentials?>(cred);
        }

        var result = _sourceProvider.ReadConnections(dbType);

        if (!result.Ok)
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        // A successful read with null data is treated as an empty set of connections.
        var connections = result.Data ?? [];

        // An empty default name gives null here, after the file has already been read.
        if (string.IsNullOrEmpty(id))
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        // A default name that points to a missing or non-table entry gives null rather than an
        // error.
        if (!connections.TryGetValue(id, out var value) || value is not TomlTable defaultEntry)
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        var credentials = FromToml(defaultEntry, dbType);
        if (credentials == null)
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        // FromToml does not set the id, so it is copied from the default name.
        credentials.Id = id;
        return Task.FromResult<DbCredentials?>(credentials);
    }

    public Task<Result> DeleteCredentialsAsync(DbType dbType, string connectionId)
    {
        if (string.IsNullOrEmpty(connectionId))
        {
            return Task.FromResult(Result.Failure("CNX0001"));
        }

        // Snowflake is deleted from its own credentials file, every other DbType through the
        // source provider. In-memory entries are left in place, so a temporary entry with this id
        // still loads afterwards.
        var result = dbType == DbType.Snowflake
            ? _snowflakeSource.DeleteConnection(connectionId)
            : _sourceProvider.DeleteConnection(dbType, connectionId);

        // The provider's Result is passed back unchanged, failure included.
        return Task.FromResult(result);
    }

    public Result RegisterTemporaryCredentials(DbCredentials credentials)
    {
        // An id is required because it is the key in the inner map.
        if (string.IsNullOrEmpty(credentials.Id))
        {
            return Result.Failure("CNX0001");
        }
        // Registering an id that already exists silently replaces the earlier temporary entry.
        // Nothing in this class removes entries, so they stay until the instance is gone.
        credentialsMaps[credentials.DbType][credentials.Id] = credentials;
        return Result.Success();
    }

    #endregion
}
#pragma warning restore CS0618, BL0005
