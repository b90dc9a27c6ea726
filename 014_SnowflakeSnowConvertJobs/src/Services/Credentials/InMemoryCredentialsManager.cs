/*
 * Keeps database credentials only in process memory, in one concurrent map per database type keyed
 * by credential id. Saving, loading, listing and deleting index first by DbType and then by id.
 * Testing builds a connection string from stored or given credentials and asks the operations
 * factory for a target connection (Snowflake) or a source connection, then tries it. Most results
 * are wrapped in already completed tasks; only connection-string building and the connection test
 * are awaited.
 */
using System.Collections.Concurrent;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// In-memory implementation of ICredentialsManager.
/// Stores credentials in memory, grouped by database type.
/// </summary>
public class InMemoryCredentialsManager : ICredentialsManager
{
    private IDatabaseOperationsFactory _dbOperationsFactory;
    private readonly ConcurrentDictionary<DbType, ConcurrentDictionary<string, DbCredentials>> credentialsMaps;
    public InMemoryCredentialsManager(IDatabaseOperationsFactory dbOperationsFactory)
    {
        _dbOperationsFactory=dbOperationsFactory;

        // Six database types are seeded here. All methods except DeleteCredentialsAsync index this
        // map directly, so a DbType not seeded here throws KeyNotFoundException in those methods.
        this.credentialsMaps = new ConcurrentDictionary<DbType, ConcurrentDictionary<string, DbCredentials>>
        {
           [DbType.Oracle] = new ConcurrentDictionary<string, DbCredentials>(),
           [DbType.SqlServer] = new ConcurrentDictionary<string, DbCredentials>(),
         [  DbType.Postgresql] = new ConcurrentDictionary<string, DbCredentials>(),
         [  DbType.BigQuery] = new ConcurrentDictionary<string, DbCredentials>(),
           [DbType.Redshift] = new ConcurrentDictionary<string, DbCredentials>(),
           [DbType.Snowflake] = new ConcurrentDictionary<string, DbCredentials>()
        };
    }

    public string GetConfigPathForDbType(DbType dbType)
    {
        // There is no backing file for in-memory storage, so this always throws.
        throw new NotSupportedException();
    }

    public Task<MaybeError<string>> CreateOrEditCredentials(DbCredentialsToSave credentials, string? existingId = null)
    {
        // A null or empty new id is rejected before any write, and existingId is not validated.
        if (string.IsNullOrEmpty(credentials.Id))
        {
            return Task.FromResult(MaybeError<string>.Failure("Invalid credentials or ID"));
        }
        var dbType = credentials.Credentials.DbType;

        // The new entry is written before the old id is removed, so during a rename from "a" to
        // "b" the credentials stay reachable under at least one id. The cast throws
        // InvalidCastException if the payload is not a DbCredentials.
        this.credentialsMaps[dbType][credentials.Id] = (DbCredentials)credentials.Credentials;

        // If the id has changed (e.g., rename), remove the old credentials
        if (existingId != null && existingId != credentials.Id)
        {
            // Removal looks only in the map for the new credentials' DbType.
            this.credentialsMaps[dbType].TryRemove(existingId, out _);
        }

        return Task.FromResult(MaybeError<string>.NoError());
    }

    public Task<DbCredentials?> LoadCredentialsAsync(QualifiedCredentialsId qualifiedId)
    {
        // A missing id yields null instead of a failure, which is the same result as an unknown
        // id.
        if (string.IsNullOrEmpty(qualifiedId.Id))
        {
            return Task.FromResult<DbCredentials?>(null);
        }

        return Task.FromResult(credentialsMaps[qualifiedId.DbType]
        .TryGetValue(qualifiedId.Id, out var credentials)
        ? credentials
        : null);
    }


    public async Task<string?> LoadConnectionStringAsync(QualifiedCredentialsId qualifiedId)
    {
        if (string.IsNullOrEmpty(qualifiedId.Id))
        {
            return null;
        }

        credentialsMaps[qualifiedId.DbType].TryGetValue(qualifiedId.Id, out var credentials);
        if (credentials == null)
            return null;

        return await credentials.ToConnectionString();
    }

    public Task<Dictionary<string, DbCredentials>> ListCredentialsAsync(DbType dbType)
    {
        // The entries are copied into a new Dictionary, so adding or removing keys in the result
        // leaves the stored map unchanged.
        Dictionary<string, DbCredentials> result = new();
        foreach (var entry in credentialsMaps[dbType])
        {
            result[entry.Key] = entry.Value;
        }

        return Task.FromResult(result);
    }

    public async Task<MaybeError<string>> TestCredentialsByIdAsync(QualifiedCredentialsId qualifiedId)
    {
        // Load the credentials
        var credentials = await LoadCredentialsAsync(qualifiedId);
        // Unlike LoadCredentialsAsync, a missing entry here becomes a failure message.
        if (credentials == null)
        {
            return MaybeError<string>.Failure("Credentials not found");
        }

        return await TestCredentialsAsync(credentials);
    }

    public async Task<MaybeError<string>> TestCredentialsAsync(DbCredentials credentials)
    {
        // No cancellation is used, so this code never cuts short a slow connection test.
        var testCancellation = CancellationToken.None;
        try
        {
            // Create appropriate operations for the database type
            IDatabaseOperations operations = credentials.DbType == DbType.Snowflake
                ? _dbOperationsFactory.CreateTargetOperations(await credentials.ToConnectionString(), testCancellation)
                : _dbOperationsFactory.CreateSourceOperations(
                    credentials.DbType,
                    await credentials.ToConnectionString(),
                    testCancellation);

            // Test the connection
            return await operations.TestConnectionAsync(testCancellation);
        }
        catch (Exception exception)
        {
            // Any exception, including one thrown while building the connection string or creating
            // operations, becomes a failure that carries only its message.
            return MaybeError<string>.Failure(exception.Message);
        }
    }

    public Task<Result> DeleteCredentialsAsync(DbType dbType, string connectionId)
    {
        if (credentialsMaps.TryGetValue(dbType, out var map))
        {
            // The result is success whether or not the type or id existed.
            map.TryRemove(connectionId, out _);
        }
        return Task.FromResult(Result.Success());
    }

}
