using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Detects whether a venv carries the marker file written for a provisioned environment.
/// </summary>
internal static class ProvisionedVenvMarker
{
    /// <summary>
    /// Only the file's presence is checked; its content is never read.
    /// </summary>
    internal const string FileName = ".scai-provisioned-env";

    internal static bool IsPresent(IFileSystemService fileSystem, string venvPath)
        => fileSystem.FileExists(Path.Combine(venvPath, FileName));
}
