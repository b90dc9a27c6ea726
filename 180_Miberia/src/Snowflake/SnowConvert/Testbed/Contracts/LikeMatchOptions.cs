namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Knobs a caller chooses when compiling a LIKE pattern: the escape
/// character, whether a case-insensitive match is requested and the
/// quantifier applied to the LIKE.
/// </summary>
public sealed class LikeMatchOptions
{
    /// <summary>Defaults applied when a caller has no requirement.</summary>
    public static readonly LikeMatchOptions Default = new(null, false, LikeQuantifier.None);

    /// <summary>Creates the options.</summary>
    public LikeMatchOptions(string escapeCharacter, bool caseInsensitive, LikeQuantifier quantifier)
    {
        // A null or multi-character escape is accepted here; LikePattern.Compile uses it only when
        // it is exactly one character.
        EscapeCharacter = escapeCharacter;
        CaseInsensitive = caseInsensitive;
        Quantifier = quantifier;
    }

    /// <summary>Single character escaping the wildcards (null when the LIKE carries none).</summary>
    public string EscapeCharacter { get; }

    /// <summary>True when the comparison folds case.</summary>
    public bool CaseInsensitive { get; }

    /// <summary>The quantifier applied to the LIKE.</summary>
    public LikeQuantifier Quantifier { get; }
}
