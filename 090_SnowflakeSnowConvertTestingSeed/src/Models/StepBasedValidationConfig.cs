using System.Collections.Generic;

using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// The <c>validation</c> block of a step-based platform-validator config:
/// the replayable <c>steps</c> plus optional <c>test_cases</c>,
/// <c>modifies_data</c> and <c>affected_tables</c>. Every step is literal SQL —
/// there are no conditional (<c>if:</c>) or foreach steps; a config that
/// needed one could not be replayed faithfully and is excluded at config
/// time.
/// </summary>
internal class StepBasedValidationConfig
{
    /// <summary>
    /// Null when the YAML omits steps, which is the expected shape for a not_testable config that
    /// has nothing to replay.
    /// </summary>
    [YamlMember(Alias = "steps")]
    public List<IStepEntry>? Steps { get; set; }

    [YamlMember(Alias = "test_cases")]
    public List<List<object>>? TestCases { get; set; }

    [YamlMember(Alias = "modifies_data")]
    public bool? ModifiesData { get; set; }

    [YamlMember(Alias = "affected_tables")]
    public List<string>? AffectedTables { get; set; }

    /// <summary>
    /// When present, the owning configuration reports IsNotTestable, whatever the steps and test
    /// cases hold.
    /// </summary>
    [YamlMember(Alias = "not_testable")]
    public NotTestableConfig? NotTestable { get; set; }
}
