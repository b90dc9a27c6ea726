using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration;

/// <summary>
/// Migrates table data from a source database to Snowflake in this process.
/// </summary>
public interface IDataMigrationOrchestrator
    : IJobOrchestrator<DataMigrationOptions, DataMigrationResult, DataMigrationStateData>
{
}
