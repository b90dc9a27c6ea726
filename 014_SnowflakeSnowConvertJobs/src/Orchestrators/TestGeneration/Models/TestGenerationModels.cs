using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

/// <summary>
/// One side (converted or source) of a coverage read: the scope's numbers, already named-scope-level AVERAGE.
/// </summary>
public sealed record CoverageViewNumbers
{
    /// <summary>Human-readable scope the % is measured over, e.g. "Your deliverable" or "All N procedures in [SCHEMA]".</summary>
    public string ScopeDisplay { get; init; } = "";

    /// <summary>The metric this side's percentage is measured against: method, result, or a combined figure.</summary>
    public string MetricBasis { get; init; } = "";

    /// <summary>The covered percent (0..100).</summary>
    public double Pct { get; init; }

    /// <summary>Covered unit count behind <see cref="Pct"/> (tests attempted for converted; baselines credited for source).</summary>
    public int Covered { get; init; }

    /// <summary>Measurable unit count behind <see cref="Pct"/> — the number of real denominator units this scope has.</summary>
    public int Measurable { get; init; }

    /// <summary>True measurable procedure count (procedures with a provenance key), independent of the % denominator — a capability used by the test-validate renderer.</summary>
    public int MeasurableProcedures { get; init; }

    /// <summary>The pre-formatted percentage text (e.g. "62.4%", or "No Data" when <see cref="Measurable"/> is 0) — formatted ONCE here so both renderers print the same value and a zero-measurable scope is rendered literally rather than as a meaningless "0.0%".</summary>
    public string PctDisplay => Snowflake.SnowConvert.Testing.Coverage.Report.CoverageFormat.Pct(Pct, Measurable);
}

/// <summary>
/// The coverage phase OUTCOME, with an explicit fault-line between the global lenses (the top block — the converted-code and source-code panels) and the named scope (the middle block).
/// </summary>
public sealed class CoverageOutcome
{
    /// <summary>
    /// Explicit success fault line: <c>true</c> means the report ran, <c>false</c> means it did not. The converted/source numbers are valid ONLY when this is <c>true</c>.
    /// </summary>
    public bool Succeeded { get; init; }

    /// <summary>The per-lens reason coverage did not run (sentence prose only, no code prefix); null on success.</summary>
    public string? UnavailableReason { get; init; }

    /// <summary>The real structured coverage failure code on an ABSENT path (e.g. TST0043 report-integrity, TST0044 ledger-write) — exposed so the desktop classifier acts on the code rather than guessing from reason text; null on success or an untyped absence.</summary>
    public string? Code { get; init; }

    /// <summary>Actionable remediation from the real structured failure, surfaced so the summary instructs the fix in-product (null when none).</summary>
    public string? Suggestion { get; init; }

    /// <summary>The converted-code panel — its own scope over its own metric. Valid ONLY when <see cref="Succeeded"/>.</summary>
    public CoverageViewNumbers Converted { get; init; } = new();

    /// <summary>The source-code panel — its own scope over its own metric. Valid ONLY when <see cref="Succeeded"/>.</summary>
    public CoverageViewNumbers Source { get; init; } = new();

    /// <summary>Procedures credited at the actual credit key: intent tests attempted vs measurable procedures (the Attempts denominator). Rendered as "Procedures covered (tests attempted)" next to the measurable total.</summary>
    public int CountedProcedures { get; init; }

    /// <summary>Measurable procedures — 0 when coverage ran over an empty deliverable.</summary>
    public int TotalProcedures { get; init; }

    /// <summary>Subjects built but not yet run (attempts can still land).</summary>
    public int UnbuiltProcedures { get; init; }

    /// <summary>The directory the coverage report was written to; null when the phase did not run.</summary>
    public string? ReportDirectory { get; init; }

    /// <summary>Builds an outcome for a coverage phase that did not run, with the given reason.</summary>
    public static CoverageOutcome Unavailable(string reason)
    {
        // Code and Suggestion stay null, so a reason-only absence counts as untyped and cannot be
        // classified by code.
        return new CoverageOutcome
        {
            Succeeded = false,
            UnavailableReason = reason
        };
    }

    /// <summary>Builds an outcome for a coverage phase that did not run, carrying the structured error's message, code and suggestion.</summary>
    public static CoverageOutcome Unavailable(Error error)
    {
        // The Desktop suggestion is preferred; the CLI text is used only when the error has no
        // desktop suggestion.
        return new CoverageOutcome
        {
            Succeeded = false,
            UnavailableReason = error.Message,
            Code = error.Code,
            Suggestion = error.GetSuggestion(SuggestionContext.Ui) ?? error.GetSuggestion(SuggestionContext.Cli)
        };
    }
}

/// <summary>
/// Configuration options for the test-capture phase (Generate).
/// </summary>
public class TestCaptureOptions : TestGenerationOptions
{
}

/// <summary>
/// Configuration options for the test-etl-validate phase (ETL Validate).
/// </summary>
public class TestEtlValidateOptions : TestGenerationOptions
{
    /// <summary>
    /// Platform is required; the other ETL settings below fall back to the language defaults (null
    /// or false) when not given.
    /// </summary>
    public required string Platform { get; set; }
    public string? Pipeline { get; set; }

    public bool SkipSourceExecution { get; set; }
    public bool DeployUnits { get; set; }
    public bool DeployDryRun { get; set; }

    public bool WithLineage { get; set; }
    public bool CheckEnv { get; set; }

    /// <summary>
    /// Connection override for the validation/target Snowflake side (replaces <c>project.json connections.validation</c>).
    /// </summary>
    public string? SnowflakeConnectionName { get; set; }

    /// <summary>
    /// Connection override for the legacy source CSV export (replaces <c>project.json connections.source</c>).
    /// </summary>
    public string? SourceConnectionName { get; set; }

    /// <summary>
    /// Connection override for the ETL platform (replaces <c>project.json connections.etl</c>).
    /// </summary>
    public string? EtlConnectionName { get; set; }
    /// <summary>
    /// Validation Snowflake database already resolved by the CLI job (preflight or --db): the same value surfaced
    /// in the UI as UiState.CurrentDatabase. Forwarded to the orchestrator as validation_database so the foreground
    /// Python process never re-resolves it (or its fallback chain) on its own.
    /// </summary>
    public string? ValidationDatabase { get; set; }

    /// <inheritdoc />
    public override string? ExplicitValidationDatabase => ValidationDatabase;

    /// <inheritdoc />
    public override void ApplyTo(TestingOrchestrationConfig config)
    {
        // Only ETL-specific fields are copied here; ValidationDatabase is exposed through
        // ExplicitValidationDatabase and is not set by this method.
        config.Platform = Platform;
        config.Pipeline = Pipeline;
        config.SkipSourceExecution = SkipSourceExecution;
        config.DeployUnits = DeployUnits;
        config.DeployDryRun = DeployDryRun;
        config.WithLineage = WithLineage;
        config.CheckEnv = CheckEnv;
        config.SnowflakeConnectionName = SnowflakeConnectionName;
        config.SourceConnectionName = SourceConnectionName;
        config.EtlConnectionName = EtlConnectionName;
    }
}

/// <summary>
/// Common options shared by all test generation phases.
/// </summary>
public class TestGenerationOptions
{
    /// <summary>
    /// Mode and ProjectRoot must be set at construction; the other options keep their defaults when
    /// omitted.
    /// </summary>
    public required TestGenerationMode Mode { get; set; }
    public required string ProjectRoot { get; set; }
    public SourceDialect SourceDialect { get; set; }
    public QualifiedCredentialsId SourceCredentialsId { get; set; }
    public QualifiedCredentialsId TargetCredentialsId { get; set; }
    public bool KeepBaselines { get; set; }

    /// <summary>
    /// Which captured baseline set the validation pairs with (normalized stage name, e.g. "original" or "refactor_oem").
    /// The validation copy is ALWAYS written to the canonical baseline_input_dir — the orchestrator never takes an output location.
    /// </summary>
    public string? BaselineStage { get; set; }

    /// <summary>
    /// -sc / --schema: Flag to indicate whether to create the schema in Snowflake before importing CSV files.
    /// </summary>
    public bool CreateSchema { get; set; }

    /// <summary>
    /// --schema-only: Capture Snowflake table schemas to schema_baseline/ without capturing data or SP results.
    /// </summary>
    public bool SchemaOnly { get; set; }

    /// <summary>
    /// -db / --database: Database name to create (if CreateSchema is true) and USE for this capture.
    /// </summary>
    public string? TargetDatabase { get; set; }

    /// <summary>
    /// --where: Regex to select which procedures/functions get a baseline (matched case-insensitively against the FQN built by the orchestrator — "SCHEMA.PROC_NAME", or "DATABASE.SCHEMA.PROC_NAME" when a database is provided — via Python re.search, so anchor with ^/$ for an exact match). Only the selected procedures get an intent test, and only their minted conversion manifests restage to V3.
    /// </summary>
    public string? Where { get; set; }

    /// <summary>
    /// --include-dependencies: With a re-homed (--schema HAS / --db) baseline, also capture the application dependencies found in the deliverable (tables + views in that database, plus baseline procedures). Not supported with --schema NO unless --db is given.
    /// </summary>
    public bool IncludeDependencies { get; set; }

    /// <summary>
    /// --workers: Maximum concurrent intent tests for the baseline capture (embedded SQL parse plus the capture replay steps). Null lets the orchestrator decide; whatever value it lands on is written back so the UI can show what run.
    /// </summary>
    public int? Workers { get; set; }

    /// <summary>
    /// Resolved output directory: final path where baselines are saved (will be moved to baseline_input_dir if applicable).
    /// </summary>
    public string? OutputDir { get; set; }

    /// <summary>
    /// The persisted --db → SOURCE database bindings file (sql_case_bindings.json). Passed to the
    /// orchestrator when no --db was given so the validate re-derivation replays the deploy-time
    /// rewrites (SP_HELPTEXT → SP_HELPTEXT_BASELINE, …) the way the migration detection did.
    /// </summary>
    public string? DatabaseBindingsPath { get; set; }

    /// <summary>
    /// --source-binding-wrapper: Opt-in source-side SQL-usage children at capture (legacy-clients-wrappers).
    /// </summary>
    public IReadOnlyList<string> SourceBindingWrappers { get; set; } = Array.Empty<string>();

    /// <summary>
    /// --source-db-binding: Explicit source database normalization map (legacy-clients-wrappers).
    /// </summary>
    public IReadOnlyDictionary<string, string> SourceDatabaseBindings { get; set; } = new Dictionary<string, string>();

    /// <summary>The explicit validation database, when the caller already resolved one (ETL only; see <c>TestEtlValidateOptions.ValidationDatabase</c>).</summary>
    public virtual string? ExplicitValidationDatabase => null;

    /// <summary>
    /// Applies this options instance's configuration and phase-specific payload to the
    /// semantically-marked C# configuration object sent into the orchestration package.
    /// </summary>
    public virtual void ApplyTo(TestingOrchestrationConfig config)
    {
    }
}

/// <summary>
/// Result model for test generation operations.
/// </summary>
public class TestGenerationResult : JobExecutionResultBase
{
    /// <summary>
    /// The counts are set independently and nothing here enforces that Passed, Failed, NoBaseline,
    /// Vacuous and NotRun add up to TotalCases.
    /// </summary>
    public bool Success { get; set; }
    public int TotalCases { get; set; }
    public int Passed { get; set; }
    public int Failed { get; set; }
    public int NoBaseline { get; set; }
    public List<string> BaselineFiles { get; set; } = new();
    public List<FailedTestCase> FailedCases { get; set; } = new();
    public List<EtlDeployRecord> DeployRecords { get; set; } = new();
    public IReadOnlyList<VacuousTestCase> VacuousCases { get; set; } = Array.Empty<VacuousTestCase>();
    public IReadOnlyList<TestCaseWarning> Warnings { get; set; } = Array.Empty<TestCaseWarning>();
    public string? UserFriendlyError { get; set; }
    public CoverageOutcome? Coverage { get; set; }
    /// <summary>
    /// CapturedRows is nullable so that "not reported" differs from a capture of zero rows.
    /// </summary>
    public int? CapturedRows { get; set; }
    public int DeployDryRunUnits { get; set; }
    public int Vacuous { get; set; }
    public int NotRun { get; set; }
}

/// <summary>
/// One per-event row from an ETL platform's durable deploy record (etl/.etl_deploy_record.json).
/// </summary>
public class EtlDeployRecord
{
    public string RunId { get; set; } = "";
    public string Platform { get; set; } = "";
    public string UnitId { get; set; } = "";
    public string ArtifactPath { get; set; } = "";
    public string ArtifactSha256 { get; set; } = "";
    public string TargetLocation { get; set; } = "";
    public string Tool { get; set; } = "";
    public string DeployedAt { get; set; } = "";
}

/// <summary>
/// A Vacuous case the summary must not directly render: status is <c>"NOT_RUN"</c>
/// (Reason = stable SkipReason <c>WFScope_Status</c> code) or <c>"NO_TEST"</c>
/// (Reason = no manifest identity joined — never a code).
/// </summary>
public class VacuousTestCase
{
    public string Name { get; set; } = "";
    public string Reason { get; set; } = "";

    /// <summary>
    /// Structured kind from the ledger — the desktop classifies from this, never its display string.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public VacuousKind Kind { get; set; }
}

/// <summary>
/// A per-case warning lifted from the CI run output (e.g. MIGRATED_SP_UNRESOLVED / TST0030).
/// </summary>
public class TestCaseWarning
{
    public string Code { get; set; } = "";
    public string Message { get; set; } = "";
}

public class FailedTestCase
{
    public string Name { get; set; } = "";
    public string Status { get; set; } = "";
    public string ErrorMessage { get; set; } = "";

    /// <summary>
    /// SnowConvert's own assertion codes (e.g. "TST0016") for infra failures (connection/timeout/disk/OOM/import/executor);
    /// null for genuine diff verdicts and pre-existing caller-class codes (TST0152-TST0156).
    /// </summary>
    public string? InfraReason { get; set; }
}

/// <summary>
/// State data for test generation operations.
/// </summary>
public class TestGenerationStateData : ICloneable<TestGenerationStateData>
{
    public string? CurrentProcedure { get; set; }
    public int ProcessedCases { get; set; }
    public int TotalCases { get; set; }
    public string? ErrorMessage { get; set; }
    public string? CurrentAction { get; set; }
    public string? LastOutputLine { get; set; }

    /// <summary>
    /// Every field is a string or an int, so this memberwise copy leaves no shared mutable state
    /// between the clone and the original.
    /// </summary>
    public TestGenerationStateData Clone()
    {
        return new TestGenerationStateData
        {
            CurrentProcedure = CurrentProcedure,
            ProcessedCases = ProcessedCases,
            TotalCases = TotalCases,
            ErrorMessage = ErrorMessage,
            CurrentAction = CurrentAction,
            LastOutputLine = LastOutputLine
        };
    }
}

/// <summary>
/// Configuration options for the test-validate phase (Validate / V3).
/// </summary>
public class TestValidateOptions : TestGenerationOptions
{
    /// <summary>
    /// This hides the OutputDir inherited from TestGenerationOptions; code that holds the base type
    /// reads the base property, not this one.
    /// </summary>
    public string? OutputDir { get; set; }
    /// <summary>
    /// --coverage: emit the side-by-side conversion-coverage report (per-procedure subject->scenario matrix + headline) in the same validate pass — the deterministic metric over the converted object, the validation procedure, and that procedure's SQL coverage adapter. Pure presentation: the desktop folds it into the existing performance-report sidecar; the V3 verdict is unchanged.
    /// </summary>
    public bool Coverage { get; set; }

    /// <summary>
    /// --coverage-debug: validate-run-only — per-procedure coverage of the CONVERTED object built by routing its observed INSERT/DDL statements through the deploy-anchored conversion manifests (mint-on-mismatch decides covered vs unsupported). Never staged as a baseline. Ignored unless Coverage is set; no effect on the machine-readable coverage ledger.
    /// </summary>
    public bool CoverageDebug { get; set; }

    /// <summary>
    /// --isolation-strategy: database isolation strategy active for this run, forwarded to the coverage header (migration | rename).
    /// </summary>
    public string? IsolationStrategy { get; set; }

    /// <summary>
    /// --isolation-recovery: what recovery was delivered on the LAST failure path, forwarded to the coverage header (mapping | surgical | rebuild | none).
    /// </summary>
    public string? IsolationRecovery { get; set; }

    /// <summary>
    /// --from-bindings: the capture phase's --db→SOURCE binding map (sql_case_bindings.json, see DatabaseBindingsPath).
    /// </summary>
    public string? RestoreFromBindingsPath { get; set; }

    /// <summary>
    /// --case: run only the listed 1-based case-file indices, in list order; empty means run the full suite.
    /// </summary>
    public IReadOnlyList<int> OnlyCases { get; set; } = Array.Empty<int>();

    /// <summary>
    /// The unit ids --where names (id = '...' or id IN (...)): --coverage measures these procedures even
    /// when they are out of scope, as code deploy deploys them.
    /// </summary>
    public IReadOnlyCollection<string> PinnedUnitIds { get; set; } = Array.Empty<string>();

    /// <inheritdoc />
    public override void ApplyTo(TestingOrchestrationConfig config)
    {
        // CoverageDebug is not copied to the config here, so it is not forwarded by this method.
        config.OutputDir = OutputDir;
        config.Coverage = Coverage;
        config.IsolationStrategy = IsolationStrategy;
        config.IsolationRecovery = IsolationRecovery;
        config.RestoreFromBindingsPath = RestoreFromBindingsPath;
        // OnlyCases is passed by reference, so the config shares the same list instance as these
        // options.
        config.OnlyCases = OnlyCases;
    }
}
