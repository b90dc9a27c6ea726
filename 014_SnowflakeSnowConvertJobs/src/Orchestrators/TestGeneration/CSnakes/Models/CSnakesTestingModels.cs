using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;

// ---------------------------------------------------------------------------
// Input: what the Python SCTesting runner reads from stdin
// ---------------------------------------------------------------------------

/// <summary>
/// The full JSON object piped to the Python <c>testing_runner.py</c> via stdin.
/// </summary>
public class CSnakesTestingInput
{
    /// <summary>Either <c>"capture"</c> or <c>"verify"</c>.</summary>
    [JsonPropertyName("mode")]
    public required string Mode { get; set; }

    /// <summary>
    /// Path to the converter's <c>Project/</c> root (containers registered here).
    /// For Snowflake sources this is the input folder itself.
    /// </summary>
    [JsonPropertyName("projectRoot")]
    public required string ProjectRoot { get; set; }

    /// <summary>
    /// Resume capture into an existing baselines directory (optional — Jobs always
    /// allocates a fresh one under <c>dataValidation/sctesting-sessions/</c>).
    /// </summary>
    [JsonPropertyName("sessionId")]
    public string? SessionId { get; set; }

    /// <summary>
    /// This is optional, since runs that need no source-side connection can leave it null.
    /// </summary>
    [JsonPropertyName("source")]
    public SourceConnection? Source { get; set; }

    /// <summary>
    /// This is nullable, so the input can be built without destination credentials.
    /// </summary>
    [JsonPropertyName("target")]
    public SnowflakeConnection? Target { get; set; }

    /// <summary>All testing-specific options.</summary>
    [JsonPropertyName("config")]
    public required TestingOrchestrationConfig Config { get; set; }
}

/// <summary>
/// Testing-specific configuration nested inside <see cref="CSnakesTestingInput.Config"/>.
/// </summary>
public class TestingOrchestrationConfig
{
    /// <summary>Keep baseline rows in the destination after verification instead of teardown.</summary>
    [JsonPropertyName("keepBaselines")]
    public bool KeepBaselines { get; set; }

    /// <summary>
    /// Snowflake medallion stage for catalog suites (e.g. <c>L3_INITIAL_LOAD</c>).
    /// Defaults to <c>L2_INITIAL_LOAD</c> in the Python runner when null.
    /// </summary>
    [JsonPropertyName("baselineStage")]
    public string? BaselineStage { get; set; }

    /// <summary>
    /// This flag is passed to the runner as is. Its effect is decided entirely on the Python side.
    /// </summary>
    [JsonPropertyName("createSchema")]
    public bool CreateSchema { get; set; }

    [JsonPropertyName("schemaOnly")]
    public bool SchemaOnly { get; set; }

    /// <summary>
    /// The runner receives INFO unless a caller overrides it. The value is a level name string, not
    /// an enum.
    /// </summary>
    [JsonPropertyName("logLevel")]
    public string LogLevel { get; set; } = "INFO";

    /// <summary>
    /// This is an optional filter expression. Null means none is sent, and it is not validated
    /// here.
    /// </summary>
    [JsonPropertyName("where")]
    public string? Where { get; set; }

    [JsonPropertyName("includeDependencies")]
    public bool IncludeDependencies { get; set; }

    /// <summary>The ids of the registry units <see cref="Where"/> selects; null without a filter.</summary>
    [JsonPropertyName("unitIds")]
    public List<string>? UnitIds { get; set; }

    /// <summary>
    /// This is nullable so the runner can choose its own worker count when none is set.
    /// </summary>
    [JsonPropertyName("workers")]
    public int? Workers { get; set; }

    /// <summary>Output directory for <c>validation.jsonl</c> and lineage files (optional).</summary>
    [JsonPropertyName("outputDir")]
    public string? OutputDir { get; set; }

    /// <summary>
    /// This is a plain switch forwarded to the runner. Coverage data comes back separately from the
    /// summary result.
    /// </summary>
    [JsonPropertyName("coverage")]
    public bool Coverage { get; set; }

    /// <summary>
    /// A null platform leaves platform selection to the runner. The value is an unchecked string,
    /// so a typo is only caught on the Python side.
    /// </summary>
    [JsonPropertyName("platform")]
    public string? Platform { get; set; }

    /// <summary>
    /// Pipeline selector forwarded to <c>testing_runner.py --pipeline</c>.
    /// Honoured only for platforms registering competing pipelines (Hive/Spark/Databricks
    /// today: <c>continued_failure</c>, <c>task_ddm</c>, <c>complex</c>); ignored elsewhere.
    /// </summary>
    [JsonPropertyName("pipeline")]
    public string? Pipeline { get; set; }

    /// <summary>
    /// Skip source-side execution in capture mode. The runner enumerates the converter's
    /// manifest and treats each entry as data-project input, deriving per-case ordering
    /// from the converted SQL itself (catalog convention for <c>&lt;NNNNNNNN&gt;_in.sql</c>,
    /// fallback lexical-with-warning). No source DDL is executed. Honoured only for
    /// platforms whose registered pipeline supports the no-DDL convention (Spark/Databricks
    /// today, <c>continued_failure</c> pipeline only); ignored elsewhere.
    /// </summary>
    [JsonPropertyName("skipSourceExecution")]
    public bool SkipSourceExecution { get; set; }

    /// <summary>
    /// Emit a deployment manifest from the converted project and deploy it to
    /// the destination ahead of capture/verify. Honoured only for platforms
    /// with deployment support (today: Snowflake); ignored elsewhere.
    /// </summary>
    [JsonPropertyName("deployUnits")]
    public bool DeployUnits { get; set; }

    /// <summary>
    /// Render the deployment DDL and emit it through the Python runner's
    /// progress line (no destination execution). Implies <c>deployUnits</c>.
    /// </summary>
    [JsonPropertyName("deployDryRun")]
    public bool DeployDryRun { get; set; }

    /// <summary>
    /// Forwarded to <c>scai sqltest create</c> — embeds lineage results in suite
    /// files. Honoured for Cosmos DB and Hive/Spark/Databricks (gated by Jobs'
    /// <c>SupportsLineage</c>); silently ignored by the runner for platforms
    /// whose pipelines don't wire lineage.
    /// </summary>
    [JsonPropertyName("withLineage")]
    public bool WithLineage { get; set; }

    /// <summary>
    /// Run the environment check phase and emit its results through the runner's
    /// progress/output channel, without scanning or executing any suite. Jobs sets
    /// this for doctor runs only; ordinary generation leaves it false.
    /// </summary>
    [JsonPropertyName("checkEnv")]
    public bool CheckEnv { get; set; }

    /// <summary>
    /// This is nullable. When null, the runner picks its default Snowflake connection.
    /// </summary>
    [JsonPropertyName("snowflakeConnectionName")]
    public string? SnowflakeConnectionName { get; set; }

    /// <summary>
    /// Connection name selecting the validation *source backend* for Hive/Spark —
    /// a key of <c>.sc-testing/source-backends.toml</c> under the project root, passed
    /// straight through to <c>scai sqltest create --source</c>. Null derives the name
    /// <c>"source"</c> (the Jobs-managed lowering coordinates' connection). A name that
    /// is not configured falls through to the converter's raw <c>--inputs</c> source β.
    /// Ignored by platforms without connection-backed validation.
    /// </summary>
    [JsonPropertyName("sourceConnectionName")]
    public string? SourceConnectionName { get; set; }

    /// <summary>
    /// This connection name is forwarded untouched. Null leaves the choice to the runner.
    /// </summary>
    [JsonPropertyName("etlConnectionName")]
    public string? EtlConnectionName { get; set; }

    /// <summary>
    /// Step 2 isolation strategy for the Hive/Spark scai backends (β redirect /
    /// γ moracle). Forwarded to <c>scai sqltest create --isolation-strategy</c>.
    /// Use <c>"gamma-managed"</c> for Jobs-managed γ. Null defaults to β in the
    /// runner; ignored by backends without isolation knobs.
    /// </summary>
    [JsonPropertyName("isolationStrategy")]
    public string? IsolationStrategy { get; set; }

    /// <summary>
    /// This is a free-form string passed straight through. Null sends no recovery option.
    /// </summary>
    [JsonPropertyName("isolationRecovery")]
    public string? IsolationRecovery { get; set; }

    /// <summary>
    /// Step 1 isolation recovery: one or more <c>schema=baseline.schema</c>
    /// (comma-separated) bindings from a previous validation project's
    /// <c>.sc-testing/database-bindings.toml</c>. The runner restores each from the
    /// artifact archive into an isolated per-pipeline source schema with full parity
    /// objects, overriding the lowering's script-derived source schemas. Null skips.
    /// </summary>
    [JsonPropertyName("restoreFromBindingsPath")]
    public string? RestoreFromBindingsPath { get; set; }

    /// <summary>
    /// Path to the database-bindings file for Jobs-initiated validation. When
    /// provided, the Python runner reads the bindings from this explicit path instead
    /// of deriving them from the project structure. Null for CLI-initiated runs.
    /// </summary>
    [JsonPropertyName("databaseBindingsPath")]
    public string? DatabaseBindingsPath { get; set; }

    /// <summary>
    /// Source *validation* database binding (<c>schema=db|schema=db</c>), paired with
    /// <c>--enable-data-validation</c> (or <c>--source-database-bindings</c>) so the
    /// runner substitutes the source DDL's database instead of filtering it (an empty
    /// filter set would drop every statement). Jobs uses this for Hive/Spark asset-backed
    /// compare validation; the platform supplies the <c>--enable-data-validation</c> switch.
    /// </summary>
    [JsonPropertyName("sourceDatabaseBindings")]
    public IReadOnlyDictionary<string, string> SourceDatabaseBindings { get; set; } =
        new Dictionary<string, string>();

    /// <summary>
    /// Target validation database for executable (<c>__LOCATION__</c>) data seeds —
    /// seed INSERTs execute on the destination, so the runner pins them to this
    /// database (<c>--enable-data-validation --source-database-bindings &lt;db&gt;=&lt;db&gt;</c>)
    /// and fails loudly when resolution fails (e.g. missing <c>--max-seed-rows</c>).
    /// Null when no destination-executed INSERTs exist.
    /// </summary>
    [JsonPropertyName("validationDatabase")]
    public string? ValidationDatabase { get; set; }

    /// <summary>
    /// Wrapper trees (relative to the input directory) deliberately rewritten to TLH
    /// by SC-0377. Forwarded verbatim as repeated
    /// <c>--source-binding-wrapper &lt;path&gt;</c> flags to
    /// <c>scai sqltest create</c>, so the validation source backend refreshes only
    /// these bindings into the project's source-backends.db — preserving
    /// source-overlay rewrites and job-managed logical bindings. Supported by the
    /// Hive/Spark (and Databricks) source pipelines; ignored elsewhere.
    /// </summary>
    [JsonPropertyName("sourceBindingWrappers")]
    public IReadOnlyList<string> SourceBindingWrappers { get; set; } = [];

    /// <summary>
    /// Restrict a Hive run to these 8-digit catalog numbers (capture and verify, rerun only
    /// vacuous cases); empty runs the whole suite. Jobs emits this only when
    /// <see cref="SourceBindingWrappers"/> is non-empty, since the binding-scoped source
    /// cannot establish the catalog's sequential state across earlier cases.
    /// </summary>
    [JsonPropertyName("onlyCases")]
    public IReadOnlyList<int> OnlyCases { get; set; } = [];
}

// ---------------------------------------------------------------------------
// Output: what the Python SCTesting runner emits on stdout (single JSON)
// ---------------------------------------------------------------------------

/// <summary>
/// Aggregated summary emitted by the Python runner after all test cases complete.
/// Deserialized from the last JSON line on stdout.
/// </summary>
public class CSnakesTestingResult
{
    /// <summary>
    /// The runner reports this flag; nothing here derives it from the counters. Read it alongside
    /// ErrorMessage, since an unhandled Python exception can still produce a summary.
    /// </summary>
    [JsonPropertyName("success")]
    public bool Success { get; set; }

    /// <summary>Total number of test cases executed.</summary>
    [JsonPropertyName("total_cases")]
    public int TotalCases { get; set; }

    /// <summary>
    /// Passed already includes Vacuous cases, so real data-bearing passes are Passed minus Vacuous.
    /// For example, Passed 10 with Vacuous 3 means 7.
    /// </summary>
    [JsonPropertyName("passed")]
    public int Passed { get; set; }

    /// <summary>
    /// Failed cases are listed individually in FailedCases. Errors are counted separately below.
    /// </summary>
    [JsonPropertyName("failed")]
    public int Failed { get; set; }

    /// <summary>
    /// Like the other counters, this reads as zero when the runner omits the field, because it is a
    /// non-nullable int.
    /// </summary>
    [JsonPropertyName("errors")]
    public int Errors { get; set; }

    /// <summary>Cases that had no baseline result yet (capture-only mode).</summary>
    [JsonPropertyName("no_baseline")]
    public int NoBaseline { get; set; }

    /// <summary>Non-null when Python caught an unhandled exception.</summary>
    [JsonPropertyName("error_message")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// List of relative output paths for lineage files generated during capture.
    /// These point to embedded lineage *.sql.json files next to each suite.sql.
    /// </summary>
    [JsonPropertyName("baseline_files")]
    public List<string>? BaselineFiles { get; set; }

    /// <summary>
    /// Total number of rows captured in baselines (for data-bearing test cases).
    /// </summary>
    [JsonPropertyName("captured_rows")]
    public int? CapturedRows { get; set; }

    /// <summary>
    /// Cases that ran their full phase sequence but failed (byte mismatch, probe ERROR,
    /// missing baseline, or a thrown phase). Empty list when no cases failed.
    /// </summary>
    [JsonPropertyName("failed_cases")]
    public List<CSnakesFailedCase>? FailedCases { get; set; }

    /// <summary>
    /// Deployment units executed before capture/verify (empty when deployment
    /// was not requested or the platform does not support it).
    /// </summary>
    [JsonPropertyName("deploy_records")]
    public List<CSnakesDeployRecord>? DeployRecords { get; set; }

    /// <summary>
    /// Deployment units a deploy dry-run would have executed (zero outside
    /// dry-run mode). Additive like <see cref="DeployRecords"/>.
    /// </summary>
    [JsonPropertyName("deploy_dry_run_units")]
    public int DeployDryRunUnits { get; set; }

    /// <summary>
    /// Cases whose verification passed vacuously (empty baselines on both sides) —
    /// a converted script that produced no data. Counted within <see cref="Passed"/>;
    /// absent from non-data-bearing suites (catalog family) and older runners.
    /// </summary>
    [JsonPropertyName("vacuous")]
    public int Vacuous { get; set; }

    /// <summary>
    /// Per-case provenance for the vacuously-passed cases (additive field; older runners
    /// and non-data-bearing suites omit it). References Input artifacts the way
    /// <see cref="FailedCases"/> does, with the two script sides combined.
    /// </summary>
    [JsonPropertyName("vacuous_cases")]
    public IReadOnlyList<CSnakesVacuousCase>? VacuousCases { get; set; }

    /// <summary>
    /// Cases whose environment lacks a prerequisite and were deliberately never run
    /// (declared <c>[prerequisites]</c> on an entry predating lineage support in the
    /// executors). Counted in <see cref="TotalCases"/> so Success stays false until the
    /// gap is closed and the case runs for real. Old runners omit the field (zero).
    /// </summary>
    [JsonPropertyName("not_run")]
    public int NotRun { get; set; }

    /// <summary>
    /// Single validation-integrity warnings from the verify phase (additive;
    /// old runners omit it).
    /// </summary>
    [JsonPropertyName("warnings")]
    public IReadOnlyList<CSnakesWarning>? Warnings { get; set; }
}
