/*
 * Runs pre-flight checks against a Snowflake account and turns each finding into a DiagnosticCheck
 * row rated Pass, Warning, Fail or Skipped, usually with the grant that would fix it. Each of the
 * three public entry points opens its own executor through TryCreateDiagnosticsExecutorAsync and
 * confirms the session with GetSessionInfo. If either step fails, it returns a single session row,
 * and it disposes the executor in a finally block. The cloud run walks the warehouse, the
 * database, the metadata schemas, the tracker versions, the stages, object ownership and the
 * task-queue procedure in a fixed order, because later steps read instance fields that earlier
 * steps set. Schema states, pool states and the service capability are cached on the instance and
 * kept for its lifetime.
 */
using System.Collections.Frozen;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Every Snowflake probe goes through privilegeProber and the executor opened here;
/// executorProvider is used only to open that connection. GetConnectionString and
/// GetCancellationToken come from the base context, since this type does not declare them.
/// </summary>
public class SnowflakeDiagnosticsOperations(
  IExecutorProvider executorProvider, ISnowflakePrivilegeProber privilegeProber,
  ILogger<SnowflakeDiagnosticsOperations> logger)
  : Core.Operations.OperationsContext, IDiagnosticsOperations
{
  /// <summary>
  /// The schema in the metadata database where full-SPCS mode probes CREATE SECRET and CREATE
  /// NETWORK RULE.
  /// </summary>
  private const string PublicSchemaName = "PUBLIC";

  /// <summary>
  /// Used alone as the label when the session has no warehouse, and otherwise followed by the
  /// warehouse name.
  /// </summary>
  private const string WarehouseLabel = "USAGE on warehouse";

  private const string WarehouseOperateLabel = "OPERATE on warehouse";

  /// <summary>
  /// Followed by the warehouse name in the row that AddWarehouseSizeCheck adds.
  /// </summary>
  private const string WarehouseSizeLabel = "Size of warehouse";

  /// <summary>
  /// Non-literal — always references SnowConvertMetadata.MigrationSchema
  /// </summary>
  private static string DataMigrationSchemaName => SnowConvertMetadata.MigrationSchema;

  /// <summary>
  /// Like the other metadata schema names, this is read from SnowConvertMetadata on every access
  /// rather than stored here.
  /// </summary>
  private static string DataValidationSchemaName => SnowConvertMetadata.ValidationSchema;

  private static string TempSchemaName => SnowConvertMetadata.TempSchema;

  /// <summary>
  /// A stage with this name is expected in both the migration schema and the validation schema;
  /// AddStageAccessChecks builds database.schema.TASK_RESULTS from it.
  /// </summary>
  private const string TaskResultsStageName = "TASK_RESULTS";

  /// <summary>
  /// Followed by the schema name to form one ownership row per metadata schema.
  /// </summary>
  private const string ExistingObjectsLabelPrefix = "Access to existing objects in";

  /// <summary>
  /// Serves as the count alias in the tracker query and as the key used to read the count back, so
  /// the two must stay identical.
  /// </summary>
  private const string AppliedVersionsColumn = "APPLIED";

  private static string CommonSchemaName => SnowConvertMetadata.CommonSchema;
  private static string SnowConvertAiDatabaseName => SnowConvertMetadata.DatabaseName;

  // Migration trackers in the common schema and the number of versions each expects.
  private static readonly (string Table, int Expected)[] MigrationTrackers =
    [("SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK", 93),
     ("SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK_ICEBERG", 38)];

  /// <summary>One migration tracker and the versions applied in it.</summary>
  private readonly record struct TrackerRead(string Table, int Expected, long? Applied);

  // Reset at the start of each run. Written by the tracker reads and the metadata-schema
  // create checks, read by the later checks and the version summary.
  private bool metadataSchemaCurrent;
  /// <summary>
  /// Starts empty, so version-based decisions treat every tracker as unread until
  /// ReadMigrationTrackersAsync replaces the list.
  /// </summary>
  private IReadOnlyList<TrackerRead> trackerReads = [];

  // Set while enumerating the metadata-schema create sets when a grant the schema
  // deployment needs is missing.
  private bool deploymentCreateMissing;

  /// <summary>
  /// Label of the single row that MetadataSchemaVersionCheck adds after all the schema checks.
  /// </summary>
  private const string MetadataSchemaVersionLabel = "Metadata schema version";

  private const string PullTasksProcedure = "PULL_TASKS";
  /// <summary>
  /// The argument types here must match the deployed procedure exactly, because Snowflake
  /// identifies a procedure in GRANT USAGE by its name and argument types.
  /// </summary>
  private const string PullTasksSignature = PullTasksProcedure + "(TEXT, TEXT, TEXT, INT)";
  private const string PullTasksLabel = "Task queue procedure " + PullTasksProcedure;

  /// <summary>
  /// These column names are written as double-quoted aliases in the SQL built below, so Snowflake
  /// keeps their lowercase spelling and the row dictionaries can be read with them directly.
  /// </summary>
  private const string SchemaNameColumn = "schema_name";
  private const string OwnerColumn = "owner";
  private const string OwnerInSessionColumn = "owner_in_session";
  private const string ObjectNameColumn = "object_name";
  private const string ObjectKindColumn = "object_kind";
  private const string ArgumentSignatureColumn = "argument_signature";
  /// <summary>
  /// Caps how many GRANT OWNERSHIP statements one row lists; with 25 foreign objects, 20 are listed
  /// and the text ends with " and 5 more".
  /// </summary>
  private const int ForeignObjectsListed = 20;

  private const string SessionLabel = "Snowflake session";
  private const string ExtractionStageLabelPrefix = "READ on extraction stage";
  private const string SpcsLabelCreateComputePool = "CREATE COMPUTE POOL privilege";
  private const string SpcsLabelPoolOperate = "OPERATE on compute pool";
  private const string SpcsLabelServiceState = "Existing orchestrator service";
  /// <summary>
  /// Pools whose names begin with this prefix are dropped from the candidate pools but still get an
  /// entry in poolStates.
  /// </summary>
  private const string SystemComputePoolPrefix = "SYSTEM_COMPUTE_POOL_";
  private const string SpcsLabelCreateEai = "CREATE EXTERNAL ACCESS INTEGRATION privilege";
  private const string SpcsLabelCreateSecret = "CREATE SECRET on PUBLIC schema";
  private const string SpcsLabelNetworkRule = "CREATE NETWORK RULE on PUBLIC schema";
  private const string SpcsLabelCreateService = "CREATE SERVICE on schema";
  private const string LabelCreatePipe = "CREATE PIPE on TEMP schema";
  private const string SpcsLabelFullLocalSkipped = "SPCS account privileges";
  /// <summary>
  /// Keyed by the schema name exactly as callers pass it, using the default case-sensitive
  /// comparer.
  /// </summary>
  private readonly Dictionary<string, SnowflakePrivilegeProber.SchemaProbeResult> schemaStateCache = new();

  // Default names of the services the product deploys.
  private const string OrchestratorServiceName = "DATA_MIGRATION_SERVICE";
  /// <summary>
  /// Checked only in full-SPCS mode; a worker under any other name is reported as not checked.
  /// </summary>
  private const string DefaultWorkerServiceName = "DATA_EXCHANGE_WORKER_SERVICE";

  // Pool state from the pool listing, filled by QueryUsableComputePoolsAsync so later
  // checks do not re-run SHOW COMPUTE POOLS.
  private Dictionary<string, string> poolStates = new(StringComparer.OrdinalIgnoreCase);

  /// <summary>
  /// Null until GetServiceCapabilityAsync first runs; after that, every SPCS check reuses the same
  /// answer.
  /// </summary>
  private ServiceCapability? serviceCapabilityCache;

  /// <summary>
  /// Sizes are compared after hyphens are removed and the value is uppercased, so "X-Large" becomes
  /// XLARGE. XSMALL and SMALL are not in the set and never trigger the size warning.
  /// </summary>
  private static readonly HashSet<string> LargeWarehouseSizes = new(StringComparer.Ordinal)
  {
    "MEDIUM", "LARGE", "XLARGE", "XXLARGE", "XXXLARGE", "2XLARGE", "3XLARGE", "4XLARGE", "5XLARGE", "6XLARGE"
  };

  // INFORMATION_SCHEMA views listing objects the schema migrations replace or alter.
  private static readonly (string Source, string NameColumn, string OwnerColumn, string SchemaColumn,
    string KindExpression, string? SignatureColumn)[] ReplacedObjectSources =
    [
      ("TABLES", "TABLE_NAME", "TABLE_OWNER", "TABLE_SCHEMA",
        "CASE WHEN TABLE_TYPE = 'VIEW' THEN 'VIEW' ELSE 'TABLE' END", null),
      ("PROCEDURES", "PROCEDURE_NAME", "PROCEDURE_OWNER", "PROCEDURE_SCHEMA", "'PROCEDURE'", "ARGUMENT_SIGNATURE"),
      ("FILE_FORMATS", "FILE_FORMAT_NAME", "FILE_FORMAT_OWNER", "FILE_FORMAT_SCHEMA", "'FILE FORMAT'", null)
    ];

  /// <summary>
  /// The pattern skips a leading name, which is either double-quoted with "" escapes or a run of
  /// non-spaces, plus the whitespace after it, and captures the rest, trimmed, as the type. "ID
  /// NUMBER(38,0)" yields NUMBER(38,0), and "\"My Arg\" VARCHAR" yields VARCHAR.
  /// </summary>
  private static readonly Regex SignatureArgumentPattern = new(
    "^\\s*(?:\"(?:[^\"]|\"\")*\"|\\S+)\\s+(?<type>.+?)\\s*$",
    RegexOptions.Compiled | RegexOptions.CultureInvariant);

  /// <summary>
  /// ExistingObjectAccessCheck expands each pair into an ALL grant and a FUTURE grant, so these six
  /// pairs produce twelve GRANT statements.
  /// </summary>
  private static readonly (string Privileges, string ObjectType)[] ExistingObjectGrants =
    [
      ("SELECT, INSERT, UPDATE, DELETE, TRUNCATE", "TABLES"),
      ("SELECT", "VIEWS"),
      ("USAGE", "SEQUENCES"),
      ("USAGE", "PROCEDURES"),
      ("USAGE", "FILE FORMATS"),
      ("READ, WRITE", "STAGES")
    ];

  /// <summary>
  /// Matches uppercase names only, because Snowflake folds unquoted identifiers to uppercase; a
  /// name such as my_schema therefore gets quoted to keep its case.
  /// </summary>
  private static readonly Regex UnquotedIdentifierPattern = new(
    "^[A-Z_][A-Z0-9_$]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

  /// <summary>
  /// A name that matches the unquoted pattern but appears in this set is still quoted, because an
  /// unquoted reserved word cannot be written as an identifier.
  /// </summary>
  private static readonly FrozenSet<string> ReservedKeywords = new[]
  {
    "ACCOUNT", "ALL", "ALTER", "AND", "ANY", "AS", "ASOF", "BETWEEN", "BY", "CASE", "CAST", "CHECK",
    "COLUMN", "CONNECT", "CONNECTION", "CONSTRAINT", "CREATE", "CROSS", "CURRENT", "CURRENT_DATE",
    "CURRENT_TIME", "CURRENT_TIMESTAMP", "CURRENT_USER", "DATABASE", "DELETE", "DISTINCT", "DROP",
    "ELSE", "EXISTS", "FALSE", "FOLLOWING", "FOR", "FROM", "FULL", "GRANT", "GROUP", "GSCLUSTER",
    "HAVING", "ILIKE", "IN", "INCREMENT", "INNER", "INSERT", "INTERSECT", "INTO", "IS", "ISSUE",
    "JOIN", "LATERAL", "LEFT", "LIKE", "LOCALTIME", "LOCALTIMESTAMP", "MATCH_CONDITION", "MINUS",
    "NATURAL", "NOT", "NULL", "OF", "ON", "OR", "ORDER", "ORGANIZATION", "QUALIFY", "REGEXP",
    "REVOKE", "RIGHT", "RLIKE", "ROW", "ROWS", "SAMPLE", "SCHEMA", "SELECT", "SET", "SOME", "START",
    "TABLE", "TABLESAMPLE", "THEN", "TO", "TRIGGER", "TRUE", "TRY_CAST", "UNION", "UNIQUE", "UPDATE",
    "USING", "VALUES", "VIEW", "WHEN", "WHENEVER", "WHERE", "WINDOW", "WITH"
  }.ToFrozenSet(StringComparer.Ordinal);

  /// <summary>
  /// An all-null session, used whenever no session could be read or the run needs no connection.
  /// </summary>
  private static readonly SessionInfo EmptySession = new(null, null, null, null);

  /// <summary>
  /// Requires exactly three dot-separated parts, each either a double-quoted identifier with ""
  /// escapes or an unquoted identifier. DB.SCH.STG matches, DB.STG does not, and "a.b".S.T matches
  /// because the dot inside the quotes does not count as a separator.
  /// </summary>
  private static readonly Regex FullyQualifiedStageNamePattern = new(
    "^(?:\"(?:[^\"]|\"\")*\"|[A-Za-z_][A-Za-z0-9_$]*)(?:\\.(?:\"(?:[^\"]|\"\")*\"|[A-Za-z_][A-Za-z0-9_$]*)){2}$",
    RegexOptions.Compiled | RegexOptions.CultureInvariant);

  /// <summary>
  /// These six object types must be creatable for schema deployment; the skip helpers also emit one
  /// Skipped row per entry.
  /// </summary>
  private static readonly SnowflakePrivilegeProber.SchemaObjectPrivilege[] RequiredCreatePrivileges =
  [
    SnowflakePrivilegeProber.SchemaObjectPrivilege.Table,
    SnowflakePrivilegeProber.SchemaObjectPrivilege.Stage,
    SnowflakePrivilegeProber.SchemaObjectPrivilege.FileFormat,
    SnowflakePrivilegeProber.SchemaObjectPrivilege.Procedure,
    SnowflakePrivilegeProber.SchemaObjectPrivilege.View,
    SnowflakePrivilegeProber.SchemaObjectPrivilege.Sequence
  ];

  /// <summary>
  /// Probed only on the migration schema, where a missing grant gives a Warning rather than a Fail.
  /// </summary>
  private static readonly SnowflakePrivilegeProber.SchemaObjectPrivilege[] OptionalCreatePrivileges =
  [
    SnowflakePrivilegeProber.SchemaObjectPrivilege.Streamlit
  ];

  /// <summary>
  /// The validation schema appears here but is skipped by CheckRemainingMetadataSchemas, which
  /// handles it separately. The temp schema is marked EveryLoad, so a missing grant on it is always
  /// a Fail and never sets deploymentCreateMissing.
  /// </summary>
  private static IReadOnlyList<(string Schema, SnowflakePrivilegeProber.SchemaObjectPrivilege[] Required, SchemaCreateUse Use)>
    MetadataSchemaCreateSets() =>
    [
      (DataValidationSchemaName, RequiredCreatePrivileges, SchemaCreateUse.SchemaDeployment),
      (CommonSchemaName, [SnowflakePrivilegeProber.SchemaObjectPrivilege.Table], SchemaCreateUse.SchemaDeployment),
      (TempSchemaName, [SnowflakePrivilegeProber.SchemaObjectPrivilege.Table], SchemaCreateUse.EveryLoad)
    ];

  /// <summary>
  /// Rows are added in check order, and this order is required: tracker reads must come before the
  /// schema checks, the schema checks before the version row, and the version row before the
  /// task-queue check, because each later step reads fields the earlier ones set.
  /// </summary>
  public async Task<DiagnosticResult> RunCloudDiagnosticsAsync()
  {
    var (executor, openError) = await TryCreateDiagnosticsExecutorAsync();
    if (executor is null)
    {
      // When the executor is null, openError carries the innermost exception message from
      // TryCreateDiagnosticsExecutorAsync.
      return ConnectionOpenFailureResult(openError!);
    }

    try
    {
      var checks = new List<DiagnosticCheck>();

      var sessionProbe = await GetSessionInfo(executor);
      if (sessionProbe.Error is { } sessionError)
      {
        // Without a session no later probe can give a meaningful answer.
        return new DiagnosticResult(sessionProbe.Session, [SessionUnreachableCheck(sessionError)]);
      }
      var session = sessionProbe.Session;
      // If the session reported no role, currentRole is placeholder text rather than a role name,
      // and it appears in that form in the messages below.
      var currentRole = DescribeRole(session.Role);

      await AddWarehouseChecks(executor, session, checks);

      // When the database is not visible, no schema, stage or ownership probe can run.
      // CheckCanCreateDatabase adds the Skipped rows for the migration and validation schemas, and
      // this branch adds the CREATE PIPE row, so the report still lists those labels.
      if (!await CheckDatabase(executor, currentRole, checks))
      {
        await CheckCanCreateDatabase(executor, currentRole, checks);
        AddSkippedCreatePipeCheck(checks,
          $"Skipped — {SnowConvertAiDatabaseName} is not visible to this role, so {TempSchemaName} " +
          $"and CREATE PIPE on it could not be probed");
        return new DiagnosticResult(session, checks);
      }

      // These three fields are reset before the schema checks run, because MissingCreateCheck
      // reads metadataSchemaCurrent and sets deploymentCreateMissing while those checks run.
      trackerReads = await ReadMigrationTrackersAsync(executor);
      // A single complete tracker is enough: if the first tracker reads 93 of 93 and the other
      // reads 0 of 38, the schema counts as current.
      metadataSchemaCurrent = trackerReads.Any(r => r.Applied == r.Expected);
      deploymentCreateMissing = false;

      await CheckMigrationSchemaRequirements(executor, currentRole, checks);
      await CheckValidationSchemaRequirements(executor, currentRole, checks);
      await CheckRemainingMetadataSchemas(executor, currentRole, checks);
      // Added only after every create set has been probed, so deploymentCreateMissing already
      // covers all the schemas.
      checks.Add(MetadataSchemaVersionCheck(currentRole));
      await AddStageAccessChecks(executor, currentRole, checks);

      // Passes the raw role, which may be null, so the ownership rows can print the <role>
      // placeholder instead of the DescribeRole text.
      await AddExistingObjectAccessChecks(executor, session.Role, checks);
      await AddTaskQueueObjectChecks(executor, currentRole, checks);

      return new DiagnosticResult(session, checks);
    }
    finally
    {
      // The executor is disposed only when it implements IAsyncDisposable; all three entry points
      // follow the same pattern.
      if (executor is IAsyncDisposable asyncDisposable) await asyncDisposable.DisposeAsync();
    }
  }

  /// <summary>
  /// Verifies the current role can read each extraction stage **before** extraction
  /// runs. A missing grant fails here with a message naming the stage and the
  /// missing privilege, instead of as a raw Snowflake error mid-metadata-copy.
  /// </summary>
  public async Task<DiagnosticResult> RunExtractionStageReadDiagnosticsAsync(
    IEnumerable<string> stageFqns, string? expectedUnloadS3Url = null)
  {
    // Opens its own connection, independent of the cloud diagnostics run.
    var (executor, openError) = await TryCreateDiagnosticsExecutorAsync();
    if (executor is null)
    {
      return ConnectionOpenFailureResult(openError!);
    }

    try
    {
      var probe = await GetSessionInfo(executor);
      if (probe.Error is { } extractionSessionError)
      {
        return new DiagnosticResult(probe.Session, [SessionUnreachableCheck(extractionSessionError)]);
      }
      var checks = new List<DiagnosticCheck>();

      // Blank entries are dropped, and names are compared after trimming and removing a leading @,
      // ignoring case, so " @db.s.stg " and "DB.S.STG" produce one row.
      foreach (var stage in stageFqns
                 .Where(stage => !string.IsNullOrWhiteSpace(stage))
                 .Select(NormalizeStageName)
                 .Distinct(StringComparer.OrdinalIgnoreCase))
      {
        var label = $"{ExtractionStageLabelPrefix} {stage}";
        // Malformed names are reported and never passed to the prober, so paths and expressions do
        // not reach the probe SQL.
        if (!FullyQualifiedStageNamePattern.IsMatch(stage))
        {
          checks.Add(new DiagnosticCheck(label, DiagnosticStatus.Fail,
            "The extraction stage must be a fully qualified database.schema.stage name. " +
            "Quoted Snowflake identifiers are supported; stage paths and SQL expressions are not."));
          continue;
        }

        // One row per stage: Pass if the probe returns true, and a Fail that covers both a missing
        // stage and a missing grant otherwise.
        var canRead = await privilegeProber.ProbeStageReadAsync(executor, stage);
        checks.Add(canRead
          ? new DiagnosticCheck(label, DiagnosticStatus.Pass, $"The current role can read {stage}.")
          : new DiagnosticCheck(label, DiagnosticStatus.Fail,
            $"The stage {stage} does not exist or is not visible/readable by the current role. " +
            "Verify the stage name and grant READ on the stage."));

        // The S3 probe runs only when an expected unload URL is given, and it appends its own rows
        // right after that stage's READ row.
        if (!string.IsNullOrWhiteSpace(expectedUnloadS3Url))
        {
          checks.AddRange(await ExtractionStageS3Probe.ProbeAsync(
            executor, privilegeProber, logger, stage, expectedUnloadS3Url!));
        }
      }

      return new DiagnosticResult(probe.Session, checks);
    }
    finally
    {
      if (executor is IAsyncDisposable asyncDisposable) await asyncDisposable.DisposeAsync();
    }
  }

  private static string NormalizeStageName(string stage)
  {
    // Only leading @ characters are removed; a path such as @~ becomes ~, which the
    // fully-qualified pattern then rejects.
    return stage.Trim().TrimStart('@');
  }

  /// <summary>
  /// Checks the account and schema privileges a full-SPCS or hybrid deployment needs.
  /// Full-local setup creates no compute pool, service or integration, so the check is
  /// skipped for it.
  /// </summary>
  public async Task<DiagnosticResult> RunSpcsPrivilegeCheckAsync(SpcsDeploymentMode mode)
  {
    // Full-local mode returns before any connection is opened, so the result carries the empty
    // session.
    if (mode == SpcsDeploymentMode.FullLocal)
    {
      return new DiagnosticResult(EmptySession,
      [
        new DiagnosticCheck(SpcsLabelFullLocalSkipped, DiagnosticStatus.Skipped,
          "Full-local deployment — orchestrator and worker run locally; no SPCS account privileges required.")
      ]);
    }

    var (executor, openError) = await TryCreateDiagnosticsExecutorAsync();
    if (executor is null)
    {
      return ConnectionOpenFailureResult(openError!);
    }

    try
    {
      var checks = new List<DiagnosticCheck>();
      var probe = await GetSessionInfo(executor);
      if (probe.Error is { } sessionError)
      {
        return new DiagnosticResult(probe.Session, [SessionUnreachableCheck(sessionError)]);
      }
      var currentRole = DescribeRole(probe.Session.Role);

      await CheckSpcsAccountPrivilegesAsync(executor, currentRole, checks, mode);

      // SchemaExistsAsync is tri-state: true means listed, false means not listed, and null means
      // the lookup itself failed.
      var migrationSchemaExists = await SchemaExistsAsync(executor, DataMigrationSchemaName);
      if (migrationSchemaExists == true)
      {
        await CheckSpcsSchemaPrivilegesAsync(executor, currentRole, checks, mode);
      }
      else
      {
        // A failed lookup (null) gives Warning rows saying existence is unknown, while a schema
        // that is not listed (false) gives Skipped rows worded by the probed schema state.
        var schemaMissing = migrationSchemaExists == false;
        var state = schemaMissing
          ? await GetSchemaStateAsync(executor, DataMigrationSchemaName)
          : SnowflakePrivilegeProber.SchemaProbeResult.Unknown;
        var reason = !schemaMissing
          ? $"Could not verify {DataMigrationSchemaName} schema existence — check connection and role permissions"
          : state == SnowflakePrivilegeProber.SchemaProbeResult.ExistsWithoutPrivilege
            ? $"Skipped — {DataMigrationSchemaName} exists but is not visible to this role"
            : $"Skipped — {DataMigrationSchemaName} schema does not exist yet";
        var status = schemaMissing ? DiagnosticStatus.Skipped : DiagnosticStatus.Warning;
        // These are the labels CheckSpcsSchemaPrivilegesAsync would have produced for this mode.
        // The pool OPERATE row and the service-state rows are not emitted on this branch.
        string[] skippedChecks = mode switch
        {
          SpcsDeploymentMode.FullSpcs => [SpcsLabelCreateService, SpcsLabelCreateSecret, SpcsLabelNetworkRule],
          SpcsDeploymentMode.Hybrid => [SpcsLabelCreateService],
          _ => []
        };

        foreach (var label in skippedChecks)
        {
          checks.Add(new DiagnosticCheck(label, status, reason));
        }
      }

      return new DiagnosticResult(probe.Session, checks);
    }
    finally
    {
      if (executor is IAsyncDisposable asyncDisposable) await asyncDisposable.DisposeAsync();
    }
  }

  /// <summary>
  /// Virtual, so a subclass can supply a different executor; callers dispose the result when it
  /// implements IAsyncDisposable.
  /// </summary>
  protected virtual async Task<IDbExecutor> CreateDiagnosticsExecutorAsync(
    CancellationToken cancellationToken)
  {
    var connection = await executorProvider
      .GetOrCreateConnector(GetConnectionString(), new DbExecutionConfiguration(60, false))
      .OpenConnectionAsync();
    return new SingleConnectionDbExecutor(
      connection,
      60);
  }

  // When the connection is refused the open itself throws. Keep the error so the
  // caller can say what actually went wrong.
  private async Task<(IDbExecutor? Executor, string? Error)> TryCreateDiagnosticsExecutorAsync()
  {
    try
    {
      // Any exception here, including a refused connection, is logged and returned as a message
      // instead of being thrown.
      var executor = await CreateDiagnosticsExecutorAsync(GetCancellationToken());
      return (executor, null);
    }
    catch (Exception ex)
    {
      logger.LogError(ex, "Failed to open Snowflake connection for diagnostics");
      // The innermost exception message is kept because it names the actual cause rather than a
      // wrapper exception.
      return (null, ExceptionUtils.GetInnermostExceptionMessage(ex));
    }
  }

  /// <summary>
  /// Used by all three entry points when the connection could not be opened, so a refused open and
  /// a failed session query look the same.
  /// </summary>
  private static DiagnosticResult ConnectionOpenFailureResult(string error)
    => new(EmptySession, [SessionUnreachableCheck(error)]);

  // Used when the session cannot be established: one failure, one row.
  private static DiagnosticCheck SessionUnreachableCheck(string error) =>
    new(SessionLabel, DiagnosticStatus.Fail,
      $"Could not open a Snowflake session, so no object or privilege was checked. Snowflake reported: {error}. " +
      "Verify the account, user, role, warehouse and database this connection resolves to — the database is " +
      "sent in the login request, so one that does not exist or is not visible to the role fails the login itself, not just a query.");

  /// <summary>
  /// When the migration schema exists, its privileges are probed. Otherwise the CREATE SCHEMA row
  /// is added together with Skipped rows for every migration privilege.
  /// </summary>
  private async Task CheckMigrationSchemaRequirements(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks)
  {
    if (await CheckSchema(executor, DataMigrationSchemaName, checks))
    {
      await CheckMigrationSchemaPrivileges(executor, currentRole, checks);
    }
    else
    {
      await CheckCanCreateSchema(executor, currentRole, checks);
    }
  }

  private async Task CheckValidationSchemaRequirements(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks)
  {
    // An existing validation schema gets its create set and USAGE probed; otherwise only Skipped
    // rows are added.
    if (await CheckSchema(executor, DataValidationSchemaName, checks))
    {
      await CheckValidationSchemaPrivileges(executor, currentRole, checks);
      return;
    }

    // Usually served from the cache, since CheckSchema probed the state when the schema was not
    // listed; it is probed fresh only when the listing query threw.
    var state = await GetSchemaStateAsync(executor, DataValidationSchemaName);
    var reason = state == SnowflakePrivilegeProber.SchemaProbeResult.ExistsWithoutPrivilege
      ? "Skipped — " + DataValidationSchemaName + " exists but is not visible to this role"
      : "Skipped — " + DataValidationSchemaName + " schema does not exist yet (created by the orchestrator service)";
    SkipValidationChecks(checks, reason);
  }

  /// <summary>
  /// Adds a READ row and a WRITE row for TASK_RESULTS in each of the two schemas, in the same order
  /// whatever the outcome.
  /// </summary>
  private async Task AddStageAccessChecks(IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    var role = currentRole ?? "unknown";
    foreach (var schema in new[] { DataMigrationSchemaName, DataValidationSchemaName })
    {
      var stage = $"{SnowConvertAiDatabaseName}.{schema}.{TaskResultsStageName}";
      // A failed existence lookup (null) is treated the same as a missing schema, and the row
      // wording then depends on the probed schema state.
      var schemaExists = await SchemaExistsAsync(executor, schema);
      if (!(schemaExists ?? false))
      {
        var reason = await GetSchemaStateAsync(executor, schema) == SnowflakePrivilegeProber.SchemaProbeResult.ExistsWithoutPrivilege
          ? $"Skipped — {schema} exists but is not visible to this role, so {TaskResultsStageName} could not be probed"
          : $"Skipped — {schema} does not exist yet, so {TaskResultsStageName} does not " +
            "exist either and its grants cannot be probed";
        checks.Add(new DiagnosticCheck($"READ on {schema}.{TaskResultsStageName}", DiagnosticStatus.Skipped, reason));
        checks.Add(new DiagnosticCheck($"WRITE on {schema}.{TaskResultsStageName}", DiagnosticStatus.Skipped, reason));
        continue;
      }

      // Both probes always run, so a role that can read but not write, or the reverse, gets one
      // Pass row and one Fail row.
      var canRead = await privilegeProber.ProbeStageReadAsync(executor, stage);
      var canWrite = await privilegeProber.ProbeStageWriteAsync(executor, stage);
      // Classified only when both probes failed.
      var state = SnowflakePrivilegeProber.StageProbeResult.Unknown;
      // The stage state is asked for only when both probes fail, so if either probe succeeds the
      // stage is known to exist and each failure counts as a missing grant.
      if (!canRead && !canWrite)
        state = await privilegeProber.ProbeStageStateAsync(executor, stage);

      if (state == SnowflakePrivilegeProber.StageProbeResult.Absent)
      {
        // Not a permission failure: the stage is created when the orchestrator is deployed.
        var reason = $"Skipped — {TaskResultsStageName} does not exist in {schema} yet; it " +
                     "is created when the orchestrator service is deployed, so there are no grants to check. " +
                     "The role can create it.";
        checks.Add(new DiagnosticCheck($"READ on {schema}.{TaskResultsStageName}", DiagnosticStatus.Skipped, reason));
        checks.Add(new DiagnosticCheck($"WRITE on {schema}.{TaskResultsStageName}", DiagnosticStatus.Skipped, reason));
        continue;
      }
      if (state == SnowflakePrivilegeProber.StageProbeResult.CannotCreate)
      {
        // No stage visible and the role cannot create one, so whether it exists is
        // unanswerable from this session.
        var reason = $"Role {role} cannot read or write {stage} and cannot create it " +
                     $"either, so whether it already exists could not be determined. Grant " +
                     $"CREATE STAGE ON SCHEMA {SnowConvertAiDatabaseName}.{schema} TO ROLE {role} so " +
                     $"the deployment can create it, or GRANT READ, WRITE ON STAGE {stage} TO ROLE {role} if it already exists.";
        checks.Add(new DiagnosticCheck($"READ on {schema}.{TaskResultsStageName}",
          DiagnosticStatus.Fail, reason));
        checks.Add(new DiagnosticCheck($"WRITE on {schema}.{TaskResultsStageName}",
          DiagnosticStatus.Fail, reason));
        continue;
      }

      // Reached when the stage exists or its state is Unknown; each failing direction is reported
      // as a missing grant on that stage.
      checks.Add(canRead
        ? new DiagnosticCheck($"READ on {schema}.{TaskResultsStageName}", DiagnosticStatus.Pass,
          $"Granted on {schema}.{TaskResultsStageName}")
        : new DiagnosticCheck($"READ on {schema}.{TaskResultsStageName}", DiagnosticStatus.Fail,
          $"Role {role} cannot read {stage}. The stage exists, so this is a missing grant: " +
          $"GRANT READ ON STAGE {stage} TO ROLE {role}."));
      checks.Add(canWrite
        ? new DiagnosticCheck($"WRITE on {schema}.{TaskResultsStageName}", DiagnosticStatus.Pass,
          $"Granted on {schema}.{TaskResultsStageName}")
        : new DiagnosticCheck($"WRITE on {schema}.{TaskResultsStageName}", DiagnosticStatus.Fail,
          $"Role {role} cannot write to {stage}, so {StageWriteConsequence(schema)} " +
          $"READ does not imply WRITE. GRANT WRITE ON STAGE {stage} TO ROLE {role}."));
    }
  }

  /// <summary>
  /// All four metadata schemas get an owner row, but only the first three are searched for objects
  /// owned by other roles.
  /// </summary>
  private async Task AddExistingObjectAccessChecks(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks)
  {
    var schemas = new[] { DataMigrationSchemaName, DataValidationSchemaName, CommonSchemaName, TempSchemaName };

    List<Dictionary<string, object?>> rows;
    try
    {
      // If the owner query fails, every schema gets a Skipped row and the foreign-object query is
      // never run.
      rows = await executor.ExecuteQueryAsync(ExistingObjectOwnershipQuery(schemas)) ?? [];
    }
    catch (Exception ex)
    {
      logger.LogWarning(ex, "Failed to read metadata schema owners");
      foreach (var schema in schemas)
      {
        checks.Add(new DiagnosticCheck($"{ExistingObjectsLabelPrefix} {schema}", DiagnosticStatus.Skipped,
          $"Skipped — the schema owners could not be read, so access to existing objects was not checked"));
      }
      return;
    }

    // The owners of objects inside the migrated schemas are listed as well.
    var migratedSchemas = new[] { DataMigrationSchemaName, DataValidationSchemaName, CommonSchemaName };

    // Null and empty mean different things here: null says the listing failed, which
    // WithForeignObjects reports, while an empty list means no foreign objects were found.
    List<Dictionary<string, object?>>? foreignObjects;
    try
    {
      foreignObjects = await executor.ExecuteQueryAsync(ForeignObjectOwnersQuery(migratedSchemas))
                       ?? [];
    }
    catch (Exception ex)
    {
      logger.LogWarning(ex, "Failed to read the owners of metadata objects");
      foreignObjects = null;
    }

    foreach (var schema in schemas)
    {
      // Matched ignoring case, because the query returns names as stored; a schema with no row
      // gets a Skipped owner row.
      var row = rows.FirstOrDefault(r =>
        r.TryGetValue(SchemaNameColumn, out var name)
        && string.Equals(name?.ToString(), schema, StringComparison.OrdinalIgnoreCase));
      // The foreign-object detail is merged only into rows whose schema was listed, and never for
      // the temp schema.
      var check = ExistingObjectAccessCheck(schema, row, currentRole);
      if (row is not null && migratedSchemas.Contains(schema))
      {
        check = WithForeignObjects(check, schema, row, foreignObjects, currentRole);
      }
      checks.Add(check);
    }
  }

  /// <summary>
  /// Extends an owner row with the objects in the schema that belong to roles outside the session,
  /// keeping the row's label.
  /// </summary>
  private DiagnosticCheck WithForeignObjects(
    DiagnosticCheck check, string schema, Dictionary<string, object?> schemaRow,
    List<Dictionary<string, object?>>? foreignObjects, string? currentRole)
  {
    if (foreignObjects is null)
    {
      return check with
      {
        Details = $"{check.Details}. The owners of the objects in it could not be read, so " +
                  $"objects owned by another role were not checked"
      };
    }

    // Filtered by schema name ignoring case, since one result set holds objects from all three
    // migrated schemas.
    var problems = foreignObjects
      .Where(r => string.Equals(RowValue(r, SchemaNameColumn), schema, StringComparison.OrdinalIgnoreCase))
      .ToArray();
    if (problems.Length == 0)
    {
      return check;
    }

    // The schema name as the database reported it, falling back to the configured name.
    var schemaName = RowValue(schemaRow, SchemaNameColumn) is { Length: > 0 } rowName
      ? rowName : schema;
    // Built from stored names and quoted only where needed, so the printed GRANT statements can be
    // run as they are.
    var fqn = $"{StoredIdentifier(SnowConvertAiDatabaseName)}.{StoredIdentifier(schemaName)}";
    var roleIdent = string.IsNullOrWhiteSpace(currentRole) ? "<role>" : StoredIdentifier(currentRole!);
    // Each line names the object kind, the fully qualified name, the argument types for
    // procedures, and the current owner in parentheses.
    var shown = problems.Take(ForeignObjectsListed)
      .Select(r =>
        $"GRANT OWNERSHIP ON {RowValue(r, ObjectKindColumn)} {fqn}.{StoredIdentifier(RowValue(r, ObjectNameColumn))}{ArgumentTypes(RowValue(r, ArgumentSignatureColumn))} TO ROLE {roleIdent} COPY CURRENT GRANTS;" +
        $" (owner {StoredIdentifier(RowValue(r, OwnerColumn))})");
    var more = problems.Length > ForeignObjectsListed
      ? $" and {problems.Length - ForeignObjectsListed} more"
      : string.Empty;
    // Whether a schema migration is pending decides how soon these objects break the workload.
    var consequence = metadataSchemaCurrent
      ? "No schema migration is pending, so loads run, but the next schema upgrade " +
        "fails on any of them it replaces or alters"
      : "The orchestrator's schema migrations replace or alter objects here on " +
        "start, and only an object's owner may, so the load fails on any of these they touch";
    // Only a Pass is lowered to Warning. A Warning stays a Warning, and a Skipped owner row never
    // reaches here because its row was null.
    return check with
    {
      Status = check.Status == DiagnosticStatus.Pass ? DiagnosticStatus.Warning : check.Status,
      Details = $"{check.Details}. {problems.Length} object(s) in {fqn} are owned by a role {roleIdent} " +
        $"neither is nor inherits. {consequence}. As each owner (or a role with MANAGE GRANTS), run: " +
        $"{string.Join(" ", shown)}{more}"
    };
  }

  /// <summary>
  /// Reduces a SHOW argument signature of "name type" declarations to the argument types
  /// a GRANT on a procedure expects. Arguments are split at top-level commas only, and
  /// one that does not match <see cref="SignatureArgumentPattern"/> is kept trimmed.
  /// </summary>
  private static string ArgumentTypes(string signature)
  {
    // Examples: "(A NUMBER, B VARCHAR)" gives "(NUMBER, VARCHAR)", "()" gives "()", and an empty
    // or NULL signature gives an empty string, so tables and file formats get no argument list.
    var trimmed = signature.Trim();
    if (trimmed.Length == 0)
    {
      return string.Empty;
    }

    // The outer parentheses are removed only when both are present; otherwise the whole text is
    // split as it is.
    var inner = trimmed.StartsWith('(') && trimmed.EndsWith(')')
      ? trimmed[1..^1] : trimmed;
    if (string.IsNullOrWhiteSpace(inner))
    {
      return "()";
    }

    // Each argument is reduced to its type on its own, and the types are joined back with ", "
    // inside parentheses.
    var types = SignatureArguments(inner).Select(a =>
    {
      var match = SignatureArgumentPattern.Match(a);
      return match is null || !match.Success ? a.Trim() : match.Groups["type"].Value;
    });
    return $"({string.Join(", ", types)})";
  }

  /// <summary>
  /// Always yields at least one piece, the text after the last split comma. "A NUMBER(38,0), B
  /// VARCHAR" splits into two, because the comma inside the parentheses is at depth 1.
  /// </summary>
  private static IEnumerable<string> SignatureArguments(string inner)
  {
    int depth = 0, start = 0;
    bool quoted = false;
    for (int i = 0; i < inner.Length; i++)
    {
      var c = inner[i];
      switch (c)
      {
        // A double quote toggles quoting, so commas and parentheses inside a quoted argument name
        // are not treated as structure; a doubled "" toggles twice and leaves the state unchanged.
        case '"':
          quoted = !quoted;
          break;
        case '(' when !quoted:
          depth++;
          break;
        case ')' when !quoted:
          depth--;
          break;
        case ',' when !quoted && depth == 0:
          yield return inner[start..i];
          start = i + 1;
          break;
      }
    }

    yield return inner[start..];
  }

  /// <summary>
  /// Checks that the task-queue procedure the worker calls is visible to the role. When
  /// it is not but the orchestrator will migrate the schema on its next start, that is
  /// reported as a warning rather than a missing grant.
  /// </summary>
  private async Task AddTaskQueueObjectChecks(IDbExecutor executor, string role, List<DiagnosticCheck> checks)
  {
    var schema = $"{SnowConvertAiDatabaseName}.{DataMigrationSchemaName}";
    // Both a missing schema and a failed lookup skip the procedure check.
    if (await SchemaExistsAsync(executor, DataMigrationSchemaName) != true)
    {
      // The schema row above already says this and why.
      checks.Add(new DiagnosticCheck(PullTasksLabel, DiagnosticStatus.Skipped,
        $"Skipped — {DataMigrationSchemaName} was not reachable, so {PullTasksProcedure} could not be looked up"));
      return;
    }

    var visibility = await ProcedureVisibleAsync(executor, PullTasksProcedure);
    // The arms are tested in order, so an invisible procedure is a Warning only when
    // OrchestratorMigratesOnStart holds, and a Fail otherwise.
    checks.Add(visibility switch
    {
      true => new DiagnosticCheck(PullTasksLabel, DiagnosticStatus.Pass,
        $"{schema}.{PullTasksProcedure} is visible to role {role}"),
      null => new DiagnosticCheck(PullTasksLabel, DiagnosticStatus.Skipped,
        $"Skipped — procedures in {schema} could not be listed"),
      false when OrchestratorMigratesOnStart() => new DiagnosticCheck(PullTasksLabel, DiagnosticStatus.Warning,
        $"{schema}.{PullTasksProcedure} is not visible to role {role} yet: the metadata schema is behind and " +
        $"role {role} holds the CREATE grants, so the orchestrator creates it on its next start."),
      _ => new DiagnosticCheck(PullTasksLabel, DiagnosticStatus.Fail,
        $"{schema}.{PullTasksProcedure} is missing or role {role} has no USAGE on it, and the worker fails " +
        "on start with 002003 \"does not exist or not authorized\". If the metadata schema version row is behind, " +
        "the procedure has not been created yet. Otherwise GRANT USAGE ON PROCEDURE " +
        $"{schema}.{PullTasksSignature} TO ROLE {role}.")
    });
  }

  /// <summary>
  /// True when the orchestrator's next start will apply pending migrations: no recorded
  /// lane is current, no deployment create grant is missing, and a tracker was read.
  /// </summary>
  private bool OrchestratorMigratesOnStart() =>
    !metadataSchemaCurrent &&
    !deploymentCreateMissing &&
    trackerReads.Any(r => r.Applied is not null);

  /// <returns>
  /// True/false once SHOW PROCEDURES has answered; null when the listing itself could
  /// not be produced — the caller must not read that as absence.
  /// </returns>
  private async Task<bool?> ProcedureVisibleAsync(IDbExecutor executor, string name)
  {
    // LIKE treats _ as a wildcard, so the listing can return look-alike names; the name comparison
    // below keeps only exact matches, ignoring case.
    var show = $"SHOW PROCEDURES LIKE '{name}' IN SCHEMA " +
               $"{QuoteIdentifier(SnowConvertAiDatabaseName)}.{DataMigrationSchemaName}";
    try
    {
      var rows = await executor.ExecuteQueryAsync(show);
      // A null row list from the executor gives null, meaning unknown, not false.
      return rows?.Any(r => RowValue(r, "name").Equals(name, StringComparison.OrdinalIgnoreCase));
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Could not list procedures in {Schema}", DataMigrationSchemaName);
      return null;
    }
  }

  /// <summary>
  /// Rates one schema from its owner row: Skipped if the row, the owner or the in-session flag is
  /// missing, Pass if the owner is in the session, and Warning otherwise.
  /// </summary>
  private static DiagnosticCheck ExistingObjectAccessCheck(
    string schema, Dictionary<string, object?>? row, string? currentRole)
  {
    var check = $"{ExistingObjectsLabelPrefix} {schema}";
    if (row is null)
    {
      return new DiagnosticCheck(check, DiagnosticStatus.Skipped,
        $"Skipped — {schema} is not listed in this role's INFORMATION_SCHEMA, so its owner could not " +
        $"be read. The {schema} schema row says why.");
    }

    // The stored schema name is preferred for display, so the remediation SQL uses the case
    // Snowflake reported.
    var parsedSchemaName = row.TryGetValue(SchemaNameColumn, out var schemaName)
      ? schemaName?.ToString()
      : null;
    var schemaDisplayName = parsedSchemaName ?? schema;
    var owner = row.TryGetValue(OwnerColumn, out var ownerValue) ? ownerValue?.ToString()?.Trim() : null;
    if (string.IsNullOrEmpty(owner))
    {
      return new DiagnosticCheck(check, DiagnosticStatus.Skipped,
        $"Skipped — the owner of {schema} could not be read");
    }

    // Reported fully qualified so the remediation does not depend on the session's
    // current database and schema.
    var fqn = $"{StoredIdentifier(SnowConvertAiDatabaseName)}.{StoredIdentifier(schemaDisplayName)}";
    var owningRole = StoredIdentifier(owner);
    var roleIdent = string.IsNullOrWhiteSpace(currentRole) ? "<role>" : StoredIdentifier(currentRole!);

    // ParseBoolean returns null for NULL or unrecognised cells, and that null becomes a Skipped
    // row rather than either answer.
    if (ParseBoolean(row.TryGetValue(OwnerInSessionColumn, out var inSession) ? inSession : null) is not { } inSessionBool)
    {
      return new DiagnosticCheck(check, DiagnosticStatus.Skipped,
        $"Skipped — could not tell whether role {roleIdent} is or inherits {owningRole}, the owner of {fqn}");
    }

    if (inSessionBool)
    {
      return new DiagnosticCheck(check, DiagnosticStatus.Pass,
        $"{fqn} is owned by {owningRole}, which role {roleIdent} is or inherits");
    }

    // Lists every ALL and FUTURE grant from ExistingObjectGrants for the schema; these are meant
    // to be applied together, as an alternative to inheriting the owning role.
    return new DiagnosticCheck(check, DiagnosticStatus.Warning,
      $"{fqn} is owned by {owningRole}, which role {roleIdent} neither is nor inherits, so {roleIdent} " +
      $"likely has no rights on the objects already in it unless they were granted explicitly. The " +
      $"orchestrator reads and writes them on start. Run as {owningRole}, or GRANT ROLE {owningRole} " +
      $"TO ROLE {roleIdent}. To grant objects instead, apply all of these together: " +
      $"{string.Join(" ", ExistingObjectGrants.SelectMany(g => new[] { "ALL", "FUTURE" }.Select(scope => $"GRANT {g.Privileges} ON {scope} {g.ObjectType} IN SCHEMA {fqn} TO ROLE {roleIdent};")))}");
  }

  /// <summary>
  /// Reads each metadata schema's owner and whether that owner is a role in the current
  /// session. owner_in_session is NULL when the owner is unknown.
  /// </summary>
  private static string ExistingObjectOwnershipQuery(IEnumerable<string> schemas)
  {
    // Uppercased both sides: unquoted identifiers are stored uppercase here, so a
    // schema configured in any other case still matches.
    var names = string.Join(", ", schemas.Select(s => "'" + s.ToUpperInvariant().Replace("'", "''") + "'"));
    // The owner_in_session column is computed by IS_ROLE_IN_SESSION, which is true when the
    // current role is the owner or inherits it; a NULL owner gives NULL instead of calling the
    // function.
    return
      $"SELECT SCHEMA_NAME AS \"{SchemaNameColumn}\", SCHEMA_OWNER AS \"{OwnerColumn}\", " +
      $"CASE WHEN SCHEMA_OWNER IS NULL THEN NULL ELSE IS_ROLE_IN_SESSION(SCHEMA_OWNER) END AS \"{OwnerInSessionColumn}\" " +
      $"FROM {QuoteIdentifier(SnowConvertAiDatabaseName)}.INFORMATION_SCHEMA.SCHEMATA " +
      $"WHERE UPPER(SCHEMA_NAME) IN ({names})";
  }

  /// <summary>
  /// Objects in the given schemas whose owner is neither the current role nor one it
  /// inherits. Objects with a NULL owner are treated as in session and never reported.
  /// </summary>
  private static string ForeignObjectOwnersQuery(IEnumerable<string> schemas)
  {
    // The schema list is uppercased and its single quotes doubled, the same way as in the
    // ownership query.
    var names = string.Join(", ", schemas.Select(s => "'" + s.ToUpperInvariant().Replace("'", "''") + "'"));
    // Combines one SELECT per source with UNION ALL into a single query. Table and file-format
    // rows get a NULL signature, so ArgumentTypes adds nothing for them.
    return string.Join(" UNION ALL ", ReplacedObjectSources.Select(v =>
      $"SELECT {v.SchemaColumn} AS \"{SchemaNameColumn}\", {v.NameColumn} AS \"{ObjectNameColumn}\", " +
      $"{v.KindExpression} AS \"{ObjectKindColumn}\", {v.SignatureColumn ?? "NULL"} AS \"{ArgumentSignatureColumn}\", " +
      $"{v.OwnerColumn} AS \"{OwnerColumn}\" " +
      $"FROM {QuoteIdentifier(SnowConvertAiDatabaseName)}.INFORMATION_SCHEMA.{v.Source} " +
      $"WHERE UPPER({v.SchemaColumn}) IN ({names}) " +
      $"AND (CASE WHEN {v.OwnerColumn} IS NULL THEN TRUE ELSE IS_ROLE_IN_SESSION({v.OwnerColumn}) END) = FALSE"));
  }

  /// <summary>
  /// The name as it can be written in a statement: unchanged when it is a valid unquoted
  /// identifier and not a reserved keyword, otherwise quoted.
  /// </summary>
  private static string StoredIdentifier(string name) =>
    UnquotedIdentifierPattern.IsMatch(name) && !ReservedKeywords.Contains(name)
      ? name
      : QuoteIdentifier(name);

  /// <summary>
  /// Wraps the name in double quotes and doubles any embedded quote, so a"b becomes "a""b".
  /// </summary>
  private static string QuoteIdentifier(string name) =>
    "\"" + name.Replace("\"", "\"\"") + "\"";

  /// <summary>
  /// Normalises SHOW's BOOLEAN(NULL) cells, which the driver delivers as either .NET
  /// bool or the strings "true"/"false" depending on the column's query_type.
  /// </summary>
  private static bool? ParseBoolean(object? value) => value switch
  {
    bool b => b,
    string s when bool.TryParse(s, out var parsed) => parsed,
    _ => null
  };

  /// <summary>
  /// Keeps the CREATE PIPE label present in the report even when the temp schema could not be
  /// reached.
  /// </summary>
  private static void AddSkippedCreatePipeCheck(List<DiagnosticCheck> checks, string reason)
  {
    checks.Add(new DiagnosticCheck(LabelCreatePipe, DiagnosticStatus.Skipped, reason));
  }

  /// <summary>
  /// Any schema other than the migration schema, in practice the validation schema, gets the
  /// validation wording.
  /// </summary>
  private static string StageWriteConsequence(string schema)
    => schema == DataMigrationSchemaName
      ? "the workers cannot stage extracted source data, partition boundaries, table metadata or schema — no data will move."
      : "the workers cannot stage validation results.";

  /// <summary>
  /// Never throws: a failed query or an empty result is returned as an error message with the empty
  /// session, and callers stop on any error.
  /// </summary>
  private async Task<SessionProbe> GetSessionInfo(IDbExecutor executor)
  {
    try
    {
      var sql = "SELECT CURRENT_ACCOUNT() AS \"account\", CURRENT_ROLE() AS \"role\", CURRENT_WAREHOUSE() AS \"warehouse\", CURRENT_DATABASE() AS \"database\"";
      var results = await executor.ExecuteQueryAsync(sql);
      if (results.Count == 0)
      {
        // An empty result must never read as a working session, so it is carried as an
        // error exactly like a query that throws.
        return new SessionProbe(EmptySession, "CURRENT_ROLE() returned no rows");
      }

      var row = results[0];
      // The lowercase keys match the double-quoted aliases in the query above, and a NULL cell
      // becomes a null field.
      return new SessionProbe(new SessionInfo(
        row["account"]?.ToString(),
        row["role"]?.ToString(),
        row["warehouse"]?.ToString(),
        row["database"]?.ToString()), null);
    }
    catch (Exception ex)
    {
      logger.LogError(ex, "Failed to retrieve session information");
      return new SessionProbe(EmptySession, ExceptionUtils.GetInnermostExceptionMessage(ex));
    }
  }

  /// <summary>
  /// Gives readable placeholder text when the role is missing, so messages never show an empty
  /// role.
  /// </summary>
  private static string DescribeRole(string? role)
    => string.IsNullOrWhiteSpace(role) ? "(role could not be read)" : role;

  /// <summary>
  /// Returns true only when SHOW DATABASES returns a row. A missing database and a failed query
  /// both return false, with a Warning row.
  /// </summary>
  private async Task<bool> CheckDatabase(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks)
  {
    try
    {
      // Single quotes in the name are doubled so the name cannot end the LIKE literal early.
      var showSql = $"SHOW DATABASES LIKE '{SnowConvertAiDatabaseName.Replace("'", "''")}'";
      var results = await executor.ExecuteQueryAsync(showSql);
      if (results.Count > 0)
      {
        checks.Add(new DiagnosticCheck($"{SnowConvertAiDatabaseName} database", DiagnosticStatus.Pass, "Database exists"));
        return true;
      }

      checks.Add(new DiagnosticCheck($"{SnowConvertAiDatabaseName} database", DiagnosticStatus.Warning,
        "Not visible to role " + (currentRole ?? "(unknown)") + " — either it does not exist, or the role lacks privileges on it. If it exists: " +
        $"GRANT USAGE ON DATABASE {SnowConvertAiDatabaseName} TO ROLE {currentRole ?? "<role>"}. " +
        $"If it does not: it will be created during setup, provided the role can create databases."));
      return false;
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Failed to check if {Database} database exists", SnowConvertAiDatabaseName);
      checks.Add(new DiagnosticCheck($"{SnowConvertAiDatabaseName} database", DiagnosticStatus.Warning,
        "Could not verify database existence"));
      return false;
    }
  }

  /// <summary>
  /// Throws on query failure and leaves the handling to callers: SchemaExistsAsync turns it into
  /// null, CheckSchema into a Warning row, and QuerySchemaExistsSafeAsync into false.
  /// </summary>
  private async Task<bool> QuerySchemaExistsAsync(IDbExecutor executor, string schemaName)
  {
    var databaseFqn = QuoteIdentifier(SnowConvertAiDatabaseName);
    var showSql = $"SHOW SCHEMAS LIKE '{schemaName.Replace("'", "''")}' IN DATABASE {databaseFqn}";
    var results = await executor.ExecuteQueryAsync(showSql);
    // SHOW's LIKE matches case-insensitively and treats _ as a wildcard, so only a row whose name
    // equals the schema, ignoring case, counts.
    return results.Any(r => r.TryGetValue("name", out var name)
      && string.Equals(name?.ToString(), schemaName, StringComparison.OrdinalIgnoreCase));
  }

  private async Task<bool?> SchemaExistsAsync(IDbExecutor executor, string schemaName)
  {
    try
    {
      return await QuerySchemaExistsAsync(executor, schemaName);
    }
    catch (Exception ex)
    {
      logger.LogWarning(ex, "Failed to check if {Schema} schema exists", schemaName);
      return null;
    }
  }

  /// <summary>
  /// Delegates to the privilege prober and caches the answer per schema for the lifetime
  /// of this object, so repeated checks do not probe the same schema again.
  /// </summary>
  private async Task<SnowflakePrivilegeProber.SchemaProbeResult> GetSchemaStateAsync(
    IDbExecutor executor, string schemaName)
  {
    // A cached Unknown is reused too, so a schema whose probe could not decide is not probed
    // again.
    if (schemaStateCache.TryGetValue(schemaName, out var cached))
    {
      return cached;
    }

    var result = await privilegeProber.ProbeSchemaStateAsync(executor, SnowConvertAiDatabaseName, schemaName);
    schemaStateCache[schemaName] = result;
    return result;
  }

  /// <summary>
  /// Builds the row for a schema the role cannot see, worded by what the prober could
  /// determine about it.
  /// </summary>
  private async Task<DiagnosticCheck> BuildInvisibleSchemaCheck(
    IDbExecutor executor, string schemaName)
  {
    var result = await GetSchemaStateAsync(executor, schemaName);
    var check = $"{schemaName} schema";
    var fqn = SnowConvertAiDatabaseName + "." + schemaName;
    // Only ExistsWithoutPrivilege is a Fail, because setup cannot create a schema whose name is
    // already taken; the other states can still be fixed by setup or a grant.
    return result switch
    {
      SnowflakePrivilegeProber.SchemaProbeResult.ExistsWithoutPrivilege =>
        new DiagnosticCheck(check, DiagnosticStatus.Fail,
          $"Exists, but this role has no privileges on it. Setup cannot create it — the name " +
          $"is already taken, and Snowflake will refuse with 003041. Fix with " +
          $"GRANT USAGE ON SCHEMA {fqn} TO ROLE <role>."),
      SnowflakePrivilegeProber.SchemaProbeResult.Absent =>
        new DiagnosticCheck(check, DiagnosticStatus.Warning,
          "Schema does not exist yet (will be created during setup)"),
      SnowflakePrivilegeProber.SchemaProbeResult.CannotCreate =>
        new DiagnosticCheck(check, DiagnosticStatus.Warning,
          $"Not visible to this role, and the role cannot create schemas, so whether it exists " +
          $"could not be determined. If it exists: GRANT USAGE ON SCHEMA {fqn} TO ROLE <role>. " +
          $"If it does not: GRANT CREATE SCHEMA ON DATABASE {SnowConvertAiDatabaseName}."),
      _ =>
        new DiagnosticCheck(check, DiagnosticStatus.Warning,
          $"Not visible to this role, and its state could not be determined. Either it does not exist, or the " +
          $"role lacks privileges on it — GRANT USAGE ON SCHEMA {fqn} TO ROLE <role> if it is already there.")
    };
  }

  /// <summary>
  /// Adds exactly one row for the schema and returns true only when it is listed. If the listing
  /// throws, the schema state is not probed.
  /// </summary>
  private async Task<bool> CheckSchema(IDbExecutor executor, string schemaName, List<DiagnosticCheck> checks)
  {
    try
    {
      if (await QuerySchemaExistsAsync(executor, schemaName))
      {
        checks.Add(new DiagnosticCheck($"{schemaName} schema", DiagnosticStatus.Pass, "Schema exists"));
        return true;
      }

      checks.Add(await BuildInvisibleSchemaCheck(executor, schemaName));
      return false;
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Failed to check if {Schema} schema exists", schemaName);
      checks.Add(new DiagnosticCheck($"{schemaName} schema", DiagnosticStatus.Warning,
        "Could not verify schema existence"));
      return false;
    }
  }

  private async Task CheckMigrationSchemaPrivileges(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks)
  {
    // Each required type gets a Pass or a MissingCreateCheck row. The migration schema is treated
    // as schema deployment, so a missing grant here sets deploymentCreateMissing.
    foreach (var privilege in RequiredCreatePrivileges)
    {
      var canCreate = await privilegeProber.ProbeCreateInSchemaAsync(
        executor, privilege, SnowConvertAiDatabaseName, DataMigrationSchemaName);
      var displayName = SnowflakePrivilegeProber.GetDisplayName(privilege);
      checks.Add(canCreate
        ? new DiagnosticCheck($"{displayName} on {DataMigrationSchemaName}", DiagnosticStatus.Pass,
          $"Granted on {DataMigrationSchemaName}")
        : MissingCreateCheck(displayName, DataMigrationSchemaName, currentRole,
          SchemaCreateUse.SchemaDeployment));
    }

    // Rows are added in this order: the required create rows, then USAGE, then the optional create
    // rows, then the event table row.
    await ProbeAndAddUsageCheck(executor, checks, DataMigrationSchemaName, currentRole);

    foreach (var privilege in OptionalCreatePrivileges)
    {
      var canCreate = await privilegeProber.ProbeCreateInSchemaAsync(
        executor, privilege, SnowConvertAiDatabaseName, DataMigrationSchemaName);
      var displayName = SnowflakePrivilegeProber.GetDisplayName(privilege);
      checks.Add(canCreate
        ? new DiagnosticCheck($"{displayName} on {DataMigrationSchemaName}", DiagnosticStatus.Pass,
          $"Granted on {DataMigrationSchemaName}")
        : new DiagnosticCheck($"{displayName} on {DataMigrationSchemaName}", DiagnosticStatus.Warning,
          $"Optional — needed for the migration dashboard"));
    }

    await AddEventTableCheck(executor, currentRole, checks);
  }

  /// <summary>
  /// CREATE EVENT TABLE on the migration schema. Only Snowpipe-based loading needs it, so
  /// a missing grant is a warning.
  /// </summary>
  private async Task AddEventTableCheck(IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // Probed on the migration schema whatever the deployment strategy, and only ever reported as
    // Pass or Warning.
    var canCreate = await privilegeProber.ProbeCreateInSchemaAsync(
      executor, SnowflakePrivilegeProber.SchemaObjectPrivilege.EventTable,
      SnowConvertAiDatabaseName, DataMigrationSchemaName);
    var display = "CREATE EVENT TABLE on " + DataMigrationSchemaName;
    checks.Add(canCreate
      ? new DiagnosticCheck(display, DiagnosticStatus.Pass,
        $"Granted on {DataMigrationSchemaName}")
      : new DiagnosticCheck(display, DiagnosticStatus.Warning,
        "Optional — needed on " + DataMigrationSchemaName +
        " only for Snowpipe-based loading, which binds a telemetry event table. The default warehouse strategy does not use it. " +
        $"GRANT CREATE EVENT TABLE ON SCHEMA {SnowConvertAiDatabaseName}.{DataMigrationSchemaName} " +
        $"TO ROLE {currentRole ?? "<role>"} if you enable Snowpipe."));
  }

  /// <summary>
  /// A role that cannot create pools is rated by GetServiceCapabilityAsync, because an existing
  /// usable pool can stand in for CREATE COMPUTE POOL.
  /// </summary>
  private async Task CheckSpcsAccountPrivilegesAsync(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks, SpcsDeploymentMode mode)
  {
    var createPool = await privilegeProber.ProbeCreateComputePoolAsync(executor);
    checks.Add(
      createPool
        ? new DiagnosticCheck(SpcsLabelCreateComputePool, DiagnosticStatus.Pass,
          $"Role {currentRole} can create compute pools")
        : await BuildComputePoolFallbackCheck(executor, currentRole));

    // Only full-SPCS needs its own external access integration, so other modes get no row for it.
    if (mode == SpcsDeploymentMode.FullSpcs)
    {
      var eai = await privilegeProber.ProbeCreateExternalAccessIntegrationAsync(executor);
      checks.Add(eai
        ? new DiagnosticCheck(SpcsLabelCreateEai, DiagnosticStatus.Pass,
          $"Role {currentRole} can create external access integrations")
        : new DiagnosticCheck(SpcsLabelCreateEai, DiagnosticStatus.Fail,
          $"Role {currentRole} cannot create external access integrations. " +
          "Grant CREATE EXTERNAL ACCESS INTEGRATION ON ACCOUNT (narrower, and sufficient) or " +
          "CREATE INTEGRATION ON ACCOUNT, or have an admin pre-create the integrations."));
    }
  }

  private async Task CheckSpcsSchemaPrivilegesAsync(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks, SpcsDeploymentMode mode)
  {
    // The service is created in the migration schema; full-SPCS also needs a secret and
    // a network rule in PUBLIC.
    var cantCreate = new List<(string Label, string Schema, string? Grant,
      Func<Task<bool>> Probe)>
    {
      (SpcsLabelCreateService, DataMigrationSchemaName, null,
        () => ProbeCreateServiceViaCapabilityAsync(executor))
    };

    if (mode == SpcsDeploymentMode.FullSpcs)
    {
      cantCreate.Add((SpcsLabelCreateSecret, PublicSchemaName, "CREATE SECRET",
        () => privilegeProber.ProbeCreateSecretAsync(executor, SnowConvertAiDatabaseName, PublicSchemaName)));
      cantCreate.Add((SpcsLabelNetworkRule, PublicSchemaName, "CREATE NETWORK RULE",
        () => privilegeProber.ProbeCreateNetworkRuleAsync(executor, SnowConvertAiDatabaseName, PublicSchemaName)));
    }

    foreach (var (label, schema, grant, probe) in cantCreate)
    {
      var ok = await probe();
      checks.Add(ok
        ? new DiagnosticCheck(label, DiagnosticStatus.Pass,
          $"Granted on {schema}")
        : new DiagnosticCheck(label, DiagnosticStatus.Fail,
          $"Not granted to role {currentRole ?? "unknown"}" + (grant is null
            ? ""
            : $". Grant USAGE ON SCHEMA {SnowConvertAiDatabaseName}.{schema} and {grant} ON " +
              $"SCHEMA {SnowConvertAiDatabaseName}.{schema} — {schema} ships with the database and is not owned by the " +
              $"migration role unless that role created the database")));
    }

    // Both of these rely on the capability cache, which the CREATE SERVICE probe above has already
    // filled.
    await AddPoolOperateCheck(executor, currentRole, checks);
    await AddServiceStateCheck(executor, currentRole, checks, mode);
  }

  /// <summary>
  /// CREATE SERVICE counts as granted only when a service could actually be created on
  /// one of the visible pools.
  /// </summary>
  private async Task<bool> ProbeCreateServiceViaCapabilityAsync(IDbExecutor executor)
  {
    var capability = await GetServiceCapabilityAsync(executor);
    return capability.Result == SnowflakePrivilegeProber.ServiceProbeResult.Allowed;
  }

  private async Task AddServiceStateCheck(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks, SpcsDeploymentMode mode)
  {
    // A service owned by another role breaks status, stop and upgrade commands even
    // though setup itself succeeds, so existing services are inspected. Full-SPCS deploys
    // both the orchestrator and the worker service; other modes only the orchestrator.
    var serviceNames = mode switch
    {
      SpcsDeploymentMode.FullSpcs => new List<string> { OrchestratorServiceName, DefaultWorkerServiceName },
      _ => new List<string> { OrchestratorServiceName }
    };

    foreach (var serviceName in serviceNames)
    {
      var fqn = $"{SnowConvertAiDatabaseName}.{DataMigrationSchemaName}.{serviceName}";
      var check = $"Existing orchestrator service: {serviceName}";
      // A null row cannot tell "never deployed" from "hidden", so it is Skipped rather than Fail.
      var row = await privilegeProber.DescribeServiceAsync(executor, fqn);
      if (row is null)
      {
        // Not visible is not proof of absence: the service may exist and be hidden from
        // this role.
        checks.Add(new DiagnosticCheck(check, DiagnosticStatus.Skipped,
          $"Not reachable by role {currentRole} — either it has not been deployed, which is the " +
          $"normal first run, or it exists and this role has no access to it. Those two " +
          $"cannot be told apart. If it does exist, setup stops with 003041 \"already exists, " +
          $"but current role has no privileges on it\", and the fix is MONITOR and OPERATE on " +
          $"{fqn}, or transferred ownership."));
        continue;
      }

      var owner = RowValue(row, OwnerColumn);
      var status = RowValue(row, "status");
      // Compared ignoring case with the DescribeRole text; when the role could not be read, that
      // text is a placeholder and never equals an owner.
      if (string.Equals(owner, currentRole, StringComparison.OrdinalIgnoreCase))
      {
        checks.Add(new DiagnosticCheck(check, DiagnosticStatus.Pass,
          $"Owned by role {currentRole} (status {status}), so it already carries MONITOR, " +
          $"OPERATE and the right to replace it on upgrade"));
        continue;
      }

      // The status is mapped to Suspended, Running or Unknown before probing, and the probe
      // returns true, false or null.
      var canOperate = await privilegeProber.ProbeServiceOperateAsync(
        executor, fqn, ClassifyServiceState(status));

      // Only a definite false is a Fail; true and null both give a Warning, with extra text for
      // each.
      checks.Add(canOperate == false
        ? new DiagnosticCheck(check, DiagnosticStatus.Fail,
          $"Owned by {owner}, not {currentRole} (status {status}), and this role cannot " +
          $"operate it. 'orchestrator stop' and resuming after a suspend both fail without " +
          $"OPERATE. GRANT OPERATE ON SERVICE {fqn} TO ROLE {currentRole}.")
        : new DiagnosticCheck(check, DiagnosticStatus.Warning,
          $"Owned by {owner}, not {currentRole} (status {status}). Monitoring works" +
          $"{(canOperate == true ? " and this role can stop and resume it" : string.Empty)}, " +
          $"but it cannot replace the service on a version upgrade — that needs ownership. " +
          $"ALTER SERVICE {fqn} TRANSFER OWNERSHIP TO ROLE {currentRole} COPY CURRENT GRANTS, " +
          $"or have {owner} run the upgrade." +
          (canOperate is null
            ? $" OPERATE could not be verified because the status ({status}) is not settled; " +
              $"GRANT OPERATE ON SERVICE {fqn} TO ROLE {currentRole} if in doubt."
            : string.Empty)));
    }

    // Added after the per-service rows, and only in full-SPCS mode, since no other mode deploys a
    // worker service.
    if (mode == SpcsDeploymentMode.FullSpcs)
    {
      // A renamed worker cannot be identified here, so that is stated explicitly.
      checks.Add(new DiagnosticCheck($"Existing orchestrator service: custom worker names",
        DiagnosticStatus.Skipped,
        "Only the default worker name " + DefaultWorkerServiceName +
        " was checked. A worker deployed with --service-name cannot be identified before that flag " +
        "is supplied, so a renamed worker owned by another role would not be found here."));
    }
  }

  private async Task<List<Dictionary<string, object?>>> QueryServiceRowsAsync(IDbExecutor executor)
  {
    var showSql = $"SHOW SERVICES IN SCHEMA {SnowConvertAiDatabaseName}.{DataMigrationSchemaName}";
    try
    {
      return await executor.ExecuteQueryAsync(showSql) ?? [];
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Could not list services in {Schema}", DataMigrationSchemaName);
      return [];
    }
  }

  /// <summary>
  /// A missing column and a NULL cell both give an empty string, so callers can trim and compare
  /// without null checks.
  /// </summary>
  private static string RowValue(Dictionary<string, object?> row, string column)
    => row.TryGetValue(column, out var value) ? value?.ToString() ?? string.Empty : string.Empty;

  /// <summary>
  /// Checks that the connection's warehouse is usable; every metadata query the
  /// orchestrator runs executes on it.
  /// </summary>
  private async Task AddWarehouseChecks(IDbExecutor executor, SessionInfo session, List<DiagnosticCheck> checks)
  {
    // Without a warehouse there is nothing to probe, and the auto-resume and size checks are
    // skipped as well.
    if (string.IsNullOrWhiteSpace(session.Warehouse))
    {
      checks.Add(new DiagnosticCheck(WarehouseLabel, DiagnosticStatus.Skipped,
        "The connection names no warehouse, so there is nothing to verify. The checks below need no compute, but " +
        "data migration and validation do — set a warehouse before running them."));
      return;
    }

    var label = $"{WarehouseLabel} {session.Warehouse}";
    var role = DescribeRole(session.Role);
    // The same failure covers a warehouse that does not exist and a missing USAGE grant, so both
    // are reported together.
    if (!await privilegeProber.ProbeWarehouseUsageAsync(executor, session.Warehouse))
    {
      checks.Add(new DiagnosticCheck(label, DiagnosticStatus.Fail,
        $"Role {role} cannot use {session.Warehouse}. Snowflake returns the same error whether " +
        $"the warehouse does not exist or the role lacks USAGE on it, so confirm the name first, then " +
        $"GRANT USAGE ON WAREHOUSE {session.Warehouse} TO ROLE {role}."));
      return;
    }

    checks.Add(new DiagnosticCheck(label, DiagnosticStatus.Pass, $"Role {role} can use {session.Warehouse}"));
    // Runs only after USAGE has passed, so its extra rows never appear for a warehouse the role
    // cannot use.
    await AddWarehouseAutoResumeCheck(executor, session.Warehouse, role, checks);
  }

  /// <summary>
  /// Warns when the warehouse is suspended and will not resume on its own.
  /// </summary>
  private async Task AddWarehouseAutoResumeCheck(
    IDbExecutor executor, string warehouse, string role, List<DiagnosticCheck> checks)
  {
    try
    {
      // The listing is matched on the exact name, including case; if no row matches, neither the
      // auto-resume check nor the size check adds a row.
      var rows = await executor.ExecuteQueryAsync($"SHOW WAREHOUSES LIKE '{warehouse.Replace("'", "''")}'") ?? [];
      var row = rows.FirstOrDefault(r => string.Equals(RowValue(r, "name"), warehouse, StringComparison.Ordinal));
      if (row is null)
      {
        return;
      }

      var state = RowValue(row, "state");
      var autoResume = RowValue(row, "auto_resume");
      // The warning needs both conditions, so a suspended warehouse with AUTO_RESUME on, or a
      // running one with it off, adds no row.
      if (state.Trim().Equals("SUSPENDED", StringComparison.OrdinalIgnoreCase)
          && !autoResume.Trim().Equals("true", StringComparison.OrdinalIgnoreCase))
      {
        checks.Add(new DiagnosticCheck($"OPERATE on warehouse {warehouse}", DiagnosticStatus.Warning,
          $"{warehouse} is suspended and AUTO_RESUME is off, so the first query will not start it. " +
          $"GRANT OPERATE ON WAREHOUSE {warehouse} TO ROLE {role}, have an admin resume it, " +
          $"or turn AUTO_RESUME on."));
      }

      // Runs whatever the state, as long as the warehouse row was found.
      AddWarehouseSizeCheck(row, warehouse, checks);
    }
    catch (Exception ex)
    {
      // A query failure must not mask the USAGE result already recorded.
      logger.LogDebug(ex, "Could not read state of warehouse {Warehouse}", warehouse);
    }
  }

  /// <summary>
  /// Warns when the warehouse is MEDIUM or larger and no resource monitor caps it.
  /// </summary>
  private static void AddWarehouseSizeCheck(
    Dictionary<string, object?> row, string warehouse, List<DiagnosticCheck> checks)
  {
    // "X-Large" with an empty monitor becomes XLARGE and warns, while a monitor value of "null" in
    // any case is treated as no monitor.
    var size = RowValue(row, "size").Trim();
    var monitor = RowValue(row, "resource_monitor").Trim();
    var undersized = LargeWarehouseSizes.Contains(size.Replace("-", string.Empty).ToUpperInvariant());
    var monitored = monitor.Length > 0 && !monitor.Equals("null", StringComparison.OrdinalIgnoreCase);
    // Adds a row only when the size is in the large set and no monitor is set.
    if (!undersized || monitored)
    {
      return;
    }

    checks.Add(new DiagnosticCheck($"{WarehouseSizeLabel} {warehouse}", DiagnosticStatus.Warning,
      $"{warehouse} is {size} and no resource monitor caps its credits. The data migration orchestrator " +
      $"queries its metadata on this warehouse for as long as it runs, so an X-Small warehouse is usually " +
      $"enough: ALTER WAREHOUSE {warehouse} SET WAREHOUSE_SIZE = XSMALL, or point the connection at " +
      $"another warehouse. To keep this size, CREATE RESOURCE MONITOR and " +
      $"ALTER WAREHOUSE {warehouse} SET RESOURCE_MONITOR = <monitor>."));
  }

  /// <summary>
  /// Maps a service's status column to the probe's state.
  /// </summary>
  private static SnowflakePrivilegeProber.ServiceState ClassifyServiceState(string status) =>
    status.Trim().ToUpperInvariant() switch
    {
      "SUSPENDED" => SnowflakePrivilegeProber.ServiceState.Suspended,
      "RUNNING" => SnowflakePrivilegeProber.ServiceState.Running,
      _ => SnowflakePrivilegeProber.ServiceState.Unknown
    };

  /// <summary>
  /// Derived from the state SHOW COMPUTE POOLS reported for the pool.
  /// </summary>
  private SnowflakePrivilegeProber.ComputePoolState ClassifyPoolState(string pool)
  {
    // ACTIVE and IDLE both count as Running. A pool missing from poolStates, for example because
    // SHOW COMPUTE POOLS failed, is Unknown.
    if (poolStates.TryGetValue(pool, out var state))
    {
      return state?.Trim().ToUpperInvariant() switch
      {
        "SUSPENDED" => SnowflakePrivilegeProber.ComputePoolState.Suspended,
        "ACTIVE" or "IDLE" => SnowflakePrivilegeProber.ComputePoolState.Running,
        _ => SnowflakePrivilegeProber.ComputePoolState.Unknown
      };
    }

    return SnowflakePrivilegeProber.ComputePoolState.Unknown;
  }

  private async Task AddPoolOperateCheck(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // OPERATE is probed on the pool this role can actually deploy on.
    var capability = await GetServiceCapabilityAsync(executor);
    // When no pool was confirmed usable, there is no pool to probe OPERATE on, so the row is
    // Skipped.
    if (capability.UsablePool is null)
    {
      checks.Add(new DiagnosticCheck(SpcsLabelPoolOperate, DiagnosticStatus.Skipped,
        "Skipped — no pool has been confirmed usable, so there is nothing to check OPERATE on"));
      return;
    }

    var pool = capability.UsablePool;
    // poolStates was filled by the pool listing inside GetServiceCapabilityAsync, so this reads
    // that data without another query.
    var state = ClassifyPoolState(pool);
    var canOperate = await privilegeProber.ProbePoolOperateAsync(executor, pool, state);
    if (canOperate == true)
    {
      checks.Add(new DiagnosticCheck(SpcsLabelPoolOperate, DiagnosticStatus.Pass,
        $"Role {currentRole} can suspend and resume {pool}"));
      return;
    }

    // null: the state is not settled, so the probe did not run.
    if (canOperate is null)
    {
      checks.Add(new DiagnosticCheck(SpcsLabelPoolOperate, DiagnosticStatus.Warning,
        $"Could not determine whether role {currentRole} can resume {pool}. Its state is not " +
        $"settled, and probing mid-transition risks stopping a running pool or starting a " +
        $"suspended one. Grant OPERATE ON COMPUTE POOL {pool} TO ROLE {currentRole} to be safe."));
      return;
    }

    // A Fail only when the pool is currently suspended, because setup then cannot start it.
    var suspended = state == SnowflakePrivilegeProber.ComputePoolState.Suspended;
    checks.Add(new DiagnosticCheck(SpcsLabelPoolOperate,
      suspended ? DiagnosticStatus.Fail : DiagnosticStatus.Warning,
      suspended
        ? $"{pool} is suspended and role {currentRole} cannot resume it, so setup will stop " +
          $"before it starts. GRANT OPERATE ON COMPUTE POOL {pool} TO ROLE {currentRole}, or " +
          $"have an admin resume the pool."
        : $"{pool} is running, so setup can proceed now, but role {currentRole} cannot resume it " +
          $"once it auto-suspends. GRANT OPERATE ON COMPUTE POOL {pool} TO ROLE {currentRole}."));
  }

  // Memoised for the lifetime of this object: several checks need the same answer.
  private async Task<ServiceCapability> GetServiceCapabilityAsync(IDbExecutor executor)
  {
    // Every outcome is cached, including Unknown when there are no candidate pools, so later
    // callers never list pools again.
    if (serviceCapabilityCache is { } cached)
    {
      return cached;
    }

    // Lists pools, which also fills poolStates as a side effect, and then checks the schema; a
    // failed schema lookup counts as not ready.
    var candidates = await QueryUsableComputePoolsAsync(executor);
    var schemaReady = await QuerySchemaExistsSafeAsync(executor, DataMigrationSchemaName);
    if (candidates.Count == 0 || !schemaReady)
    {
      // Nothing to probe on.
      serviceCapabilityCache = new ServiceCapability(
        SnowflakePrivilegeProber.ServiceProbeResult.Unknown, null, candidates);
      return serviceCapabilityCache;
    }

    var result = SnowflakePrivilegeProber.ServiceProbeResult.Unknown;
    // Stops at the first pool that allows a service, and the result names that pool. If none
    // allows one, the last pool's result is kept: for pools A and B returning PoolNotUsable and
    // then Unknown, the final result is Unknown.
    foreach (var pool in candidates)
    {
      var tenant = await privilegeProber.ProbeCreateServiceOnPoolAsync(
        executor, SnowConvertAiDatabaseName, DataMigrationSchemaName, pool);
      if (tenant == SnowflakePrivilegeProber.ServiceProbeResult.Allowed)
      {
        serviceCapabilityCache = new ServiceCapability(tenant, pool, candidates);
        return serviceCapabilityCache;
      }

      // A missing schema privilege fails on every pool, so there is no point trying the rest.
      if (tenant == SnowflakePrivilegeProber.ServiceProbeResult.SchemaPrivilegeMissing)
      {
        serviceCapabilityCache =
          new ServiceCapability(tenant, null, candidates);
        return serviceCapabilityCache;
      }

      result = tenant;
    }

    serviceCapabilityCache = new ServiceCapability(result, null, candidates);
    return serviceCapabilityCache;
  }

  /// <summary>
  /// Turns a failed lookup into false, so capability resolution falls back to Unknown instead of
  /// throwing.
  /// </summary>
  private async Task<bool> QuerySchemaExistsSafeAsync(IDbExecutor executor, string schemaName)
  {
    try
    {
      return await QuerySchemaExistsAsync(executor, schemaName);
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Could not confirm {Schema} exists while resolving service capability", schemaName);
      return false;
    }
  }

  private async Task<DiagnosticCheck> BuildComputePoolFallbackCheck(
    IDbExecutor executor, string? currentRole)
  {
    var capability = await GetServiceCapabilityAsync(executor);
    // Allowed and PoolNotUsable give a definite answer. SchemaPrivilegeMissing defers the check,
    // and Unknown is worded by whether any non-system pool was visible at all.
    return capability.Result switch
    {
      SnowflakePrivilegeProber.ServiceProbeResult.Allowed =>
        new DiagnosticCheck(SpcsLabelCreateComputePool, DiagnosticStatus.Warning,
          $"Role {currentRole} cannot create compute pools, but can deploy on the existing " +
          $"pool {capability.UsablePool}. Pass it to " +
          $"'scai data orchestrator setup --compute-pool <name>'. If that pool is suspended, setup " +
          $"also needs OPERATE on it, or add --resume-compute-pool with OPERATE granted."),
      SnowflakePrivilegeProber.ServiceProbeResult.PoolNotUsable =>
        new DiagnosticCheck(SpcsLabelCreateComputePool, DiagnosticStatus.Fail,
          $"Role {currentRole} lacks CREATE COMPUTE POOL, and none of the {capability.CandidatePools.Count} " +
          $"visible pool(s) can host a service — visibility comes from MONITOR as well as USAGE, and only USAGE " +
          $"permits it. Grant CREATE COMPUTE POOL, or GRANT USAGE ON COMPUTE POOL <name> TO ROLE {currentRole}."),
      SnowflakePrivilegeProber.ServiceProbeResult.SchemaPrivilegeMissing =>
        new DiagnosticCheck(SpcsLabelCreateComputePool, DiagnosticStatus.Skipped,
          $"Skipped — cannot be determined until CREATE SERVICE on {DataMigrationSchemaName} is granted"),
      _ => new DiagnosticCheck(SpcsLabelCreateComputePool, DiagnosticStatus.Warning,
        capability.CandidatePools.Count == 0
          ? $"Role {currentRole} lacks CREATE COMPUTE POOL and no non-system pool is visible " +
            $"to it. Grant CREATE COMPUTE POOL, or have an admin create a pool and GRANT USAGE " +
            $"ON COMPUTE POOL <name> TO ROLE {currentRole}."
          : $"Role {currentRole} lacks CREATE COMPUTE POOL, and whether it can deploy on the " +
            $"{capability.CandidatePools.Count} visible pool(s) could not be determined — " +
            $"the {DataMigrationSchemaName} schema must exist before that can be verified.")
    };
  }

  private async Task<List<string>> QueryUsableComputePoolsAsync(IDbExecutor executor)
  {
    try
    {
      var rows = await executor.ExecuteQueryAsync("SHOW COMPUTE POOLS") ?? [];
      // Rows with a blank name are dropped. Two names differing only in case would make
      // ToDictionary throw, and the catch below turns that into an empty list.
      poolStates = rows
        .Where(r => r.TryGetValue("name", out var n) && !string.IsNullOrWhiteSpace(n?.ToString()))
        .ToDictionary(
          r => r["name"]!.ToString()!,
          r => r.TryGetValue("state", out var s) ? s?.ToString() ?? string.Empty : string.Empty,
          StringComparer.OrdinalIgnoreCase);
      // System pools are excluded from the candidates, but their states stay in poolStates.
      return poolStates.Keys
        .Where(n => !n.StartsWith(SystemComputePoolPrefix, StringComparison.OrdinalIgnoreCase))
        .ToList();
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Could not list compute pools while qualifying the CREATE COMPUTE POOL check");
      return [];
    }
  }

  /// <summary>
  /// Reached only when the database is not visible; after the CREATE DATABASE row, it adds Skipped
  /// rows for both metadata schemas.
  /// </summary>
  private async Task CheckCanCreateDatabase(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    var canCreate = await privilegeProber.ProbeCreateDatabaseAsync(executor);
    checks.Add(canCreate
      ? new DiagnosticCheck("CREATE DATABASE privilege", DiagnosticStatus.Pass,
        $"Role {currentRole} can create the {SnowConvertAiDatabaseName} database")
      : new DiagnosticCheck("CREATE DATABASE privilege", DiagnosticStatus.Fail,
        $"Role {currentRole} lacks CREATE DATABASE on the account. " +
        $"If {SnowConvertAiDatabaseName} does not exist, grant CREATE DATABASE or have an admin " +
        $"create it. If it already exists and is simply not visible to this role, the fix is " +
        $"GRANT USAGE ON DATABASE {SnowConvertAiDatabaseName} TO ROLE {currentRole} instead."));

    SkipMigrationChecks(checks, "Skipped — database not visible to this role");
    SkipValidationChecks(checks, "Skipped — database not visible to this role");
  }

  private async Task CheckCanCreateSchema(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // Both the CREATE SCHEMA probe and the schema state are checked, because a hidden existing
    // schema turns a passing CREATE into a Warning.
    var canCreate = await privilegeProber.ProbeCreateSchemaAsync(executor, SnowConvertAiDatabaseName);
    // When the schema already exists but is hidden, CREATE SCHEMA does not help.
    var invisible = await GetSchemaStateAsync(
        executor, DataMigrationSchemaName) == SnowflakePrivilegeProber.SchemaProbeResult.ExistsWithoutPrivilege;
    checks.Add(canCreate
      ? new DiagnosticCheck("CREATE SCHEMA privilege", invisible ? DiagnosticStatus.Warning : DiagnosticStatus.Pass,
        invisible
          ? $"Role {currentRole} can create schemas in {SnowConvertAiDatabaseName}, but that " +
            $"will not help here: {DataMigrationSchemaName} already exists and is not " +
            $"visible to this role. It needs USAGE on the existing schema, not CREATE."
          : $"Role {currentRole} can create the {DataMigrationSchemaName} schema")
      : new DiagnosticCheck("CREATE SCHEMA privilege", DiagnosticStatus.Fail,
        $"Role {currentRole} lacks CREATE SCHEMA on {SnowConvertAiDatabaseName}. " +
        $"Grant it or have an admin create the {DataMigrationSchemaName} schema."));

    // Added after the CREATE SCHEMA row, with a reason that depends on whether the schema exists
    // but is hidden.
    SkipMigrationChecks(checks,
      invisible
        ? "Skipped — " + DataMigrationSchemaName + " exists but is not visible to this role"
        : "Skipped — " + DataMigrationSchemaName + " schema does not exist yet");
  }

  private async Task CheckValidationSchemaPrivileges(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // The validation schema is checked as schema deployment, so its missing grants also set
    // deploymentCreateMissing.
    await CheckSchemaCreateSet(executor, currentRole, checks, DataValidationSchemaName,
      RequiredCreatePrivileges, SchemaCreateUse.SchemaDeployment);
    await ProbeAndAddUsageCheck(executor, checks, DataValidationSchemaName, currentRole);
  }

  /// <summary>
  /// <paramref name="use"/> decides how a missing grant is worded and rated.
  /// </summary>
  private async Task CheckSchemaCreateSet(IDbExecutor executor, string? currentRole,
    List<DiagnosticCheck> checks, string schema, SnowflakePrivilegeProber.SchemaObjectPrivilege[] privileges,
    SchemaCreateUse use)
  {
    // Adds one row per privilege, in array order, either a Pass or whatever MissingCreateCheck
    // returns.
    foreach (var privilege in privileges)
    {
      var canCreate = await privilegeProber.ProbeCreateInSchemaAsync(
        executor, privilege, SnowConvertAiDatabaseName, schema);
      var displayName = SnowflakePrivilegeProber.GetDisplayName(privilege);
      checks.Add(canCreate
        ? new DiagnosticCheck($"{displayName} on {schema}", DiagnosticStatus.Pass, $"Granted on {schema}")
        : MissingCreateCheck(displayName, schema, currentRole, use));
    }
  }

  /// <summary>
  /// A Fail for a missing grant, except a schema-deployment grant while the metadata
  /// schema is already current, which is a Warning because nothing is created until the
  /// next schema upgrade.
  /// </summary>
  private DiagnosticCheck MissingCreateCheck(string privilegeName, string schema, string? currentRole,
    SchemaCreateUse use)
  {
    var check = $"{privilegeName} on {schema}";
    var grant = $"GRANT {privilegeName} ON SCHEMA {SnowConvertAiDatabaseName}.{schema} " +
                $"TO ROLE {currentRole ?? "<role>"}.";

    // The flag is set even when the row below is only a Warning, so the version row and the
    // task-queue check still learn that deployment would fail.
    if (use == SchemaCreateUse.SchemaDeployment)
    {
      deploymentCreateMissing = true;
    }

    if (use == SchemaCreateUse.SchemaDeployment && metadataSchemaCurrent)
    {
      return new DiagnosticCheck(check, DiagnosticStatus.Warning,
        $"Not granted to role {currentRole ?? "unknown"}, and not needed to run loads: the metadata " +
        $"schema already has every migration this version deploys, so nothing is created in {schema} " +
        $"until a schema upgrade. Before upgrading: {grant}");
    }

    // Every EveryLoad grant ends here, as does any deployment grant while the schema is behind or
    // its version unknown.
    return new DiagnosticCheck(check, DiagnosticStatus.Fail,
      $"Not granted to role {currentRole ?? "unknown"}. {grant}");
  }

  /// <summary>
  /// Reads every migration tracker. A tracker that cannot be read is recorded with an
  /// unknown applied count.
  /// </summary>
  private async Task<IReadOnlyList<TrackerRead>> ReadMigrationTrackersAsync(IDbExecutor executor)
  {
    // Trackers are read one after another in MigrationTrackers order; a failed read is kept as a
    // null count rather than dropped.
    var reads = new List<TrackerRead>();
    foreach (var (table, expected) in MigrationTrackers)
    {
      reads.Add(new TrackerRead(table, expected, await ReadAppliedMigrationsAsync(executor, table, expected)));
    }
    return reads;
  }

  /// <summary>
  /// Counts the distinct successful versions between 1 and the latest expected version.
  /// Null means the tracker could not be read, which is unknown rather than zero.
  /// </summary>
  private async Task<long?> ReadAppliedMigrationsAsync(
    IDbExecutor executor, string trackerTable, int latestVersion)
  {
    // Bounded to 1..latestVersion so versions outside the expected range are not counted.
    var sql =
      $"SELECT COUNT(DISTINCT VERSION) AS {AppliedVersionsColumn}\n" +
      $"FROM {QuoteIdentifier(SnowConvertAiDatabaseName)}.{CommonSchemaName}.{trackerTable}\n" +
      $"WHERE SUCCESS = TRUE AND VERSION BETWEEN 1 AND {latestVersion}";
    try
    {
      // A null row list or a missing row leaves the count null, so an unreadable tracker never
      // looks like zero applied.
      var row = (await executor.ExecuteQueryAsync(sql))?.FirstOrDefault();
      var applied = row?.GetValueOrDefault(AppliedVersionsColumn);
      // Converted with Convert.ToInt64 so it works whatever numeric type the driver returns for
      // COUNT.
      return applied is not null ? Convert.ToInt64(applied) : null;
    }
    catch (Exception ex)
    {
      logger.LogDebug(ex, "Could not read {Table}; treating its lane as not current", trackerTable);
      return null;
    }
  }

  private DiagnosticCheck MetadataSchemaVersionCheck(string? role)
  {
    var schemaFqn = SnowConvertAiDatabaseName + "." + CommonSchemaName;
    // A default TrackerRead has a null Table, which is how "no complete tracker" is detected here.
    var current = trackerReads.FirstOrDefault(r => r.Applied == r.Expected);
    if (current.Table is not null)
    {
      return new DiagnosticCheck(MetadataSchemaVersionLabel, DiagnosticStatus.Pass,
        $"{current.Applied} of {current.Expected} migrations applied in {schemaFqn}.{current.Table}: " +
        $"the metadata schema is current for this version");
    }

    // Keeps every tracker with a known count, including ones at zero; here every remaining tracker
    // is behind.
    var behind = trackerReads
      .Where(r => r.Applied is not null)
      .ToArray();
    if (behind.Length == 0)
    {
      return new DiagnosticCheck(MetadataSchemaVersionLabel, DiagnosticStatus.Skipped,
        $"No migration tracker in {schemaFqn} could be read by role {role}: the metadata schema has not " +
        $"been deployed yet, which the orchestrator does on its first start, or this role cannot read {CommonSchemaName}.");
    }

    // Reports the tracker furthest along: with 50 of 93 and 10 of 38, the summary names the
    // 93-version tracker.
    var lane = behind.MaxBy(r => r.Applied ?? 0);
    var summary = $"{lane.Applied} of {lane.Expected} migrations applied in {schemaFqn}.{lane.Table}, " +
                  $"so the orchestrator applies the rest on its next start.";

    // A missing deployment grant stops the schema short, so the pending migrations
    // will not be applied.
    if (deploymentCreateMissing)
    {
      return new DiagnosticCheck(MetadataSchemaVersionLabel, DiagnosticStatus.Fail,
        $"{summary} Role {role} lacks the CREATE grants the orchestrator needs to apply them (see the " +
        $"CREATE rows), so the schema stays behind, and objects newer migrations add are missing: " +
        $"the worker then fails with 002003 \"does not exist or not authorized\", for example on PULL_TASKS. " +
        $"Have the role that owns the metadata database run this scai version once, or grant " +
        $"{role} the CREATE rows above.");
    }

    // Reached when at least one tracker was read and no deployment grant is missing, which is also
    // when OrchestratorMigratesOnStart returns true.
    return new DiagnosticCheck(MetadataSchemaVersionLabel, DiagnosticStatus.Warning,
      $"{summary} Role {role} holds the CREATE grants the orchestrator needs to apply them.");
  }

  /// <summary>
  /// Checks the metadata schemas other than the migration and validation schemas: their
  /// USAGE and create grants, and CREATE PIPE on the temp schema.
  /// </summary>
  private async Task CheckRemainingMetadataSchemas(
    IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // Each schema gets its existence row first; USAGE, the create set and, for the temp schema,
    // CREATE PIPE follow only if the schema is listed.
    foreach (var (schema, required, use) in MetadataSchemaCreateSets())
    {
      if (schema == DataValidationSchemaName)
      {
        continue; // already checked above
      }
      if (!await CheckSchema(executor, schema, checks))
      {
        // A schema that is not reachable gets one combined Skipped row instead of a row per
        // privilege.
        checks.Add(new DiagnosticCheck($"Privileges on {schema}", DiagnosticStatus.Skipped,
          $"Skipped — {schema} was not reachable, so its privileges could not be probed"));
        if (schema == TempSchemaName)
        {
          AddSkippedCreatePipeCheck(checks,
            $"Skipped — {TempSchemaName} was not reachable, so CREATE PIPE could not be probed");
        }
        continue;
      }

      await ProbeAndAddUsageCheck(executor, checks, schema, currentRole);
      await CheckSchemaCreateSet(executor, currentRole, checks, schema, required, use);

      if (schema == TempSchemaName)
      {
        await AddCreatePipeCheck(executor, currentRole, checks);
      }
    }
  }

  /// <summary>
  /// CREATE PIPE on the temp schema, needed only for Snowpipe-based loading and ingestion.
  /// </summary>
  private async Task AddCreatePipeCheck(IDbExecutor executor, string? currentRole, List<DiagnosticCheck> checks)
  {
    // Probed only on the temp schema, and only reported as Pass or Warning.
    var canCreate = await privilegeProber.ProbeCreatePipeAsync(
      executor, SnowConvertAiDatabaseName, TempSchemaName);
    checks.Add(canCreate
      ? new DiagnosticCheck(LabelCreatePipe, DiagnosticStatus.Pass,
        $"Granted on {TempSchemaName}")
      : new DiagnosticCheck(LabelCreatePipe, DiagnosticStatus.Warning,
        $"Optional — needed on {TempSchemaName} for Snowpipe-based data migration and for " +
        $"data-validation result ingestion, which uses Snowpipe by default. " +
        $"GRANT CREATE PIPE ON SCHEMA {SnowConvertAiDatabaseName}.{TempSchemaName} " +
        $"TO ROLE {currentRole ?? "<role>"} if either applies."));
  }

  /// <summary>
  /// Adds one USAGE row; a missing grant is a Fail whatever the schema.
  /// </summary>
  private async Task ProbeAndAddUsageCheck(
    IDbExecutor executor, List<DiagnosticCheck> checks, string schemaName, string? currentRole)
  {
    var hasUsage = await privilegeProber.ProbeSchemaUsageAsync(
      executor, SnowConvertAiDatabaseName, schemaName);
    checks.Add(hasUsage
      ? new DiagnosticCheck($"USAGE on {schemaName}", DiagnosticStatus.Pass, $"Granted on {schemaName}")
      : new DiagnosticCheck($"USAGE on {schemaName}", DiagnosticStatus.Fail,
        $"Not granted to role {currentRole ?? "unknown"}"));
  }

  /// <summary>
  /// Row order is the create rows, then USAGE, then the event table; these labels must match the
  /// ones CheckMigrationSchemaPrivileges writes.
  /// </summary>
  private static void SkipMigrationChecks(List<DiagnosticCheck> checks, string reason)
  {
    foreach (var privilege in RequiredCreatePrivileges)
    {
      checks.Add(new DiagnosticCheck(
        $"{SnowflakePrivilegeProber.GetDisplayName(privilege)} on {DataMigrationSchemaName}", DiagnosticStatus.Skipped, reason));
    }

    checks.Add(new DiagnosticCheck($"USAGE on {DataMigrationSchemaName}", DiagnosticStatus.Skipped, reason));
    checks.Add(new DiagnosticCheck($"CREATE EVENT TABLE on {DataMigrationSchemaName}", DiagnosticStatus.Skipped, reason));
  }

  /// <summary>
  /// Puts USAGE before the create rows, the opposite of SkipMigrationChecks, with labels matching
  /// CheckSchemaCreateSet and ProbeAndAddUsageCheck.
  /// </summary>
  private static void SkipValidationChecks(List<DiagnosticCheck> checks, string reason)
  {
    checks.Add(new DiagnosticCheck($"USAGE on {DataValidationSchemaName}", DiagnosticStatus.Skipped, reason));
    foreach (var privilege in RequiredCreatePrivileges)
    {
      checks.Add(new DiagnosticCheck(
        $"{SnowflakePrivilegeProber.GetDisplayName(privilege)} on {DataValidationSchemaName}", DiagnosticStatus.Skipped, reason));
    }
  }

  /// <summary>
  /// Error is non-null exactly when the session could not be read; Session is then the empty
  /// session.
  /// </summary>
  private record SessionProbe(SessionInfo Session, string? Error);

  /// <summary>
  /// UsablePool is set only when Result is Allowed; CandidatePools holds the non-system pools
  /// listed, which may be none.
  /// </summary>
  private sealed record ServiceCapability(
    SnowflakePrivilegeProber.ServiceProbeResult Result, string? UsablePool, List<string> CandidatePools);

  /// <summary>
  /// Decides how MissingCreateCheck rates a missing grant.
  /// </summary>
  private enum SchemaCreateUse
  {
    /// <summary>
    /// Needed only while the orchestrator applies schema migrations, so a missing grant is a
    /// Warning when the schema is already current.
    /// </summary>
    SchemaDeployment,
    /// <summary>
    /// Needed on every load, so a missing grant is always a Fail.
    /// </summary>
    EveryLoad
  }
}
