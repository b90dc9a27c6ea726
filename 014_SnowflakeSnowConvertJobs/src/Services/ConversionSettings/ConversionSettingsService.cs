using System;
using System.Collections.Generic;
using System.IO;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Services.Configuration;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionSettings;

/// <summary>
/// Service for managing conversion settings schemas.
/// Loads and provides JSON settings schema files for different source dialects.
/// </summary>
public class ConversionSettingsService
{
    private readonly string? _settingsSchemasDirectory;
    private readonly AppConfigurationService _appConfigurationService;
    private readonly ILogger<ConversionSettingsService> _logger;
    /// <summary>
    /// Plain Dictionary with no locking, so concurrent calls are not synchronized. Keyed by
    /// normalized dialect, so "oracle" and "Oracle" share one entry.
    /// </summary>
    private readonly Dictionary<string, SettingsSchema> _settingsSchemasCache = new();

    /// <summary>
    /// Gets all supported dialect identifiers.
    /// </summary>
    /// <returns>List of dialect identifiers like "SqlServer", "Oracle", etc.</returns>
    public static List<string> GetSupportedDialects() => SourceDialectExtensions.AllDialects;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConversionSettingsService"/> class.
    /// </summary>
    /// <param name="logger">Logger instance.</param>
    /// <param name="appConfigurationService">Service for application configuration.</param>
    /// <param name="settingsSchemasDirectory">Custom settings schemas directory. If null, will search for default location.</param>
    public ConversionSettingsService(
        ILogger<ConversionSettingsService> logger,
        AppConfigurationService appConfigurationService,
        string? settingsSchemasDirectory = null)
    {
        _logger = logger;
        _appConfigurationService = appConfigurationService;
        // The directory is resolved once at construction; schema folders created later are never
        // found.
        _settingsSchemasDirectory = settingsSchemasDirectory ?? FindDefaultSchemasDirectory();
    }

    /// <summary>
    /// Gets the settings schema for the specified source dialect.
    /// </summary>
    /// <param name="sourceDialect">The source dialect identifier (case-insensitive, e.g., "Oracle", "SqlServer").</param>
    /// <returns>The settings schema containing all available settings for the dialect, or null if not found or on error.</returns>
    public SettingsSchema? GetSettingsSchema(string sourceDialect)
    {
        try
        {
            // Normalization happens before the cache lookup, so different spellings of a dialect
            // reach the same cached schema.
            var normalizedDialect = NormalizeSourceDialect(sourceDialect);
            if (normalizedDialect == null)
            {
                _logger.LogWarning("Unsupported source dialect: {SourceDialect}", sourceDialect);
                return null;
            }

            // Check cache first
            if (_settingsSchemasCache.TryGetValue(normalizedDialect, out var cached))
            {
                _logger.LogDebug("Schema found in cache for: {NormalizedDialect}", normalizedDialect);
                return cached;
            }

            // Find the schema file
            var schemaPath = FindSchemaPath(normalizedDialect);
            if (schemaPath == null)
            {
                _logger.LogWarning("Settings schema file not found for dialect: {SourceDialect} (normalized: {NormalizedDialect})", 
                    sourceDialect, normalizedDialect);
                return null;
            }

            _logger.LogDebug("Loading schema from: {SchemaPath}", schemaPath);

            // Load and parse the schema
            var jsonContent = File.ReadAllText(schemaPath);
            _logger.LogDebug("Schema file size: {Size} bytes", jsonContent.Length);
            
            // A file holding JSON null gives a null schema, which is not cached and is re-read on
            // every call.
            var schema = JsonConvert.DeserializeObject<SettingsSchema>(jsonContent);

            if (schema != null)
            {
                // Cache the schema
                _settingsSchemasCache[normalizedDialect] = schema;
                _logger.LogInformation("Successfully loaded schema for {SourceDialect} ({Count} settings)", 
                    sourceDialect, schema.Count);
            }
            else
            {
                _logger.LogWarning("JSON deserialization returned null for {SourceDialect}", sourceDialect);
            }

            // The cached instance is returned by reference, so a caller that changes it changes
            // what every later call gets.
            return schema;
        }
        catch (System.Exception ex)
        {
            // Read, parse and normalization errors are all logged and returned as null, never
            // thrown.
            _logger.LogError(ex, "Failed to load settings schema for {SourceDialect}", sourceDialect);
            return null;
        }
    }

    /// <summary>
    /// Normalizes a source dialect string to its canonical form.
    /// This method handles various input formats and aliases.
    /// </summary>
    /// <param name="dialect">The source dialect string (case-insensitive).</param>
    /// <returns>The canonical enum value name (e.g., "Oracle", "SqlServer"), or null if unsupported.</returns>
    private string? NormalizeSourceDialect(string dialect) => 
        SourceDialectExtensions.ParseDialect(dialect)?.ToString();

    /// <summary>
    /// Finds the path to the settings schema JSON file for the given normalized dialect.
    /// </summary>
    /// <param name="normalizedDialect">The normalized dialect name (e.g., "Oracle").</param>
    /// <returns>The full path to the schema JSON file, or null if not found.</returns>
    private string? FindSchemaPath(string normalizedDialect)
    {
        if (_settingsSchemasDirectory == null)
        {
            return null;
        }

        // The file name is the normalized enum name, for example "Oracle.json".
        var schemaPath = Path.Combine(_settingsSchemasDirectory, $"{normalizedDialect}.json");
        return File.Exists(schemaPath) ? schemaPath : null;
    }

    /// <summary>
    /// Finds the default settings schemas directory by probing the configured
    /// relative paths against the application's base directory.
    /// </summary>
    private string? FindDefaultSchemasDirectory()
    {
        var baseDirectory = AppContext.BaseDirectory;
        var searchedPaths = _appConfigurationService.GetDefaultSettingsSchemaPaths();

        // Paths are tried in configured order and the first one that exists wins, even if it holds
        // no JSON files.
        foreach (var relativePath in searchedPaths)
        {
            var candidatePath = Path.GetFullPath(Path.Combine(baseDirectory, relativePath));
            if (Directory.Exists(candidatePath))
            {
                // fileCount is logged only; a directory with zero files is still chosen.
                var fileCount = Directory.GetFiles(candidatePath, "*.json").Length;
                _logger.LogInformation("Found settings schemas at: {ResolvedPath} ({FileCount} files)", 
                    candidatePath, fileCount);
                return candidatePath;
            }
        }

        _logger.LogWarning("Settings schemas directory not found. Searched base directory: {BaseDir}, Searched relative paths: {RelativePaths}", 
            baseDirectory, string.Join(", ", searchedPaths));
        return null;
    }
}
