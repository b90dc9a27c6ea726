using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Miberia.Snow.Common.BindableDatabase;

/// <summary>
/// Serialized shape of the bindings YAML: an optional placeholders list, then source and snow maps
/// keyed by canonical database name.
/// </summary>
public sealed class DatabaseBindingsDocument
{
    [YamlMember(Alias = "placeholders")]
    public List<string>? Placeholders { get; set; }

    [YamlMember(Alias = "source")]
    public Dictionary<string, string> Source { get; init; } = new();

    [YamlMember(Alias = "snow")]
    public Dictionary<string, string> Snow { get; init; } = new();
}
