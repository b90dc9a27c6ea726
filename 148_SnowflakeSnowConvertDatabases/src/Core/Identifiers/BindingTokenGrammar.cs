namespace Snowflake.SnowConvert.Databases.Core.Identifiers;

/// <summary>
/// Literal grammar that fixes which delimiters wrap a placeholder in the raw
/// SQL text the binder reads. It names the exact delimiters; the scanners that
/// turn body text into token occurrences live next to the formatters that emit
/// the tokens, in each engine's <c>*QueryProvider</c>.
/// </summary>
public static class BindingTokenGrammar
{
    /// <summary>
    /// Delimiter that opens a Snowflake-side binding token.
    /// </summary>
    public const string SnowflakePrefix = "<%";

    /// <summary>
    /// Delimiter that closes a Snowflake-side binding token.
    /// </summary>
    public const string SnowflakeSuffix = "%>";

    /// <summary>
    /// Delimiter that opens a source-side binding token.
    /// </summary>
    public const string SourcePrefix = "${";

    /// <summary>
    /// Delimiter that closes a source-side binding token.
    /// </summary>
    public const string SourceSuffix = "}";
}
