namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// The result of attributing a scanned block to a unit.
/// </summary>
public sealed class DsxUnitIdentity
{
    public DsxUnitKind Kind { get; set; }
    public string Name { get; set; } = string.Empty;

    /// <summary>Raw (pre-sanitization) bytes of the name, for the collision hash.</summary>
    public byte[] RawNameBytes { get; set; } = [];
    /// <summary>
    /// Set by the splitter when the final file name differs ordinally from Name.
    /// </summary>
    public bool Substituted { get; set; }
    public bool NeedsSuffix { get; set; }
    /// <summary>
    /// Byte range of the unit body in the source, start inclusive and end exclusive, copied after
    /// the header.
    /// </summary>
    public long Start { get; set; }
    public long End { get; set; }

    /// <summary>Parameter-set names referenced by this unit's body.</summary>
    public HashSet<string> ParamSetRefs { get; set; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Shared-object requirements (kind key, name) referenced by this unit's body, deduplicated.
    /// </summary>
    public HashSet<(string Key, string Name)> RequirementRefs { get; set; } = new();
}
