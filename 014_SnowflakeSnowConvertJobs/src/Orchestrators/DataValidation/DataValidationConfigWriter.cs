/*
 * Builds a DataValidationConfig from a job's options, turns it into YAML with a default YamlDotNet
 * serializer and writes it into the output directory under a fixed file name. Callers get back the
 * path. File, path and YAML errors are logged and come back as null rather than thrown, so a
 * caller must check for null.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation;

/// <summary>
/// Writes the validation configuration file (YAML) of a job from its options, into the job's output
/// directory.
/// </summary>
public class DataValidationConfigWriter(ILogger<DataValidationConfigWriter> logger)
{
    internal const string ConfigFileName = "data_validation_config.yaml";

    private static readonly ISerializer Serializer = new SerializerBuilder().Build();

    /// <summary>
    /// Returns the path of the written file, or null when it could not be written.
    /// </summary>
    public virtual async Task<string?> WriteConfigFile(DataValidationOptions options)
    {
        try
        {
            var config = new DataValidationConfig
            {
                SourcePlatform = options.SourcePlatform,
                OutputDirectoryPath = options.OutputPath,
                MaxThreads = options.MaxThreads,
                Tables = options.Tables.ToArray(),
                DatabaseMappings = options.DatabaseMappings,
                SchemaMappings = options.SchemaMappings,
                ValidationConfiguration = options.ValidationConfiguration,
                ComparisonConfiguration = options.ComparisonConfiguration,
            };

            // This does nothing if the directory already exists. It is needed so that writing the
            // file does not fail on a fresh output path.
            Directory.CreateDirectory(options.OutputPath);
            var path = Path.Combine(options.OutputPath, ConfigFileName);
            // An existing file with the same name in this directory is overwritten.
            await File.WriteAllTextAsync(path, Serializer.Serialize(config));
            return path;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or YamlDotNet.Core.YamlException)
        {
            // Only the four exception types in the filter reach this point; any other exception
            // goes on to the caller.
            logger.LogError(ex, "Could not write the data validation configuration to {OutputPath}", options.OutputPath);
            return null;
        }
    }
}
