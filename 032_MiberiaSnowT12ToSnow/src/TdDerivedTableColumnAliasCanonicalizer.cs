using System;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Canonicalizer for derived table output column aliases in SQL queries.
/// </summary>
public static class TdDerivedTableColumnAliasCanonicalizer
{
    private const char Quote = '"';
    public static StringComparer FoldKeyComparer
    {
        get
        {
            return StringComparer.OrdinalIgnoreCase;
        }
    }

    /// <summary>
    /// Returns true if the input has more than one character and starts and ends with a double quote.
    /// </summary>
    public static bool IsQuoted(string identifierText)
    {
        // A single quote character has length 1 and is not treated as quoted, so the slice in
        // FoldKey never runs on it.
        return identifierText is { Length: > 1 } && identifierText[0] == '"' && identifierText[^1] == '"';
    }

    /// <summary>
    /// Returns the fold key for an alias that may be quoted: a quoted alias gets its outer quotes
    /// stripped; an unquoted alias is returned unchanged.
    /// </summary>
    public static string FoldKey(string identifierText)
    {
        if (IsQuoted(identifierText))
        {
            // Only the outer pair is stripped; inner doubled quotes are kept, so "a""b" folds to
            // a""b.
            return identifierText[1..^1];
        }
        return identifierText;
    }

    /// <summary>
    /// Returns true if both fold keys are equal, ignoring case.
    /// </summary>
    public static bool HasFoldKey(string foldKey, string otherFoldKey)
    {
        return FoldKeyComparer.Equals(foldKey, otherFoldKey);
    }

    /// <summary>
    /// The canonical output form: the unquoted alias name upper-cased and double-quoted.
    /// </summary>
    public static string Canonicalize(string identifierText)
    {
        // Example: "myCol" and myCol both become "MYCOL", since unquoted input is also upper-cased
        // and wrapped.
        return $"{Quote}{FoldKey(identifierText).ToUpperInvariant()}{Quote}";
    }

    /// <summary>
    /// True when the identifier is double-quoted and differs from its canonical upper-case form.
    /// </summary>
    public static bool NeedsCanonicalization(string identifierText)
    {
        // Unquoted identifiers always return false even though Canonicalize would change them.
        return IsQuoted(identifierText) && !string.Equals(identifierText, Canonicalize(identifierText), StringComparison.Ordinal);
    }
}
