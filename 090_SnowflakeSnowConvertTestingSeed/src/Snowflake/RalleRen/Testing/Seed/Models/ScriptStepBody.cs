/*
 * Models a script step's YAML body: named bindings, the files block, and validate entries.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

internal class ScriptStepBody
{
    /// <summary>
    /// Left null when the YAML omits this key.
    /// </summary>
    [YamlMember(Alias = "bindings")]
    public Dictionary<string, BindingValueYaml>? Bindings { get; set; }

    [YamlMember(Alias = "files")]
    public ScriptFilesBlock? Files { get; set; }

    [YamlMember(Alias = "validate")]
    public List<IScriptValidateEntry>? Validate { get; set; }
}
