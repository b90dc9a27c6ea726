/*
 * Reads TOML files from disk into either a typed model or a raw Tomlyn table, and reports failures
 * as Result values instead of throwing. Both paths first check that the file exists, returning
 * TML0001 with the path if it does not. They then read the whole file and parse it with
 * TomlDocuments. Any exception from reading, parsing or populating the model is logged and becomes
 * TML0002, carrying the path and the exception message.
 */
using System;
using System.IO;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;

/// <summary>
/// Service for reading TOML connection configuration files.
/// </summary>
public class TomlReaderService : ReaderServiceBase
{
    public TomlReaderService(ILogger<TomlReaderService> logger) : base(logger)
    {
    }

    /// <inheritdoc />
    public override Result<TModel> Read<TModel>(string fileFullPath)
    {
        try
        {
            if (!Exists(fileFullPath))
            {
                return Result<TModel>.Failure("TML0001", ("path", fileFullPath));
            }

            var content = File.ReadAllText(fileFullPath);
            var root = TomlDocuments.ToModel(content);
            
            // Create instance of TModel and populate if it's an ITomlModel
            var model = Activator.CreateInstance<TModel>();
            // A TModel that implements ITomlModel fills itself from the parsed root table. Any
            // other TModel is returned exactly as its parameterless constructor built it, and the
            // parsed content is dropped. A TModel without that constructor throws in
            // Activator.CreateInstance and ends up as TML0002.
            if (model is ITomlModel tomlModel)
            {
                tomlModel.FromTomlTable(root);
                return Result<TModel>.Success(model);
            }
            
            return Result<TModel>.Success(model);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to read TOML file: {FilePath}", fileFullPath);
            return Result<TModel>.Failure("TML0002", ("path", fileFullPath), ("error", ex.Message));
        }
    }

    /// <inheritdoc />
    public bool Exists(string filePath)
    {
        return File.Exists(filePath);
    }

    /// <inheritdoc />
    public Result<TomlTable> ReadRaw(string fileFullPath)
    {
        try
        {
            if (!Exists(fileFullPath))
            {
                return Result<TomlTable>.Failure("TML0001", ("path", fileFullPath));
            }

            var content = File.ReadAllText(fileFullPath);
            var root = TomlDocuments.ToModel(content);
            return Result<TomlTable>.Success(root);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to read TOML file: {FilePath}", fileFullPath);
            return Result<TomlTable>.Failure("TML0002", ("path", fileFullPath), ("error", ex.Message));
        }
    }
}
