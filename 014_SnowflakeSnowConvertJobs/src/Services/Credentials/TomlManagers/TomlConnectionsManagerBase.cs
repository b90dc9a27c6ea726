/*
 * Generic base for TOML files that hold a `Connections` table keyed by connection id, with
 * subclasses choosing the file path for a `DbType`. Each public operation resolves the path and
 * then runs its core logic under the static `FileLock`. That logic reads the file into `TModel`
 * through `Reader`, changes `Connections`, and writes the whole model back through `Writer`.
 * Missing paths, missing files, parse errors and unknown ids are reported as `Result` failures, or
 * as an empty table on reads.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;

/// <summary>
/// Base class of any Toml Configuration manager. 
/// </summary>
public abstract class TomlConnectionsManagerBase<TModel>
    where TModel : IConnectionsTomlBaseModel, new()
{
    /// <summary>
    /// A static field in a generic class exists once per closed type, so every manager with the
    /// same `TModel` shares this lock, while different `TModel` types get separate locks. It only
    /// serializes access within this process.
    /// </summary>
    protected static readonly Lock FileLock = new Lock();
    
    protected readonly IHomeDirectoryProvider HomeDirectoryProvider;
    protected readonly TomlReaderService Reader;
    protected readonly TomlWriterService Writer;
    protected readonly ILogger Logger;

    /// <summary>
    /// Gets the file path defined by the specified <see cref="DbType"/>
    /// </summary>
    public abstract string? GetFilePath(DbType dbType);

    /// <summary>
    /// Constructor
    /// </summary>
    protected TomlConnectionsManagerBase(
        IHomeDirectoryProvider homeDirectoryProvider,
        TomlReaderService reader,
        TomlWriterService writer,
        ILogger logger)
    {
        HomeDirectoryProvider = homeDirectoryProvider;
        Reader = reader;
        Writer = writer;
        Logger = logger;
    }

    /// <summary>
    /// Reads connections from the configuration file.
    /// </summary>
    public Result<TomlTable> ReadConnections(DbType dbType) => ReadConnectionsAt(GetFilePath(dbType));

    /// <summary>
    /// Core read logic
    /// </summary>
    protected Result<TomlTable> ReadConnectionsAt(string? filePath)
    {
        // The lock is held for the whole read, so no save or delete through the same lock can
        // interleave with it.
        using var _ = FileLock.EnterScope();

        // An unresolved path or an absent file yields an empty table, not a failure.
        if (filePath is null || !Reader.Exists(filePath))
        {
            return Result<TomlTable>.Success(new TomlTable());
        }

        var parsingResult = Reader.Read<TModel>(filePath);
        if (!parsingResult.Ok)
        {
            return Result<TomlTable>.Failure(parsingResult.Error);
        }

        // If either the parsed model or its `Connections` is null, the result is a fresh empty
        // table.
        return Result<TomlTable>.Success(parsingResult.Data?.Connections ?? new TomlTable());
    }

    /// <summary>
    /// Saves a connection to the configuration file.
    /// </summary>
    public Result SaveConnection(DbType dbType, string connectionId, TomlTable connectionData) =>
        SaveConnectionAt(GetFilePath(dbType), connectionId, connectionData);

    /// <summary>
    /// Core Save logic
    /// </summary>
    protected Result SaveConnectionAt(string? filePath, string connectionId, TomlTable connectionData)
    {
        using var _ = FileLock.EnterScope();

        if (filePath is null)
        {
            return Result.Failure(ErrorCodes.CredentialRetrievalErrorCode);
        }

        // When the file is absent, a fresh model is used, so the first save creates the file.
        TModel configFile = new TModel();
        if (Reader.Exists(filePath))
        {
            var parsing = Reader.Read<TModel>(filePath);
            // An existing file that fails to parse stops the save instead of being overwritten
            // with only the new connection.
            if (parsing.Ok && parsing.Data is not null)
            {
                configFile = parsing.Data;
            }
            else
            {
                return Result.Failure(parsing.Error);
            }
        }

        // The indexer adds a new id or replaces the data of an existing one.
        configFile.Connections[connectionId] = connectionData;
        return Writer.Write(configFile, filePath);
    }

    /// <summary>
    /// Deletes a connection from the configuration file.
    /// </summary>
    public Result DeleteConnection(DbType dbType, string connectionId) =>
        DeleteConnectionAt(GetFilePath(dbType), connectionId);

    /// <summary>
    /// Core Delete logic
    /// </summary>
    protected Result DeleteConnectionAt(string? filePath, string connectionId)
    {
        using var _ = FileLock.EnterScope();

        if (filePath is null)
        {
            return Result.Failure(ErrorCodes.CredentialRetrievalErrorCode);
        }

        // A missing file and a missing id both return `ConnectionNotFound` with the id attached.
        if (!Reader.Exists(filePath))
        {
            return Result.Failure(ErrorCodes.ConnectionNotFound, ("connectionId", connectionId));
        }

        var readResult = Reader.Read<TModel>(filePath);
        if (!readResult.Ok)
        {
            return Result.Failure(readResult.Error);
        }

        if (!readResult.Data.Connections.ContainsKey(connectionId))
        {
            return Result.Failure(ErrorCodes.ConnectionNotFound, ("connectionId", connectionId));
        }

        // Exceptions thrown by `Remove` or `Write` are logged and turned into
        // `ConnectionDeleteFailed`. A failed `Result` returned by `Write` is passed through
        // unchanged.
        try
        {
            readResult.Data.Connections.Remove(connectionId);
            return Writer.Write(readResult.Data, filePath);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error deleting connection {ConnectionId}", connectionId);
            return Result.Failure(ErrorCodes.ConnectionDeleteFailed, ("connectionId", connectionId));
        }
    }

    /// <summary>
    /// Renames a connection in the configuration file.
    /// </summary>
    public Result RenameConnection(DbType dbType, string existingConnectionId, DbCredentialsToSave newCredentials)
    {
        // The path is resolved before the lock is entered, matching the other public operations.
        string? filePath = GetFilePath(dbType);

        using var _ = FileLock.EnterScope();

        if (filePath is null)
        {
            return Result.Failure(ErrorCodes.CredentialRetrievalErrorCode);
        }

        if (!Reader.Exists(filePath))
        {
            return Result.Failure(ErrorCodes.ConnectionNotFoundForRename, ("connectionId", existingConnectionId));
        }

        var readResult = Reader.Read<TModel>(filePath);
        if (!readResult.Ok)
        {
            return Result.Failure(readResult.Error);
        }

        // The source id must exist. For example, renaming "a" to "b" when "b" is already present
        // fails with `RenameTargetConnectionExists`.
        if (!readResult.Data.Connections.ContainsKey(existingConnectionId))
        {
            return Result.Failure(ErrorCodes.ConnectionNotFoundForRename, ("connectionId", existingConnectionId));
        }

        if (readResult.Data.Connections.ContainsKey(newCredentials.Id))
        {
            return Result.Failure(ErrorCodes.RenameTargetConnectionExists, ("connectionId", newCredentials.Credentials.Id));
        }

        try
        {
            // Only the removal of the existing entry is written here. `newCredentials` supplies
            // the id checked above and the values reported in errors.
            readResult.Data.Connections.Remove(existingConnectionId);
            return Writer.Write(readResult.Data, filePath);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error renaming connection {ExistingConnectionId} to {NewConnectionId}", existingConnectionId, newCredentials.Credentials.Id);
            return Result.Failure(ErrorCodes.ConnectionRenameFailed, ("existingConnectionId", existingConnectionId), ("newConnectionId", newCredentials.Credentials.Id));
        }
    }
}
