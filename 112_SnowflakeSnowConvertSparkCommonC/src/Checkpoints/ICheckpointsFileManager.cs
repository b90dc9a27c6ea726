using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;

/// <summary>
/// Defines the contract for managing checkpoints files.
/// </summary>
public interface ICheckpointsFileManager : ICheckpointsSettings, IDisposable
{
    /// <summary>
    /// Gets the output file path.
    /// </summary>
    public string OutputFilePath { get; }

    /// <summary>
    /// Gets the file system.
    /// </summary>
    public IFileSystem FileSystem { get; }

    /// <summary>
    /// Initializes the checkpoint generation.
    /// </summary>
    /// <param name="outputFilePath">The file path to the output file.</param>
    /// <param name="checkpointsWritingSettings">The checkpoint writing settings.</param>
    /// <param name="logger">The logger instance.</param>
    /// <param name="fileSystem">The file system instance.</param>
    public void Initialize(
        string outputFilePath,
        ICheckpointsWritingSettings checkpointsWritingSettings,
        ILogger logger = null,
        IFileSystem fileSystem = null);

    /// <summary>
    /// Adds a checkpoint to the file.
    /// </summary>
    /// <param name="entryPoint">The entry point file name.</param>
    /// <param name="dataFramesInventoryRow">The data frames inventory row.</param>
    /// <param name="checkpointName">The name of the checkpoint to write.</param>
    public void AddCheckpoint(string entryPoint, DataFramesInventoryRow dataFramesInventoryRow, string checkpointName);

    /// <summary>
    /// Flushes the checkpoints to the file.
    /// </summary>
    public void Flush();
}
