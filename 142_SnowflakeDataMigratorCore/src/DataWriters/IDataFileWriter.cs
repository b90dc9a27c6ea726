using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.DataWriters;

/// <summary>
/// Writes extracted rows of a table to a local data file.
/// </summary>
public interface IDataFileWriter
{
    /// <summary>
    /// Returns the path of the written file.
    /// </summary>
    Task<string> CreateDataFileAsync(List<Dictionary<string, object>> tableRows, TableMetadata tableMetadata, long? batchId = null);
}
