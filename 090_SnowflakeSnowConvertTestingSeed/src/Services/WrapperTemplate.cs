using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Compiles a wrapper-script template into a pattern that captures the referenced
/// script's name at its argument position.
/// </summary>
/// <remarks>
/// The template uses <c>{name}</c> as the placeholder for the referenced script's file
/// name. Script names are plain identifiers (letters, digits, underscore).
/// </remarks>
internal sealed class WrapperTemplate
{
    /// <summary>
    /// The first character must be a letter or underscore, and the rest letters, digits or
    /// underscores. A name such as "1load" or one containing '-' or '.' will not match.
    /// </summary>
    private const string NameCapture = @"([A-Za-z_][A-Za-z0-9_]*)";

    /// <summary>
    /// Converts a wrapper-script template into a regex pattern where every
    /// <c>{name}</c> placeholder becomes a capture group and all literal text is matched
    /// verbatim (regex metacharacters in the literal parts are escaped).
    /// Returns null for a null/empty/placeholder-less template.
    /// </summary>
    public string? ToNameCapturePattern(string? template)
    {
        // Ordinal Contains matches only the exact lowercase "{name}" token. A template without it
        // could never capture a script name, so null tells the caller there is no pattern.
        if (string.IsNullOrEmpty(template) || !template.Contains("{name}", StringComparison.Ordinal))
        {
            return null;
        }

        // Splitting on "{name}" keeps the empty pieces, so a template that starts or ends with the
        // placeholder still gets a capture there. Each piece is escaped and the capture is put
        // back between them. For example "run {name}.sh" becomes "run\ " + capture + "\.sh", with
        // one capture group for each placeholder.
        return string.Join(NameCapture, template.Split("{name}", StringSplitOptions.None).Select(Regex.Escape));
    }
}
