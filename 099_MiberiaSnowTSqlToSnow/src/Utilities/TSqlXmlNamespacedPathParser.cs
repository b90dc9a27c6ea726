using System.Globalization;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Interprets the quote-doubled Transact-SQL path literal handed to an XQuery function together
/// with its `NAMESPACES` bindings. The literal is an absolute path of element names, optionally
/// prefixed, with an optional attribute segment last.
/// </summary>
/// <remarks>
/// Only the child axis is admitted. A parenthesized path must be followed by `[1]`.
/// </remarks>
public static class TSqlXmlNamespacedPathParser
{
    private const string FirstItemPredicate = "[1]";

    /// <summary>
    /// The reserved attribute name that declares a namespace rather than naming an attribute.
    /// </summary>
    private const string ReservedXmlnsName = "xmlns";

    /// <summary>
    /// Parses a literal argument, or returns <c>null</c> when the path does not fit this form or
    /// contains no element name.
    /// </summary>
    public static TSqlXmlNamespacedPath? Parse(string literalText, TSqlXmlNamespaceBindings bindings, bool isExist)
    {
        string text = Unquote(literalText);
        // Whitespace anywhere refuses the path, so `/a /b` cannot be read as two steps.
        if (text.Any(char.IsWhiteSpace))
        {
            return null;
        }

        string path = text;
        if (text.StartsWith("(", StringComparison.Ordinal))
        {
            // The parenthesized form selects what the trailing `[1]` takes one item of.
            int close = text.LastIndexOf(')');
            if (close < 0 || !text[(close + 1)..].Equals(FirstItemPredicate, StringComparison.Ordinal))
            {
                return null;
            }

            path = text[1..close];
        }

        // Only the child axis is admitted, so a leading `//` is refused, and a later `//` leaves
        // an empty segment that fails name resolution.
        if (!path.StartsWith("/", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal))
        {
            return null;
        }

        string[] segments = path[1..].Split('/');
        var steps = new List<TSqlXmlNamespacedPath.Step>();
        string? attributeName = null;
        bool usesProlog = false;
        for (int i = 0; i < segments.Length; i++)
        {
            string segment = segments[i];
            bool isLast = i == segments.Length - 1;
            // An attribute is only the last segment and only after an element, and it is kept with
            // its `@`, for example `@id` from `/a/@id`.
            if (segment.StartsWith("@", StringComparison.Ordinal))
            {
                string localName = segment[1..];
                if (!isLast
                    || steps.Count == 0
                    || !IsNCName(localName)
                    || localName.Equals(ReservedXmlnsName, StringComparison.Ordinal))
                {
                    return null;
                }

                attributeName = segment;
                continue;
            }

            // An existence predicate is only allowed on the last step of an `exist` path.
            if (!TryParseElementStep(segment, bindings, isExist && isLast, steps, ref usesProlog))
            {
                return null;
            }
        }

        return steps.Count == 0 ? null : new TSqlXmlNamespacedPath(steps, attributeName, usesProlog);
    }

    /// <summary>
    /// Resolves one element segment — a name and an optional position predicate — appending the
    /// step to the path.
    /// </summary>
    private static bool TryParseElementStep(
        string segment,
        TSqlXmlNamespaceBindings bindings,
        bool admitsExistencePredicate,
        List<TSqlXmlNamespacedPath.Step> steps,
        ref bool usesProlog)
    {
        int predicate = segment.IndexOf('[');
        string name = segment;
        string predicateText = string.Empty;
        if (predicate >= 0)
        {
            name = segment[..predicate];
            predicateText = segment[predicate..];
        }

        if (!TryResolve(name, bindings, out string uri, out string localName, ref usesProlog))
        {
            return false;
        }

        if (predicateText.Length == 0)
        {
            steps.Add(new TSqlXmlNamespacedPath.Step(uri, localName, TSqlXmlNamespacedPath.Step.AnyInstance));
            return true;
        }

        // The shortest predicate that holds a value is three characters, such as `[1]`.
        if (predicateText.Length < 3 || predicateText[0] != '[' || predicateText[^1] != ']')
        {
            return false;
        }

        string value = predicateText[1..^1];
        if (TryParsePosition(value, out int position))
        {
            // XPath positions count from 1 and steps store them from 0, so `[3]` becomes instance
            // 2.
            steps.Add(new TSqlXmlNamespacedPath.Step(uri, localName, position - 1));
            return true;
        }

        if (!admitsExistencePredicate)
        {
            return false;
        }

        // On the last step of an existence test, a child-name predicate is read as a further
        // child step.
        if (value.Length > 2 && value[0] == '(' && value[^1] == ')')
        {
            value = value[1..^1];
        }

        if (!TryResolve(value, bindings, out string predicateUri, out string predicateName, ref usesProlog))
        {
            return false;
        }

        steps.Add(new TSqlXmlNamespacedPath.Step(uri, localName, TSqlXmlNamespacedPath.Step.AnyInstance));
        steps.Add(new TSqlXmlNamespacedPath.Step(predicateUri, predicateName, TSqlXmlNamespacedPath.Step.AnyInstance));
        return true;
    }

    /// <summary>
    /// Resolves a prefixed or unprefixed name through the clause's bindings, recording whether
    /// the name resolved through a namespace binding.
    /// </summary>
    private static bool TryResolve(
        string qualifiedName,
        TSqlXmlNamespaceBindings bindings,
        out string uri,
        out string localName,
        ref bool usesProlog)
    {
        uri = string.Empty;
        localName = qualifiedName;
        int colon = qualifiedName.IndexOf(':');
        if (colon < 0)
        {
            // An unprefixed name takes the default namespace when one is declared, and no
            // namespace otherwise.
            if (!IsNCName(qualifiedName))
            {
                return false;
            }

            // Any unprefixed element resolved under a declared default namespace counts as using
            // the prolog, just as a prefixed name does.
            if (bindings.DefaultUri is { } defaultUri)
            {
                uri = defaultUri;
                usesProlog = true;
            }

            return true;
        }

        string prefix = qualifiedName[..colon];
        localName = qualifiedName[(colon + 1)..];
        if (!IsNCName(prefix) || !IsNCName(localName) || !bindings.TryGetUri(prefix, out uri))
        {
            return false;
        }

        usesProlog = true;
        return true;
    }

    /// <summary>
    /// Parses an XPath position predicate: a positive integer.
    /// </summary>
    private static bool TryParsePosition(string digits, out int position)
    {
        position = 0;
        if (digits.Length == 0)
        {
            return false;
        }

        foreach (char character in digits)
        {
            if (!char.IsAsciiDigit(character))
            {
                return false;
            }
        }

        // NumberStyles.None refuses signs and spaces, and an overflowing run of digits fails
        // TryParse, so `[0]` and huge positions are both refused.
        return int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out position) && position >= 1;
    }

    /// <summary>
    /// Strips the quotes a Transact-SQL string literal wraps the path in, undoing the quote
    /// doubling an embedded quote is escaped with.
    /// </summary>
    private static string Unquote(string literalText)
    {
        string text = literalText.Trim();
        if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
        {
            // Only a literal wrapped in single quotes is unquoted; other text is passed on trimmed
            // as it stands.
            text = text[1..^1].Replace("''", "'");
        }

        return text.Trim();
    }

    /// <summary>
    /// Recognizes an NCName — no colon — over an ASCII subset of name characters, so a qualified
    /// name splits unambiguously.
    /// </summary>
    private static bool IsNCName(string candidate)
    {
        if (candidate.Length == 0 || (!char.IsAsciiLetter(candidate[0]) && candidate[0] != '_'))
        {
            return false;
        }

        foreach (char character in candidate)
        {
            if (!char.IsAsciiLetterOrDigit(character) && character != '_' && character != '-' && character != '.')
            {
                return false;
            }
        }

        return true;
    }
}
