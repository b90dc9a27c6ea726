/*
 * Immutable positional records that bundle the result values of the data commands (paths, counts,
 * filters, identities and lists), one record per result shape; they hold data only, with no
 * methods of their own.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// The trailing parameters have defaults, so callers can omit them and get false, null, false and
/// 0.
/// </summary>
public sealed record CloudGenerateValidationConfigJsonResult(
    string OutputPath,
    int TableCount,
    string SourcePlatform,
    string Affinity,
    bool IsTemplate = false,
    string SourceConnection = null,
    bool IsSource = false,
    int ViewCount = 0
);

/// <summary>
/// Identity and AffinityFilter default to null, and both flags default to false.
/// </summary>
public sealed record CloudListWorkflowsJsonResult(
    string StatusFilter,
    int Limit,
    IReadOnlyList<WorkflowListItem> Workflows,
    DataConnectionIdentity Identity = null,
    string AffinityFilter = null,
    bool AffinityFromConfig = false,
    bool Truncated = false
);

public sealed record CloudListWorkersJsonResult(
    DataConnectionIdentity Identity,
    IReadOnlyList<LocalProcessInfo> LocalWorkers,
    IReadOnlyList<DeployedSpcsService> SpcsWorkers
);

public sealed record CloudMigrateSchemaJsonResult(
    string Status,
    DataConnectionIdentity Identity = null
);

/// <summary>
/// The three counts are passed in separately, and nothing here checks them against the entries in
/// Checks.
/// </summary>
public sealed record DataDiagnosticsJsonResult(
    DataDiagnosticsSessionJson Session,
    IReadOnlyList<DataDiagnosticsCheckJson> Checks,
    int PassCount,
    int FailCount,
    int WarningCount);
