/*
 * Reports pre-migration task progress as JSON lines on standard output, tagged with its own
 * message code.
 */
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.IO;

namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public class PreMigrationTasksProgressReporter(IStandardInputOutputService standardInputOutputService)
    : JsonStandardOutputProgressReporter<PreMigrationTaskProgressDto>(standardInputOutputService)
{
    protected override string MessageCode => "PreMigrationTaskProgress";
}
