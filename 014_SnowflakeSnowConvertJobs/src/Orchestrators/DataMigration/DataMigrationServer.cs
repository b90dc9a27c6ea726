/*
 * Exposes the data migration orchestrator through the shared job server base, under the
 * "dataMigration" prefix.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration;

[ExcludeFromCodeCoverage]
public class DataMigrationServer(IDataMigrationOrchestrator dataMigrationOrchestrator)
    : JobServerBase<DataMigrationOptions, DataMigrationResult, DataMigrationStateData>(dataMigrationOrchestrator)
{
    public override string Prefix => "dataMigration";
}
