using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// <c>test_runner_config.yml</c> of a migration test pack — the one per-pack
/// config YAML under the step-based model: the two
/// platform keys exactly as Testing Center's test-pack format names them,
/// the target defaulting to <c>snowflake</c>, and, under
/// <see cref="ValidationConfiguration"/> and <see cref="ReplayConfiguration"/>,
/// the settings the replay uses.
/// </summary>
internal class TestRunnerConfig
{
    /// <summary>
    /// Empty by default; the target has a default and the source does not, so every pack has to set
    /// the source platform itself.
    /// </summary>
    [YamlMember(Alias = "source_platform")]
    public string SourcePlatform { get; set; } = string.Empty;

    /// <summary>
    /// The default applies only when the YAML leaves target_platform out; an explicit value
    /// replaces it.
    /// </summary>
    [YamlMember(Alias = "target_platform")]
    public string TargetPlatform { get; set; } = "snowflake";

    /// <summary>
    /// Both nested blocks start as new instances, so readers never see null here unless the YAML
    /// sets the key to null.
    /// </summary>
    [YamlMember(Alias = "validation_configuration")]
    public ValidationConfiguration ValidationConfiguration { get; set; } = new();

    [YamlMember(Alias = "replay_configuration")]
    public ReplayConfiguration ReplayConfiguration { get; set; } = new();
}
