using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML entry for a positional call argument slot on an Invoke step.
/// </summary>
internal class CallArgumentEntry
{
    /// <summary>
    /// Positional slot index for the argument; YAML key "slot", and an absent key leaves zero.
    /// </summary>
    [YamlMember(Alias = "slot")]
    public int Slot { get; set; }

    /// <summary>
    /// Source and target default to empty strings rather than null when absent from YAML.
    /// </summary>
    [YamlMember(Alias = "source")]
    public string Source { get; set; } = string.Empty;

    [YamlMember(Alias = "target")]
    public string Target { get; set; } = string.Empty;
}
