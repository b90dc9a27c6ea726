using Snowflake.SnowConvert.Testing.Seed.Models;

using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;

/// <summary>
/// Result of the test-seed job.
/// </summary>
public class TestSeedJobResult
{
    /// <summary>
    /// Internal telemetry breakdown; not serialized.
    /// </summary>
    [JsonIgnore]
    public SeedCounts? TelemetryCounts { get; set; }
    /// <summary>Overall success flag.</summary>
    [JsonProperty(PropertyName = "success")]
    public bool Success { get; set; }

    /// <summary>Count of executions the seeder discovered in the log.</summary>
    [JsonProperty(PropertyName = "totalExecutionsFound")]
    public int TotalExecutionsFound { get; set; }

    /// <summary>Count of seed-test files written.</summary>
    [JsonProperty(PropertyName = "testFilesCreated")]
    public int TestFilesCreated { get; set; }

    /// <summary>Count of stub files written.</summary>
    [JsonProperty(PropertyName = "stubFilesCreated")]
    public int StubFilesCreated { get; set; }

    /// <summary>Count of bodies the seeder declared not testable.</summary>
    [JsonProperty(PropertyName = "notTestableCount")]
    public int NotTestableCount { get; set; }

    /// <summary>Not-testable body names plus human-readable reasons.</summary>
    [JsonProperty(PropertyName = "notTestableUnits")]
    public List<TestSeedNotTestableUnit> NotTestableUnits { get; set; } = new();

    /// <summary>Total test cases emitted across testable bodies.</summary>
    [JsonProperty(PropertyName = "totalTestCases")]
    public int TotalTestCases { get; set; }

    /// <summary>Per-body errors the seeder caught and continued past.</summary>
    [JsonProperty(PropertyName = "seedErrors")]
    public List<string> SeedErrors { get; set; } = new();

    /// <summary>Procedures that could not be matched.</summary>
    [JsonProperty(PropertyName = "unmatchedProcedures")]
    public List<string> UnmatchedProcedures { get; set; } = new();

    /// <summary>
    /// Count of statements that could not be parsed.
    /// </summary>
    [JsonProperty(PropertyName = "unparsedStatementCount")]
    public int UnparsedStatementCount { get; set; }

    /// <summary>ETL test files written.</summary>
    [JsonProperty(PropertyName = "etlTestFilesCreated")]
    public int EtlTestFilesCreated { get; set; }

    /// <summary>ETL skip count.</summary>
    [JsonProperty(PropertyName = "etlSkippedCount")]
    public int EtlSkippedCount { get; set; }

    /// <summary>
    /// Skipped code units.
    /// </summary>
    [JsonProperty(PropertyName = "skippedCodeUnits")]
    public List<SkippedCodeUnitInfo> SkippedCodeUnits { get; set; } = new();

    /// <summary>ETL skip count by reason.</summary>
    [JsonProperty(PropertyName = "etlSkipReasons")]
    public Dictionary<string, int> EtlSkipReasons { get; set; } = new();

    /// <summary>Unresolved binding tokens.</summary>
    [JsonProperty(PropertyName = "unresolvedBindings")]
    public List<string> UnresolvedBindings { get; set; } = new();

    /// <summary>Binding argument indices that were missing.</summary>
    [JsonProperty(PropertyName = "missingBindingArgs")]
    public List<int> MissingBindingArgs { get; set; } = new();

    /// <summary>Fixtures that were missing.</summary>
    [JsonProperty(PropertyName = "missingFixtures")]
    public List<string> MissingFixtures { get; set; } = new();

    /// <summary>
    /// Scripts that could not be read as text.
    /// </summary>
    [JsonProperty(PropertyName = "unreadableScripts")]
    public List<string> UnreadableScripts { get; set; } = new();

    /// <summary>Count of hoisted bindings.</summary>
    [JsonProperty(PropertyName = "hoistedBindingCount")]
    public int HoistedBindingCount { get; set; }
}

/// <summary>
/// A seed-not-testable body: its name plus the human-readable reason the
/// seeder reported.
/// </summary>
public class TestSeedNotTestableUnit
{
    /// <summary>
    /// The object name.
    /// </summary>
    [JsonProperty(PropertyName = "name")]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// The reason the seeder gave for not generating the test.
    /// </summary>
    [JsonProperty(PropertyName = "reason")]
    public string Reason { get; set; } = string.Empty;
}
