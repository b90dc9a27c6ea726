using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML-serializable row for the <c>not_testable</c> section of a family's etl_testing_config.yml.
/// Records a unit that cannot be exercised against the proxy.
/// </summary>
internal class NotTestableConfig
{
    /// <summary>
    /// Reason defaults to empty rather than null; detail is optional.
    /// </summary>
    [YamlMember(Alias = "reason")]
    public string Reason { get; set; } = string.Empty;

    [YamlMember(Alias = "detail")]
    public string? Detail { get; set; }
}
