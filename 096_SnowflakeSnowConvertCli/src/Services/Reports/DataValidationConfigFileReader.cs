/*
 * Loads a data validation YAML config and reduces it to a DataValidationConfigData summary.
 * ReadConfig checks, in order, that the file exists, has a .yaml or .yml extension, and sets
 * output_directory_path. Each failed check returns a distinct failure code instead of throwing.
 * Any exception during reading or mapping is caught and returned as a failure carrying the
 * exception message.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using DataValidationConfig = Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config.DataValidationConfig;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Reads and parses data validation configuration YAML files.
/// </summary>
public class DataValidationConfigFileReader : IDataValidationConfigFileReader
{
    private readonly ILogger<DataValidationConfigFileReader> _logger;
    private readonly IDeserializer _yamlDeserializer;

    /// <summary>
    /// Initializes a new instance of the <see cref="DataValidationConfigFileReader"/> class.
    /// </summary>
    public DataValidationConfigFileReader(ILogger<DataValidationConfigFileReader>? logger = null)
    {
        _logger = logger;
        // Underscored naming maps keys such as output_directory_path onto OutputDirectoryPath, and
        // unknown keys are ignored rather than failing the parse.
        _yamlDeserializer = new DeserializerBuilder()
            .WithNamingConvention(UnderscoredNamingConvention.Instance)
            .IgnoreUnmatchedProperties()
            .Build();
    }

    /// <inheritdoc />
    public Result<DataValidationConfigData> ReadConfig(string configFilePath)
    {
        // Existence is checked before extension, so a missing "config.txt" reports DVL0002, not
        // DVL0003.
        if (!File.Exists(configFilePath))
        {
            _logger?.LogWarning("Config file not found: {ConfigFilePath}", configFilePath);
            return Result<DataValidationConfigData>.Failure("DVL0002", ("path", configFilePath));
        }

        // The extension is lowercased first, so "CONFIG.YML" is accepted.
        var extension = Path.GetExtension(configFilePath).ToLowerInvariant();
        if (extension != ".yaml" && extension != ".yml")
        {
            _logger?.LogWarning("Config file has invalid extension: {ConfigFilePath}", configFilePath);
            return Result<DataValidationConfigData>.Failure("DVL0003", ("path", configFilePath));
        }

        try
        {
            _logger?.LogDebug("Reading data validation config file: {ConfigFilePath}", configFilePath);

            var yamlContent = File.ReadAllText(configFilePath);
            var config = _yamlDeserializer.Deserialize<DataValidationConfig>(yamlContent);

            // An empty or whitespace-only value counts as missing.
            if (string.IsNullOrWhiteSpace(config.OutputDirectoryPath))
            {
                _logger?.LogWarning("Config file is missing output_directory_path: {ConfigFilePath}", configFilePath);
                return Result<DataValidationConfigData>.Failure("DVL0004", ("path", configFilePath));
            }

            var result = new DataValidationConfigData
            {
                OutputDirectoryPath = config.OutputDirectoryPath,
                SourcePlatform = config.SourcePlatform,
                TargetPlatform = config.TargetPlatform,
                MaxThreads = config.MaxThreads,
                DatabaseMappings = config.DatabaseMappings ?? new Dictionary<string, string>(),
                SchemaMappings = config.SchemaMappings ?? new Dictionary<string, string>(),
                TableCount = config.Tables?.Length ?? 0
            };

            _logger?.LogDebug(
                "Successfully parsed config file. OutputPath: {OutputPath}, Tables: {TableCount}",
                result.OutputDirectoryPath,
                result.TableCount);

            return Result<DataValidationConfigData>.Success(result);
        }
        catch (Exception ex)
        {
            // YAML syntax errors, read failures and mapping errors all end up here as DVL0005.
            _logger?.LogError(ex, "Failed to parse config file: {ConfigFilePath}", configFilePath);
            return Result<DataValidationConfigData>.Failure("DVL0005", ("path", configFilePath), ("error", ex.Message));
        }
    }
}
