/*
 * Script validate entry read from the YAML key table; Table defaults to empty.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

internal sealed class TableValidator : IScriptValidateEntry
{
    [YamlMember(Alias = "table")]
    public string Table { get; set; } = string.Empty;
}
