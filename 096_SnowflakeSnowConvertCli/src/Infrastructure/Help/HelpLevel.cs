namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Values rise with how specific the request is, from None up to a single leaf command.
/// </summary>
public enum HelpLevel
{
    /// <summary>
    /// No help was requested; do not block the primary command.
    /// </summary>
    None = 0,

    /// <summary>
    /// scai -h / scai --help  -> list top-level commands.
    /// </summary>
    Global = 1,

    /// <summary>
    /// scai db -h, scai project -h, scai data -h, scai test -h -> list
    /// children of that single token.
    /// </summary>
    Branch = 2,

    /// <summary>
    /// scai project convert -h, scai config set --help, etc. -> show the
    /// Spectre.Console.Cli per-leaf `-h` output.
    /// </summary>
    Command = 3
}
