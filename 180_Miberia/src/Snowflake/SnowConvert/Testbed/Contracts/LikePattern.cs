namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Engine-neutral compiled form of a LIKE pattern: the pattern itself,
/// free of any target engine. The shape is a flat sequence of matching steps;
/// each engine reads <see cref="Tokens"/> and emits its own predicate, so the
/// semantics decompose once and every engine renders from the same tokens.
/// <para>
/// Escape resolution: the pattern is scanned left to right; a character
/// following the escape character is always literal, so an escaped wildcard
/// never becomes a wildcard token. Consecutive <c>%</c> runs collapse into one
/// run — <c>'a%%%'</c> arrives as the literal followed by one run.
/// </para>
/// </summary>
public sealed class LikePattern
{
    private const char AnyRunCharacter = '%';
    private const char AnyCharCharacter = '_';
    private const char ClassOpen = '[';
    private const char ClassClose = ']';
    private const char ClassNegation = '^';

    private LikePattern(IEnumerable<LikePatternToken> tokens, bool caseInsensitive)
    {
        Tokens = tokens;
        CaseInsensitive = caseInsensitive;
    }

    /// <summary>The pattern as an ordered sequence of engine-neutral matching steps.</summary>
    public IEnumerable<LikePatternToken> Tokens { get; }

    /// <summary>True when the comparison folds upper and lower case before matching.</summary>
    public bool CaseInsensitive { get; }

    /// <summary>Builds a pattern from already-compiled tokens.</summary>
    public static LikePattern Of(IEnumerable<LikePatternToken> tokens, bool caseInsensitive) =>
        new(tokens, caseInsensitive);

    /// <summary>Compiles a raw LIKE pattern into its engine-neutral tokens.</summary>
    /// <param name="pattern">The raw pattern; null compiles to null.</param>
    /// <param name="syntax">Grammar the pattern was written in.</param>
    /// <param name="options">Escape character and case-folding knobs.</param>
    public static LikePattern Compile(string pattern, LikePatternSyntax syntax, LikeMatchOptions options)
    {
        if (pattern == null)
        {
            return null;
        }
        // A null options argument behaves like the defaults: no escape, case-sensitive.
        options ??= LikeMatchOptions.Default;
        var escape = EscapeCharacterOf(options);
        var tokens = new List<LikePatternToken>();
        var literal = new System.Text.StringBuilder();
        var position = 0;
        while (position < pattern.Length)
        {
            var character = pattern[position];
            // An escape character as the last character has nothing to escape, so it falls through
            // and is matched by the other branches, as a literal unless it is itself a wildcard.
            // For example, with escape '\\', 'a\\' gives the literal "a\\".
            if (escape.HasValue && character == escape.Value && position + 1 < pattern.Length)
            {
                // The escaped character joins the current literal even when it is %, _ or [. For
                // example, with escape '!', 'a!%b' gives the single literal "a%b".
                literal.Append(pattern[position + 1]);
                position += 2;
            }
            else if (character == AnyRunCharacter)
            {
                Flush(tokens, literal);
                AppendAnyRun(tokens);
                position++;
            }
            else if (character == AnyCharCharacter)
            {
                // A lone underscore is a single-character wildcard; its escaped
                // form is handled above and stays literal. Consecutive wildcards
                // remain distinct.
                Flush(tokens, literal);
                tokens.Add(LikePatternToken.AnyChar());
                position++;
            }
            else if (character == ClassOpen && syntax == LikePatternSyntax.BracketCharacterClass
                     && TryReadCharacterClass(pattern, position, out var set,
                         out var negated, out var afterClass))
            {
                Flush(tokens, literal);
                tokens.Add(LikePatternToken.CharacterClass(set, negated));
                position = afterClass;
            }
            else
            {
                literal.Append(character);
                position++;
            }
        }
        // The final flush emits trailing literal text. An empty pattern yields no tokens at all,
        // not an empty literal.
        Flush(tokens, literal);
        return new LikePattern(tokens, options.CaseInsensitive);
    }

    private static char? EscapeCharacterOf(LikeMatchOptions options) =>
        options.EscapeCharacter != null && options.EscapeCharacter.Length == 1
            ? options.EscapeCharacter[0]
            : null;

    private static void AppendAnyRun(List<LikePatternToken> tokens)
    {
        // Only a run that comes immediately before is merged, so 'a%_%' keeps both runs around the
        // one-character wildcard.
        if (tokens.Count > 0 && tokens[^1].Kind == LikePatternToken.KindAnyRun)
        {
            // Runs are indistinguishable, so consecutive ones carry no information.
            return;
        }
        tokens.Add(LikePatternToken.AnyRun());
    }

    private static void Flush(List<LikePatternToken> tokens, System.Text.StringBuilder literal)
    {
        // No empty literal token is ever added, which is why wildcards that sit next to each other
        // leave no gaps in the token list.
        if (literal.Length == 0)
        {
            return;
        }
        tokens.Add(LikePatternToken.Literal(literal.ToString()));
        literal.Clear();
    }

    /// <summary>
    /// Reads a bracket character class opening at <paramref name="start"/>.
    /// Called only under <see cref="LikePatternSyntax.BracketCharacterClass"/>;
    /// other grammars and unterminated brackets stay literal.
    /// </summary>
    private static bool TryReadCharacterClass(string pattern, int start, out string set,
        out bool negated, out int afterClass)
    {
        set = null;
        negated = false;
        afterClass = start;
        // A '^' immediately after '[' negates the class and is not part of the set.
        var pos = start + 1;
        if (pos < pattern.Length && pattern[pos] == ClassNegation)
        {
            negated = true;
            pos++;
        }
        // A pattern that ends straight after '[' or '[^' cannot hold a class, so it stays literal.
        if (pos >= pattern.Length)
        {
            return false;
        }
        // The search starts one past the first set character, so a ']' in that position is a
        // member of the set rather than the end of the class. For example, '[]a]' reads the set
        // "]a".
        var close = pattern.IndexOf(ClassClose, pos + 1);
        if (close < 0)
        {
            return false;
        }
        set = pattern.Substring(pos, close - pos);
        afterClass = close + 1;
        return true;
    }
}
