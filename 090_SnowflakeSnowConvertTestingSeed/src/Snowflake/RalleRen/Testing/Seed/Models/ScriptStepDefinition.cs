/*
 * A step entry whose body is read from a script key, defaulting to an empty body.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

internal class ScriptStepDefinition : IStepEntry
{
    [YamlMember(Alias = "script")]
    public ScriptStepBody Script { get; set; } = new();
}
