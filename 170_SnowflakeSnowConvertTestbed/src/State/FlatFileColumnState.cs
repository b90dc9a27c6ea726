using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <remarks>One column of a flat-file layout.</remarks>
[MessagePackObject(AllowPrivate = true)]
internal sealed record FlatFileColumnState
{
    [Key(0)]
    public string Name { get; init; }

     = string.Empty;

    /// <remarks>The table column this column loads.</remarks>
    [Key(1)]
    public string TableColumn { get; init; }

     = string.Empty;

    /// <remarks>
    /// The column's own terminating delimiter; when null or empty the layout's default
    /// delimiter applies.
    /// </remarks>
    [Key(2)]
    public string Delimiter { get; init; }

    /// <summary>The declared width, which caps the string table column's precision.</summary>
    [Key(3)]
    public int? EffectiveWidth { get; init; }

    [Key(4)]
    public bool TextQualified { get; init; }

    [Key(5)]
    public string SinkTable { get; init; }

    [Key(6)]
    public string SinkColumn { get; init; }

    /// <summary>Further control-table sinks.</summary>
    [Key(7)]
    public IReadOnlyList<FlatFileSinkState> SharedSinks { get; init; }

    /// <summary>
    /// The column's own sink, when both its table and column are set, followed by the shared sinks.
    /// </summary>
    internal IEnumerable<FlatFileSinkState> Sinks()
    {
        if (string.IsNullOrEmpty(SinkTable) || string.IsNullOrEmpty(SinkColumn))
        {
            return SharedSinks ?? [];
        }
        return [new FlatFileSinkState { Table = SinkTable, Column = SinkColumn }, .. SharedSinks ?? []];
    }
}
