/*
 * Reads and sets the `default_connection_name` key in config.toml under the Snowflake config
 * directory, and resolves that name to its connection table through the base class's
 * `ReadConnections`. Both name access and writes hold the shared `FileLock`.
 * `SetDefaultConnectionName` loads the existing file as a `TomlTable`, replaces only that one key,
 * and writes the table back.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;

/// <summary>
/// Manages %USERPROFILE%/.snowflake/config.toml, including connection resolution.
/// </summary>
public class SnowflakeConfigTomlManager : SnowflakeTomlFileManagerBase<ConfigTomlModel>
{
    /// <inheritdoc />
    protected override string FileName => "config.toml";

    /// <summary>Constructor</summary>
    public SnowflakeConfigTomlManager(
        IHomeDirectoryProvider homeDirectoryProvider,
        TomlReaderService reader,
        TomlWriterService writer,
        ILogger<SnowflakeConfigTomlManager> logger)
        : base(homeDirectoryProvider, reader, writer, logger)
    {
    }

    /// <summary>
    /// Returns the name of the default connection from config.toml, or null if unset.
    /// </summary>
    public Result<string?> GetDefaultConnectionName()
    {
        // The path is resolved before the lock is taken. A null path means the home or config
        // directory could not be resolved.
        var filePath = GetFilePath();
        lock (FileLock)
        {
            // A missing path or a missing file is not an error here; it reports that no default is
            // set.
            if (filePath is null || !Reader.Exists(filePath))
            {
                return Result<string?>.Success(null);
            }

            // A parse failure is returned as a failure, so a corrupt file is not mistaken for an
            // absent default.
            var parsingResult = Reader.Read<ConfigTomlModel>(filePath);
            if (!parsingResult.Ok)
            {
                return Result<string?>.Failure(parsingResult.Error);
            }

            return Result<string?>.Success(parsingResult.Data?.DefaultConnectionName);
        }
    }

    /// <summary>
    /// Returns the connection data for the default connection, or null if no default is set
    /// or the referenced connection does not exist.
    /// </summary>
    public Result<TomlTable?> GetDefaultConnection()
    {
        // Each step stops early. A failure from the name lookup or the connection read is passed
        // on, and a null or empty name gives Success(null). For example, a default of "dev" with
        // no "dev" entry in the connections table also gives Success(null).
        var nameResult = GetDefaultConnectionName();
        if (!nameResult.Ok)
        {
            return Result<TomlTable?>.Failure(nameResult.Error);
        }

        string? defaultConnectionName = nameResult.Data;
        if (string.IsNullOrEmpty(defaultConnectionName))
        {
            return Result<TomlTable?>.Success(null);
        }

        var connectionsResult = ReadConnections();
        if (!connectionsResult.Ok)
        {
            return Result<TomlTable?>.Failure(connectionsResult.Error);
        }

        // The entry must be a `TomlTable`; a scalar value stored under that key is treated as no
        // connection.
        if (connectionsResult.Data.TryGetValue(defaultConnectionName, out var value)
            && value is TomlTable table)
        {
            return Result<TomlTable?>.Success(table);
        }

        return Result<TomlTable?>.Success(null);
    }

    /// <summary>
    /// Sets the default connection name in config.toml.
    /// </summary>
    public Result SetDefaultConnectionName(string connectionName)
    {
        var filePath = GetFilePath();
        lock (FileLock)
        {
            // Unlike the reads, a null path is a failure here, because there is no location to
            // write to.
            if (filePath is null)
            {
                return Result.Failure("TML0004");
            }

            // Starts from an empty table when the file is absent, so the first write produces a
            // file holding only this key.
            var config = new TomlTable();
            if (Reader.Exists(filePath))
            {
                var readResult = Reader.ReadRaw(filePath);
                if (!readResult.Ok)
                {
                    return Result.Failure(readResult.Error);
                }

                // A successful read with null data falls back to the empty table instead of
                // failing.
                if (readResult.Data is not null)
                {
                    config = readResult.Data;
                }
            }

            // Overwrites any existing value; the name is not checked against the connections that
            // exist.
            config["default_connection_name"] = connectionName;
            return Writer.Write(config, filePath);
        }
    }
}
