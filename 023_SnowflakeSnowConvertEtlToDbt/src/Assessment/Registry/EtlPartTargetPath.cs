// Written from its callers (no file of the first commit holds it): the SSIS, PowerCenter and DataStage code unit
// builders turn the target path a runner recorded for one executable (relative to its package's target folder)
// into the part's registry path. Only the member they call.
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

internal static class EtlPartTargetPath
{
    /// <summary>
    /// The recorded path under the package's target folder, in registry form ("out/Load/" and "Load_DF/" give
    /// "out/Load/Load_DF/"); without a folder, the recorded path alone.
    /// </summary>
    internal static string FromRecordedPath(string? packageTargetFolder, string recordedPath) =>
        string.IsNullOrEmpty(recordedPath) || string.IsNullOrEmpty(packageTargetFolder)
            ? RegistryPath.Normalize(recordedPath ?? string.Empty)
            : RegistryPath.Combine(packageTargetFolder, recordedPath);
}
