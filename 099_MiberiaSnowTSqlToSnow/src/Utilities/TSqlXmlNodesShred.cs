using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.TSqlToSnow.Utilities.TSqlXmlNodeEmit;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// One <c>nodes()</c> rowset column shredded through aliased LATERAL FLATTEN levels: the receiver, the
/// element tags of its path - intermediate levels and the leaf - and the aliases each level takes.
/// </summary>
public class TSqlXmlNodesShred
{
    /// <summary>Alias of the leaf level.</summary>
    public const string LeafAlias = "f";

    /// <summary>Alias of the text level of a path ending in text().</summary>
    public const string TextLeafAlias = "g";

    /// <summary>Tag the leaf predicate tests for a path ending in text().</summary>
    public const string TextLeafMarker = "#text";

    /// <summary>Leaf marker of a namespace-qualified leaf.</summary>
    public const string NamespacedLeafMarker = "#ns";

    /// <summary>Leaf marker of a namespace-qualified tagged leaf.</summary>
    public const string NamespacedAttributeLeafMarker = "#ns@";

    /// <summary>The value column every FLATTEN level carries.</summary>
    public const string ValueColumn = "value";

    /// <summary>Alias of the derived table holding a variable receiver.</summary>
    public const string ReceiverAlias = "r";

    public TSqlXmlNodesShred(SqlExpr receiver, string receiverPath, string rootTag, List<string> tags, string columnName, string correlationName, bool isOuter, int? leafInstanceFilter = null, bool hasTextTerminal = false, TSqlAtName variable = null, bool isRelativePath = false)
    {
        Receiver = receiver;
        ReceiverPath = receiverPath;
        RootTag = rootTag;
        Tags = tags;
        ColumnName = columnName;
        CorrelationName = correlationName;
        IsOuter = isOuter;
        LeafInstanceFilter = leafInstanceFilter;
        HasTextTerminal = hasTextTerminal;
        Variable = variable;
        IsRelativePath = isRelativePath;
    }

    /// <summary>The receiver expression the levels descend from.</summary>
    public SqlExpr Receiver { get; }

    /// <summary>The receiver's variable, or <c>null</c> when the receiver is not a variable.</summary>
    public TSqlAtName Variable { get; }

    /// <summary>The AS correlation name of the shred table.</summary>
    public string CorrelationName { get; }

    /// <summary>The receiver's value path, the leaf context when the path has no intermediate tags.</summary>
    public string ReceiverPath { get; }

    /// <summary>The receiver's root element tag.</summary>
    public string RootTag { get; }

    /// <summary>The element tags of the path in document order; the last one is the leaf.</summary>
    public List<string> Tags { get; }

    /// <summary>The last element tag of the path.</summary>
    public string LeafTag => Tags[Tags.Count - 1];

    /// <summary>The tag the leaf predicate tests - the leaf element tag, or the text-chunk marker.</summary>
    public string ShreddedLeafTag => HasTextTerminal ? TextLeafMarker : LeafTag;

    /// <summary>The element level tags the leaf predicate walks through.</summary>
    public IReadOnlyList<string> IntermediateTags => Tags.GetRange(0, Tags.Count - 1);

    /// <summary>The value path of the leaf's parent level - the receiver path when there are no intermediate tags.</summary>
    public string LeafContextPath =>
        IntermediateTags.Count == 0 ? ReceiverPath : $"{IndexAliasFor(IntermediateTags[IntermediateTags.Count - 1])}.{ValueColumn}";

    /// <summary>The shred table's column name.</summary>
    public string ColumnName { get; }

    /// <summary>Whether the leaf level is joined outer.</summary>
    public bool IsOuter { get; }

    /// <summary>Whether the path terminates in text() - its leaf tag then tests the text-chunk marker instead of a leaf name.</summary>
    public bool HasTextTerminal { get; }

    /// <summary>Whether the path is relative to the receiver.</summary>
    public bool IsRelativePath { get; }

    /// <summary>The optional leaf instance the shred is restricted to.</summary>
    public int? LeafInstanceFilter { get; }

    /// <summary>
    /// The aliases of the levels in order: <see cref="ReceiverAlias"/> for a variable receiver, one per
    /// intermediate tag, <see cref="LeafAlias"/> for the leaf and <see cref="TextLeafAlias"/> for a text terminal.
    /// </summary>
    public List<string> Aliases()
    {
        // The order is fixed: receiver, the intermediates in path order, the leaf, then text. For
        // example, a variable receiver over tags a, b, c with text() gives r, ai, bi, f, g.
        var aliases = new List<string>();
        if (Variable != null)
        {
            aliases.Add(ReceiverAlias);
        }
        foreach (var tag in IntermediateTags)
        {
            // Intermediate tags that start with the same letter get the same alias.
            aliases.Add(IndexAliasFor(tag));
        }
        aliases.Add(LeafAlias);
        if (HasTextTerminal)
        {
            aliases.Add(TextLeafAlias);
        }
        return aliases;
    }

    /// <summary>The alias of a tag's level - its first letter in lower case.</summary>
    public static string AliasFor(string tag) => tag.Substring(0, 1).ToLowerInvariant();

    /// <summary>The INDEX column alias of a tag's level.</summary>
    public static string IndexAliasFor(string tag) => AliasFor(tag) + "i";
}
