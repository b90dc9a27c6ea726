using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Fully-resolved source connection the worker uses to reach the source database.
///
/// This is the resolved counterpart of the public <c>sqlserver_source_connection</c> /
/// <c>bigquery_source_connection</c> blocks — credentials already substituted, hostnames
/// already resolved. Consumed by the worker SPCS spec template via Scriban. The
/// query shape (<c>SqlCopyQuery</c> / <c>BigQueryFlattenBeforeCopy</c>) is bucket data
/// computed by the bridge and added to the dict separately — see
/// <see cref="Snowflake.SnowConvert.Jobs.Services.Data.WorkerDataMigrationSummary.SourceParameters"/>.
///
/// <para><b>Connection string construction lives in the databases side</b>, not here.
/// The yaml template calls <c>{{ connection.sqlserver_connection_string }}</c> or
/// <c>{{ connection.bigquery_connection_string }}</c>, which dispatch to the matching
/// partial in the Python tool's templates and call into snowconvert_migration_common's
/// builders. The C# side only describes the connection — it doesn't embed the connection
/// string format itself.</para>
///
/// <para>Fields are filled in by per-source builders on <see cref="WorkerSourceProfile"/>
/// before Scriban rendering. BigQuery extras (<see cref="ProjectId"/>, <see cref="Location"/>)
/// stay null for non-BQ sources.</para>
/// </summary>
public sealed record WorkerSourceConnection(
    DbType DbType,
    string EngineName,
    string Host,
    int Port,
    string Database,
    string Username,
    string Password,
    bool Encrypt = false,
    bool TrustServerCertificate = false,
    string? Authentication = null,
    string? PoolType = null,
    string? AuthMode = null,
    string? KerberosPrincipal = null,
    string? ProjectId = null,
    string? Location = null);
