using Microsoft.Extensions.Logging;

using Snowflake.Data.Client;

using Snowflake.DataMigrator.Core.DbExecutors;

using Snowflake.SnowConvert.Databases.Utils;



namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;



/// <summary>

/// Implementation of <see cref="ISnowflakePrivilegeProber"/>.

/// Strategy: execute the real DDL against a throwaway object and drop it afterwards.
///

/// </summary>

public class SnowflakePrivilegeProber : ISnowflakePrivilegeProber

{

    private ILogger<SnowflakePrivilegeProber> _logger;

    /// <summary>
    /// Unique prefix applied to probe stage paths — see 
    /// <see cref="ProbeStageReadAsync"/> and <see cref="ProbeStageWriteAsync"/>

    /// for why this exists.
    /// </summary>
    private const string StageProbePrefix = "SC_PROBE_PRIVILEGE_CHECK_DO_NOT_CREATE";

    private const string PrivilegeDeniedSqlState = "42501";

    /// <summary>
    /// SQLSTATE for "Object '<name>' already exists" (42710). Used to
    /// distinguish a target object that already exists from one the caller
    /// cannot create.
    /// </summary>
    private const string DuplicateObjectSqlState = "42710";

    /// <summary>
    /// SQLSTATE returned when a service specification is rejected. Used to
    /// tell a create that passed authorization but failed on the placeholder
    /// specification.
    /// </summary>
    private const string InvalidSpecSqlState = "22023";

    /// <summary>
    /// Placeholder compute pool used by the Service probe. If the
    /// missing dependency error surfaces, the statement passed
    /// authorization and failed only on the nonexistent pool.
    /// </summary>
    private const string ProbeComputePool = "SC_PROBE_POOL_NONEXISTENT";

    /// <summary>Nonexistent table referenced by the Pipe probe.</summary>
    private const string ProbeTable = "SC_PROBE_DB_NONEXISTENT.SC_PROBE_SCHEMA.SC_PROBE_TABLE";

    /// <summary>Nonexistent stage referenced by the Pipe probe.</summary>
    private const string ProbeStage = "@SC_PROBE_DB_NONEXISTENT.SC_PROBE_SCHEMA.SC_PROBE_STAGE";

    /// <summary>Nonexistent network rule referenced by the external access integration probe.</summary>
    private const string ProbeNetworkRule = "SC_PROBE_DB_NONEXISTENT.SC_PROBE_SCHEMA.SC_PROBE_RULE";

    private static readonly Dictionary<SchemaObjectPrivilege, Func<string, (string Create, string Drop)>> SchemaObjectProbes = new()
    {
        [SchemaObjectPrivilege.Table] = fqn => ($"CREATE TABLE {fqn} (c INT)", $"DROP TABLE IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.Stage] = fqn => ($"CREATE STAGE {fqn}", $"DROP STAGE IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.FileFormat] = fqn => ($"CREATE FILE FORMAT {fqn} TYPE = CSV", $"DROP FILE FORMAT IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.Procedure] = fqn => ($"CREATE PROCEDURE {fqn}() RETURNS FLOAT NOT NULL LANGUAGE JAVASCRIPT AS $$ return 0; $$", $"DROP PROCEDURE IF EXISTS {fqn}()"),
        [SchemaObjectPrivilege.Function] = fqn => ($"CREATE FUNCTION {fqn}() RETURNS FLOAT AS '0'", $"DROP FUNCTION IF EXISTS {fqn}()"),
        [SchemaObjectPrivilege.View] = fqn => ($"CREATE VIEW {fqn} AS SELECT 1 AS c", $"DROP VIEW IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.Sequence] = fqn => ($"CREATE SEQUENCE {fqn}", $"DROP SEQUENCE IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.Streamlit] = fqn => ($"CREATE STREAMLIT {fqn} ROOT_LOCATION='@~/' MAIN_FILE='probe.py'", $"DROP STREAMLIT IF EXISTS {fqn}"),
        [SchemaObjectPrivilege.EventTable] = fqn => ($"CREATE EVENT TABLE {fqn}", $"DROP EVENT TABLE IF EXISTS {fqn}"),
    };

    public SnowflakePrivilegeProber(ILogger<SnowflakePrivilegeProber> logger)

    {

        _logger = logger;

    }

    /// <summary>Schema-level object kinds whose CREATE privilege can be probed.</summary>
    public enum SchemaObjectPrivilege
    {
        Table,
        Stage,
        FileFormat,
        Procedure,
        Function,
        View,
        Sequence,
        Streamlit,
        EventTable,
    }

    public static string GetDisplayName(SchemaObjectPrivilege privilege) => privilege switch
    {
        SchemaObjectPrivilege.Table => "CREATE TABLE",
        SchemaObjectPrivilege.Stage => "CREATE STAGE",
        SchemaObjectPrivilege.FileFormat => "CREATE FILE FORMAT",
        SchemaObjectPrivilege.Procedure => "CREATE PROCEDURE",
        SchemaObjectPrivilege.Function => "CREATE FUNCTION",
        SchemaObjectPrivilege.View => "CREATE VIEW",
        SchemaObjectPrivilege.Sequence => "CREATE SEQUENCE",
        SchemaObjectPrivilege.Streamlit => "CREATE STREAMLIT",
        SchemaObjectPrivilege.EventTable => "CREATE EVENT TABLE",
        _ => throw new ArgumentOutOfRangeException(nameof(privilege)),
    };

    /// <summary>
    /// Thin wrapper that collapses every failure to false. Use ProbeCreateInSchemaStateAsync when a
    /// denial must be told apart from other errors.
    /// </summary>
    public async Task<bool> ProbeCreateInSchemaAsync(IDbExecutor executor, SchemaObjectPrivilege privilege, string database, string schema)

    {

        if (!SchemaObjectProbes.TryGetValue(privilege, out var buildDdl))

        {

            _logger.LogWarning("No probe defined for privilege {Privilege}", privilege);

            return false;

        }



        // A fresh random name per call, so two probes never target the same object and a real
        // object is not hit by accident.
        var name = GenerateProbeName();

        var fqn = $"{database}.{schema}.{name}";

        var (createSql, dropSql) = buildDdl(fqn);



        // The drop runs whether or not the create succeeded. Its IF EXISTS form makes it harmless
        // when nothing was created.
        return await ProbeCreateAsync(executor, createSql, dropSql);

    }



    public async Task<bool> ProbeCreateSchemaAsync(IDbExecutor executor, string database)

    {

        var name = GenerateProbeName();

        var createSql = $"CREATE SCHEMA {database}.{name}";

        var dropSql = $"DROP SCHEMA IF EXISTS {database}.{name}";

        return await ProbeCreateAsync(executor, createSql, dropSql);

    }



    public async Task<bool> ProbeCreateDatabaseAsync(IDbExecutor executor)

    {

        var name = GenerateProbeName();

        var createSql = $"CREATE DATABASE {name}";

        var dropSql = $"DROP DATABASE IF EXISTS {name}";

        return await ProbeCreateAsync(executor, createSql, dropSql);

    }



    /// <summary>Names the states a probe target can be in.</summary>
    public enum CreateProbeResult
    {
        Unknown,
        /// <summary>The create statement succeeded and the object was torn down.</summary>
        Granted,
        /// <summary>The create statement was refused for lack of privilege.</summary>
        Denied,
    }

    public enum SchemaProbeResult
    {
        Unknown,
        /// <summary>The schema did not exist before the probe and is gone now.</summary>
        Absent,
        /// <summary>The schema already existed.</summary>
        ExistsWithoutPrivilege,
        /// <summary>The caller has no CREATE SCHEMA on the database.</summary>
        CannotCreate,
    }

    /// <summary>
    /// Probes a schema-level CREATE privilege like
    /// <see cref="ProbeCreateInSchemaAsync"/>, but tells a privilege denial
    /// apart from any other failure. Cancellation is not swallowed.
    /// </summary>
    public async Task<CreateProbeResult> ProbeCreateInSchemaStateAsync(IDbExecutor executor, SchemaObjectPrivilege privilege, string database, string schema)
    {
        if (!SchemaObjectProbes.TryGetValue(privilege, out var buildDdl))
        {
            _logger.LogWarning("No probe defined for privilege {Privilege}", privilege);
            return CreateProbeResult.Unknown;
        }

        // The probe name comes from GenerateProbeName, so a duplicate-object error is not expected
        // here and has no arm of its own.
        var fqn = $"{database}.{schema}.{GenerateProbeName()}";
        var (createSql, dropSql) = buildDdl(fqn);

        // The privilege arm comes first, so a denial is never reported as Unknown.
        try
        {
            await executor.ExecuteNonQueryAsync(createSql);
            return CreateProbeResult.Granted;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            _logger.LogDebug(ex, "Privilege probe was denied: {Sql}", createSql);
            return CreateProbeResult.Denied;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogDebug(ex, "Privilege probe failed for a reason other than a privilege: {Sql}", createSql);
            return CreateProbeResult.Unknown;
        }
        finally
        {
            // Cleanup errors are only logged, so they never replace the result already chosen
            // above.
            try
            {
                await executor.ExecuteNonQueryAsync(dropSql);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Probe cleanup failed: {Sql}", dropSql);
            }
        }
    }

    /// <summary>
    /// Determines whether the named schema already exists and, if it does
    /// not, whether the caller could create it. Both questions are answered
    /// by a plain <c>CREATE SCHEMA</c> — not IF NOT EXISTS, because that form
    /// reports success on a schema that already exists. The duplicate
    /// SQLSTATE distinguishes "already there" from a privilege error; the
    /// schema created by the probe is then dropped.
    /// </summary>
    public async Task<SchemaProbeResult> ProbeSchemaStateAsync(IDbExecutor executor, string database, string schema)
    {
        // Unlike the other create probes, this uses the caller's own schema name rather than a
        // generated one. That is what lets the duplicate error report an existing schema.
        var fqn = $"{database}.{schema}";
        // Not "IF NOT EXISTS": that form treats "schema already exists" as a
        // success. The plain form fails, and the duplicate SQLSTATE tells us
        // a schema existed already, in which case nothing was created here.
        var createSql = $"CREATE SCHEMA {fqn}";
        try
        {
            await executor.ExecuteNonQueryAsync(createSql);
        }
        // This arm must precede the privilege arm so that an existing
        // schema is not read as one the caller cannot create.
        catch (Exception ex) when (IsDuplicateObjectError(ex))
        {
            return SchemaProbeResult.ExistsWithoutPrivilege;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            return SchemaProbeResult.CannotCreate;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Schema state probe failed for {Fqn}", fqn);
            return SchemaProbeResult.Unknown;
        }

        // Reached only when the create succeeded, so the drop removes exactly the schema this
        // probe made. An existing schema is never dropped because its arm returns earlier.
        try
        {
            await executor.ExecuteNonQueryAsync($"DROP SCHEMA IF EXISTS {fqn}");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Could not drop the schema created by the state probe: {Fqn}", fqn);
        }
        return SchemaProbeResult.Absent;
    }

    /// <summary>
    /// Outcome of a stage state probe — the stage counterpart of
    /// <see cref="SchemaProbeResult"/>.
    /// </summary>
    public enum StageProbeResult
    {
        Unknown,
        /// <summary>The stage did not exist before the probe and is gone now.</summary>
        Absent,
        /// <summary>The stage already existed.</summary>
        ExistsWithoutPrivilege,
        /// <summary>The caller has no CREATE STAGE on the schema.</summary>
        CannotCreate,
    }


    /// <summary>
    /// Determines whether a stage already exists and, if it does not,
    /// whether the caller could create it. Runs a plain CREATE STAGE — not
    /// IF NOT EXISTS, which reports success on an existing stage — and drops
    /// the stage again when the probe created it.
    /// </summary>
    public async Task<StageProbeResult> ProbeStageStateAsync(IDbExecutor executor, string stageFqn)
    {
        try
        {
            // The stage name is the caller's, as in ProbeSchemaStateAsync. This is what lets a
            // duplicate error mean the stage was already there.
            await executor.ExecuteNonQueryAsync($"CREATE STAGE {stageFqn}");
        }
        // Before the privilege arm, for the same reason as in
        // ProbeSchemaStateAsync.
        catch (Exception ex) when (IsDuplicateObjectError(ex))
        {
            return StageProbeResult.ExistsWithoutPrivilege;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            return StageProbeResult.CannotCreate;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Stage state probe failed for {Fqn}", stageFqn);
            return StageProbeResult.Unknown;
        }

        // Reached only after a successful create, so a stage that existed beforehand is never
        // dropped.
        try
        {
            await executor.ExecuteNonQueryAsync($"DROP STAGE IF EXISTS {stageFqn}");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Could not drop the stage created by the state probe: {Fqn}", stageFqn);
        }
        return StageProbeResult.Absent;
    }


    /// <summary>
    /// Verifies USAGE on an existing schema without creating anything.
    /// Returns true when the executor query succeeds.
    /// </summary>
    public async Task<bool> ProbeSchemaUsageAsync(IDbExecutor executor, string database, string schema)
    {
        try
        {
            // Only success or failure matters; the rows returned are ignored. Any failure counts
            // as no USAGE, including a schema that does not exist.
            await executor.ExecuteQueryAsync($"SHOW TABLES IN SCHEMA {database}.{schema}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "USAGE probe failed for {Database}.{Schema}", database, schema);
            return false;
        }
    }

    /// <summary>
    /// Minimal 1-node compute pool (CPU_X64_XS suspended) for probing CREATE COMPUTE POOL.
    /// </summary>
    public async Task<bool> ProbeCreateComputePoolAsync(IDbExecutor executor)
    {
        var name = GenerateProbeName();
        // Created suspended with one node at most, so the probe object never starts compute before
        // it is dropped.
        var createSql = $"CREATE COMPUTE POOL {name} MIN_NODES = 1 MAX_NODES = 1 INSTANCE_FAMILY = CPU_X64_XS INITIALLY_SUSPENDED = TRUE";
        var dropSql = $"DROP COMPUTE POOL IF EXISTS {name}";
        return await ProbeCreateAsync(executor, createSql, dropSql);
    }

    /// <summary>
    /// Verifies USAGE on a warehouse without running a query.
    /// </summary>
    public async Task<bool> ProbeWarehouseUsageAsync(IDbExecutor executor, string warehouse)
    {
        try
        {
            // This changes the session's current warehouse as a side effect, and the change stays
            // in effect after the call.
            await executor.ExecuteNonQueryAsync($"USE WAREHOUSE {warehouse}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "USAGE probe on warehouse {Warehouse} failed", warehouse);
            return false;
        }
    }

    /// <summary>
    /// Nonexistent path under the stage — Snowflake still authorizes the operation.
    /// Prefixed so the probe can never collide with a real file under the stage.
    /// </summary>
    public async Task<bool> ProbeStageReadAsync(IDbExecutor executor, string stageFqn)
    {
        try
        {
            // Both stage probes target the same fixed prefix folder, so the REMOVE below can only
            // delete files stored under that prefix.
            await executor.ExecuteQueryAsync($"LIST @{stageFqn}/{StageProbePrefix}/");
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "READ probe on stage {Stage} failed", stageFqn);
            return false;
        }
    }

    /// <summary>
    /// REMOVE on a prefixed, nonexistent path — exercises the stage's WRITE
    /// privilege without touching anything the caller didn't already put there.
    /// </summary>
    public async Task<bool> ProbeStageWriteAsync(IDbExecutor executor, string stageFqn)
    {
        try
        {
            await executor.ExecuteQueryAsync($"REMOVE @{stageFqn}/{StageProbePrefix}/");
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "WRITE probe on stage {Stage} failed", stageFqn);
            return false;
        }
    }

    /// <summary>
    /// Password secret with placeholder content, dropped right after creation.
    /// </summary>
    public async Task<bool> ProbeCreateSecretAsync(IDbExecutor executor, string database, string schema)
    {
        var name = GenerateProbeName();
        var fqn = $"{database}.{schema}.{name}";
        // The empty password is only placeholder content; the secret is dropped in
        // ProbeCreateAsync's finally block.
        var createSql = $"CREATE SECRET {fqn} TYPE = PASSWORD USERNAME = 'probe' PASSWORD = ''";
        var dropSql = $"DROP SECRET IF EXISTS {fqn}";
        return await ProbeCreateAsync(executor, createSql, dropSql);
    }

    /// <summary>
    /// Unreachable network rule — harmless even until cleanup.
    /// </summary>
    public async Task<bool> ProbeCreateNetworkRuleAsync(IDbExecutor executor, string database, string schema)
    {
        var name = GenerateProbeName();
        var fqn = $"{database}.{schema}.{name}";
        var createSql = $"CREATE NETWORK RULE {fqn} TYPE = HOST_PORT MODE = EGRESS VALUE_LIST = ('192.0.2.1:443')";
        var dropSql = $"DROP NETWORK RULE IF EXISTS {fqn}";
        return await ProbeCreateAsync(executor, createSql, dropSql);
    }

    /// <summary>
    /// Probes CREATE SERVICE against a nonexistent compute pool: a
    /// missing-dependency error means the privilege check already passed.
    /// </summary>
    public async Task<bool> ProbeCreateServiceAsync(IDbExecutor executor, string database, string schema)
    {
        var name = GenerateProbeName();
        var fqn = $"{database}.{schema}.{name}";
        // ProbeComputePool never exists, so the create is expected to fail after the privilege
        // check. IsDependencyNotFoundError turns that failure into true.
        var createSql = $"CREATE SERVICE {fqn} IN COMPUTE POOL {ProbeComputePool} " +
            $"MIN_INSTANCES = 1 MAX_INSTANCES = 1 FROM SPECIFICATION $$spec:\n  containers: []$$";
        var dropSql = $"DROP SERVICE IF EXISTS {fqn}";
        return await ProbeBogusDepCreateAsync(executor, createSql, dropSql, "CREATE SERVICE");
    }

    /// <summary>
    /// Probes CREATE PIPE with a COPY from a nonexistent stage into a
    /// nonexistent table.
    /// </summary>
    public async Task<bool> ProbeCreatePipeAsync(IDbExecutor executor, string database, string schema)
    {
        var name = GenerateProbeName();
        var fqn = $"{database}.{schema}.{name}";
        // Both the target table and the source stage are nonexistent, so no pipe can load data
        // even if the create went through.
        var createSql = $"CREATE PIPE {fqn} AS COPY INTO {ProbeTable} FROM {ProbeStage}";
        var dropSql = $"DROP PIPE IF EXISTS {fqn}";
        return await ProbeBogusDepCreateAsync(executor, createSql, dropSql, "CREATE PIPE");
    }

    /// <summary>
    /// Probes CREATE EXTERNAL ACCESS INTEGRATION with a nonexistent network
    /// rule; the integration is disabled.
    /// </summary>
    public async Task<bool> ProbeCreateExternalAccessIntegrationAsync(IDbExecutor executor)
    {
        var name = GenerateProbeName();
        // Created with ENABLED = FALSE, and it references a rule that does not exist, so a
        // successful create still allows no traffic.
        var createSql = $"CREATE EXTERNAL ACCESS INTEGRATION {name} " +
            $"ALLOWED_NETWORK_RULES = ({ProbeNetworkRule}) ENABLED = FALSE";
        var dropSql = $"DROP INTEGRATION IF EXISTS {name}";
        return await ProbeBogusDepCreateAsync(executor, createSql, dropSql, "CREATE EXTERNAL ACCESS INTEGRATION");
    }

    /// <summary>
    /// Runs a create statement that references nonexistent objects. Success
    /// or a "does not exist" error means the privilege is present; a
    /// privilege error or any other failure means it is not.
    /// </summary>
    private async Task<bool> ProbeBogusDepCreateAsync(IDbExecutor executor, string createSql, string dropSql, string label)
    {
        try
        {
            await executor.ExecuteNonQueryAsync(createSql);
            return true;
        }
        catch (Exception ex)
        {
            // Without a Snowflake exception there is no SQLSTATE or server message to read, for
            // example on a connection failure. Such a result says nothing about the privilege, so
            // it counts as false.
            if (ExceptionUtils.GetInnermostSnowflakeDbException(ex) == null)
            {
                _logger.LogWarning(ex, "{Label} privilege probe failed with non-SQL exception", label);
                return false;
            }

            // Checked before the dependency test, so a denial that also mentions a missing object
            // is still reported as denied.
            if (IsPrivilegeError(ex))
            {
                _logger.LogDebug(ex, "{Label} privilege probe denied", label);
                return false;
            }

            // The message "does not exist" is matched as text, and it counts as authorized only
            // when it names one of the placeholder objects.
            if (IsDependencyNotFoundError(ex) && NamesProbePlaceholder(ex))
            {
                return true;
            }

            _logger.LogWarning(ex, "{Label} privilege probe returned unexpected SQL error — treating as failed", label);
            return false;
        }
        finally
        {
            try
            {
                await executor.ExecuteNonQueryAsync(dropSql);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Probe cleanup failed: {Sql}", dropSql);
            }
        }
    }


    /// <summary>
    /// Result of ProbeCreateServiceOnPoolAsync; Unknown covers errors that carry no authorization
    /// answer.
    /// </summary>
    public enum ServiceProbeResult
    {
        Unknown,
        /// <summary>The whole create path is authorized.</summary>
        Allowed,
        /// <summary>
        /// The compute pool is not usable — the role lacks USAGE on it, or
        /// the pool does not exist at all.
        /// </summary>
        PoolNotUsable,
        /// <summary>The caller lacks CREATE SERVICE on the schema.</summary>
        SchemaPrivilegeMissing,
    }

    /// <summary>
    /// Probes the full privilege set a service needs — CREATE SERVICE on the
    /// schema and USAGE on the compute pool it runs on — by creating a
    /// service from a minimal inline specification and dropping it again.
    /// </summary>
    public async Task<ServiceProbeResult> ProbeCreateServiceOnPoolAsync(
        IDbExecutor executor,
        string database,
        string schema,
        string computePool)
    {
        // Only the service name is generated. The pool is the caller's real pool, so USAGE on that
        // pool is tested too.
        var serviceName = GenerateProbeName();
        var serviceFqn = $"{database}.{schema}.{serviceName}";

        var createSql =
            $"CREATE SERVICE {serviceFqn} IN COMPUTE POOL {computePool} " +
            "MIN_INSTANCES = 1 MAX_INSTANCES = 1 FROM SPECIFICATION $$spec:\n  containers: []$$";

        try
        {
            // The order of the catch arms matters. A spec rejection proves authorization passed, a
            // privilege error beats a missing-object match, and anything else is Unknown.
            await executor.ExecuteNonQueryAsync(createSql);
        }
        catch (Exception ex) when (IsInvalidSpecError(ex))
        {
            // The placeholder specification was rejected after the
            // statement passed authorization, so the create path is authorized.
            return ServiceProbeResult.Allowed;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            // The message tells whether the compute pool or the schema refused.
            return ex.Message.Contains("compute_pool", StringComparison.OrdinalIgnoreCase)
                ? ServiceProbeResult.PoolNotUsable
                : ServiceProbeResult.SchemaPrivilegeMissing;
        }
        catch (Exception ex) when (IsDependencyNotFoundError(ex))
        {
            // A missing pool is a pool the caller cannot use.
            return ServiceProbeResult.PoolNotUsable;
        }
        catch (Exception ex)
        {
            // An error that carries no authorization answer.
            _logger.LogDebug(ex, "CREATE SERVICE probe returned an unexpected error on pool {Pool}", computePool);
            return ServiceProbeResult.Unknown;
        }

        try
        {
            // Reached only if the empty-container spec was accepted and a real service now exists,
            // so it must be dropped here.
            await executor.ExecuteNonQueryAsync($"DROP SERVICE IF EXISTS {serviceFqn}");
        }
        catch (Exception ex)
        {
            // A failed cleanup leaves a probe service behind that has to be
            // dropped by hand.
            _logger.LogError(ex, "Could not drop the service created by the probe: {Fqn}", serviceFqn);
        }
        return ServiceProbeResult.Allowed;
    }

    public enum ComputePoolState { Unknown, Suspended, Running }

    /// <summary>
    /// Checks OPERATE on a compute pool by issuing the ALTER that matches its
    /// current state (SUSPEND when suspended, RESUME when running), after
    /// re-confirming that state. Returns null when no verb applies, the state
    /// cannot be confirmed, or the ALTER fails for a reason other than a
    /// privilege; true when the ALTER succeeded; false when it was denied.
    /// </summary>
    public async Task<bool?> ProbePoolOperateAsync(IDbExecutor executor, string computePool, ComputePoolState state)
    {
        // Issues the verb matching the current state, so the pool's state does not change. SUSPEND
        // on a suspended pool or RESUME on a running one only tests the OPERATE privilege.
        var verb = state switch
        {
            ComputePoolState.Suspended => "SUSPEND",
            ComputePoolState.Running => "RESUME",
            // Any other state gives no verb to probe with.
            _ => null,
        };
        if (verb is null)
        {
            return null;
        }

        // Another session may have changed the pool's state since the caller
        // read it; re-confirm it so the verb still matches, and skip the
        // probe when it cannot be confirmed.
        if (!await StateStillMatchesAsync(executor, computePool, state))
        {
            return null;
        }

        try
        {
            await executor.ExecuteNonQueryAsync($"ALTER COMPUTE POOL {computePool} {verb}");
            return true;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            return false;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "OPERATE probe on compute pool {Pool} returned an unexpected error", computePool);
            return null;
        }
    }

    public enum ServiceState { Unknown, Suspended, Running }

    /// <summary>
    /// OPERATE counterpart of <see cref="ProbePoolOperateAsync"/> for services.
    /// </summary>
    public async Task<bool?> ProbeServiceOperateAsync(
        IDbExecutor executor,
        string serviceFqn,
        ServiceState state)
    {
        // Unlike the pool probe, the state is not re-read here, so the caller's state must be
        // current or the ALTER may really change the service.
        var verb = state switch
        {
            ServiceState.Suspended => "SUSPEND",
            ServiceState.Running => "RESUME",
            _ => null,
        };

        if (verb is null)
        {
            return null;
        }

        // Same shape as the compute-pool probe: the verb matches the state
        // and only a privilege error counts as a denial.
        try
        {
            await executor.ExecuteNonQueryAsync($"ALTER SERVICE {serviceFqn} {verb}");
            return true;
        }
        catch (Exception ex) when (IsPrivilegeError(ex) || IsPrivilegeMessage(ex))
        {
            return false;
        }
        catch (Exception ex)
        {
            // Any other error says nothing about authorization.
            _logger.LogDebug(ex, "OPERATE probe on service {Service} returned an unexpected error", serviceFqn);
            return null;
        }
    }

    /// <summary>
    /// Returns the first row of DESCRIBE SERVICE, or null when the
    /// statement fails.
    /// </summary>
    public async Task<Dictionary<string, object>?> DescribeServiceAsync(
        IDbExecutor executor,
        string serviceFqn)
    {
        try
        {
            // The ?? [] turns a null result into an empty list, so no rows and a null result both
            // return null.
            var rows = await executor.ExecuteQueryAsync($"DESCRIBE SERVICE {serviceFqn}") ?? [];
            return rows.FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "DESCRIBE SERVICE failed for {Service}", serviceFqn);
            return null;
        }
    }

    /// <summary>
    /// Re-reads the compute pool's lifecycle status and confirms it still
    /// matches the value used to choose between SUSPEND and RESUME.
    /// </summary>
    private async Task<bool> StateStillMatchesAsync(
        IDbExecutor executor,
        string computePool,
        ComputePoolState expected)
    {
        try
        {
            // Single quotes are doubled so the name stays inside the literal. LIKE can still match
            // other pools through _ or %, so the name filter below picks the exact one.
            var rows = await executor.ExecuteQueryAsync($"SHOW COMPUTE POOLS LIKE '{computePool?.Replace("'", "''")}'");
            var row = rows?.FirstOrDefault(r =>
                r.TryGetValue("name", out var n) &&
                string.Equals(n?.ToString(), computePool, StringComparison.OrdinalIgnoreCase));
            if (row is null || !row.TryGetValue("state", out var stateValue))
            {
                return false;
            }
            // ACTIVE and IDLE both count as Running. Any other or missing state gives Unknown,
            // which never equals a state that has a verb, so the probe is skipped.
            var current = stateValue?.ToString()?.Trim().ToUpperInvariant() switch
            {
                "SUSPENDED" => ComputePoolState.Suspended,
                "ACTIVE" or "IDLE" => ComputePoolState.Running,
                _ => ComputePoolState.Unknown,
            };
            return current == expected;
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Could not re-confirm the state of {Pool} before probing OPERATE", computePool);
            return false;
        }
    }

    /// <summary>
    /// Eight hex characters of a GUID, for example SC_PROBE_3f9a1c0e, giving 17 characters in all.
    /// </summary>
    private static string GenerateProbeName() =>
        "SC_PROBE_" + Guid.NewGuid().ToString("N")[..8];



    private static bool IsPrivilegeError(Exception ex)

    {

        var snowflakeEx = ExceptionUtils.GetInnermostSnowflakeDbException(ex);

        if (snowflakeEx == null)

        {

            return false;

        }



        // The SQLSTATE or the message text is enough; either one counts as a denial.
        return snowflakeEx.SqlState == PrivilegeDeniedSqlState

            || snowflakeEx.Message.Contains("Insufficient privileges", StringComparison.OrdinalIgnoreCase);

    }



    /// <summary>
    /// Returns true when an object referenced by a DDL probe doesn't exist.
    /// Such objects are resolved after the privilege check, so this error
    /// means the statement itself was authorized.
    /// </summary>
    private static bool IsDependencyNotFoundError(Exception ex)

    {

        var snowflakeEx = ExceptionUtils.GetInnermostSnowflakeDbException(ex);

        // Plain text match, so any Snowflake error whose message contains "does not exist"
        // qualifies, whatever the SQLSTATE.
        return snowflakeEx != null

            && snowflakeEx.Message.Contains("does not exist", StringComparison.OrdinalIgnoreCase);

    }

    /// <summary>
    /// True when the Snowflake error message names one of the nonexistent
    /// placeholder objects referenced by the dependency probes.
    /// </summary>
    private static bool NamesProbePlaceholder(Exception ex)
    {
        var message = ExceptionUtils.GetInnermostSnowflakeDbException(ex)?.Message ?? string.Empty;
        return message.Contains(ProbeComputePool, StringComparison.OrdinalIgnoreCase)
            || message.Contains("SC_PROBE_DB_NONEXISTENT", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when a service create failed because its specification was
    /// rejected.
    /// </summary>
    private static bool IsInvalidSpecError(Exception ex)
    {
        var snowflakeEx = ExceptionUtils.GetInnermostSnowflakeDbException(ex);
        if (snowflakeEx != null && snowflakeEx.SqlState == InvalidSpecSqlState)
        {
            return true;
        }

        // Falls back to the outer exception's message when no Snowflake exception carries the
        // SQLSTATE.
        return ex.Message.Contains("Invalid spec", StringComparison.OrdinalIgnoreCase);
    }


    /// <summary>
    /// Any create failure, privilege-related or not, yields false. The drop in finally runs on both
    /// paths.
    /// </summary>
    private async Task<bool> ProbeCreateAsync(IDbExecutor executor, string createSql, string dropSql)

    {

        try

        {

            await executor.ExecuteNonQueryAsync(createSql);

            return true;

        }

        catch (Exception ex)

        {

            _logger.LogDebug(ex, "Privilege probe failed: {Sql}", createSql);

            return false;

        }

        finally

        {

            try

            {

                await executor.ExecuteNonQueryAsync(dropSql);

            }

            catch (Exception ex)

            {

                _logger.LogError(ex, "Probe cleanup failed: {Sql}", dropSql);

            }

        }

    }

    /// <summary>
    /// Reads only the outer exception's message. This complements IsPrivilegeError, which inspects
    /// the innermost Snowflake exception.
    /// </summary>
    private static bool IsPrivilegeMessage(Exception ex)
    {
        return ex.Message.Contains("Insufficient privileges", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the probe's CREATE statement failed because an object with
    /// that name already exists.
    /// </summary>
    private static bool IsDuplicateObjectError(Exception ex)

    {

        var snowflakeEx = ExceptionUtils.GetInnermostSnowflakeDbException(ex);

        if (snowflakeEx != null && snowflakeEx.SqlState == DuplicateObjectSqlState)

        {

            return true;

        }



        // Fallback to message text when the SQLSTATE is missing or differs. It checks the outer
        // exception's message only.
        return ex.Message.Contains("already exists", StringComparison.OrdinalIgnoreCase);

    }
}
