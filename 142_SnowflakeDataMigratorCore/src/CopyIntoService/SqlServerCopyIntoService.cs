using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// Loads the Parquet files the SQL Server extraction uploaded with PUT to the user stage
/// (<c>@~/stage path/</c>), matching file columns to table columns by name.
/// </summary>
public class SqlServerCopyIntoService(
    [FromKeyedServices("snowflake")] IDbExecutor snowflakeDbExecutor,
    ILogger<SqlServerCopyIntoService> logger)
    : CopyIntoServiceBase(snowflakeDbExecutor, logger)
{
    protected override string GetStageLocation(CopyIntoSettings settings)
        => QuoteStageLocation($"@~/{settings.StagePath.Trim('/')}/");
}
