using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML entry for a GuiDbContext.GetFile(path) read call on an Invoke step.
/// </summary>
internal class FileReadEntry
{
    /// <summary>
    /// Null when the YAML entry has no fixture key.
    /// </summary>
    [YamlMember(Alias = "fixture")]
    public string? Fixture { get; set; }
}
