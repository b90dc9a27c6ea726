using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML entry for a GuiDbContext.CreateFile(path) write on an Invoke step.
/// </summary>
internal class FileWriteEntry
{
    /// <summary>
    /// All three keys are optional and stay null when absent from the YAML entry.
    /// </summary>
    [YamlMember(Alias = "binding")]
    public string? Binding { get; set; }

    [YamlMember(Alias = "path")]
    public string? Path { get; set; }

    [YamlMember(Alias = "compare")]
    public string? Compare { get; set; }
}
