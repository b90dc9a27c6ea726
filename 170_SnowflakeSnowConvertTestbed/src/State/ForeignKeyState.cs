using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The target of a referential-integrity constraint the specification recorded on a FROM.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ForeignKeyState
{
    /// <summary>
    /// The column whose values must resolve.
    /// </summary>
    [Key(0)]
    public string Column { get; init; } = string.Empty;

    /// <summary>
    /// The referenced column as <c>"Schema.Table.Column"</c>.
    /// </summary>
    [Key(1)]
    public string References { get; init; } = string.Empty;

    /// <summary>
    /// The fraction of this column's <b>source values</b> known to exist in its parent, between
    /// 0 and 1.
    /// </summary>
    [Key(2)]
    public double NullFraction { get; init; }

    /// <summary>
    /// How reliably this write reaches the downloaded file, between 0 and 1; absent for the full 1.0.
    /// </summary>
    [Key(3)]
    public double? Confidence { get; init; }

    /// <summary>The referenced table, without its column.</summary>
    [IgnoreMember]
    public string ParentTable
    {
        // An unset References yields an empty parent name.
        get
        {
            // Splits at the last dot, so "Sales.Orders.Id" gives "Sales.Orders" here and "Id"
            // below.
            var end = References.LastIndexOf('.');
            // With no dot, or a dot only at index 0, there is no table part and the result is
            // empty.
            return end <= 0 ? string.Empty : References[..end];
        }
    }

    /// <summary>The referenced column alone.</summary>
    [IgnoreMember]
    public string ReferencedColumn
    {
        get
        {
            // Unlike ParentTable, only a missing dot gives empty, so ".Id" still yields "Id".
            var end = References.LastIndexOf('.');
            // A trailing dot yields an empty column name.
            return end < 0 ? string.Empty : References[(end + 1)..];
        }
    }
}
