using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Reads and writes the Power BI JSON artifacts (extraction artifact, enrichment result,
/// manifest): camelCase names, enums as text, indented. A write goes to a temp file beside the
/// target and then replaces it, so a reader never sees half a file.
/// </summary>
internal static class PowerBiArtifactWriter
{
    public static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) },
    };

    public static void Write<T>(IFileSystemService fileSystem, string path, T artifact)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory) && !fileSystem.DirectoryExists(directory))
        {
            fileSystem.CreateDirectory(directory);
        }

        var tmpPath = Path.Combine(
            string.IsNullOrEmpty(directory) ? "." : directory,
            $".{Path.GetFileName(path)}.{Guid.NewGuid():N}.tmp");
        try
        {
            fileSystem.WriteAllText(tmpPath, JsonSerializer.Serialize(artifact, JsonOptions));
            fileSystem.MoveFile(tmpPath, path, overwrite: true);
        }
        catch
        {
            if (fileSystem.FileExists(tmpPath))
            {
                fileSystem.DeleteFile(tmpPath);
            }
            throw;
        }
    }
}
