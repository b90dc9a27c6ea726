namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Object types used by EtlPart-based parsing results.
/// </summary>
public static class EtlPartObjectTypes
{
    /// <summary>
    /// Lowercase type tags compared against parsing results, so the spelling must match exactly.
    /// </summary>
    public const string Task = "task";
    public const string Procedure = "procedure";
    public const string Macro = "macro";
}
