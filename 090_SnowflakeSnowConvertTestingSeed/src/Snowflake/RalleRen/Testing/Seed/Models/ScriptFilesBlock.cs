/*
 * Maps a script step's YAML files block onto lists of read and write entries.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

internal class ScriptFilesBlock
{
    [YamlMember(Alias = "reads")]
    public List<FileReadEntry>? Reads { get; set; }

    [YamlMember(Alias = "writes")]
    public List<FileWriteEntry>? Writes { get; set; }
}
