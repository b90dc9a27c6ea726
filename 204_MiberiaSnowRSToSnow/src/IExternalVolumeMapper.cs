namespace Miberia.Snow.RSToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Miberia.Snow.Assessment;

/// <summary>
/// Maps S3 locations to Snowflake EXTERNAL VOLUME names.
/// </summary>
public interface IExternalVolumeMapper
{
    /// <summary>
    /// Resolves an S3 location to a Snowflake external volume name.
    /// </summary>
    string ResolveVolume(string s3Location);

    /// <summary>
    /// Returns the path_layout value for Snowflake.
    /// </summary>
    string GetPathLayout();
}

/// <summary>
/// Reads volume mapping from (in priority order):
/// 1. volume_map.json in the input directory
/// 2. SNOWCONVERT_VOLUME_MAP environment variable (path to JSON file)
///
/// If neither is found, all S3 locations resolve to the default volume "my_external_volume".
///
/// JSON format:
/// {
///   "default_path_layout": "year=%Y/month=%m/day=%d/",
///   "volumes": {
///     "s3://bucket/path/": "snowflake_volume_name"
///   }
/// }
/// </summary>
[Export(typeof(IExternalVolumeMapper))]
public class ExternalVolumeMapper : IExternalVolumeMapper
{
    private const string EnvVarName = "SNOWCONVERT_VOLUME_MAP";
    private const string ConfigFileName = "volume_map.json";
    private const string DefaultVolumeName = "my_external_volume";

    private readonly IMigrationDataService migrationDataService;
    private VolumeMapConfig? config;

    [ImportingConstructor]
    public ExternalVolumeMapper(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// The configuration is loaded lazily on first use and cached; if the input path changes later,
    /// the mapping is not reloaded.
    /// </summary>
    private VolumeMapConfig Config => config ??= LoadConfig(migrationDataService.InputPath);

    /// <summary>
    /// Resolves an S3 location to a Snowflake external volume name.
    /// Prefix priority: input directory volume_map.json > env var > default fallback.
    /// Matching is longest-prefix-wins.
    /// </summary>
    public string ResolveVolume(string s3Location)
    {
        VolumeMapConfig cfg = Config;

        // An empty location or an empty mapping always resolves to the default volume.
        if (string.IsNullOrEmpty(s3Location) || cfg.Volumes is null || cfg.Volumes.Count == 0)
        {
            return DefaultVolumeName;
        }

        // Longest prefix match wins
        string? bestKey = null;
        string? bestVolume = null;

        foreach (KeyValuePair<string, string> entry in cfg.Volumes)
        {
            string normalizedKey = entry.Key.TrimEnd('/');
            if (s3Location.StartsWith(normalizedKey, StringComparison.OrdinalIgnoreCase)
                && (s3Location.Length == normalizedKey.Length || s3Location[normalizedKey.Length] == '/'))
            {
                // When two keys of equal length both match, the first one enumerated wins.
                if (bestKey is null || normalizedKey.Length > bestKey.Length)
                {
                    bestKey = normalizedKey;
                    bestVolume = entry.Value;
                }
            }
        }

        return bestVolume ?? DefaultVolumeName;
    }

    public string GetPathLayout()
    {
        VolumeMapConfig cfg = Config;
        // This may be null when the configuration omits default_path_layout or when no
        // configuration was found.
        return cfg.DefaultPathLayout;
    }

    private static VolumeMapConfig LoadConfig(string? inputDirectory)
    {
        if (!string.IsNullOrEmpty(inputDirectory))
        {
            string volumeMapPathInInput = Path.Combine(inputDirectory, ConfigFileName);
            // A file in the input directory that is present but cannot be read or parsed falls
            // through to the environment variable.
            VolumeMapConfig? fromFile = TryLoadFromFile(volumeMapPathInInput);
            if (fromFile is not null)
            {
                return fromFile;
            }
        }

        string? envValue = Environment.GetEnvironmentVariable(EnvVarName);
        if (!string.IsNullOrEmpty(envValue))
        {
            VolumeMapConfig? fromEnv = TryLoadFromFile(envValue);
            if (fromEnv is not null)
            {
                return fromEnv;
            }
        }

        // Default: no mapping (all locations → default volume name)
        return new VolumeMapConfig();
    }

    private static VolumeMapConfig? TryLoadFromFile(string filePath)
    {
        if (string.IsNullOrEmpty(filePath)) return null;

        if (!File.Exists(filePath)) return null;

        try
        {
            string json = File.ReadAllText(filePath);
            JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = true };
            // This can return null for JSON "null", which lets the caller fall back to the next
            // source.
            return JsonSerializer.Deserialize<VolumeMapConfig>(json, options);
        }
        catch (JsonException ex)
        {
            Trace.TraceWarning($"[SnowConvert] Failed to parse volume_map.json at '{filePath}': {ex.Message}. Using default volume.");
            return null;
        }
        catch (IOException ex)
        {
            Trace.TraceWarning($"[SnowConvert] Failed to read volume_map.json at '{filePath}': {ex.Message}. Using default volume.");
            return null;
        }
    }

    private sealed class VolumeMapConfig
    {
        [JsonPropertyName("default_path_layout")]
        public string? DefaultPathLayout { get; set; }

        [JsonPropertyName("volumes")]
        public Dictionary<string, string> Volumes { get; set; } = [];
    }
}
