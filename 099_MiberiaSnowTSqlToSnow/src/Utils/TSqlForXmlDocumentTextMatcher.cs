using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>Matches a <c>SELECT ... FOR XML AUTO</c> or <c>FOR XML RAW</c> that is read as
/// one XML text document, optionally under a <c>WITH XMLNAMESPACES</c> prologue.</summary>
public static class TSqlForXmlDocumentTextMatcher
{
    /// <summary>The element name SQL Server gives a <c>FOR XML RAW</c> with no written
    /// name.</summary>
    internal const string DefaultRawElementName = "row";

    /// <summary>The keyword that follows <c>ELEMENTS</c> to mark absent values as nil.</summary>
    private const string XsiNil = "XSINIL";

    /// <summary>
    /// Whether <paramref name="node"/> writes one element per source row whose result is
    /// read as XML text, with an element name and column names that can be written.
    /// </summary>
    /// <param name="typeOf">
    /// Gives the type of a column expression, or <c>null</c> when it is not known.
    /// </param>
    internal static bool IsDocumentTextValue(
        TSqlForClause node,
        TSqlSelectBody body,
        ArrayList<Compound>.Array parents,
        Func<SqlExpr, SqlType?> typeOf,
        out TSqlForXmlDocumentShape document,
        string? appliedSchema = null)
    {
        // The out value is set first so every false return leaves it as None.
        document = TSqlForXmlDocumentShape.None;
        if (!TSqlForXmlNamespacePrologue.TryRead(parents, out var prologue)
            || !TryReadMode(node, out var mode, out var writtenName, out var childElements))
        {
            return false;
        }

        // The mode is not null here because TryReadMode returned true.
        if (!IsReadAsText(parents, prologue, mode!)
            || !IsOneElementPerSourceRow(body))
        {
            return false;
        }

        if (!TryGetElementName(mode!, writtenName, body, prologue, out var elementName,
                appliedSchema))
        {
            return false;
        }

        // A null result means some column could not be read with a key; every key must then be a
        // name the document can write.
        var columns = TSqlForXmlFlatVariantMatcher.TryReadKeyedColumns(body, typeOf);
        if (columns is null
            || !columns.All(pair => IsWritableName(WrittenName(pair.Key), prologue)))
        {
            return false;
        }

        document = new TSqlForXmlDocumentShape(elementName,
            prologue.Declarations, childElements, prologue.Holder);
        return true;
    }

    /// <summary>The set quantifier distinct, when the body states one.</summary>
    internal static SqlSetQuantifierDistinct? GetDistinctQuantifier(TSqlSelectBody body)
        => body.StartOptions.OfType<SqlSetQuantifierDistinct>().FirstOrDefault();

    /// <summary>An <c>AUTO</c> or <c>RAW</c> mode, optionally followed by the
    /// <c>ELEMENTS XSINIL</c> suffix, with the name written as a literal after the mode.
    /// Every other argument shape declines.</summary>
    private static bool TryReadMode(
        TSqlForClause node,
        [NotNullWhen(true)] out string? mode,
        out string writtenName,
        out bool childElements)
    {
        mode = null;
        writtenName = string.Empty;
        childElements = false;
        // The condition reads as "not a mode, or neither AUTO nor RAW", because && binds tighter
        // than ||.
        if (!TSqlForXmlFlatVariantMatcher.TryGetXmlMode(node, out var oper)
            || !"AUTO".Equals(oper, StringComparison.OrdinalIgnoreCase)
               && !"RAW".Equals(oper, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var arguments = node.Arguments.Arguments;
        // Only the first argument may be the mode call; a mode written any other way declines.
        if (arguments.FirstOrDefault() is not TSqlForArgumentsCallsOptions { Auto.HasValue: true } opts)
        {
            return false;
        }

        // At most one extra argument is allowed, and it must be ELEMENTS XSINIL. One extra
        // argument is what switches the values to child elements.
        if (arguments.Count > 2
            || (arguments.Count == 2 && !IsElementsXsiNil(arguments[1])))
        {
            return false;
        }

        childElements = arguments.Count == 2;
        if (opts.Name.HasValue)
        {
            // A name given as anything but a literal stays empty and declines below, as does an
            // empty literal.
            writtenName = string.Empty;
            if (opts.Name.Value is ISqlLiteral literal)
            {
                writtenName = literal.GetLiteral(LiteralFormat.Raw);
            }

            // The original text keeps its quotes, for example 'item', and WrittenName strips them
            // later.
            if (string.IsNullOrEmpty(writtenName))
            {
                return false;
            }
        }

        mode = oper;
        return true;
    }

    /// <summary>Whether <paramref name="argument"/> is the suffix <c>ELEMENTS XSINIL</c>.</summary>
    private static bool IsElementsXsiNil(TSqlForArgumentsMode argument)
        => argument is TSqlForArgumentsOption
           {
               Binary: { HasValue: true } binary,
               Mode:
               {
                   HasValue: true,
                   Value: TSqlSingleNameExpr
                   {
                       Name: var keyword
                   },
               },
           }
           && "ELEMENTS".Equals(binary.Value.Text, StringComparison.OrdinalIgnoreCase)
           && XsiNil.Equals(keyword.Text, StringComparison.OrdinalIgnoreCase);

    /// <summary>The element's name: the written name <c>RAW('name')</c>, else the one
    /// source name.</summary>
    private static bool TryGetElementName(
        string mode,
        string writtenName,
        TSqlSelectBody body,
        TSqlForXmlNamespacePrologue prologue,
        out string elementName,
        string? appliedSchema)
    {
        elementName = string.Empty;
        if ("RAW".Equals(mode, StringComparison.OrdinalIgnoreCase))
        {
            // A RAW with no written name writes <c>row</c> elements.
            elementName = string.IsNullOrEmpty(writtenName)
                ? DefaultRawElementName
                : WrittenName(writtenName);
            return IsWritableName(elementName, prologue);
        }

        // AUTO takes its element name from the source, so a written name declines.
        if (!string.IsNullOrEmpty(writtenName))
        {
            return false;
        }

        // Only a single table source gives AUTO one element name.
        if (body.FromClause?.SingleTableSource is not SqlTableOrQueryFactor factor)
        {
            return false;
        }

        if (!TSqlForXmlElementNameReader.TryRead(factor, out var name, appliedSchema))
        {
            return false;
        }

        elementName = WrittenName(name);
        return IsWritableName(elementName, prologue);
    }

    /// <summary>Whether the read's result is taken as text: without a prologue, when it is
    /// read as a value; with one, only for <c>RAW</c>, read as a value or as the
    /// prologue's own result.</summary>
    private static bool IsReadAsText(
        ArrayList<Compound>.Array parents,
        TSqlForXmlNamespacePrologue prologue,
        string mode)
    {
        if (!prologue.IsPresent)
        {
            return IsReadAsAValue(parents);
        }

        return "RAW".Equals(mode, StringComparison.OrdinalIgnoreCase)
               && (IsReadAsAValue(parents) || IsTheProloguesOwnResult(parents, prologue));
    }

    /// <summary>The read's result is taken as a value: the first parent past its select
    /// body and select is a subquery.</summary>
    private static bool IsReadAsAValue(ArrayList<Compound>.Array parents)
    {
        // The select body and select wrapping the read are skipped. The first other parent
        // decides, and only a subquery counts.
        for (var index = 0; index < parents.Count; index++)
        {
            switch (parents[index])
            {
                case TSqlSelectBody or SqlSelect: continue;
                case SqlSubQuery: return true;
                default: return false;
            }
        }

        return false;
    }

    /// <summary>The matched prologue holds the read directly.</summary>
    private static bool IsTheProloguesOwnResult(
        ArrayList<Compound>.Array parents,
        TSqlForXmlNamespacePrologue prologue)
    {
        for (var index = 0; index < parents.Count; index++)
        {
            switch (parents[index])
            {
                case TSqlSelectBody or SqlSelect:
                    continue;
                // The prologue must hold this very read, which is why the comparison is by
                // reference.
                case SqlWithCte cte when ReferenceEquals(cte, prologue.Holder):
                    return true;
                default:
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether <paramref name="body"/> writes one element per source row. Only a
    /// <c>DISTINCT</c> set quantifier is allowed, and not together with an <c>ORDER BY</c>.
    /// </summary>
    private static bool IsOneElementPerSourceRow(TSqlSelectBody body)
    {
        if (body.StartOptions.Any(option => option is not SqlSetQuantifierDistinct))
        {
            return false;
        }

        // DISTINCT with ORDER BY declines.
        if (GetDistinctQuantifier(body) != null && body.OrderByClause != null)
        {
            return false;
        }

        if (!TSqlForXmlElementOrder.CanBeStated(body.OrderByClause))
        {
            return false;
        }

        // A FROM clause is required. Grouping, having, into or a limit would break the
        // one-element-per-row rule.
        return body.FromClause != null
               && body.GroupByClause == null
               && body.HavingClause == null
               && body.IntoClause == null
               && body.LimitClause == null;
    }

    /// <summary>The name without the single quotes, double quotes or brackets written
    /// around it, else the given name.</summary>
    internal static string WrittenName(string name)
    {
        // Names shorter than two characters cannot carry a delimiter pair and are returned as they
        // are.
        if (name.Length < 2)
        {
            return name;
        }

        var first = name[0];
        var last = name[name.Length - 1];
        // Only a matched pair is removed: 'a' becomes a, while 'a" is kept as it is.
        return first == '\'' && last == '\'' || first == '"' && last == '"'
            || first == '[' && last == ']'
            ? name[1..^1]
            : name;
    }

    /// <summary>Whether <paramref name="name"/> is one a document writes: a bare
    /// identifier, or a qualified name whose prefix the prologue declares.</summary>
    private static bool IsWritableName(string name, TSqlForXmlNamespacePrologue prologue)
        => !name.Contains(':')
            ? TSqlForXmlIdentifierUtils.IsBareIdentifier(name)
            : prologue.DeclaresPrefix(name[..name.IndexOf(':')])
                && TSqlForXmlIdentifierUtils.IsBareIdentifier(
                    name[(name.IndexOf(':') + 1)..]);
}
