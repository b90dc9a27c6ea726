/*
 * Reports per-table data migration progress as JSON lines on standard output, tagged with a
 * message code separate from the pre-migration one.
 */
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.IO;

namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public class TableDataMigrationProgressReporter(IStandardInputOutputService standardInputOutputService)
    : JsonStandardOutputProgressReporter<TableDataMigrationProgressDto>(standardInputOutputService)
{
    protected override string MessageCode => "TableDataMigrationProgress";
}
