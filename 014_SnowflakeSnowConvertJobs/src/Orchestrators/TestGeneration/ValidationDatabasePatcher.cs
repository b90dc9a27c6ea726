/*
 * Reads and patches the `validation_database` entry of the validation project's
 * `test_config.yaml`. `ReadValidationDatabase` looks first at the root file and then at the legacy
 * `Tests/` copy, and reports whether a file was found along with the trimmed value.
 * `PatchIfMissing` only ever touches the root file, and writes the database there only when the
 * key is absent or blank. Both methods share `ReadConfig`, which turns any YAML read failure into
 * a `TST0020` error keyed by a display path.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Results;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;

/// <summary>
/// Reads <c>test_config.yaml</c> (with legacy <c>Tests/test_config.yaml</c> fallback) and, when allowed and
/// <c>validation_database</c> is missing, writes the bound database back to the project root file only.
/// </summary>
public class ValidationDatabasePatcher
{
    /// <summary>
    /// The same key is used for both lookup and write-back, so reads and patches always target the
    /// same YAML entry.
    /// </summary>
    private const string ValidationDatabaseKey = "validation_database";

    private readonly IFileSystem _fileSystem;
    private readonly YamlReaderService _reader;
    private readonly YamlWriterService _writer;
    private readonly ILogger<ValidationDatabasePatcher> _logger;

    public ValidationDatabasePatcher(
        IFileSystem fileSystem,
        YamlReaderService reader,
        YamlWriterService writer,
        ILogger<ValidationDatabasePatcher> logger)
    {
        _fileSystem = fileSystem;
        _reader = reader;
        _writer = writer;
        _logger = logger;
    }

    /// <summary>Parsed <c>test_config.yaml</c> snapshot: presence of the file and trimmed <c>validation_database</c> (if any).</summary>
    public sealed record TestConfigRead(bool Exists, string? ValidationDatabase);

    /// <summary>
    /// Reads the current validation-project <c>test_config.yaml</c> (with legacy fallback), reporting whether the
    /// file exists and the trimmed value of <c>validation_database</c> (null when missing or blank).
    /// </summary>
    public virtual Result<TestConfigRead> ReadValidationDatabase(string projectRoot)
    {
        // The root path is checked before the legacy path and the first existing file wins, so a
        // root file shadows the legacy one whenever both exist.
        var sourceRelative = new[]
        {
            ProjectPaths.TestConfigYaml,
            ProjectPaths.LegacyTestConfigYaml
        }.FirstOrDefault(relative => _fileSystem.File.Exists(_fileSystem.Path.Combine(projectRoot, relative)));

        // Finding no config file is reported as success with `Exists` false rather than as a
        // failure, so callers can tell "no file" apart from "unreadable file".
        if (sourceRelative is null)
        {
            return Result<TestConfigRead>.Success(new TestConfigRead(Exists: false, ValidationDatabase: null));
        }

        var configPath = _fileSystem.Path.Combine(projectRoot, sourceRelative);
        var configResult = ReadConfig(configPath, sourceRelative);
        if (!configResult.Ok)
        {
            return Result<TestConfigRead>.Failure(configResult.Error);
        }

        // `TryGetValue` leaves the value null when the key is absent, and non-string YAML scalars
        // go through `ToString`. For example, "  VALDB " becomes "VALDB", while a whitespace-only
        // value becomes null below.
        configResult.Data!.TryGetValue(ValidationDatabaseKey, out var configuredValidationDatabase);
        var current = configuredValidationDatabase?.ToString()?.Trim();

        return Result<TestConfigRead>.Success(new TestConfigRead(
            Exists: true,
            ValidationDatabase: string.IsNullOrWhiteSpace(current) ? null : current));
    }

    /// <summary>
    /// Writes <c>validation_database</c> into validation-project bootstrap config (<c>test_config.yaml</c> at project root).
    /// Skips when already set. Legacy <c>Tests/test_config.yaml</c> rows are left unchanged.
    /// </summary>
    public virtual Result PatchIfMissing(string projectRoot, string? database)
    {
        // A null or blank database is a no-op success and leaves the file untouched.
        if (string.IsNullOrWhiteSpace(database))
        {
            _logger.LogDebug("No validation database available; skipping test_config.yaml patch.");
            return Result.Success();
        }

        // Only the root file is targeted, even if `ReadValidationDatabase` found its value in the
        // legacy file.
        var configPath = _fileSystem.Path.Combine(projectRoot, ProjectPaths.TestConfigYaml);

        // Unlike the read path, a missing root file here is a `TST0007` failure, because there is
        // nowhere to write.
        if (!_fileSystem.File.Exists(configPath))
        {
            _logger.LogWarning("test_config.yaml not found at {Path}; cannot write validation_database.", configPath);
            return Result.Failure(
                "TST0007",
                ("Path", ProjectPaths.TestConfigDisplayPath),
                ("details", $"File not found: {configPath}"));
        }

        var configResult = ReadConfig(configPath, ProjectPaths.TestConfigDisplayPath);
        if (!configResult.Ok)
        {
            return Result.Failure(configResult.Error);
        }

        var config = configResult.Data!;

        // A non-blank existing value is kept as is. An empty or whitespace value counts as missing
        // and gets overwritten.
        if (config.TryGetValue(ValidationDatabaseKey, out var existing) &&
            !string.IsNullOrWhiteSpace(existing?.ToString()))
        {
            _logger.LogDebug("validation_database already set to '{Database}' in {Path}; skipping patch.", existing, configPath);
            return Result.Success();
        }

        // The indexer adds the key or replaces a blank one, and every other entry is written back
        // as it was read.
        config[ValidationDatabaseKey] = database;

        // Write failures are reported as `TST0007` with the writer's message, falling back to
        // fixed text when the writer gives none.
        var writeResult = _writer.Write(config, configPath);
        if (!writeResult.Ok)
        {
            return Result.Failure(
                "TST0007",
                ("Path", ProjectPaths.TestConfigDisplayPath),
                ("details", writeResult.Error?.Message ?? "Failed to write test_config.yaml."));
        }

        _logger.LogInformation("Patched validation_database={Database} into {Path}", database, configPath);
        return Result.Success();
    }

    /// <summary>
    /// The display path goes into the error instead of the absolute `configPath`. A failed read and
    /// a successful read with null data both map to `TST0020`.
    /// </summary>
    private Result<Dictionary<string, object>> ReadConfig(string configPath, string displayPath)
    {
        var configResult = _reader.Read<Dictionary<string, object>>(configPath);
        if (!configResult.Ok || configResult.Data is null)
        {
            return Result<Dictionary<string, object>>.Failure(
                "TST0020",
                ("Path", displayPath),
                ("details", configResult.Error?.Message ?? "Failed to parse test_config.yaml."));
        }

        return Result<Dictionary<string, object>>.Success(configResult.Data);
    }
}
