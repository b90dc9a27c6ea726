using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// A WITH XMLNAMESPACES list read once, shared through a flattened string form.
/// Each prefix binds one URI; a rebinding is refused.
/// </summary>
public sealed class TSqlXmlNamespaceBindings
{
    /// <summary>Reserved prefixes; never bound.</summary>
    private const string ReservedXmlPrefix = "xml";

    private const string ReservedXmlnsPrefix = "xmlns";

    private readonly Dictionary<string, string> prefixes;

    private TSqlXmlNamespaceBindings(Dictionary<string, string> prefixes, string? defaultUri)
    {
        this.prefixes = prefixes;
        DefaultUri = defaultUri;
    }

    /// <summary>DEFAULT URI in force, or null.</summary>
    public string? DefaultUri { get; }

    /// <summary>
    /// Reads the list, or returns null when any unit is outside the modeled shape (a
    /// duplicate DEFAULT, a malformed unit, or a prefix the one-to-one rule rejects) so
    /// each caller refuses on the same structure.
    /// </summary>
    public static TSqlXmlNamespaceBindings? TryRead(TSqlXmlNameSpaceCTE prolog)
    {
        // Prefixes compare ordinally, so "ns" and "NS" are distinct bindings, while the reserved
        // names are matched ignoring case.
        var prefixes = new Dictionary<string, string>(StringComparer.Ordinal);
        string? defaultUri = null;
        int unitCount = 0;
        foreach (SqlXmlNamespacesValue value in prolog.XmlNamespacesDeclaration.NamespacesValue)
        {
            unitCount++;
            if (value is SqlXmlNamespacesDeclarationDefault defaultBinding)
            {
                if (defaultUri != null)
                {
                    return null;
                }
                defaultUri = TSqlForXmlLiteral.GetValue(defaultBinding.Literal);
                // An empty DEFAULT URI is refused rather than treated as unbinding the default.
                if (defaultUri.Length == 0)
                {
                    return null;
                }
                continue;
            }
            if (value is not SqlXmlNamespacesDeclarationLiteralAs
                {
                    ExprAs: SqlExprAlias { Alias: { HasValue: true } alias } binding
                })
            {
                return null;
            }
            string uri = TSqlForXmlLiteral.GetValue(binding.Expr);
            string prefix = CommonUtils.StripIdentifierDelimiters(alias.Value.Name.GetName(NameFormat.Exact));
            // TryAdd fails on a repeated prefix, so a rebinding, even to the same URI, rejects the
            // whole list.
            if (uri.Length == 0 || !TSqlForXmlIdentifierUtils.IsBareIdentifier(prefix)
                || prefix.Equals(ReservedXmlPrefix, StringComparison.OrdinalIgnoreCase)
                || prefix.Equals(ReservedXmlnsPrefix, StringComparison.OrdinalIgnoreCase)
                || !prefixes.TryAdd(prefix, uri))
            {
                return null;
            }
        }
        // An empty list yields null, so a caller never holds bindings with nothing in them.
        return unitCount == 0 ? null : new TSqlXmlNamespaceBindings(prefixes, defaultUri);
    }

    /// <summary>Rebuild from <see cref="Encode"/>.</summary>
    public static TSqlXmlNamespaceBindings Decode(List<string> encoded)
    {
        var prefixes = new Dictionary<string, string>(StringComparer.Ordinal);
        string? defaultUri = null;
        // Pairs flatten an empty PREFIX, so reserve the empty key for the DEFAULT.
        for (int i = 0; i + 1 < encoded.Count; i += 2)
        {
            if (encoded[i].Length == 0)
            {
                defaultUri = encoded[i + 1];
            }
            else
            {
                prefixes[encoded[i]] = encoded[i + 1];
            }
        }
        return new TSqlXmlNamespaceBindings(prefixes, defaultUri);
    }

    /// <summary>Flattened form for the conversion state's string bag.</summary>
    public List<string> Encode()
    {
        var encoded = new List<string>();
        // Each prefix becomes a key/value pair; the DEFAULT goes last under the empty key, which
        // no bare prefix can take.
        foreach (var binding in prefixes)
        {
            encoded.Add(binding.Key);
            encoded.Add(binding.Value);
        }
        if (DefaultUri != null)
        {
            encoded.Add(string.Empty);
            encoded.Add(DefaultUri);
        }
        return encoded;
    }

    /// <summary>The URI bound to <paramref name="prefix"/>, or an empty string.</summary>
    public bool TryGetUri(string prefix, out string uri)
    {
        if (prefixes.TryGetValue(prefix, out string? value))
        {
            uri = value;
            return true;
        }
        // A miss also covers the DEFAULT, which lives only in DefaultUri and not under any prefix.
        uri = string.Empty;
        return false;
    }
}
