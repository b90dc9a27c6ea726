/*
 * Combines worker execution parameters and custom flags into one settings object for tasks. Path
 * properties are read on each access from the execution parameters and fall back to empty strings
 * when those are null. The boolean and timeout flags are copied once in the constructor, from a
 * new CustomExecutionParams when none is given. SmaSettings and TechnicalDiscovery are
 * deserialized from JSON strings in AdditionalParameters. Each falls back to defaults when missing
 * or unreadable, with a warning logged on a parse failure.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;
using SparkCommon.Contracts.Tasks;
using Miberia.Common.Contracts.CodeProcessor;
using Contracts.Settings;
using Contracts.Settings.TechnicalDiscovery;
using System;
using System.Text.Json;
using Microsoft.Extensions.Logging;

public class TaskParameters : ITaskParams, IExecutionParams, ICustomExecutionParams
{
    private readonly WorkerExecutionParameters executionParameters;

    public TaskParameters(
        WorkerExecutionParameters executionParameters,
        ICustomExecutionParams customExecutionParams,
        ILogger logger = null
    )
    {
        // A null argument yields the default flag values of a new CustomExecutionParams.
        customExecutionParams ??= new CustomExecutionParams();
        this.executionParameters = executionParameters;
        // Falls back to ExecutionMode.Default when no execution parameters exist.
        ExecutionModeValue = this.executionParameters?.ExecutionMode ?? ExecutionMode.Default;
        EnableDebugLogging = customExecutionParams.EnableDebugLogging;
        DisableConversion = customExecutionParams.DisableConversion;
        UseShortFileIds = customExecutionParams.UseShortFileIds;
        EnableNormalizeIndentation = customExecutionParams.EnableNormalizeIndentation;
        PySymbolTableTimeout = customExecutionParams.PySymbolTableTimeout;
        SclSymbolTableTimeout = customExecutionParams.SclSymbolTableTimeout;
        SclParserTimeout = customExecutionParams.SclParserTimeout;
        EnableIgnoredDirectories = customExecutionParams.EnableIgnoredDirectories;
        EnableLogOnlyOnError = customExecutionParams.EnableLogOnlyOnError;
        Parallelize = customExecutionParams.Parallelize;
        // Both builders handle null executionParameters by returning defaults.
        SmaSettings = BuildSmaSettings(executionParameters, logger);
        TechnicalDiscoveryInformation = BuildTechnicalDiscoveryInformation(executionParameters, logger);
    }

    public string RootInputPath => executionParameters?.InputPath ?? string.Empty;

    /// <summary>
    /// InputPath is the same value as RootInputPath.
    /// </summary>
    public string InputPath => RootInputPath;

    /// <summary>
    /// Empty is returned when executionParameters is null or the value stored under "Root" is null.
    /// </summary>
    public string RootOutputPath => executionParameters?.AdditionalParameters["Root"] ?? string.Empty;

    public string OutputPath => executionParameters?.OutputPath ?? string.Empty;

    public string LogsPath => executionParameters?.LogsPath ?? string.Empty;

    public string ReportsPath => executionParameters?.ReportsPath ?? string.Empty;

    /// <summary>
    /// The only settable flag, so it can change after construction, unlike the init-only ones
    /// below.
    /// </summary>
    public ExecutionMode ExecutionModeValue { get; set; }

    public bool EnableDebugLogging { get; init; }

    public bool DisableConversion { get; init; }

    public bool UseShortFileIds { get; init; }

    public bool EnableNormalizeIndentation { get; init; }

    public double PySymbolTableTimeout { get; init; }

    public double SclSymbolTableTimeout { get; init; }

    public double SclParserTimeout { get; init; }

    public bool EnableIgnoredDirectories { get; init; }

    public bool EnableLogOnlyOnError { get; init; }

    public bool Parallelize { get; init; }

    public ISmaSettings SmaSettings { get; init; }

    public ITechnicalDiscoveryInformation TechnicalDiscoveryInformation { get; init; }

    private static SmaSettings BuildSmaSettings(
        WorkerExecutionParameters executionParameters,
        ILogger logger = null
    )
    {
        if (executionParameters is null)
        {
            return new SmaSettings();
        }

        var jsonParams = executionParameters.AdditionalParameters;

        SmaSettings settings;
        if (jsonParams.TryGetValue("SmaSettings", out var json))
        {
            try
            {
                // A JSON literal null deserializes to null and is replaced by defaults. Malformed
                // JSON throws and is caught below.
                settings = JsonSerializer.Deserialize<SmaSettings>(json) ?? new();
            }
            catch (Exception ex)
            {
                logger?.LogWarning("SMA settings could not be deserialized: {errorMessage}", ex.Message);
                settings = new SmaSettings();
            }
        }
        else
        {
            settings = new SmaSettings();
        }

        // Check for the alternative `DisableCheckpointsJsonFileGeneration` parameter
        if (jsonParams.TryGetValue("DisableCheckpointsJsonFileGeneration", out var disableCheckpoints))
        {
            var isValidBoolean = bool.TryParse(disableCheckpoints, out var disableCheckpointsBool);
            settings.CheckpointsFeature.IsActive = isValidBoolean && !disableCheckpointsBool;
        }

        return settings;
    }
	
	private ITechnicalDiscoveryInformation BuildTechnicalDiscoveryInformation(
        WorkerExecutionParameters executionParams,
        ILogger logger = null
    )
    {
        ITechnicalDiscoveryInformation technicalDiscoveryInformationDefaults =
            new TechnicalDiscoveryInformation();

        // Both a non-null execution parameters object and the key are required. Otherwise defaults
        // are returned.
        if (
            executionParams is not null
            && executionParams.AdditionalParameters.TryGetValue("TechnicalDiscovery", out var technicalDiscoveryJson)
        )
        {
            var technicalDiscovery = GetTechnicalDiscoveryDeserializedJson(technicalDiscoveryJson, logger);
            // A null result means failed or null JSON, so the defaults are returned instead.
            if (technicalDiscovery is not null)
            {
                return technicalDiscovery;
            }
        }

        return technicalDiscoveryInformationDefaults;
    }

    private ITechnicalDiscoveryInformation GetTechnicalDiscoveryDeserializedJson(
        string json,
        ILogger logger = null
    )
    {
        try
        {
            // Returns null for a JSON null literal. A parse exception also ends in null after a
            // warning.
            return JsonSerializer.Deserialize<TechnicalDiscoveryInformation>(json);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(
                "Technical Discovery information could not be deserialized: {errorMessage}",
                ex.Message
            );
            return null;
        }
    }
}
