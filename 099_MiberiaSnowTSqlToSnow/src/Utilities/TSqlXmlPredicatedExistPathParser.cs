using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// A qualified, namespace-aware path produced from a SQL Server
    /// <c>xml.exist(N'…')</c> literal. Every step carries both its expanded
    /// <see cref="TSqlXmlNamespacedPath.Step.Uri"/> and its local name, so the
    /// runtime helper can compare namespace URIs rather than trusting textual prefixes.
    /// </summary>
    public sealed record TSqlXmlPredicatedExistPath(
        List<TSqlXmlNamespacedPath.Step> Steps,
        string AttributeName,
        string VariableName);

    /// <summary>
    /// Parses the two SQL Server <c>xml.exist()</c> string-literal shapes, resolving
    /// their namespace prefixes against the statement's namespace declarations:
    /// <list type="bullet">
    /// <item><c>//ns:el[@attr = sql:variable("@v")]</c> — attribute-of-node presence;</item>
    /// <item><c>//ns:a/ns:b[contains(., sql:variable("@v"))]</c> — child-text presence.</item>
    /// </list>
    /// Anything outside these two grammars (wildcards, multi-parameter predicates,
    /// functions, axes) or with an unbound prefix yields <c>null</c>.
    /// </summary>
    public static class TSqlXmlPredicatedExistPathParser
    {
        /// <summary>
        /// The colon is deliberately excluded, so a qualified name splits on its single optional
        /// colon into prefix and local name.
        /// </summary>
        private const string NCNamePattern = @"[A-Za-z_][A-Za-z0-9_.\-]*";
        private const string QualifiedNamePattern = NCNamePattern + @"(?::" + NCNamePattern + @")?";
        private const string VariablePattern = @"\s*sql:variable\(\s*(?<quote>[""'])(?<variable>@[A-Za-z_@#$][A-Za-z0-9_@#$]*)\k<quote>\s*\)\s*";

        /// <summary>
        /// Anchored with ^ and \z so trailing text makes the whole literal fail rather than match a
        /// prefix; only a single descendant step with one attribute comparison is accepted.
        /// </summary>
        private static readonly Regex AttributeEqualsPattern = new(
            "^//(?<step>" + QualifiedNamePattern + @")\[\s*@(?<attribute>" + NCNamePattern + @")\s*=" + VariablePattern + @"\]\z",
            RegexOptions.CultureInvariant | RegexOptions.Compiled);

        /// <summary>
        /// Exactly one parent step and one child step; contains() must take the context node "." as
        /// its first argument.
        /// </summary>
        private static readonly Regex ChildContainsPattern = new(
            "^//(?<step>" + QualifiedNamePattern + @")/(?<child>" + QualifiedNamePattern + @")\[\s*contains\(\s*\.\s*,"
            + VariablePattern + @"\)\s*\]\z",
            RegexOptions.CultureInvariant | RegexOptions.Compiled);

        public static TSqlXmlPredicatedExistPath Parse(string literalText, TSqlXmlNamespaceBindings bindings)
        {
            // Both patterns are matched against the unquoted, trimmed body, not the raw literal.
            var text = Unquote(literalText);
            // The two grammars are disjoint (one has an attribute, the bracketed step
            // predicate; the other an unbracketed child element), so ordering is moot,
            // but a match here is always complete or absent.
            var attributeMatch = AttributeEqualsPattern.Match(text);
            if (attributeMatch.Success)
            {
                return ParseAttributeEquals(attributeMatch, bindings);
            }
            var childMatch = ChildContainsPattern.Match(text);
            return childMatch.Success ? ParseChildContains(childMatch, bindings) : null;
        }

        private static TSqlXmlPredicatedExistPath ParseAttributeEquals(Match match, TSqlXmlNamespaceBindings bindings)
        {
            // An unbound prefix makes the whole path unusable, so null is returned rather than a
            // partially resolved path.
            if (!TryResolve(match.Groups["step"].Value, bindings, out var step))
            {
                return null;
            }
            return new TSqlXmlPredicatedExistPath(
                new List<TSqlXmlNamespacedPath.Step> { step },
                match.Groups["attribute"].Value,
                match.Groups["variable"].Value);
        }

        private static TSqlXmlPredicatedExistPath ParseChildContains(Match match, TSqlXmlNamespaceBindings bindings)
        {
            // Both names must resolve; if either prefix is unbound, no path is produced.
            if (!TryResolve(match.Groups["step"].Value, bindings, out var parent)
                || !TryResolve(match.Groups["child"].Value, bindings, out var child))
            {
                return null;
            }
            return new TSqlXmlPredicatedExistPath(
                new List<TSqlXmlNamespacedPath.Step> { parent, child },
                AttributeName: null,
                match.Groups["variable"].Value);
        }

        private static bool TryResolve(string qualifiedName, TSqlXmlNamespaceBindings bindings, out TSqlXmlNamespacedPath.Step step)
        {
            // The start value is overwritten before every return that reports success; on failure
            // the caller must ignore it.
            step = new TSqlXmlNamespacedPath.Step(string.Empty, qualifiedName, -1);
            var colon = qualifiedName.IndexOf(':');
            // An unprefixed name takes the default namespace, or the empty URI when none is
            // declared; it never fails.
            if (colon < 0)
            {
                step = step with { Uri = bindings.DefaultUri ?? string.Empty };
                return true;
            }
            // Only the first colon is used; the regexes admit at most one.
            var prefix = qualifiedName[..colon];
            if (!bindings.TryGetUri(prefix, out var uri))
            {
                return false;
            }
            step = step with { Uri = uri, LocalName = qualifiedName[(colon + 1)..] };
            return true;
        }

        private static string Unquote(string literalText)
        {
            var text = literalText.Trim();
            // Only a single-quoted literal is unwrapped. Example: 'a''b' becomes a'b. Any other
            // text is only trimmed.
            if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
            {
                // 'string_text'; doubled '' is a literal quote.
                text = text[1..^1].Replace("''", "'", System.StringComparison.Ordinal);
            }
            return text.Trim();
        }
    }
}
