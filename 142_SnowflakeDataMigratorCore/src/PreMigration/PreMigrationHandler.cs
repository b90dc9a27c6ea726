/*
 * Base class for pre-migration checks. A subclass does its work in RunAsync and reports the
 * outcome by calling UpdateStatus, and the service reads that status afterward instead of relying
 * on exceptions.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using System.Text.Json;

namespace Snowflake.DataMigrator.Core.PreMigration;

public abstract class PreMigrationHandler : IPreMigrationHandler
{
    protected PreMigrationHandler(string name)
    {
        this.Name = name ?? throw new ArgumentNullException(nameof(name));
        this.Status = PreMigrationHandlerStatus.NotStarted;
    }

    public string Name { get; init; }
    public string? Error { get; private set; }
    public PreMigrationHandlerStatus Status { get; private set; }

    /// <summary>
    /// Status and error are replaced together, so a call without an error clears any earlier
    /// message.
    /// </summary>
    protected void UpdateStatus(PreMigrationHandlerStatus newStatus, string? error = null)
    {
        Status = newStatus;
        Error = error;
    }

    public abstract Task RunAsync();
}
