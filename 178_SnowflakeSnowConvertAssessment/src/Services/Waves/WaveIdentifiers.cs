namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using Snowflake.SnowConvert.Assessment.Core.Utils;

/// <summary>
/// Normalizes a database identifier for the wave services.
/// </summary>
/// <remarks>
/// Delegates to the single placeholder-aware implementation in
/// <see cref="BindableDatabaseToken"/>, so every consumer sees the same fold rule.
/// </remarks>
internal static class WaveIdentifiers
{
    /// <summary>Resolves the preferred identifier, falling back when it is absent.</summary>
    /// <param name="preferred">The row's own value.</param>
    /// <param name="fallback">The resolved group value.</param>
    /// <returns>The normalized preferred value, or the normalized fallback when it is absent.</returns>
    public static string Resolve(string? preferred, string? fallback)
    {
        var value = Normalize(preferred);
        // Fallback is chosen whenever the preferred value normalizes to empty. That includes
        // blanks, quoted blanks and not-applicable placeholders. If both values are empty, the
        // result is empty.
        return string.IsNullOrEmpty(value) ? Normalize(fallback) : value;
    }

    /// <summary>Normalizes an identifier to its case-insensitive canonical form.</summary>
    /// <param name="identifier">The identifier; may be null, empty, or quoted.</param>
    /// <returns>
    /// The upper-cased, unquoted, trimmed identifier, or <see cref="string.Empty"/> when the
    /// input is blank or resolves to nothing.
    /// </returns>
    public static string Normalize(string? identifier)
    {
        // Quotes are stripped both before and after unwrapping. This removes quotes around a
        // placeholder and also quotes that only show up once the placeholder is unwrapped.
        var raw = StripQuotes(identifier?.Trim() ?? string.Empty);

        // Unwrap migration placeholders (preserving a surrounding quote pair) before the
        // placeholder-as-absent and letter-case rules, so every wave consumer derives identity
        // through the same fold rule.
        raw = StripQuotes(BindableDatabaseToken.UnwrapOrTrim(raw));
        // The not-applicable check runs before upper-casing, on the unwrapped and unquoted text.
        return BindableDatabaseToken.IsNotApplicableSegment(raw)
            ? string.Empty
            : raw.ToUpperInvariant();
    }

    /// <summary>Removes one surrounding quote pair (<c>"</c> or <c>[ ]</c>) when present.</summary>
    private static string StripQuotes(string s)
    {
        // The length guard keeps a lone quote character from being treated as a pair. "\"\""
        // becomes empty. Only one pair is removed, so "[[x]]" becomes "[x]".
        if (s.Length >= 2
            && ((s[0] == '"' && s[^1] == '"') || (s[0] == '[' && s[^1] == ']')))
        {
            return s[1..^1].Trim();
        }

        return s;
    }
}
