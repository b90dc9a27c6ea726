using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

/// <summary>
/// State data specific to the data migration orchestrator.
/// Implements ICloneable for proper state management and cloning.
/// Common job status fields (IsFinished, Status, Message) are in JobState.
/// </summary>
public class DataMigrationStateData : ICloneable<DataMigrationStateData>
{
    /// <summary>
    /// Defaults to the creation time; reporters overwrite it with the time of each update.
    /// </summary>
    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    [JsonProperty("currentTable")]
    public string? CurrentTable { get; set; }

    [JsonProperty("totalTables")]
    public int TotalTables { get; set; }

    [JsonProperty("processedTables")]
    public int ProcessedTables { get; set; }
    
    [JsonProperty("failedTables")]
    public int FailedTables { get; set; }

    [JsonProperty("preMigrationStatus")]
    public string? PreMigrationStatus { get; set; }
    
    [JsonProperty("totalRows")]
    public long TotalRows { get; set; }
    
    [JsonProperty("rowsMigrated")]
    public long RowsMigrated { get; set; }
    
    /// <summary>
    /// Copied into a new list on clone so appending to a clone leaves the original's list
    /// unchanged.
    /// </summary>
    [JsonProperty("errorMessages")]
    public List<string> ErrorMessages { get; set; } = [];

    [JsonProperty("phase")]
    public DataMigrationPhase Phase { get; set; }

    /// <summary>
    /// Creates a deep clone of this state data.
    /// </summary>
    public DataMigrationStateData Clone()
    {
        // Every field is copied here; a property added to this class must be added to the clone
        // too, or clones will silently reset it to its default.
        return new DataMigrationStateData
        {
            Timestamp = Timestamp,
            CurrentTable = CurrentTable,
            TotalTables = TotalTables,
            ProcessedTables = ProcessedTables,
            TotalRows = TotalRows,
            RowsMigrated = RowsMigrated,
            FailedTables = FailedTables,
            PreMigrationStatus = PreMigrationStatus,
            Phase = Phase,
            ErrorMessages = [.. ErrorMessages]
        };
    }
}
