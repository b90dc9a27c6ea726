using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// The identifier channel of the statement fingerprint: the referenced
/// identifier of a converter-input unit, plus the normalization helpers that
/// reduce raw identifier text to a quote-stripped, case-folded form.
/// </summary>
/// <remarks>
/// Literals are NOT channeled: the signature erases literal values, so two
/// units differing only in string values carry identical fingerprints.
/// </remarks>
internal static class IdentifierExtractor
{
    /// <summary>
    /// The identifier set of a converter-input unit — a 0-or-1-element set:
    /// the candidate's one structurally resolved identifier.
    /// </summary>
    public static HashSet<string> Extract(ICompound node)
    {
        // Ordinal comparison suits the already normalized identifier; no further case folding
        // happens in the set.
        var identifiers = new HashSet<string>(StringComparer.Ordinal);

        // The candidate's referenced identifier, resolved from the AST.
        var targetIdentifier = AstTargetExtractor.ExtractFingerprintIdentifier(node);
        if (targetIdentifier is not null)
        {
            identifiers.Add(targetIdentifier);
        }

        return identifiers;
    }

    /// <summary>
    /// Normalized, bare-name form of a raw identifier path: the last
    /// dot-separated segment, quotes and brackets stripped, case-folded.
    /// </summary>
    internal static string NormalizeIdentifier(string raw)
    {
        var lastDot = raw.LastIndexOf('.');
        // A trailing dot leaves an empty bare name, giving an empty result; a dot inside quotes is
        // still treated as a separator, e.g. "a.b" gives b".
        var bare = lastDot >= 0 ? raw.Substring(lastDot + 1) : raw;
        return StripQuotesAndLower(bare);
    }

    /// <summary>
    /// Quote/bracket-stripped, case-folded text of an identifier — used by the
    /// signature's atom encoding, where <c>"FOO"."BAR".baz</c> and
    /// <c>foo.bar."baz"</c> must match; dotted qualification survives. A
    /// doubled close character inside a quoted part stands for one, e.g.
    /// <c>[weird]]]name]name</c> → <c>weird]name]name</c>.
    /// </summary>
    internal static string StripQuotesAndLower(string raw)
    {
        var sb = new System.Text.StringBuilder(raw.Length);
        var index = 0;
        while (index < raw.Length)
        {
            var current = raw[index];
            // Only an opening quote or bracket starts a quoted run; a stray close character
            // outside one is copied literally.
            if (current == '"' || current == '[')
            {
                // Quoted: copy the contents, un-doubling the close char ("" and
                // ]]), up to the unescaped close.
                var close = current == '[' ? ']' : '"';
                index++;
                while (index < raw.Length)
                {
                    if (raw[index] == close)
                    {
                        // A doubled close inside quotes is one literal character: "a""b" gives
                        // a"b, and [x]]y] gives x]y.
                        if (index + 1 < raw.Length && raw[index + 1] == close)
                        {
                            sb.Append(close);
                            index += 2;
                            continue;
                        }

                        index++;
                        // An unterminated quote consumes to the end of the text, keeping
                        // everything after the opener.
                        break;
                    }

                    sb.Append(raw[index]);
                    index++;
                }
            }
            else
            {
                sb.Append(current);
                index++;
            }
        }

        // Invariant lowering keeps results independent of the current culture, so the same name
        // matches on every machine.
        return sb.ToString().ToLowerInvariant();
    }
}
