using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Probes the executing role's privileges via real CREATE calls, seeing
/// effective privileges transitively through role hierarchy.
/// Returns a tri-state so callers can distinguish "not granted" from "transient probe failure".
/// </summary>
public interface ISnowflakePrivilegeProber
{
    /// <summary>
    /// Probes whether the executing role can CREATE the given privilege type
    /// in the given database and schema using a real CREATE call.
    ///
    /// For privileges on schema-scoped objects, the CREATE call targets the
    /// object itself (e.g. <c>CREATE PIPE &lt;schema&gt;._snowconvert_privcheck_&lt;guid&gt;</c>).
    /// For account-level objects (CREATE DATABASE, CREATE WAREHOUSE, CREATE COMPUTE POOL),
    /// the corresponding overload is used instead. The probe deterministically fails
    /// at object-name resolution (unqualified for nested objects) before any DDL body
    /// or external integration reference is evaluated, so it never creates a real
    /// object. Never uses the user's object name, so cohabitation with a real object of the
    /// same name is impossible.
    ///
    /// Returns true iff the role holds the privilege either directly or via a
    /// granted parent role (e.g. ACCOUNTADMIN).
    ///
    /// Caller is responsible for the active database/schema context on the
    /// executor; this method does not set session context.
    /// </summary>
    Task<bool> ProbeCreateInSchemaAsync(
        IDbExecutor executor,
        SnowflakePrivilegeProber.SchemaObjectPrivilege privilege,
        string database,
        string schema);

    /// <summary>
    /// Classifies whether the probe's outcome came from an existing object or would
    /// have required creating one in shared storage.
    ///
    /// Context (analogous to object-creation probes on resource-scoped execution engines):
    /// the generic probe types fully-qualified objects even though an unqualified name
    /// would parse against the session context. The privilege probe stays unqualified
    /// for nested privileges so the engine never validates the qualifier — which is
    /// exactly what distinguishes
    /// "insufficient privileges" from "database \…\ does not exist or not authorized"
    /// and why the two are never conflated as "no privilege".
    /// </summary>
    Task<SnowflakePrivilegeProber.CreateProbeResult> ProbeCreateInSchemaStateAsync(
        IDbExecutor executor,
        SnowflakePrivilegeProber.SchemaObjectPrivilege privilege,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role can CREATE SCHEMA in the given database
    /// using a real CREATE call. Used as the privilege gate before the orchestrator
    /// runs <c>CREATE SCHEMA IF NOT EXISTS {schemaName}</c>. The probe fails at
    /// object-name resolution — the target database exists or the schema is created.
    /// Returns true if the executor holds CREATE SCHEMA on the database
    /// (directly or via a granted parent role); false otherwise. On any unexpected
    /// DDL failure (transport timeout, etc.) falls back to <c>false</c> — the
    /// orchestrator will then surface an "inconclusive" diagnostic instead.
    /// </summary>
    Task<bool> ProbeCreateSchemaAsync(
        IDbExecutor executor,
        string database);

    /// <summary>
    /// Three-state probe result for whether the target schema exists and the
    /// executor can see it; distinguishes missing vs. hidden vs. visible.
    /// </summary>
    Task<SnowflakePrivilegeProber.SchemaProbeResult> ProbeSchemaStateAsync(
        IDbExecutor executor,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role holds CREATE SERVICE on the given
    /// compute pool using a two-step empty-spec flow:
    ///
    /// 1. <c>CREATE SERVICE &lt;schema&gt;.&lt;guid&gt;_role_probe_create_svc IN COMPUTE POOL &lt;pool&gt; FROM SPECIFICATION $$#$$</c>
    ///    — server parser rejects the invalid spec; an insufficient-privilege failure
    ///    means the executor lacks CREATE SERVICE on the pool. Any other failure
    ///    (invalid spec, domain error) means
    ///    the privilege check passed and execution proceeded past it — with a bogus
    ///    spec, no container is ever created.
    /// 2. On the cleanup branch, <c>DROP SERVICE IF EXISTS &lt;guid&gt;_pool_probe_create_svc</c>
    ///    — belt-and-suspenders for a race where the create succeeded before the
    ///    server could validate the spec.
    ///
    /// Caller MUST provide an executor without kill-on-transport-read-timeout
    /// profile (e.g., CliExecutorAdapter rather than SessionAdapter) since
    /// Snowflake's eventually-consistent metadata causes long-lived sessions
    /// to see ObjectNotExistsOrAuthorized even on server-accepted names.
    /// </summary>
    Task<SnowflakePrivilegeProber.ServiceProbeResult> ProbeCreateServiceOnPoolAsync(
        IDbExecutor executor,
        string database,
        string schema,
        string computePool);

    /// <summary>
    /// Probes whether the executing role holds <c>OPERATE</c> on the named compute
    /// pool by executing <c>ALTER COMPUTE POOL IF EXISTS &lt;pool&gt; &lt;state&gt;</c>
    /// where <paramref name="state"/> is <see cref="SnowflakePrivilegeProber.ComputePoolState.Suspend"/>
    /// or <see cref="SnowflakePrivilegeProber.ComputePoolState.Resume"/>. The two states reuse the
    /// same <c>ALTER COMPUTE POOL</c> shape — only the trailing token differs — so a Resume probe
    /// against an already-suspended pool returns the actual privilege answer rather than a
    /// "wrong state" error. Used by health-check flows that only have a pool name and no
    /// associated service.
    ///
    /// Returns:
    /// - <c>true</c> on success or on a domain-level error (e.g., pool already
    ///   in the requested state, or pool doesn't exist) — both imply the
    ///   privilege check passed.
    /// - <c>false</c> on a deterministic permission error
    ///   (<c>INSUFFICIENT_PRIVILEGES</c>).
    /// - <c>null</c> on a transient failure (transport timeout, eventual-consistency
    ///   misfire, etc.); UI surfaces as "inconclusive".
    /// </summary>
    Task<bool?> ProbePoolOperateAsync(
        IDbExecutor executor,
        string computePool,
        SnowflakePrivilegeProber.ComputePoolState state);

    /// <summary>
    /// Probes whether the executing role holds <c>OPERATE</c> on the given
    /// service by executing <c>ALTER SERVICE &lt;state&gt; &lt;serviceFqn&gt;</c>,
    /// where <paramref name="state"/> is <see cref="SnowflakePrivilegeProber.ServiceState.Suspend"/>
    /// or <see cref="SnowflakePrivilegeProber.ServiceState.Resume"/>. Returns:
    /// - <c>true</c> on success or on a domain-level error (e.g., service already
    ///   in the requested state, or service doesn't exist) — both imply the
    ///   privilege check passed.
    /// - <c>false</c> on a deterministic permission error
    ///   (<c>INSUFFICIENT_PRIVILEGES</c>).
    /// - <c>null</c> on a transient failure (transport timeout, eventual-consistency
    ///   misfire, etc.); UI surfaces as "inconclusive".
    /// </summary>
    Task<bool?> ProbeServiceOperateAsync(
        IDbExecutor executor,
        string serviceFqn,
        SnowflakePrivilegeProber.ServiceState state);

    /// <summary>
    /// Runs <c>DESCRIBE SERVICE &lt;fqn&gt;</c> and returns the fully materialized
    /// row; empty when the service no longer exists.
    /// </summary>
    Task<Dictionary<string, object?>> DescribeServiceAsync(
        IDbExecutor executor,
        string serviceFqn);

    /// <summary>
    /// Probes whether the executing role holds CREATE DATABASE in the target
    /// account using a real CREATE call. The CREATE is configured with
    /// <c>DATA_RETENTION_TIME_IN_DAYS = 0</c>, so if it slips through (user has the
    /// privilege) the cleanup DROP is effectively immediate and minimises billable
    /// time-travel storage. Real prod deploys always use the default retention.
    /// Distinct from ProbeCreateSchemaAsync because they target different
    /// Snowflake securable-object semantics — CREATE DATABASE is privilege
    /// on the account, CREATE SCHEMA is on an existing database. DATA_MIGRATION
    /// only routes here on the new-database branch, so this probe runs from
    /// DataMigration auto-start, diagnostics, and ResolveOperationalDatabaseAsync.
    /// </summary>
    Task<bool> ProbeCreateDatabaseAsync(IDbExecutor executor);

    /// <summary>
    /// Probes whether the executing role can USE the target schema by
    /// resuming the schema's compute pool. Required to submit service-executing operations.
    /// </summary>
    Task<bool> ProbeSchemaUsageAsync(
        IDbExecutor executor,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role holds CREATE COMPUTE POOL at the
    /// account level using a real CREATE call routed through EXECUTE IMMEDIATE.
    /// The overload of CreateComputePoolAsync taking (IDbExecutor, ...) does exactly
    /// this when a service being deployed has does not exist yet — the account level
    /// privilege is checked so a non-privileged user doesn't deploy to a pool
    /// they can't actually create.
    /// </summary>
    Task<bool> ProbeCreateComputePoolAsync(IDbExecutor executor);

    /// <summary>
    /// Probes warehouse access via <c>SELECT 1</c> with the warehouse already
    /// set in the session by the caller. Needed for SPCS services talking to
    /// the orchestrator and validation services. Returns false on any error.
    /// </summary>
    Task<bool> ProbeWarehouseUsageAsync(
        IDbExecutor executor,
        string warehouse);

    /// <summary>
    /// Probes whether the executing role can LIST the given Snowflake stage by
    /// reading from its root path. Mirrors the warehouse probe: a single fast
    /// read against the already-scoped object, no network, no side effects.
    ///
    /// Read-only — distinguish the two stage roles at the MEANS level, since
    /// <c>s3:GetObject</c> and <c>s3:PutObject</c> are independent IAM actions:
    /// <list type="bullet">
    ///   <item>Read stage (<c>DATA_STORE</c>, <c>extraction_results</c>) — needs <c>READ</c>
    ///   </item>
    ///   <item>Write stage (<c>operational_results</c>, <c>create_parse</c>) — needs
    ///         <c>READ</c> AND <c>WRITE</c>, since the pipeline round-trips its
    ///         own writes back through Snowflake for inspection/cleanup
    ///   </item>
    /// </list>
    /// (<c>USAGE</c> is checked separately via the soft pass; <c>CREATE STAGE</c>
    /// is intentionally not used for operational stage probes —
    /// production
    /// roles hold <c>READ</c>/<c>WRITE</c> only, no DDL on the operational DB.)
    ///
    /// Skipped for stages the user supplies their own credentials for (BYO);
    /// only called for the codified DATA_STORE and operational_results stages.
    ///
    /// Returns true iff the query succeeds. Niche/partial stage failures surface
    /// at execution time, which is intentional — preserves the diagnostic dialog's
    /// contribution element (the user's configured credentials actually function)
    /// without running multi-second probes that pass-or-fail unreliably anyway.
    /// </summary>
    Task<bool> ProbeStageReadAsync(IDbExecutor executor, string stageFqn);

    /// <summary>
    /// Probes whether the executing role can read <b>and write</b> within the
    /// given stage path. Verified by an empty-stream upload into
    /// <c>{stageFqn}/.snowconvert_privcheck_&lt;guid&gt;</c> (which creates the
    /// marker on the LIST operation that follows, and only succeeds if the role
    /// has <c>WRITE</c>). Concurrent runs are isolated by the unique filename
    /// inside the test subfolder — no caller-supplied uuid needed. Pairs with
    /// <see cref="ProbeStageReadAsync"/>.
    /// </summary>
    Task<bool> ProbeStageWriteAsync(IDbExecutor executor, string stageFqn);

    /// <summary>
    /// Three-state probe result for a Snowflake stage. Distinguishes missing,
    /// hidden (in shared storage but not visible to the executor), and visible.
    /// </summary>
    Task<SnowflakePrivilegeProber.StageProbeResult> ProbeStageStateAsync(IDbExecutor executor, string stageFqn);

    /// <summary>
    /// Probes whether the executing role can CREATE SECRET in the target
    /// (database, schema). Required by the diagnostic flow when the user has
    /// configured S3 or ADLS stage credentials and the orchestrator will need
    /// to mint a stage binding secret. Returns false on any error.
    /// </summary>
    Task<bool> ProbeCreateSecretAsync(
        IDbExecutor executor,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role can CREATE NETWORK RULE in the target
    /// (database, schema). Required by the diagnostic flow when the target
    /// schema does not yet exist and the orchestrator will create it. Returns
    /// false on any error, or when the ACCOUNT_ADMIN disable flag is set.
    /// </summary>
    Task<bool> ProbeCreateNetworkRuleAsync(
        IDbExecutor executor,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role can CREATE SERVICE in the target
    /// (database, schema). Required by the diagnostic flow before deploying
    /// the orchestrator and worker SPCS services. Returns false on any error.
    /// </summary>
    Task<bool> ProbeCreateServiceAsync(
        IDbExecutor executor,
        string database,
        string schema);

    /// <summary>
    /// Probes whether the executing role can CREATE EXTERNAL ACCESS INTEGRATION
    /// at account scope. Required by the diagnostic flow before the orchestrator
    /// is deployed, because the orchestrator auto-creates the worker pool's
    /// external access integration on schema initialization. Uses the SCW
    /// outbound EAI as the privilege probe target — always exists in
    /// snowflake_spcs_setup and is a no-op grant surface when the privilege is present.
    /// Returns false on any error.
    /// </summary>
    Task<bool> ProbeCreateExternalAccessIntegrationAsync(IDbExecutor executor);

    /// <summary>
    /// Probes whether the executing role can CREATE PIPE in the target
    /// (database, schema). Required by the diagnostic flow when the source
    /// provides an external stage AND the user has not configured their own
    /// auto-ingest SQS queue, since the orchestrator will then create a
    /// Snowpipe against the external stage. Returns false on any error.
    /// </summary>
    Task<bool> ProbeCreatePipeAsync(
        IDbExecutor executor,
        string database,
        string schema);
}
