namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Kind of root-level flag accepted before the command/branch token.
/// </summary>
internal enum GlobalFlagType
{
    /// <summary>
    /// Boolean flags take no value; Value flags take the next token.
    /// </summary>
    Boolean,
    Value
}
