using System.Globalization;
using System.Text;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
///     Keeps a flat file's values out of its own framing: before a flat-file slice is written, every character that
///     could rewrite another file in the set is rewritten to something that cannot.
/// </summary>
internal sealed class FlatFileValueGuard
{
    /// <summary>
    ///     Characters tried first as the replacement for a structural token.
    /// </summary>
    private static readonly char[] ReplacementCandidates = new[] { '_', '-', 'x' };

    /// <summary>
    ///     Rewrites, in place, every string value in one table's exported columns that holds a structural token of the
    ///     file or a character its encoding cannot carry, and returns how many cells changed. Changed foreign-key
    ///     values are reported as a warning per column.
    /// </summary>
    internal int CleanCells(
        string table,
        FlatFileLayoutState layout,
        IReadOnlyList<ColumnState> columns,
        object?[][] cells,
        IReadOnlyList<bool> fkColumn,
        ICollection<string> warnings
    )
    {
        // A cell is exported when its column matches either the layout's table column or its file
        // name, ignoring case.
        var exported = new HashSet<string>(
            layout.Columns.SelectMany(c => new[] { c.TableColumn, c.Name }),
            StringComparer.OrdinalIgnoreCase
        );
        var forbidden = ForbiddenTokens(layout);
        // The replacement is chosen to appear in no token, so substituting it can never create a
        // new structural token.
        var replacement = Replacement(forbidden);
        // The encoder fallback writes the same replacement character, so unencodable characters
        // become the same safe character.
        var encoding = layout.ResolveEncoding(new EncoderReplacementFallback(replacement.ToString()));

        var cleaned = 0;
        for (var column = 0; column < columns.Count; column++)
        {
            if (!exported.Contains(columns[column].Name))
            {
                continue;
            }

            var changed = 0;
            var slots = cells[column];
            for (var row = 0; row < slots.Length; row++)
            {
                if (slots[row] is not string text)
                {
                    continue;
                }

                var clean = Clean(text, forbidden, replacement, encoding);
                if (clean is not null)
                {
                    slots[row] = clean;
                    cleaned++;
                    // Every rewritten cell is counted, but only foreign-key cells count toward the
                    // warning, since only those can lose their parent match.
                    if (fkColumn[column])
                    {
                        changed++;
                    }
                }
            }

            if (changed > 0)
            {
                warnings.Add(
                    $"Flat file '{table}' column '{columns[column].Name}': " +
                    $"{changed.ToString(CultureInfo.InvariantCulture)} foreign-key value(s) held a delimiter, " +
                    "qualifier, line break or a character outside the file's code page and were rewritten, so those " +
                    "rows may no longer match their parent."
                );
            }
        }

        return cleaned;
    }

    /// <summary>
    ///     Every character a generated value of this file must not contain once a consumer treats the file as the
    ///     source of truth. The same set is applied to every generated value; a column that can only ever hold a
    ///     character Load would reject fails by design.
    /// </summary>
    internal string ForbiddenCharacters(FlatFileLayoutState layout) => new(
        ForbiddenTokens(layout).SelectMany(token => token).Distinct().Order().ToArray()
    );

    /// <summary>
    ///     Every encoded structural token of this file's own loader format.
    /// </summary>
    private static IReadOnlyList<string> ForbiddenTokens(FlatFileLayoutState layout)
    {
        var tokens = new List<string>();
        // Each token is a whole string; a multi-character delimiter is replaced as a unit, but
        // ForbiddenCharacters splits tokens into single characters.
        tokens.AddRange(layout.StructuralTokens().Select(entry => entry.Token));
        return [.. tokens];
    }

    /// <summary>
    ///     A printable character no token of this file contains, trying <see cref="ReplacementCandidates" /> first.
    /// </summary>
    private static char Replacement(IReadOnlyList<string> forbidden)
    {
        // Candidates after the preferred three run upward from '!' (0x21), skipping control,
        // whitespace and surrogate code units.
        var candidates = ReplacementCandidates.Concat(
            Enumerable.Range(0x21, 0x10000 - 0x21).Select(code => (char)code)
                .Where(c => !char.IsControl(c) && !char.IsWhiteSpace(c) && !char.IsSurrogate(c))
        );
        // First throws when every candidate appears in some token.
        return candidates.First(candidate => !forbidden.Any(token => token.Contains(candidate, StringComparison.Ordinal)));
    }

    /// <summary>
    ///     Returns <c>value</c> with its structural tokens replaced and every character the encoding cannot carry
    ///     substituted, or <c>null</c> when nothing changed.
    /// </summary>
    private static string? Clean(
        string value,
        IReadOnlyList<string> forbidden,
        char replacement,
        Encoding encoding
    )
    {
        var replaced = value;
        // Tokens are replaced in list order, so a later token can match text left by an earlier
        // replacement.
        foreach (var token in forbidden)
        {
            if (replaced.Contains(token, StringComparison.Ordinal))
            {
                replaced = replaced.Replace(token, replacement.ToString(), StringComparison.Ordinal);
            }
        }

        // Encoding and then decoding applies the encoder fallback; any difference means a
        // character the code page could not carry.
        var bytes = encoding.GetBytes(replaced);
        var roundTrip = encoding.GetString(bytes);
        if (!string.Equals(roundTrip, replaced, StringComparison.Ordinal))
        {
            replaced = roundTrip;
        }

        // Null signals no change, so the caller neither rewrites nor counts the cell.
        return string.Equals(replaced, value, StringComparison.Ordinal) ? null : replaced;
    }
}
