using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognises the structural document shapes of <c>FOR XML</c> that can be rendered faithfully.
///
/// <code>FOR XML AUTO</code> emits one element per row, named after the source table, with the
/// selected columns as attributes in projection order; a column without an alias names its own
/// element after itself. <code>FOR XML RAW</code> emits one anonymous <c>&lt;row&gt;</c> per row.
///
/// A flat variant is carried as a <see cref="TSqlForXmlValueRendering"/> list — the same payload
/// the path form carries.
/// </summary>
public static class TSqlForXmlFlatVariantMatcher
{
    private const string Xml = "XML";

    static readonly HashSet<string> FlatModes = new(StringComparer.OrdinalIgnoreCase)
    {
        "AUTO", "RAW",
    };

    static readonly HashSet<string> NeutralOptions = new(StringComparer.OrdinalIgnoreCase)
    {
        "ELEMENTS", "ROOT",
    };

    const string DefaultRootName = "root";

    /// <summary>
    /// Whether <paramref name="node"/> is <c>XML</c> with a stated mode, and that mode's text.
    /// </summary>
    internal static bool TryGetXmlMode(TSqlForClause node, [NotNullWhen(true)] out string? mode)
    {
        // Cleared first so every false return leaves the out value null, as NotNullWhen(true)
        // promises callers.
        mode = null;
        if (node.Arguments is null || !Xml.Equals(node.Arguments.Browse?.Text, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The mode sits in the first argument; options such as ELEMENTS and ROOT follow it from
        // index 1 on.
        var calls = node.Arguments.Arguments.FirstOrDefault() as TSqlForArgumentsCallsOptions;
        if (calls is null || !calls.Auto.HasValue)
        {
            return false;
        }

        // The mode text keeps its written casing, so callers compare it case-insensitively.
        mode = calls.Auto.Value.Text;
        return true;
    }

    /// <summary>
    /// The flat element shape, <c>AUTO</c> or <c>RAW</c>: the statement is its own, the projection
    /// covers the whole row set, <c>AUTO</c> reads a single table, and every column has a
    /// derivable element name and a rendering.
    /// </summary>
    internal static bool IsFlatVariantDocument(
        TSqlForClause node,
        TSqlSelectBody body,
        ArrayList<Compound>.Array parents,
        Func<SqlExpr, SqlType?>? typeOf,
        out string rootName)
    {
        // Stays empty on every declining path; only a full match assigns the root name.
        rootName = string.Empty;

        if (!TryGetXmlMode(node, out var mode) || !FlatModes.Contains(mode))
        {
            return false;
        }

        // Runs before the structural checks; a ROOT option that names nothing makes the whole
        // document decline.
        if (!TryReadNeutralOptions(node, out var rootOption))
        {
            return false;
        }

        if (!IsOwnStatement(parents) || !IsWholeRowSetProjection(body))
        {
            return false;
        }

        // AUTO names each row element after its source table, so it needs exactly one table; RAW
        // writes a fixed row tag and needs none.
        if ("AUTO".Equals(mode, StringComparison.OrdinalIgnoreCase)
            && body.FromClause?.SingleTableSource is null)
        {
            return false;
        }

        // Without a type resolver this only checks that each column has a name; renderability is
        // tested only when typeOf is given.
        if (TryReadKeyedColumns(body, typeOf) is null)
        {
            return false;
        }

        // The order is read off the ANSI select body, so the TSqlSelectBody is cast to reach its
        // ORDER BY clause.
        if (!TSqlForXmlElementOrder.CanBeStated(((SqlSelectBody)body).OrderByClause))
        {
            return false;
        }

        // Holds an empty string when no ROOT option was written, or "root" for a bare ROOT.
        rootName = rootOption;
        return true;
    }

    /// <summary>
    /// The projected key/value pairs, in projection order, when every column both names itself
    /// and has a rendering; <see langword="null"/> when the projection declines. The piecewise
    /// document lints over the same pairs its rendering is built from.
    /// </summary>
    internal static List<KeyValuePair<string, SqlExpr>>? TryReadKeyedColumns(
        TSqlSelectBody body,
        Func<SqlExpr, SqlType?>? typeOf = null)
    {
        // An empty projection declines instead of producing a document with no columns.
        if (body.Columns.Count == 0)
        {
            return null;
        }

        var pairs = new List<KeyValuePair<string, SqlExpr>>();
        foreach (var column in body.Columns)
        {
            // The first failing column declines the whole projection; callers never receive a
            // partial list.
            if (!TryGetKeyAndValue(column, out var key, out var value) || !IsRenderable(value, typeOf))
            {
                return null;
            }

            pairs.Add(new KeyValuePair<string, SqlExpr>(key, value));
        }

        return pairs;
    }

    internal static bool TryGetKeyAndValue(SqlExpr column, [NotNullWhen(true)] out string key, [NotNullWhen(true)] out SqlExpr value)
    {
        key = null!;
        value = null!;
        switch (column)
        {
            case SqlQualifiedAsterisk:
            // Star projections have no single key to name an element, so they never yield a pair.
            case ISqlSelectAllColumns { HasAsterisk: true }:
                return false;

            case SqlExprAlias { Alias: { HasValue: true } } aliased:
                key = aliased.Alias.Value.Name.GetName(NameFormat.Default);
                value = aliased.Expr;
                break;

            // Only an alias in single quotes with no inner quote counts; for example 'name' gives
            // the key name.
            case SqlExprAsLiteral literal when IsPlainQuotedLiteral(literal.GetAliasName()):
                var quoted = literal.GetAliasName();
                key = quoted[1..^1];
                value = literal.Expr;
                break;

            // Qualified names must come before single names so a dotted reference keeps its full
            // formatted name as the key.
            case TSqlQualifiedNameExpr qualified:
                key = qualified.GetName(NameFormat.Default);
                value = qualified;
                break;

            case TSqlSingleNameExpr single:
                key = single.Name.Text;
                value = single;
                break;

            default:
                return false;
        }

        // A column whose derived name is empty declines like an unsupported shape.
        return !string.IsNullOrEmpty(key);
    }

    private static bool IsPlainQuotedLiteral(string text)
    {
        // A length above 2 rules out '' and a lone quote, so the stripped key is never empty.
        return text.Length > 2
            && text[0] == '\'' && text[^1] == '\''
            && !text[1..^1].Contains('\'');
    }

    /// <summary>
    /// The encoded per-column renderings of the document: a column whose rendering cannot be
    /// read off its declared type makes the whole document decline.
    /// </summary>
    internal static string? TryReadRenderings(TSqlSelectBody body, Func<SqlExpr, SqlType?>? typeOf)
    {
        var pairs = TryReadKeyedColumns(body, typeOf);
        if (pairs is null)
        {
            return null;
        }

        var renderings = new List<TSqlForXmlValueRendering>();
        foreach (var pair in pairs)
        {
            // Safe to dereference only when typeOf is non-null; with a null resolver, IsRenderable
            // passes every value and this call throws.
            if (!TSqlForXmlValueText.TryGetRendering(typeOf!(pair.Value), out var rendering))
            {
                return null;
            }

            renderings.Add(rendering);
        }

        return TSqlForXmlValueText.Encode(renderings);
    }

    /// <summary>
    /// Whether a value's type yields a rendering. Only asked when a consumer has a resolver to
    /// ask; without one every value passes.
    /// </summary>
    internal static bool IsRenderable(SqlExpr value, Func<SqlExpr, SqlType?>? typeOf)
    {
        return typeOf is null || TSqlForXmlValueText.TryGetRendering(typeOf(value), out _);
    }

    /// <summary>
    /// Only <code>ELEMENTS</code> and <code>ROOT[('name')]</code> may follow the mode;
    /// <code>ROOT</code> names the document's root element, <c>root</c> when no name is given.
    /// </summary>
    internal static bool TryReadNeutralOptions(TSqlForClause node, out string rootName)
    {
        rootName = string.Empty;
        var arguments = node.Arguments.Arguments;
        // Index 0 holds the mode itself, so option scanning starts at 1.
        for (var index = 1; index < arguments.Count; index++)
        {
            // A bare ELEMENTS flag must carry no mode part; any other binary option declines.
            if (arguments[index] is TSqlForArgumentsOption { Binary.HasValue: true, Mode.HasValue: false } elements
                && "ELEMENTS".Equals(elements.Binary.Value.Text, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // The set check rejects every option other than ELEMENTS or ROOT before
            // TryReadNeutralOption reads it.
            if (arguments[index] is TSqlForArgumentsCallsOptions { Auto.HasValue: true } root
                && NeutralOptions.Contains(root.Auto.Value.Text)
                && TryReadNeutralOption(root, ref rootName))
            {
                continue;
            }

            return false;
        }

        return true;
    }

    private static bool TryReadNeutralOption(TSqlForArgumentsCallsOptions option, ref string rootName)
    {
        // ELEMENTS written as a call may not carry a name, so ELEMENTS('x') declines.
        if (!"ROOT".Equals(option.Auto.Value.Text, StringComparison.OrdinalIgnoreCase))
        {
            return !option.Name.HasValue;
        }

        // A bare ROOT gets the default name; a later ROOT overwrites an earlier one.
        rootName = DefaultRootName;
        if (option.Name.HasValue)
        {
            rootName = TSqlForXmlLiteral.GetValue(option.Name.Value);
        }

        // A name that is not a string literal reads as empty and declines.
        return !string.IsNullOrEmpty(rootName);
    }

    /// <summary>
    /// First-ancestor gate: the document is what the whole statement is. A CTE body, a derived
    /// table or a parenthesised operand is an expression reading the document instead of the
    /// document.
    /// </summary>
    internal static bool IsOwnStatement(ArrayList<Compound>.Array parents)
    {
        // Walks outward from the nearest ancestor: select wrappers are skipped, and the first
        // script statement proves the document is the whole statement.
        for (var index = 0; index < parents.Count; index++)
        {
            switch (parents[index])
            {
                case TSqlSelectBody:
                case SqlSelect:
                    continue;
                case IScriptStat:
                    return true;
                default:
                    return false;
            }
        }

        // A chain with no enclosing statement declines.
        return false;
    }

    /// <summary>
    /// Nothing aggregates or limits the row set: the select reads a source, with no start
    /// option, grouping, having, into or limit clause.
    /// </summary>
    internal static bool IsWholeRowSetProjection(TSqlSelectBody body)
    {
        // StartOptions covers things such as TOP or DISTINCT, which would change the row set the
        // document covers.
        return body.StartOptions.Count == 0
            && body.FromClause is not null
            && body.GroupByClause is null
            && body.HavingClause is null
            && body.IntoClause is null
            && body.LimitClause is null;
    }
}
