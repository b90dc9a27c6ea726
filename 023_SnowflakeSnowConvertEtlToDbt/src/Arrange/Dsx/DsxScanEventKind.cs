namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>Event tags yielded by the incremental scanner.</summary>
public enum DsxScanEventKind
{
    /// <summary>
    /// The incremental scanner emits blocks as begin/end pairs with properties in between.
    /// </summary>
    BlockStart,
    BlockEnd,
    Property
}
