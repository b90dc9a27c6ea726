namespace Snowflake.SnowConvert.Cli.Console.Formatting;

/// <summary>
/// Standard ANSI color codes (0-15) with human-readable names.
/// </summary>
public enum AnsiColor
{
    /// <summary>
    /// Members are declared in ANSI order, so the implicit values run 0 to 15.
    /// </summary>
    Black,
    Maroon,
    Green,
    Olive,
    Navy,
    Purple,
    Teal,
    Silver,
    Grey,
    Red,
    Lime,
    Yellow,
    Blue,
    Fuchsia,
    Aqua,
    White
}
