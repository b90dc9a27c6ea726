using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Compares Oracle identifiers segment by segment after quotes are removed and each segment
/// is folded to uppercase; dots inside quotes do not split segments.
/// </summary>
public static class OraPackageTypeIdentifier
{
    /// <summary>
    /// Gets an ordinal comparer over canonical identifiers.
    /// </summary>
    public static IEqualityComparer<string> Comparer { get; } = new CanonicalComparer();

    /// <summary>
    /// Gets a comparer that folds unquoted segments to uppercase and keeps quoted segments exactly.
    /// </summary>
    public static IEqualityComparer<string> SemanticComparer { get; } = new SemanticIdentifierComparer();

    /// <summary>
    /// Canonicalizes an Oracle identifier expression.
    /// </summary>
    public static string Canonical(string name)
    {
        // Null, empty and whitespace-only names all canonicalize to the empty string.
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        StringBuilder output = new StringBuilder(name.Length);
        foreach (string segment in Segments(name))
        {
            if (output.Length > 0)
            {
                output.Append('.');
            }

            // Unquoted and quoted segments are both uppercased, so "abc" and ABC canonicalize
            // alike; SemanticComparer keeps quoted case instead.
            output.Append(Unquote(segment).ToUpperInvariant());
        }

        return output.ToString();
    }

    /// <summary>
    /// Canonicalizes the final segment of a possibly package-qualified identifier.
    /// </summary>
    public static string CanonicalLastSegment(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        string last = string.Empty;
        foreach (string segment in Segments(name))
        {
            last = segment;
        }

        // For a.b."Cd" this gives CD.
        return Unquote(last).ToUpperInvariant();
    }

    /// <summary>
    /// Splits an identifier at dots outside quotes and canonicalizes each segment.
    /// </summary>
    public static IReadOnlyList<string> CanonicalSegments(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return Array.Empty<string>();
        }

        List<string> segments = new List<string>();
        foreach (string segment in Segments(name))
        {
            segments.Add(Unquote(segment).ToUpperInvariant());
        }

        return segments;
    }

    /// <summary>
    /// Determines whether two Oracle identifiers refer to the same canonical spelling.
    /// </summary>
    public static bool Same(string left, string right)
    {
        string canonicalLeft = Canonical(left);
        // An empty left side never matches, so two blank names are not the same.
        return canonicalLeft.Length > 0 && string.Equals(canonicalLeft, Canonical(right), StringComparison.Ordinal);
    }

    /// <summary>
    /// Determines whether the final segments of two identifiers refer to the same canonical spelling.
    /// </summary>
    public static bool SameLastSegment(string name, string simpleName)
    {
        string canonicalName = CanonicalLastSegment(name);
        return canonicalName.Length > 0
            && string.Equals(canonicalName, CanonicalLastSegment(simpleName), StringComparison.Ordinal);
    }

    /// <summary>
    /// Determines whether an owner reference applies to a containing package declaration.
    /// </summary>
    public static bool SameQualified(string name, string ownerName, string simpleName)
    {
        // Example: owner pkg, simple name t and name PKG.T are the same.
        return Same(name, Canonical(ownerName) + "." + Canonical(simpleName));
    }

    /// <summary>
    /// Searches text for an identifier, ignoring case, without matching longer names.
    /// </summary>
    public static bool Mentions(string text, string canonicalName)
    {
        // Boundaries use IsIdentifierChar, so in text "MY_T := T" the name T is found only at the
        // standalone occurrence.
        if (string.IsNullOrEmpty(text) || canonicalName.Length == 0)
        {
            return false;
        }

        // Each retry starts one character after the previous hit so overlapping occurrences are
        // also tested.
        for (int index = text.IndexOf(canonicalName, StringComparison.OrdinalIgnoreCase);
             index >= 0;
             index = text.IndexOf(canonicalName, index + 1, StringComparison.OrdinalIgnoreCase))
        {
            int end = index + canonicalName.Length;
            bool boundaryBefore = index == 0 || !IsIdentifierChar(text[index - 1]);
            bool boundaryAfter = end >= text.Length || !IsIdentifierChar(text[end]);
            if (boundaryBefore && boundaryAfter)
            {
                return true;
            }

            // A hit that reaches the end of the text cannot be followed by a later one.
            if (end >= text.Length)
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether every segment is a plain identifier or a quoted identifier holding only
    /// uppercase plain identifier characters.  An embedded "" in a quoted identifier has no unquoted
    /// equivalent, so it is not a canonical spelling even though it is valid Oracle source.
    /// </summary>
    public static bool DenotesCanonicalName(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return false;
        }

        foreach (string segment in Segments(name))
        {
            if (!DenotesCanonicalSegment(segment))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Determines whether an identifier requests case-sensitive matching.
    /// </summary>
    public static bool IsQuoted(string name)
    {
        return name != null && name.Contains('"', StringComparison.Ordinal);
    }

    private static bool IsIdentifierChar(char character)
    {
        // Letters and digits here include non-ASCII ones, unlike IsPlainIdentifierChar.
        return char.IsLetterOrDigit(character) || character is '#' or '$' or '_';
    }

    private static bool IsPlainIdentifierChar(char character)
    {
        return character is >= 'A' and <= 'Z'
            || character is >= 'a' and <= 'z'
            || character is >= '0' and <= '9'
            || character is '#' or '$' or '_';
    }

    private static bool DenotesCanonicalSegment(string segment)
    {
        string trimmed = segment.Trim();
        if (trimmed.Length == 0)
        {
            return false;
        }

        // A quote at only one end, or an empty quoted segment, is not a canonical spelling.
        if (trimmed[0] == '"' || trimmed[trimmed.Length - 1] == '"')
        {
            if (trimmed.Length < 3 || trimmed[0] != '"' || trimmed[trimmed.Length - 1] != '"')
            {
                return false;
            }

            string contents = trimmed.Substring(1, trimmed.Length - 2);
            return contents.Length > 0
                && !contents.Contains('"', StringComparison.Ordinal)
                && contents.All(character => IsPlainIdentifierChar(character) && !char.IsLower(character));
        }

        return trimmed.All(IsPlainIdentifierChar);
    }

    /// <summary>
    /// Always yields at least one segment; a leading, trailing or doubled dot yields an empty
    /// segment. An embedded "" toggles the quoted flag twice, so it does not end quoting.
    /// </summary>
    private static IEnumerable<string> Segments(string name)
    {
        int segmentStart = 0;
        bool quoted = false;

        for (int index = 0; index < name.Length; index++)
        {
            if (name[index] == '"')
            {
                quoted = !quoted;
            }
            else if (name[index] == '.' && !quoted)
            {
                yield return name.Substring(segmentStart, index - segmentStart);
                segmentStart = index + 1;
            }
        }

        yield return name.Substring(segmentStart);
    }

    private static string Unquote(string segment)
    {
        string trimmed = segment.Trim();
        // A lone quote character is left as is because it needs both opening and closing quotes.
        if (trimmed.Length >= 2 && trimmed[0] == '"' && trimmed[trimmed.Length - 1] == '"')
        {
            // A doubled quote inside a quoted segment stands for one literal quote.
            return trimmed.Substring(1, trimmed.Length - 2).Replace("\"\"", "\"", StringComparison.Ordinal);
        }

        return trimmed;
    }

    /// <summary>
    /// Like Canonical, but quoted segments keep their case, so "abc" and ABC differ while abc and
    /// ABC match.
    /// </summary>
    private static string SemanticCanonical(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        StringBuilder output = new StringBuilder(name.Length);
        foreach (string segment in Segments(name))
        {
            if (output.Length > 0)
            {
                output.Append('.');
            }

            string trimmed = segment.Trim();
            if (trimmed.Length >= 2 && trimmed[0] == '"' && trimmed[trimmed.Length - 1] == '"')
            {
                output.Append(Unquote(trimmed));
            }
            else
            {
                output.Append(trimmed.ToUpperInvariant());
            }
        }

        return output.ToString();
    }

    /// <summary>
    /// The hash uses the same canonical form as Equals, keeping hashed collections consistent.
    /// </summary>
    private sealed class CanonicalComparer : IEqualityComparer<string>
    {
        public bool Equals(string left, string right)
        {
            return string.Equals(Canonical(left), Canonical(right), StringComparison.Ordinal);
        }

        public int GetHashCode(string value)
        {
            return StringComparer.Ordinal.GetHashCode(Canonical(value));
        }
    }

    private sealed class SemanticIdentifierComparer : IEqualityComparer<string>
    {
        public bool Equals(string left, string right)
        {
            return string.Equals(SemanticCanonical(left), SemanticCanonical(right), StringComparison.Ordinal);
        }

        public int GetHashCode(string value)
        {
            return StringComparer.Ordinal.GetHashCode(SemanticCanonical(value));
        }
    }
}
