/*
 * Wraps a DB2 source as an operations context whose only working call is the connection test. That
 * test hands the connection string from the inherited GetConnectionString, plus the cancellation
 * token, to the injected probe. Metadata, data migration, object definitions, deployment and both
 * query overloads throw NotSupportedException built by one helper.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Db2;

/// <summary>
/// Database operations context for an IBM DB2 source, limited to connection and connectivity.
/// </summary>
public sealed class Db2SourceDatabaseOperations : OperationsContext, ISourceDatabaseOperations
{
    private IDb2ConnectionProbe _probe;

    public Db2SourceDatabaseOperations(IDb2ConnectionProbe probe)
    {
        _probe = probe;
    }

    public DbType DatabaseType => DbType.Db2;

    public Task<MaybeError<string>> TestConnectionAsync(CancellationToken ct = default)
    {
        // The connection string is read on each call, and the probe's MaybeError result is
        // returned unchanged.
        return _probe.ProbeAsync(GetConnectionString(), ct);
    }

    /// <summary>
    /// These getters throw whenever they are read, so even checking whether a property is null
    /// fails.
    /// </summary>
    public IMetadataOperations Metadata => throw NotSupported("metadata extraction");
    public IDataMigrationOperations DataMigration => throw NotSupported("data migration operations");
    public IObjectDefinitionOperations ObjectDefinitions => throw NotSupported("object definition extraction");
    public IDeploymentOperations Deployment => throw NotSupported("deployment");

    public Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query)
    {
        throw NotSupported("source queries");
    }

    public Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object> parameters)
    {
        throw NotSupported("source queries");
    }

    /// <summary>
    /// The message embeds the feature name, e.g. "DB2 deployment is not supported; ...".
    /// </summary>
    private static NotSupportedException NotSupported(string what) =>
        new($"DB2 {what} is not supported; only the connection test is available for DB2 sources.");
}
