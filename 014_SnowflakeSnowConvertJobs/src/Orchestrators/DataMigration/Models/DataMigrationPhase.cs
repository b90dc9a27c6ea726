/*
 * Phases of a data migration run, from Initializing through to Completed and Failed.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

public enum DataMigrationPhase
{
    Initializing,
    Discovery,
    SchemaCreation,
    DataTransfer,
    Validation,
    Finalization,
    Completed,
    Failed
}
