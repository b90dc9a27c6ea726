using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

#region Per-file model (collector output)

/// <summary>
/// A gathered catalogue container record with its block type, byte span and entries keyed by
/// identifier (case-insensitive).
/// </summary>
public sealed class DsxCatalogueInProgress
{
    public string Type { get; set; } = string.Empty;
    public long Start { get; set; }
    public long End { get; set; }
    /// <summary>
    /// Keys compare ignoring case, so identifiers that differ only in case share one entry and the
    /// last one wins.
    /// </summary>
    public Dictionary<string, DsxCatalogueEntryInProgress> Entries { get; } =
        new(StringComparer.OrdinalIgnoreCase);
}

/// <summary>One gathered catalogue entry record with its identifier and byte span.</summary>
public sealed class DsxCatalogueEntryInProgress
{
    /// <summary>
    /// Null until an Identifier property arrives; an entry still null when it closes is not kept.
    /// </summary>
    public string? Key { get; set; }
    public long Start { get; set; }
    public long End { get; set; }
}
#endregion
