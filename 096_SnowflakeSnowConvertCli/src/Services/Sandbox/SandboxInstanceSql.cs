namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>Pure SQL text generation for isolated sandbox database services.</summary>
public static partial class SandboxInstanceSql
{
    public const string OwnershipMarker = "scai sandbox instance";
    public const string WindowsComment = "scai sandbox instance: windows";
    public const string BridgeComment = "scai sandbox instance: bridge";
    public const string OracleComment = "scai sandbox instance: oracle";
    public const string LinuxComment = "scai sandbox instance: linux";
    public const string PoolComment = "scai sandbox instance: pool";
    public const string PoolKeepResumedComment = "scai sandbox instance: pool keep-resumed";
    public const string LinuxUser = "sandbox";
    public const string LinuxVolume = "data";
    public const int LinuxVolumeGi = 32;
    public const string OracleVolume = "oradata";
    public const string WindowsVolume = "storage";
    public const string PasswordVariableMarker = "PASSWORD";
    public const string SqlUser = "aim_sandbox";
    public const string OracleUser = "system";
    public const string OracleService = "FREEPDB1";
    public const int OraclePort = 1521;
    public const string DefaultInstanceFamily = "CPU_X64_M";
    public const string OracleDefaultInstanceFamily = "CPU_X64_S";
    public const string Qa6InstanceFamily = "TEST";
    public const int DefaultMaxNodes = 4;
    public const int PoolAutoSuspendSeconds = 600;
    public const string NetworkBackend = "passt";
    public const string GuestIp = "20.20.20.2";
    public const int SqlPort = 1433;
    public const int SsisPort = 5001;
    public const int SnapshotFlushSeconds = 30;
    public const string SnapshotReadyState = "CREATED";
    public const int SnapshotReadyTimeoutSeconds = 1800;
    public const int SnapshotPollSeconds = 15;
    public const int BridgeJobTimeoutSeconds = 120;
    public const int PackageJobTimeoutSeconds = 600;
    public const int BridgePayloadMaxBytes = 2 * 1024 * 1024;
    public const int PackageMaxFiles = 50;
    public const int PackageMaxFileBytes = 10 * 1024 * 1024;
    public const int PackageMaxTotalBytes = 50 * 1024 * 1024;
    public const int ProbeBootRetrySeconds = 5;
    public const int ProbeBootRetryAttempts = 300;
    public const string SqlNotReady = "SQL Server is not accepting connections yet";
    public const int WebPort = 8006;
    public const string ProtectedQualificationDatabase = "AIM_WIN_QA6";
    public const string ProtectedQualificationSchema = "SSIS_QUALIFICATION_1027";
    public const string ProtectedQualificationService = "WINDOWS_SSIS";
    public const string ProtectedQualificationPool = "SSIS_QA6_1027_TEST_CP";
    public const string ProtectedQualificationMessage =
        "AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool SSIS_QA6_1027_TEST_CP are protected. scai will not create, pause, or delete them.";
    public const string ShowServicesInAccount = "SHOW SERVICES IN ACCOUNT";
    public const string ShowComputePools = "SHOW COMPUTE POOLS";
    public const string CurrentWarehouse = "SELECT CURRENT_WAREHOUSE()";
    public const string CurrentRole = "SELECT CURRENT_ROLE()";
    public const string CurrentSecondaryRoles =
        "SELECT CURRENT_SECONDARY_ROLES()";
    public const string UseSecondaryRolesNone =
        "USE SECONDARY ROLES NONE";
    public const string UseSecondaryRolesAll =
        "USE SECONDARY ROLES ALL";
    public const string BackupOnDeletePrefix =
        "SYS_BACKUP_ON_DELETE";
    public const string BackupOnDeleteRetention = "1d";
    public const string ShowBackupOnDeleteSnapshots =
        "SHOW SNAPSHOTS LIKE 'SYS_BACKUP_ON_DELETE%'"
        + " IN ACCOUNT";

    /// <summary>Reports whether SHOW SERVICES output was produced by this tool.</summary>
    public static bool IsOwned(string? comment) =>
        comment != null
        && comment.TrimStart().StartsWith(
            OwnershipMarker,
            StringComparison.OrdinalIgnoreCase);

    /// <summary>Reports whether an SSIS pool-store object is protected.</summary>
    public static bool IsProtectedQualificationService(
        string database,
        string schema,
        string name) =>
        database.Equals(
            ProtectedQualificationDatabase,
            StringComparison.OrdinalIgnoreCase)
        && schema.Equals(
            ProtectedQualificationSchema,
            StringComparison.OrdinalIgnoreCase)
        && name.Equals(
            ProtectedQualificationService,
            StringComparison.OrdinalIgnoreCase);

    /// <summary>Reports whether a compute pool is protected.</summary>
    public static bool IsProtectedQualificationPool(
        string? pool) =>
        pool != null
        && pool.Equals(
            ProtectedQualificationPool,
            StringComparison.OrdinalIgnoreCase);

    /// <summary>Reports whether a value can be used as a Snowflake identifier.</summary>
    public static bool IsValidIdentifier(string value) =>
        value != null
        && IdentifierPattern().IsMatch(value)
        && !BreaksDollarQuote(value);

    /// <summary>Rejects literal values that would close the SQL batch's dollar quote.</summary>
    public static bool BreaksDollarQuote(string value) =>
        value != null && value.Contains("$$", StringComparison.Ordinal);

    /// <summary>Detects a raw database password embedded in a connection string.</summary>
    public static bool HasConnectionStringPassword(string? value) =>
        value != null && ConnectionStringPasswordPattern().IsMatch(value);

    /// <summary>Accepts generated opaque proxy credentials safe to embed in SQL.</summary>
    public static bool IsValidSecretValue(string? value) =>
        value != null && SecretValuePattern().IsMatch(value);

    /// <summary>Returns null when the SQL reference is a bounded, immutable image.</summary>
    public static string? ValidateImage(string? image)
    {
        if (string.IsNullOrWhiteSpace(image))
        {
            return "image is required";
        }

        var tagIndex = image.LastIndexOf(':');
        if (tagIndex <= 0)
        {
            return "image must include an immutable tag";
        }

        var repository = image[..tagIndex];
        var tag = image[(tagIndex + 1)..];
        var parts = repository.Split(
            '/',
            StringSplitOptions.RemoveEmptyEntries);
        if (!repository.StartsWith('/') || parts.Length != 4)
        {
            return "image must be /database/schema/repository/image:tag";
        }
        if (tag.Length == 0
            || tag.Equals(
                "dev",
                StringComparison.OrdinalIgnoreCase))
        {
            return "image tag must not be dev";
        }

        return parts.Append(tag).All(ImagePartPattern().IsMatch)
            ? null
            : "image contains unsupported characters";
    }

    /// <summary>Extracts the database and schema holding an image's repository.</summary>
    public static (string Database, string Schema)? ImageLocation(
        string image)
    {
        var repository = image.Split(':')[0].Split(
            '/',
            StringSplitOptions.RemoveEmptyEntries);
        return repository.Length == 4
            ? (repository[0].ToUpperInvariant(),
                repository[1].ToUpperInvariant())
            : null;
    }

    /// <summary>Splits DATABASE.SCHEMA.SERVICE; a short name keeps the defaults.</summary>
    public static (string Database, string Schema, string Name) SplitName(
        string name,
        string database,
        string schema)
    {
        var parts = name.Split('.');
        return parts.Length == 3
            ? (parts[0], parts[1], parts[2])
            : (database, schema, name);
    }

    /// <summary>
    /// Explains an explicit location conflict before any
    /// account DESCRIBE.
    /// </summary>
    public static string? LocationConflict(
        string name,
        string? database,
        string? schema)
    {
        var parts = name.Split('.');
        if (parts.Length != 3)
        {
            return null;
        }

        if (!string.IsNullOrEmpty(database)
            && !database.Equals(
                parts[0],
                StringComparison.OrdinalIgnoreCase))
        {
            return "--database does not match the database in --name.";
        }
        return !string.IsNullOrEmpty(schema)
            && !schema.Equals(
                parts[1],
                StringComparison.OrdinalIgnoreCase)
                ? "--schema does not match the schema in --name."
                : null;
    }

    /// <summary>Lists services in an exact schema.</summary>
    public static string ShowServicesLike(
        string database,
        string schema,
        string name) =>
        $"SHOW SERVICES LIKE '{name}' IN SCHEMA "
        + $"{database}.{schema}";

    public static string ShowServicesInPool(string pool) =>
        "SHOW SERVICES IN COMPUTE POOL " + pool;

    public static string ShowComputePoolsLike(string pool) =>
        "SHOW COMPUTE POOLS LIKE '" + pool + "'";

    public static string UseSecondaryRoles(
        IEnumerable<string> roles) =>
        "USE SECONDARY ROLES " + string.Join(", ", roles);

    public static string UseWarehouse(string warehouse) =>
        "USE WAREHOUSE " + warehouse;

    public static string ServiceStatus(string fqn) =>
        "SELECT SYSTEM$GET_SERVICE_STATUS('"
        + fqn + "')";

    public static string CreatePool(
        SandboxInstanceCreateRequest request) =>
        $"CREATE COMPUTE POOL IF NOT EXISTS "
        + $"{request.Instance.ComputePool} "
        + $"MIN_NODES = 1 MAX_NODES = "
        + $"{request.MaxNodes} INSTANCE_FAMILY = "
        + $"{request.InstanceFamily} "
        + $"AUTO_RESUME = TRUE AUTO_SUSPEND_SECS = "
        + $"{(request.KeepPoolResumed
            ? 0
            : PoolAutoSuspendSeconds)} "
        + $"COMMENT = '{(request.KeepPoolResumed
            ? PoolKeepResumedComment
            : PoolComment)}'";

    public static string KeepPoolResumed(string pool) =>
        $"ALTER COMPUTE POOL {pool} SET "
        + $"AUTO_SUSPEND_SECS = 0 COMMENT = '"
        + PoolKeepResumedComment + "'";

    public static bool IsPoolKeptResumed(string? comment) =>
        comment != null
        && comment.Trim().StartsWith(
            PoolKeepResumedComment,
            StringComparison.OrdinalIgnoreCase);

    public static string ResumePool(string pool) =>
        "ALTER COMPUTE POOL " + pool + " RESUME";

    public static string SuspendPool(string pool) =>
        "ALTER COMPUTE POOL " + pool + " SUSPEND";

    public static string DropPool(string pool) =>
        "DROP COMPUTE POOL IF EXISTS " + pool;

    public static string CreateSqlSecret(
        SandboxInstanceDefinition instance,
        string password,
        string user = SqlUser) =>
        $"CREATE OR REPLACE SECRET "
        + $"{instance.SqlSecretFqn} TYPE = PASSWORD "
        + $"USERNAME = '{user}' PASSWORD = '"
        + $"{password?.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("'", "''", StringComparison.Ordinal)}'";

    public static string OracleSpec(
        SandboxInstanceCreateRequest request) =>
        $"spec:\n"
        + $"  containers:\n"
        + $"    - name: oracle\n"
        + $"      image: {request.Image}\n"
        + $"      secrets:\n"
        + $"        - snowflakeSecret: "
        + $"{request.Instance.SqlSecretFqn}\n"
        + $"          secretKeyRef: password\n"
        + $"          envVarName: "
        + $"ORACLE_PASSWORD\n"
        + $"      volumeMounts:\n"
        + $"        - name: {OracleVolume}\n"
        + $"          mountPath: "
        + $"/opt/oracle/oradata\n"
        + $"        - name: dshm\n"
        + $"          mountPath: /dev/shm\n"
        + $"  endpoints:\n"
        + $"    - {{ name: oracle, port: "
        + $"{OraclePort}, protocol: TCP, "
        + $"public: false }}\n"
        + $"  volumes:\n"
        + $"    - name: {OracleVolume}\n"
        + $"      source: block\n"
        + $"      size: 32Gi\n"
        + $"{BlockConfig(request.FromSnapshot)}\n"
        + $"    - name: dshm\n"
        + $"      source: memory\n"
        + $"      size: 2Gi";

    /// <summary>Single-container Oracle FREE service.</summary>
    public static string CreateOracleService(
        SandboxInstanceCreateRequest request) =>
        $"CREATE SERVICE {request.Instance.Fqn} "
        + $"IN COMPUTE POOL "
        + $"{request.Instance.ComputePool} "
        + $"FROM SPECIFICATION $${OracleSpec(request)}$$"
        + $" MIN_INSTANCES = 1 MAX_INSTANCES = 1 "
        + $"COMMENT = '{OracleComment}'";

    /// <summary>Generated SPCS spec for a generic Linux database.</summary>
    public static string LinuxSpec(
        SandboxInstanceCreateRequest request,
        SandboxLinuxShape shape)
    {
        var lines = new List<string>
        {
            "spec:",
            "  containers:",
            "    - name: db",
            $"      image: {request.Image}",
        };
        if (shape.Environment.Count > 0)
        {
            lines.Add("      env:");
            lines.AddRange(
                shape.Environment.Select(
                    pair => "        "
                        + pair.Key
                        + ": "
                        + JsonSerializer.Serialize(pair.Value)));
        }
        if (shape.PasswordVariables.Count > 0)
        {
            lines.Add("      secrets:");
            foreach (var variable in shape.PasswordVariables)
            {
                lines.Add(
                    "        - snowflakeSecret: "
                    + request.Instance.SqlSecretFqn);
                lines.Add("          secretKeyRef: password");
                lines.Add(
                    "          envVarName: "
                    + variable);
            }
        }
        lines.Add("      volumeMounts:");
        lines.Add("        - name: " + LinuxVolume);
        lines.Add("          mountPath: " + shape.VolumePath);
        lines.Add("  endpoints:");
        lines.Add(
            $"    - {{ name: db, port: {shape.Port}, "
            + $"protocol: TCP, public: false }}");
        lines.Add("  volumes:");
        lines.Add("    - name: " + LinuxVolume);
        lines.Add("      source: block");
        lines.Add(
            $"      size: {LinuxVolumeGi}Gi");
        lines.Add(BlockConfig(request.FromSnapshot));
        return string.Join("\n", lines);
    }

    public static string CreateLinuxService(
        SandboxInstanceCreateRequest request,
        SandboxLinuxShape shape) =>
        $"CREATE SERVICE {request.Instance.Fqn} "
        + $"IN COMPUTE POOL "
        + $"{request.Instance.ComputePool} "
        + $"FROM SPECIFICATION $${LinuxSpec(request, shape)}$$"
        + $" MIN_INSTANCES = 1 MAX_INSTANCES = 1 "
        + $"COMMENT = '{LinuxComment}'";

    /// <summary>Does this COMMENT identify a single-container sandbox?</summary>
    public static bool IsContainerComment(string? comment) =>
        string.Equals(
            comment,
            OracleComment,
            StringComparison.OrdinalIgnoreCase)
        || string.Equals(
            comment,
            LinuxComment,
            StringComparison.OrdinalIgnoreCase);

    /// <summary>The persistent volume a sandbox kind mounts.</summary>
    public static string VolumeFor(string? comment) =>
        string.Equals(
            comment,
            OracleComment,
            StringComparison.OrdinalIgnoreCase)
            ? OracleVolume
            : string.Equals(
                comment,
                LinuxComment,
                StringComparison.OrdinalIgnoreCase)
                ? LinuxVolume
                : WindowsVolume;

    public static string CreateProxySecret(
        SandboxInstanceDefinition instance,
        string token) =>
        $"CREATE OR REPLACE SECRET "
        + $"{instance.ProxySecretFqn} TYPE = "
        + $"GENERIC_STRING SECRET_STRING = '"
        + $"{token}'";

    public static string DropSecret(string fqn) =>
        "DROP SECRET IF EXISTS " + fqn;

    public static string ShowSecretsLike(
        string database,
        string schema,
        string name) =>
        $"SHOW SECRETS LIKE '{name}' IN SCHEMA "
        + $"{database}.{schema}";

    /// <summary>
    /// Generated SPCS spec with exactly two SQL
    /// secrets, one proxy secret, storage, and
    /// internal endpoints.
    /// </summary>
    public static string WindowsSpec(
        SandboxInstanceCreateRequest request) =>
        $"spec:\n"
        + $"  containers:\n"
        + $"    - name: windows\n"
        + $"      image: {request.Image}\n"
        + $"      env:\n"
        + $"        VERSION: \"2022\"\n"
        + $"        KVM: \"{(request.Kvm
            ? "Y" : "N")}\"\n"
        + $"        NETWORK: \""
        + $"{NetworkBackend}\"\n"
        + $"        IP: \"{GuestIp}\"\n"
        + $"        RAM_SIZE: \"8G\"\n"
        + $"        CPU_CORES: \"4\"\n"
        + $"        DISK_SIZE: \"56G\"\n"
        + $"        USER_PORTS: "
        + $"\"{SqlPort},{SsisPort}\"\n"
        + $"      secrets:\n"
        + $"        - snowflakeSecret: "
        + $"{request.Instance.SqlSecretFqn}\n"
        + $"          secretKeyRef: username\n"
        + $"          envVarName: "
        + $"AIM_SQL_USER\n"
        + $"        - snowflakeSecret: "
        + $"{request.Instance.SqlSecretFqn}\n"
        + $"          secretKeyRef: password\n"
        + $"          envVarName: "
        + $"AIM_SQL_PASSWORD\n"
        + $"        - snowflakeSecret: "
        + $"{request.ProxySecretFqn}\n"
        + $"          secretKeyRef: secret_string\n"
        + $"          envVarName: "
        + $"AIM_PROXY_TOKEN\n"
        + $"      readinessProbe:\n"
        + $"        port: {SsisPort}\n"
        + $"        path: /health\n"
        + $"      volumeMounts:\n"
        + $"        - name: {WindowsVolume}\n"
        + $"          mountPath: /storage\n"
        + $"  endpoints:\n"
        + $"    - {{ name: sql, port: "
        + $"{SqlPort}, public: false }}\n"
        + $"    - {{ name: ssis, port: "
        + $"{SsisPort}, public: false }}\n"
        + $"    - {{ name: web, port: "
        + $"{WebPort}, public: false }}\n"
        + $"  volumes:\n"
        + $"    - name: {WindowsVolume}\n"
        + $"      source: block\n"
        + $"      size: 64Gi\n"
        + $"{BlockConfig(request.FromSnapshot)}";

    /// <summary>
    /// Full CREATE SERVICE statement, including
    /// an optional external access
    /// integration.
    /// </summary>
    public static string CreateWindowsService(
        SandboxInstanceCreateRequest request)
    {
        var external =
            string.IsNullOrWhiteSpace(
                request.ExternalAccessIntegration)
            ? string.Empty
            : " EXTERNAL_ACCESS_INTEGRATIONS = ("
              + request.ExternalAccessIntegration + ")";
        return
            $"CREATE SERVICE {request.Instance.Fqn} "
            + $"IN COMPUTE POOL "
            + $"{request.Instance.ComputePool} "
            + $"FROM SPECIFICATION $${WindowsSpec(request)}$$"
            + $"{external} MIN_INSTANCES = 1 "
            + $"MAX_INSTANCES = 1 COMMENT = '{WindowsComment}'";
    }

    /// <summary>Stage that carries SSIS packages and their per-job results.</summary>
    public static string CreateBridgeStage(
        SandboxInstanceDefinition instance) =>
        "CREATE STAGE IF NOT EXISTS " + instance.BridgeStageFqn
        + " DIRECTORY = (ENABLE = TRUE) ENCRYPTION = (TYPE = 'SNOWFLAKE_SSE')";

    /// <summary>Queue of SSIS jobs the bridge polls and answers.</summary>
    public static string CreateBridgeJobs(
        SandboxInstanceDefinition instance) =>
        "CREATE TABLE IF NOT EXISTS " + instance.BridgeJobsFqn
        + " (JOB_ID VARCHAR NOT NULL, SERVICE VARCHAR NOT NULL, OPERATION VARCHAR NOT NULL,"
        + " PAYLOAD VARIANT NOT NULL, STATUS VARCHAR NOT NULL DEFAULT 'QUEUED', RESULT VARIANT, ERROR VARCHAR,"
        + " REQUESTED_BY VARCHAR NOT NULL DEFAULT CURRENT_USER(), REQUESTED_ROLE VARCHAR NOT NULL DEFAULT CURRENT_ROLE(),"
        + " CREATED_AT TIMESTAMP_LTZ NOT NULL DEFAULT CURRENT_TIMESTAMP(), UPDATED_AT TIMESTAMP_LTZ NOT NULL DEFAULT CURRENT_TIMESTAMP(),"
        + " CLAIMED_BY VARCHAR, CLAIMED_AT TIMESTAMP_LTZ, FINISHED_AT TIMESTAMP_LTZ, RESULT_STAGE_PATH VARCHAR,"
        + " CONSTRAINT " + instance.Name + "_BRIDGE_JOBS_PK PRIMARY KEY (JOB_ID))";

    public static string ShowBridgeJobsTable(
        SandboxInstanceDefinition instance) =>
        $"SHOW TABLES LIKE '{instance.Name}_BRIDGE_JOBS' IN SCHEMA {instance.Database}.{instance.Schema}";

    public static string ActiveBridgeJobs(
        SandboxInstanceDefinition instance) =>
        "SELECT COUNT(*) FROM " + instance.BridgeJobsFqn
        + " WHERE STATUS IN ('QUEUED', 'RUNNING')";

    /// <summary>Spec for the bridge container that relays queued jobs to the sandbox.</summary>
    public static string BridgeSpec(
        SandboxInstanceCreateRequest request,
        string host,
        string warehouse) =>
        $"spec:\n"
        + $"  containers:\n"
        + $"    - name: bridge\n"
        + $"      image: {request.BridgeImage}\n"
        + $"      env:\n"
        + $"        AIM_SANDBOX_HOST: \"{host}\"\n"
        + $"        AIM_SANDBOX_PORT: \""
        + $"{BridgeTargetPort(request)}\"\n"
        + $"        AIM_JOBS_TABLE: "
        + $"\"{request.Instance.BridgeJobsFqn}\"\n"
        + $"        AIM_RESULT_STAGE: "
        + $"\"{request.Instance.BridgeStageFqn}\"\n"
        + $"        SNOWFLAKE_WAREHOUSE: \"{warehouse}\"\n"
        + $"      secrets:\n"
        + $"        - snowflakeSecret: "
        + $"{request.Instance.SqlSecretFqn}\n"
        + $"          secretKeyRef: username\n"
        + $"          envVarName: AIM_SQL_USER\n"
        + $"        - snowflakeSecret: "
        + $"{request.Instance.SqlSecretFqn}\n"
        + $"          secretKeyRef: password\n"
        + $"          envVarName: AIM_SQL_PASSWORD\n"
        + $"        - snowflakeSecret: "
        + $"{request.ProxySecretFqn}\n"
        + $"          secretKeyRef: secret_string\n"
        + $"          envVarName: AIM_PROXY_TOKEN\n"
        + $"      readinessProbe:\n"
        + $"        port: 8080\n"
        + $"        path: /health\n"
        + $"  endpoints:\n"
        + $"    - {{ name: health, port: 8080, protocol: HTTP, public: false }}";

    private static int BridgeTargetPort(
        SandboxInstanceCreateRequest request) =>
        request.IsLinux
            ? request.Linux?.Port ?? 0
            : request.IsOracle
                ? OraclePort
                : SqlPort;

    public static string CreateBridgeService(
        SandboxInstanceCreateRequest request,
        string host,
        string warehouse) =>
        $"CREATE SERVICE IF NOT EXISTS {request.Instance.BridgeFqn} "
        + $"IN COMPUTE POOL {request.Instance.ComputePool} "
        + $"FROM SPECIFICATION $${BridgeSpec(request, host, warehouse)}$$"
        + $" QUERY_WAREHOUSE = {warehouse} "
        + $"MIN_INSTANCES = 1 MAX_INSTANCES = 1 "
        + $"COMMENT = '{BridgeComment}'";

    public static string ResumeService(string fqn) =>
        "ALTER SERVICE " + fqn + " RESUME";

    public static string SuspendService(string fqn) =>
        "ALTER SERVICE " + fqn + " SUSPEND";

    /// <summary>Internal point-in-time request.</summary>
    public static string CreateSnapshot(
        string snapshot,
        SandboxInstanceDefinition instance,
        string volume) =>
        $"CREATE SNAPSHOT {snapshot} "
        + $"FROM SERVICE {instance.Fqn} VOLUME "
        + $"\"{volume}\" INSTANCE 0";

    public static string ShowSnapshots(
        string database,
        string schema) =>
        "SHOW SNAPSHOTS IN SCHEMA " + database + "."
        + schema;

    public static string ShowSnapshotsLike(
        string database,
        string schema,
        string snapshot) =>
        $"SHOW SNAPSHOTS LIKE '{snapshot}' "
        + $"IN SCHEMA {database}.{schema}";

    public static string DropSnapshot(string snapshot) =>
        "DROP SNAPSHOT IF EXISTS " + snapshot;

    public static string InsertBridgeJob(
        string jobsFqn,
        string jobId,
        string serviceFqn,
        string operation,
        string payloadJson)
    {
        var body = payloadJson
            .Replace("\\", "\\\\", StringComparison.Ordinal)
            .Replace("'", "''", StringComparison.Ordinal);
        return "INSERT INTO " + jobsFqn
            + " (JOB_ID, SERVICE, OPERATION, PAYLOAD) "
            + "SELECT '" + jobId + "', '" + serviceFqn
            + "', '" + operation + "', PARSE_JSON('"
            + body + "')";
    }

    public static string SelectBridgeJob(
        string jobsFqn,
        string jobId) =>
        $"SELECT STATUS, RESULT::VARCHAR AS RESULT, "
        + $"ERROR FROM {jobsFqn} WHERE JOB_ID = '{jobId}'";

    /// <summary>
    /// Guarded owner failure for a job that never
    /// reached RUNNING.
    /// </summary>
    public static string FailUnclaimedBridgeJob(
        string jobsFqn,
        string jobId) =>
        $"UPDATE {jobsFqn} SET STATUS = 'FAILED', ERROR = "
        + $"'not claimed by the bridge before the timeout', "
        + $"UPDATED_AT = CURRENT_TIMESTAMP(), "
        + $"FINISHED_AT = CURRENT_TIMESTAMP() WHERE "
        + $"JOB_ID = '{jobId}' AND STATUS = 'QUEUED'";

    public static string DropService(string fqn) =>
        "DROP SERVICE IF EXISTS " + fqn;

    public static string DropStage(string fqn) =>
        "DROP STAGE IF EXISTS " + fqn;

    public static string DropTable(string fqn) =>
        "DROP TABLE IF EXISTS " + fqn;

    public static string DescribeService(string fqn) =>
        "DESCRIBE SERVICE " + fqn;

    /// <summary>Returns the fully qualified secret that feeds the proxy token in a service spec, if any.</summary>
    public static string? ProxySecretInSpec(string? spec)
    {
        if (string.IsNullOrWhiteSpace(spec))
        {
            return null;
        }
        foreach (var block in spec.Split(
            "snowflakeSecret:",
            StringSplitOptions.None).Skip(1))
        {
            if (!ProxyTokenEnvPattern().IsMatch(block))
            {
                continue;
            }
            var reference = SecretObjectNamePattern()
                .Match(block);
            if (!reference.Success)
            {
                continue;
            }
            var parts = reference.Groups["fqn"].Value
                .Split('.');
            if (parts is not { Length: 3 })
            {
                continue;
            }
            if (parts.All(IsValidIdentifier))
            {
                return reference.Groups["fqn"].Value;
            }
        }
        return null;
    }

    /// <summary>SPECIFICATION YAML block-storage section with final disposal.</summary>
    private static string BlockConfig(string? snapshot) =>
        "      blockConfig:\n"
        + (string.IsNullOrWhiteSpace(snapshot)
            ? string.Empty
            : $"        initialContents:\n          fromSnapshot: {snapshot}\n")
        + $"        snapshotOnDelete: true\n"
        + $"        snapshotDeleteAfter: 1d";

    [GeneratedRegex(@"^[A-Za-z_][A-Za-z0-9_$]*$")]
    private static partial Regex IdentifierPattern();

    [GeneratedRegex(@"^[A-Za-z0-9_-]{16,256}$")]
    private static partial Regex SecretValuePattern();

    [GeneratedRegex(@"^[A-Za-z0-9_.-]+$")]
    private static partial Regex ImagePartPattern();

    [GeneratedRegex(
        @"(?:^|[;\s""'{,])(?:password|pwd)\s*=",
        RegexOptions.IgnoreCase)]
    private static partial Regex ConnectionStringPasswordPattern();

    [GeneratedRegex(
        @"envVarName:\s*""?AIM_PROXY_TOKEN""?(?:\s|$)")]
    private static partial Regex ProxyTokenEnvPattern();

    [GeneratedRegex(
        @"\A\s*(?:objectName:\s*)?""?(?<fqn>[A-Za-z0-9_$.]+)""?")]
    private static partial Regex SecretObjectNamePattern();
}
