using System.Globalization;
using Snowflake.SnowConvert.Cli.Services.Settings;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Renders setting values for the settings commands: booleans in lower case, an absent value as
/// the unset source name, and, in confirmations, strings in single quotes.
/// </summary>
internal static class SettingValueFormatter
{
    /// <summary>The value as shown by <c>settings get</c> and <c>settings list</c>.</summary>
    public static string ForDisplay(object? value) => value switch
    {
        null => SettingSource.Unset.ToCanonicalString(),
        bool flag => flag ? "true" : "false",
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty
    };

    /// <summary>The value as quoted in the "Updated ... from ... to ..." confirmations.</summary>
    public static string ForConfirmation(object? value) => value switch
    {
        string text => $"'{text}'",
        _ => ForDisplay(value)
    };
}
