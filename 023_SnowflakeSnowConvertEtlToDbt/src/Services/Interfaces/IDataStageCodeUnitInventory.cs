namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service for tracking DataStage code units that are references to other jobs.
/// Code units are jobs without a folder context (ProjectFolderName is null).
/// </summary>
public interface IDataStageCodeUnitInventory
{
    /// <summary>
    /// Registers or updates a DataStage job in the inventory.
    /// </summary>
    void RegisterJob(DataStageJobMetadata job);

    /// <summary>
    /// Gets all registered jobs keyed by the target path (RelativeFilePath).
    /// </summary>
    IReadOnlyDictionary<string, DataStageJobMetadata> GetAllJobs();
}
