/*
 * Recognises whole-value binding tokens in two syntaxes, `<%name%>` and `${name}`. It reduces them
 * to their trimmed inner name, and wraps plain database names in the `${...}` form.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal static partial class BindingToken
{
    [GeneratedRegex(@"^<%([^%>]+)%>$", RegexOptions.CultureInvariant)]
    private static partial Regex SnowflakeToken();

    [GeneratedRegex(@"^\$\{([^}]+)\}$", RegexOptions.CultureInvariant)]
    private static partial Regex SourceToken();

    /// <summary>
    /// Null or blank input comes back as is. Otherwise "&lt;% DB1 %&gt;" and "${ DB1 }" both give
    /// "DB1", and text that is not a whole token is returned unchanged.
    /// </summary>
    public static string Canonical(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return value;
        }

        var snowflake = SnowflakeToken().Match(value);
        if (snowflake.Success)
        {
            return snowflake.Groups[1].Value.Trim();
        }

        var source = SourceToken().Match(value);
        return source.Success ? source.Groups[1].Value.Trim() : value;
    }

    public static bool IsToken(string? value)
    {
        return !string.IsNullOrWhiteSpace(value)
            && (SnowflakeToken().IsMatch(value) || SourceToken().IsMatch(value));
    }

    public static bool NamesDatabase(string? value)
    {
        return !string.IsNullOrWhiteSpace(value) && !RegistrySentinels.IsAbsentDatabase(value);
    }

    /// <summary>
    /// Example: "SALES" becomes "${SALES}", while existing tokens, blanks and values the sentinel
    /// check treats as absent pass through untouched.
    /// </summary>
    public static string? ToToken(string? value)
    {
        if (!NamesDatabase(value) || IsToken(value))
        {
            return value;
        }

        return $"${{{value}}}";
    }
}
