/*
 * Serializes a TOML model or a raw Tomlyn table to a file. Both public Write overloads funnel into
 * WriteTomlTable. That method calls EnvironmentUtils.EnsureDirectoryExists for the target,
 * converts the table to text and writes the file. Any exception is logged and turned into a
 * TML0003 failure carrying the path and message.
 */
using System;
using System.IO;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;

/// <summary>
/// Service for writing TOML connection configuration files.
/// </summary>
public class TomlWriterService : WriterServiceBase<ITomlModel>
{
    public TomlWriterService(ILogger<TomlWriterService> logger) : base(logger)
    {
    }

    /// <inheritdoc />
    public override Result Write(ITomlModel model, string fileFullPath)
    {
        var table = model.ToTomlTable();
        return WriteTomlTable(table, fileFullPath);
    }

    /// <summary>
    /// Overload to accept a TomlTable directly.
    /// </summary>
    public Result Write(TomlTable table, string fileFullPath)
    {
        return WriteTomlTable(table, fileFullPath);
    }

    private Result WriteTomlTable(TomlTable table, string fileFullPath)
    {
        try
        {
            EnvironmentUtils.EnsureDirectoryExists(fileFullPath);

            var content = TomlDocuments.FromModel(table);
            // A trailing newline is appended to the serialized text. File.WriteAllText replaces
            // any existing content of the file rather than merging with it.
            File.WriteAllText(fileFullPath, content + Environment.NewLine);

            return Result.Success();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to write TOML file: {FilePath}", fileFullPath);
            return Result.Failure("TML0003", ("path", fileFullPath), ("error", ex.Message));
        }
    }
}
