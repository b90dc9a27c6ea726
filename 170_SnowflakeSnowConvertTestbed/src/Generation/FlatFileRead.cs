namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The contents read from a flat file, or none.
/// </summary>
internal sealed record FlatFileRead(byte[]? Contents)
{
    /// <summary>
    /// The read of a file that is being rewritten: it carries no contents.
    /// </summary>
    public static readonly FlatFileRead BeingRewritten = new((byte[]?)null);
}
