namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The usage codes <see cref="InputFileState.FileUsageType"/> holds: the file connection usages of a package
/// (existing file, create file, existing folder, create folder) and, past them, the two the miner records for a file
/// a data-flow stream reads or writes.
/// </summary>
internal static class InputFileUsageType
{
    internal const int ExistingFile = 0;
    internal const int CreateFile = InputFileState.FileUsageCreateFile;
    internal const int ExistingFolder = 2;
    internal const int CreateFolder = InputFileState.FileUsageCreateFolder;
    internal const int StreamSourceInput = 4;
    internal const int StreamDestinationInput = 5;
}
