using System.Collections;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;
/// <summary>
/// Defines a contract for generating checkpoints files.
/// </summary>
public interface ICheckpointsFilesGenerator : ICheckpointsSettings, IDisposable
{
    /// <summary>
    /// Gets all the UpdateCheckpointsFileManagers.
    /// </summary>
    public ICollection<ICheckpointsFileManager> FileManagers { get; }

    /// <summary>
    /// Adds a file manager. A file manager is either in charge of generating the checkpoints of an output file, or of updating the checkpoints.
    /// </summary>
    /// <param name="outputFilePath">The file path to the output file.</param>
    /// <typeparam name="TFileManager">The file manager type.</typeparam>
    public void AddFileManager<TFileManager>(string outputFilePath)
        where TFileManager : ICheckpointsFileManager, new();

    /// <summary>
    /// Generates files from a dataframe inventory.
    /// </summary>
    /// <param name="dataFramesInventory">The inventory.</param>
    public void GenerateFiles(IEnumerable<DataFramesInventoryRow> dataFramesInventory);
}
