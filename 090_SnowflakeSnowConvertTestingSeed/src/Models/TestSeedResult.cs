namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Represents the result of the test seed generation process.
/// </summary>
public class TestSeedResult
{
    /// <summary>
    /// Gets or sets a value indicating whether the seed generation completed successfully.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the total number of execution events found in the transaction logs.
    /// </summary>
    public int TotalExecutionsFound { get; set; }

    /// <summary>
    /// Counts every created file, including stub and not-testable ones.
    /// </summary>
    public int TestFilesCreated { get; set; }

    /// <summary>
    /// Part of TestFilesCreated, subtracted out in PopulatedFiles.
    /// </summary>
    public int StubFilesCreated { get; set; }

    /// <summary>
    /// Also part of TestFilesCreated; keep this separate from StubFilesCreated or PopulatedFiles
    /// will subtract the same file twice.
    /// </summary>
    public int NotTestableFilesCreated { get; set; }

    /// <summary>
    /// Files that hold real test cases, for example 10 created minus 2 stubs minus 3 not-testable
    /// gives 5. This goes negative if the stub and not-testable counts are not subsets of
    /// TestFilesCreated.
    /// </summary>
    public int PopulatedFiles => TestFilesCreated - StubFilesCreated - NotTestableFilesCreated;

    /// <summary>
    /// Gets or sets the total number of test cases across all created files.
    /// </summary>
    public int TotalTestCases { get; set; }

    /// <summary>
    /// Gets or sets the list of code units with no execution data that were skipped before generation.
    /// </summary>
    public List<SkippedCodeUnitInfo> SkippedCodeUnits { get; set; } = [];

    /// <summary>
    /// Names of unmatched code units (executions exist but no matching entity found). Displayed in CLI summary.
    /// </summary>
    public List<string> UnmatchedCodeUnits { get; set; } = [];

    /// <summary>
    /// Gets or sets the list of test case files that were created.
    /// </summary>
    public IEnumerable<TestCaseFile> TestFiles { get; set; } = Array.Empty<TestCaseFile>();

    /// <summary>
    /// Gets or sets the list of errors encountered during generation.
    /// </summary>
    public List<string> Errors { get; set; } = [];

    /// <summary>
    /// Gets or sets the per-test non-replayable units with their actual reasons.
    /// Covers both external objects (DDL, utilities) and other testability
    /// failures (control-flow, no referenced tables, dependency-only).
    /// </summary>
    public List<NotTestableUnit> NotTestableUnits { get; set; } = [];

    /// <summary>
    /// Non-parsed ETL child statements embedded in replayable DML cases.
    /// </summary>
    public int UnparsedStatementCount { get; set; }

    /// <summary>
    /// Shell-script entities that produced stub test files (ETL or external tools).
    /// Path columns are not valid Snowflake SQL identifiers, so these cannot be parsed.
    /// </summary>
    public int EtlStubFilesCreated { get; set; }

    /// <summary>
    /// Shell-script entities skipped because their body has no script marker
    /// (permission denied, directory listing, redirected output).
    /// </summary>
    public int EtlSkippedCount { get; set; }

    /// <summary>
    /// Breakdown of ETL skip reasons (e.g. "BodyWrapper/metadata_sales", "NoScriptMarker").
    /// </summary>
    public Dictionary<string, int> EtlSkipReasons { get; set; } = [];

    /// <summary>
    /// Fixtures referenced by a config's <c>$(&lt;fixtures_dir&gt;/...)</c> or
    /// <c>$(TestData/...)</c> token that are absent on disk. The token is resolved
    /// inline in every step query and again in <c>call_procedure</c>'s trailing
    /// <c>, level</c>, so an absent later reference must be caught here (ADR-010).
    /// </summary>
    public List<string> MissingFixtures { get; set; } = [];

    /// <summary>
    /// Shell-header <c>&lt;argN&gt;</c> references whose <c>ArgN</c>
    /// <c>input:</c> entry is absent — bound at input-tree build time, where
    /// the command name is known (ADR-013).
    /// </summary>
    public List<int> MissingBindingArgs { get; set; } = [];

    /// <summary>
    /// Shell-script entities (top-level files under the ETL source's scripts
    /// root) whose bodies could not be decoded as UTF-8 text and were
    /// therefore skipped — a corpus-hygiene finding analogous to an
    /// <see cref="MissingFixtures"/> entry: recorded, not fatal, so the rest
    /// of the bundle still generates.
    /// </summary>
    public List<string> UnreadableScripts { get; set; } = [];

    /// <summary>
    /// Replayable units with at least one <c>DASHBOARD-VALUE</c> replay step naming the retired
    /// spelling (<c>search_path</c>). <c>bin/Debug/dashboard_replay.py</c> replays only the
    /// canonical <c>search-path</c> spelling, so such steps were skipped and a validate-all
    /// IS_VALID was unearnable (ADR-014); they are recorded here so the code-unit cap's
    /// over-cap diagnostic can surface them.
    /// </summary>
    public List<string> UnresolvedBindings { get; set; } = [];

    /// <summary>
    /// Non-zero when <c>--seed-shell-bindings</c> extracted at least one <c>&lt;argN&gt;</c> binding (ADR-010 § 6 step 6);
    /// <c>--validation</c>'s inter-procedure <c>extraction</c> locator falls back to it when the binding binds the
    /// procedure. Zero is not a claim of absence — it reports the corpus state, nothing else.
    /// </summary>
    public int HoistedBindingCount { get; set; }
}
