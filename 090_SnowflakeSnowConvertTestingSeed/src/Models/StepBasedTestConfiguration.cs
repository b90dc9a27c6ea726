using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// One YAML document of a step-based platform-validator config:
/// a <c>validation</c> block (with <c>steps</c> and
/// optional <c>test_cases</c>). Steps are literal SQL only — no
/// rand(), script-valued keys, <c>$VAR</c> interpolation, or search_path
/// setup; a config needing any of that is excluded at config time, not
/// converted.
/// </summary>
internal class StepBasedTestConfiguration
{
    /// <summary>
    /// Null when the YAML document has no validation key; the test-case count and the not-testable
    /// check both treat that as empty rather than throwing.
    /// </summary>
    [YamlMember(Alias = "validation")]
    public StepBasedValidationConfig? Validation { get; set; }

    /// <summary>
    /// Number of test cases declared in the validation block; 0 when there are none.
    /// </summary>
    public int GetTestCaseCount() => Validation?.TestCases?.Count ?? 0;

    /// <summary>
    /// True when this config documents a code unit that could not be verified —
    /// it carries a <c>not_testable:</c> block instead of replayable steps.
    /// </summary>
    [YamlIgnore]
    public bool IsNotTestable => Validation?.NotTestable is not null;
}
