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
        All
    }
}
