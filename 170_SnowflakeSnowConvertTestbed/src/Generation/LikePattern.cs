using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// How one LIKE is judged: the dialect's pattern syntax, whether the column compares ignoring case, and the
/// pattern's tokens when the miner already parsed them (escapes applied).
/// </summary>
internal sealed record LikeRule(LikeSyntax Syntax, bool CaseInsensitive, LikePatternState? Resolved = null);

/// <summary>
/// SQL LIKE matching and sampling. A pattern is read as tokens: <c>%</c> any run, <c>_</c> one character,
/// <c>[...]</c> a character class where the dialect has bracket classes, and literal text. Tokens the miner
/// resolved (a pattern with an ESCAPE clause) take the place of the pattern text.
/// </summary>
internal static class LikePattern
{
    private const char FillerCharacter = 'x';
    private const string NonMatchingMarker = "~";

    /// <summary>Whether <paramref name="value"/> matches the pattern under the given case rule.</summary>
    internal static bool Matches(string value, string pattern, LikeSyntax syntax, LikePatternState? resolved, bool caseInsensitive)
    {
        var tokens = Tokens(pattern, syntax, resolved);
        var ignoreCase = caseInsensitive || resolved?.CaseInsensitive == true;
        return ToRegex(tokens, ignoreCase).IsMatch(value ?? string.Empty);
    }

    /// <summary>
    /// Whether the value matches the pattern whichever case rule the column compares under: it matches
    /// case-sensitively (and so ignoring case too).
    /// </summary>
    internal static bool MatchesUnderEitherCase(string value, string pattern, LikeSyntax syntax, LikePatternState? like)
        => Matches(value, pattern, syntax, like, caseInsensitive: false)
           && Matches(value, pattern, syntax, like, caseInsensitive: true);

    /// <summary>
    /// Whether the value fails the pattern whichever case rule the column compares under: it fails even
    /// ignoring case.
    /// </summary>
    internal static bool FailsUnderEitherCase(string value, string pattern, LikeSyntax syntax, LikePatternState? like)
        => !Matches(value, pattern, syntax, like, caseInsensitive: false)
           && !Matches(value, pattern, syntax, like, caseInsensitive: true);

    /// <summary>The shortest value the pattern matches: every run empty, every single character filled.</summary>
    internal static string Sample(string pattern, LikeSyntax syntax, LikePatternState? like)
        => Build(Tokens(pattern, syntax, like), variant: 0);

    /// <summary>
    /// Up to <paramref name="count"/> distinct values the pattern matches under either case, none longer than
    /// <paramref name="maxLength"/>.
    /// </summary>
    internal static IReadOnlyList<string> Samples(string pattern, int count, LikeSyntax syntax, int? maxLength, LikePatternState? like)
    {
        var tokens = Tokens(pattern, syntax, like);
        var samples = new List<string>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        // Variants past the count are tried so a pattern with few distinct fills still yields what it can.
        for (var variant = 0; samples.Count < count && variant < count * 4; variant++)
        {
            var candidate = Build(tokens, variant);
            if (Fits(candidate, maxLength)
                && MatchesUnderEitherCase(candidate, pattern, syntax, like)
                && seen.Add(candidate))
            {
                samples.Add(candidate);
            }
        }

        return samples;
    }

    /// <summary>
    /// Up to <paramref name="count"/> distinct non-empty values the pattern fails under either case, none longer
    /// than <paramref name="maxLength"/>.
    /// </summary>
    internal static IReadOnlyList<string> NonMatchingSamples(string pattern, int count, LikeSyntax syntax, int? maxLength, LikePatternState? like)
    {
        var tokens = Tokens(pattern, syntax, like);
        var samples = new List<string>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var candidate in NonMatchingCandidates(tokens, count))
        {
            if (samples.Count >= count)
            {
                break;
            }

            if (candidate.Length > 0
                && Fits(candidate, maxLength)
                && FailsUnderEitherCase(candidate, pattern, syntax, like)
                && seen.Add(candidate))
            {
                samples.Add(candidate);
            }
        }

        return samples;
    }

    private static IEnumerable<string> NonMatchingCandidates(IReadOnlyList<LikePatternTokenState> tokens, int count)
    {
        for (var variant = 0; variant < count; variant++)
        {
            var matching = Build(tokens, variant);
            // A marker in front breaks a pattern that starts with a literal or a class; one at the end
            // breaks a pattern that ends with one.
            yield return NonMatchingMarker + matching;
            yield return matching + NonMatchingMarker;
            // A literal character changed breaks a pattern whose anchors are runs.
            for (var position = 0; position < matching.Length; position++)
            {
                yield return matching[..position] + NonMatchingMarker + matching[(position + 1)..];
            }

            // A value shorter than the pattern's fixed part.
            if (matching.Length > 1)
            {
                yield return matching[..^1];
            }
        }

        for (var variant = 0; variant < count; variant++)
        {
            yield return NonMatchingMarker + variant.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    private static bool Fits(string value, int? maxLength) => maxLength is not { } max || value.Length <= max;

    /// <summary>
    /// A value the tokens match; <paramref name="variant"/> picks the fill of single characters and runs so
    /// successive variants differ.
    /// </summary>
    private static string Build(IReadOnlyList<LikePatternTokenState> tokens, int variant)
    {
        var builder = new StringBuilder();
        var runIndex = 0;
        foreach (var token in tokens)
        {
            switch (token.Kind)
            {
                case LikePatternKinds.Literal:
                    builder.Append(token.Text);
                    break;
                case LikePatternKinds.AnyChar:
                    builder.Append(Filler(variant));
                    break;
                case LikePatternKinds.AnyRun:
                    // Variant 0 leaves every run empty; later variants fill the first runs with
                    // one or more characters.
                    if (variant > 0 && runIndex < variant)
                    {
                        builder.Append(Filler(variant + runIndex), 1 + (variant - 1) % 3);
                    }

                    runIndex++;
                    break;
                case LikePatternKinds.CharacterClass:
                    builder.Append(ClassMember(token, variant));
                    break;
            }
        }

        return builder.ToString();
    }

    private static char Filler(int variant) => (char)(FillerCharacter + variant % 3);

    /// <summary>A character the class admits, the variant picking among its members.</summary>
    private static char ClassMember(LikePatternTokenState token, int variant)
    {
        var members = ClassMembers(token.Set ?? string.Empty);
        if (token.Negated == true)
        {
            // A negated class takes the first letter or digit outside it.
            var outside = "abcdefghijklmnopqrstuvwxyz0123456789"
                .Where(candidate => !members.Contains(char.ToLowerInvariant(candidate))
                                    && !members.Contains(char.ToUpperInvariant(candidate)))
                .ToList();
            return outside.Count == 0 ? '#' : outside[variant % outside.Count];
        }

        return members.Count == 0 ? FillerCharacter : members[variant % members.Count];
    }

    /// <summary>The characters a class body names, ranges spelled out.</summary>
    private static List<char> ClassMembers(string set)
    {
        var members = new List<char>();
        for (var index = 0; index < set.Length; index++)
        {
            if (index + 2 < set.Length && set[index + 1] == '-')
            {
                for (var character = set[index]; character <= set[index + 2] && members.Count < 256; character++)
                {
                    members.Add(character);
                }

                index += 2;
                continue;
            }

            members.Add(set[index]);
        }

        return members;
    }

    /// <summary>The pattern's tokens: the resolved ones when given, else the pattern text parsed.</summary>
    private static IReadOnlyList<LikePatternTokenState> Tokens(string pattern, LikeSyntax syntax, LikePatternState? resolved)
    {
        if (resolved?.Tokens is { } tokens)
        {
            return tokens;
        }

        var parsed = new List<LikePatternTokenState>();
        var literal = new StringBuilder();
        void FlushLiteral()
        {
            if (literal.Length > 0)
            {
                parsed.Add(new LikePatternTokenState { Kind = LikePatternKinds.Literal, Text = literal.ToString() });
                literal.Clear();
            }
        }

        pattern ??= string.Empty;
        for (var index = 0; index < pattern.Length; index++)
        {
            var character = pattern[index];
            if (character == '%')
            {
                FlushLiteral();
                parsed.Add(new LikePatternTokenState { Kind = LikePatternKinds.AnyRun });
            }
            else if (character == '_')
            {
                FlushLiteral();
                parsed.Add(new LikePatternTokenState { Kind = LikePatternKinds.AnyChar });
            }
            else if (character == '[' && syntax.BracketClasses && ClassEnd(pattern, index) is var end and > 0)
            {
                FlushLiteral();
                var body = pattern[(index + 1)..end];
                var negated = body.StartsWith('^');
                parsed.Add(new LikePatternTokenState
                {
                    Kind = LikePatternKinds.CharacterClass,
                    Set = negated ? body[1..] : body,
                    Negated = negated,
                });
                index = end;
            }
            else
            {
                literal.Append(character);
            }
        }

        FlushLiteral();
        return parsed;
    }

    /// <summary>The index of the bracket closing the class opened at <paramref name="start"/>, or -1.</summary>
    private static int ClassEnd(string pattern, int start)
    {
        // "[]" is not a class; "[]]" holds a closing bracket as its first member.
        var end = pattern.IndexOf(']', start + 2);
        return end;
    }

    private static Regex ToRegex(IReadOnlyList<LikePatternTokenState> tokens, bool ignoreCase)
    {
        var builder = new StringBuilder("\\A");
        foreach (var token in tokens)
        {
            switch (token.Kind)
            {
                case LikePatternKinds.Literal:
                    builder.Append(Regex.Escape(token.Text ?? string.Empty));
                    break;
                case LikePatternKinds.AnyChar:
                    builder.Append('.');
                    break;
                case LikePatternKinds.AnyRun:
                    builder.Append(".*");
                    break;
                case LikePatternKinds.CharacterClass when string.IsNullOrEmpty(token.Set):
                    // An empty class admits nothing; negated, it admits any one character.
                    builder.Append(token.Negated == true ? "." : "(?!)");
                    break;
                case LikePatternKinds.CharacterClass:
                    builder.Append(token.Negated == true ? "[^" : "[");
                    foreach (var character in token.Set ?? string.Empty)
                    {
                        // A dash keeps its range meaning; every other class metacharacter is literal.
                        builder.Append(character is '\\' or ']' or '[' or '^' ? "\\" + character : character.ToString());
                    }

                    builder.Append(']');
                    break;
            }
        }

        builder.Append("\\z");
        var options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
        return new Regex(builder.ToString(), ignoreCase ? options | RegexOptions.IgnoreCase : options);
    }
}
