using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <c>WITH XMLNAMESPACES(...)</c>: the prologue of an element-mode document.
///
/// The declared namespaces are read into raw <code>xmlns</code> attribute text for the
/// document's root start tag. A default namespace is written as <code>xmlns="..."</code>, a
/// prefixed one as <code>xmlns:prefix="..."</code>.
/// </summary>
public sealed class TSqlForXmlNamespacePrologue
{
    /// <summary>A statement with no prologue at all.</summary>
    internal static readonly TSqlForXmlNamespacePrologue None = new(
        declarations: string.Empty,
        prefixes: new HashSet<string>(StringComparer.Ordinal),
        holder: null);

    /// <summary>
    /// Compared ordinally, so prefixes that differ only in case count as different.
    /// </summary>
    private readonly HashSet<string> prefixes;

    private TSqlForXmlNamespacePrologue(
        string declarations,
        HashSet<string> prefixes,
        SqlWithCte? holder)
    {
        Declarations = declarations;
        this.prefixes = prefixes;
        Holder = holder;
    }

    /// <summary>
    /// The leading space plus the <code>xmlns</code> attributes, placed inside the root start
    /// tag they extend, <code>&lt;people xmlns:ns="..." xmlns="..."&gt;</code>.
    /// </summary>
    internal string Declarations { get; }

    /// <summary>The CTE whose WITH-clause the declarations came off.</summary>
    internal SqlWithCte? Holder { get; }

    /// <summary>
    /// The None instance has no holder, so an absent prologue reads as not present.
    /// </summary>
    internal bool IsPresent => Holder is not null;

    /// <summary>
    /// Reads the XMLNAMESPACES declarations from the ancestor chain. More than one WITH-clause
    /// above the statement, or a WITH-clause holding anything besides the namespaces, declines.
    /// </summary>
    internal static bool TryRead(ArrayList<Compound>.Array parents, out TSqlForXmlNamespacePrologue prologue)
    {
        prologue = None;

        // Counts every WITH-clause in the chain, not only those holding namespaces.
        var ctesDepth = 0;
        SqlWithCte? holder = null;
        for (var index = 0; index < parents.Count; index++)
        {
            if (parents[index] is SqlWithCte withCte)
            {
                ctesDepth++;
                if (withCte.CTEs.Any(element => element is TSqlXmlNameSpaceCTE))
                {
                    holder = withCte;
                }
            }
        }

        if (holder is null)
        {
            // No XMLNAMESPACES anywhere counts as success, with the empty None prologue.
            return true;
        }

        // The namespaces must be the only CTE of the only WITH-clause; ordinary CTEs alongside
        // them decline.
        if (ctesDepth > 1 || holder.CTEs.Count != 1 || holder.CTEs.First is not TSqlXmlNameSpaceCTE cte)
        {
            return false;
        }

        return TryReadDeclarations(cte, holder, out prologue);
    }

    /// <summary>
    /// Whether the prologue declared <paramref name="prefix"/>.
    /// </summary>
    internal bool DeclaresPrefix(string prefix)
    {
        return prefixes.Contains(prefix);
    }

    private static bool TryReadDeclarations(
        TSqlXmlNameSpaceCTE cte,
        SqlWithCte holder,
        out TSqlForXmlNamespacePrologue prologue)
    {
        prologue = None;
        var items = new List<string>();
        var prefixes = new HashSet<string>(StringComparer.Ordinal);

        foreach (var value in cte.XmlNamespacesDeclaration.NamespacesValue)
        {
            // A repeated prefix, or a second DEFAULT (empty prefix), declines through HashSet.Add.
            if (!TryReadItem(value, out var prefix, out var uri) || !prefixes.Add(prefix))
            {
                return false;
            }

            if (prefix.Length == 0)
            {
                items.Add(" xmlns=\"" + uri + "\"");
            }

            else
            {
                items.Add($" xmlns:{prefix}=\"{uri}\"");
            }
        }

        // A declaration list that yields no items declines instead of giving an empty prologue.
        if (items.Count == 0)
        {
            return false;
        }

        // Items are written in reverse declaration order; for example ns1, ns2 gives xmlns:ns2
        // before xmlns:ns1.
        items.Reverse();
        prologue = new TSqlForXmlNamespacePrologue(string.Concat(items), prefixes, holder);
        return true;
    }

    /// <summary>
    /// One declaration item: <code>DEFAULT 'uri'</code> (prefix empty) or a literal aliased as
    /// a bare identifier. A prefix's own text is written as-is, so it must be XML-legal; the
    /// URI is written between double quotes, so characters that would end the quote decline.
    /// </summary>
    private static bool TryReadItem(SqlXmlNamespacesValue item, out string prefix, out string uri)
    {
        prefix = string.Empty;
        uri = string.Empty;
        switch (item)
        {
            case SqlXmlNamespacesDeclarationDefault declaration:
                uri = TSqlForXmlLiteral.GetValue(declaration.Literal);
                break;

            case SqlXmlNamespacesDeclarationLiteralAs { ExprAs: SqlExprAlias { Alias: { HasValue: true } } alias }:
                uri = TSqlForXmlLiteral.GetValue(alias.Expr);
                prefix = alias.Alias.Value.Name.GetName(NameFormat.Default);
                if (!TSqlForXmlIdentifierUtils.IsBareIdentifier(prefix))
                {
                    return false;
                }

                break;

            default:
                return false;
        }

        // An empty URI declines, so DEFAULT '' is never written.
        return uri.Length > 0 && uri.IndexOfAny(ReservedInUri) < 0;
    }

    /// <summary>
    /// Characters that would end the quoted URI or start markup.
    /// </summary>
    private static readonly char[] ReservedInUri = ['&', '<', '>', '"'];
}
