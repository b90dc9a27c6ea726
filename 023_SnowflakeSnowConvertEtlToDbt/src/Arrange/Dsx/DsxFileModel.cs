using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// The per-file model assembled by <see cref="DsxFileCollector"/>: header span, code units and
/// catalogue containers with their source byte spans.
/// </summary>
public sealed class DsxFileModel
{
    /// <summary>True when the stream ended inside an unclosed block.</summary>
    public bool Truncated { get; set; }

    /// <summary>Byte span of the <c>HEADER</c> block, if any.</summary>
    public long HeaderStart { get; set; }
    /// <summary>
    /// Both stay 0 when the file has no HEADER block, which looks the same as an empty span at
    /// offset 0.
    /// </summary>
    public long HeaderEnd { get; set; }

    /// <summary>Gathered code units in file order.</summary>
    public List<DsxUnitIdentity> Units { get; } = [];

    /// <summary>Gathered catalogue containers, keyed by their container block type (<c>DSPARAMETERSETS</c>, ...).</summary>
    public Dictionary<string, DsxCatalogueInProgress> Catalogues { get; } =
        new(StringComparer.OrdinalIgnoreCase);
}
