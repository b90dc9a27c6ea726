namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// One matching step of a compiled LIKE pattern, in engine-neutral terms.
/// <para>
/// The steps: <c>literal</c> matches its exact text; <c>any</c> matches any run
/// of characters (a <c>%</c>); <c>one</c> matches exactly one character (a lone
/// <c>_</c>); <c>class</c> matches one character against a bracket character
/// class, optionally negated.
/// </para>
/// </summary>
public sealed class LikePatternToken
{
    /// <summary>Kind value for a literal token.</summary>
    public const string KindLiteral = "literal";

    /// <summary>Kind value for an any-run token.</summary>
    public const string KindAnyRun = "any";

    /// <summary>Kind value for an any-one-character token.</summary>
    public const string KindAnyChar = "one";

    /// <summary>Kind value for a character-class token.</summary>
    public const string KindCharacterClass = "class";

    /// <summary>
    /// A token fills only the fields for its kind; the rest stay null.
    /// </summary>
    private LikePatternToken(string kind, string text, string set, bool? negated)
    {
        Kind = kind;
        Text = text;
        Set = set;
        Negated = negated;
    }

    /// <summary>One of the kind constants.</summary>
    public string Kind { get; }

    /// <summary>The literal's exact text, for a literal token.</summary>
    public string Text { get; }

    /// <summary>A class's source set — bracket class interior — for a class token.</summary>
    public string Set { get; }

    /// <summary>True when the class set is negated, null otherwise.</summary>
    public bool? Negated { get; }

    /// <summary>Builds a literal token carrying the literal's exact text.</summary>
    public static LikePatternToken Literal(string text) =>
        new(KindLiteral, text, null, null);

    /// <summary>Builds an any-run token.</summary>
    public static LikePatternToken AnyRun() => new(KindAnyRun, null, null, null);

    /// <summary>Builds an any-one-character token.</summary>
    public static LikePatternToken AnyChar() => new(KindAnyChar, null, null, null);

    /// <summary>Builds a character-class token from a class's source set and negation.</summary>
    /// <param name="set">Source set of the class, bracket interior.</param>
    /// <param name="negated">True when the class set is negated.</param>
    public static LikePatternToken CharacterClass(string set, bool negated) =>
        negated ? new(KindCharacterClass, null, set, true) : new(KindCharacterClass, null, set, null);
}
