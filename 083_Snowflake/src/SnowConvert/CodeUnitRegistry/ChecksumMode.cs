namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    /// <summary>
    /// No explicit values, so reordering members changes their numbers.
    /// </summary>
    public enum ChecksumMode
    {
        None,
        Source,
        Converted,
        Snapshot,
        All,
        // Names the callers use for the same modes: Skip/Off/Metadata write no checksum, SourceOnly and
        // ConvertedOnly one file's, Embed/Force/Hash/Recompute/Refresh recompute them all.
        Skip = None,
        Off = None,
        Metadata = None,
        SourceOnly = Source,
        ConvertedOnly = Converted,
        Embed = All,
        Force = All,
        Hash = All,
        Recompute = All,
        Refresh = All,
    }
}
