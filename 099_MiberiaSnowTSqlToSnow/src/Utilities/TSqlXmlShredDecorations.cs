using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Each extension stores or reads one fact on a node through a decoration slot of the given
/// instance, so a node carries these facts per instance rather than globally.
/// </summary>
public static class TSqlXmlShredDecorations
{
    /// <summary>
    /// The keys differ only in their last digits and must stay distinct; reusing a key would let
    /// two facts overwrite each other on the same node.
    /// </summary>
    private const long LoweredXmlNodesShredKey = 638948160000000010;
    private const long XmlShredReceiverPathKey = 638948160000000011;
    private const long XmlShredLeafTagKey = 638948160000000012;
    private const long XmlNodesLeafInstanceFilterKey = 638948160000000013;
    private const long XmlNodesReceiverParameterKey = 638948160000000015;
    private const long XmlContextTextReadKey = 638948160000000016;
    private const long DerivedXmlNodesShredKey = 638948160000000017;
    private const long XmlDerivedShredReaderKey = 638948160000000018;
    private const long XmlCaseInsensitiveGuidReadKey = 638948160000000019;
    private const long XmlShredReceiverVariableTextKey = 638948160000000035;
    private const long XmlParsedContextItemReadKey = 638948160000000036;
    private const long XmlShredFiltersInWhereKey = 638948160000000037;
    private const long XmlParsedTextShredReaderKey = 638948160000000038;
    private const long XmlNodesAliasColumnReadKey = 638948160000000039;
    private const long XmlNodesAliasFactorsKey = 638948160000000043;
    private const long XmlNamespacedShredAttributeReadKey = 638948160000000044;
    private const long XmlShreddedAttributeComparisonKey = 638948160000000045;
    /// <summary>
    /// Sentinel meaning no text slot was recorded, so a recorded slot of -1 would read back as
    /// absent.
    /// </summary>
    private const int NoContextTextRead = -1;
    /// <summary>
    /// Sentinel meaning no filter was recorded; int.MinValue is used so that negative indexes other
    /// than this one can still be stored.
    /// </summary>
    private const int NoLeafInstanceFilter = int.MinValue;

    /// <summary>
    /// Marks the node as a read of a lowered <c>.nodes()</c> shred.
    /// </summary>
    public static void SetLoweredXmlNodesShred(this ICompound node, IDecorable instance)
    {
        // Only true is ever saved, so a missing decoration and an unmarked node both read back as
        // false.
        instance.GetDecoration<bool>(LoweredXmlNodesShredKey).Save(node, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetLoweredXmlNodesShred"/>.
    /// </summary>
    public static bool IsLoweredXmlNodesShred(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, LoweredXmlNodesShredKey, defaultValue: false);
    }

    public static void SetXmlNamespacedShredAttributeRead(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlNamespacedShredAttributeReadKey, true);
    }

    public static bool IsXmlNamespacedShredAttributeRead(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlNamespacedShredAttributeReadKey, defaultValue: false);
    }

    /// <summary>
    /// Records the receiver path and leaf tag of a shredded <c>.nodes()</c> read on the node.
    /// </summary>
    public static void SetXmlShreddedReceiver(this ICompound node, IDecorable instance, string receiverPath, string leafTag)
    {
        // Both values are saved separately; a caller that sets only one leaves the pair reported
        // as missing by TryGetXmlShreddedReceiver.
        instance.GetDecoration<string>(XmlShredReceiverPathKey).Save(node, receiverPath);
        instance.GetDecoration<string>(XmlShredLeafTagKey).Save(node, leafTag);
    }

    /// <summary>
    /// Returns the receiver path and leaf tag recorded by <see cref="SetXmlShreddedReceiver"/> on the node,
    /// or <c>false</c> when either is missing. Empty decorations are treated as absent.
    /// </summary>
    public static bool TryGetXmlShreddedReceiver(
        this ICompound node,
        IDecorable instance,
        out string receiverPath,
        out string leafTag)
    {
        // The null fallback keeps Length safe even when a null string was saved, so null, empty
        // and missing all mean absent.
        receiverPath = node.GetDecoration(instance, XmlShredReceiverPathKey, string.Empty) ?? string.Empty;
        leafTag = node.GetDecoration(instance, XmlShredLeafTagKey, string.Empty) ?? string.Empty;
        // Both parts must be non-empty; for example a path with an empty leaf tag returns false.
        return receiverPath.Length > 0 && leafTag.Length > 0;
    }

    /// <summary>
    /// Records the leaf instance index that filters a <c>.nodes()</c> read.
    /// </summary>
    public static void SetXmlNodesLeafInstanceFilter(this ICompound node, IDecorable instance, int instanceIndex)
    {
        instance.GetDecoration<int>(XmlNodesLeafInstanceFilterKey).Save(node, instanceIndex);
    }

    /// <summary>
    /// Returns the index recorded by <see cref="SetXmlNodesLeafInstanceFilter"/>, or <c>false</c> when
    /// none was recorded.
    /// </summary>
    public static bool TryGetXmlNodesLeafInstanceFilter(this ICompound node, IDecorable instance, out int instanceIndex)
    {
        // An index equal to int.MinValue cannot be told apart from no filter and returns false.
        instanceIndex = node.GetDecoration(instance, XmlNodesLeafInstanceFilterKey, NoLeafInstanceFilter);
        return instanceIndex != NoLeafInstanceFilter;
    }

    /// <summary>
    /// Records the name of the parameter a <c>.nodes()</c> receiver reads.
    /// </summary>
    public static void SetXmlNodesReceiverParameter(this ICompound node, IDecorable instance, string parameterName)
    {
        node.SetDecoration(instance, XmlNodesReceiverParameterKey, parameterName);
    }

    /// <summary>Returns the recorded parameter name written by <see cref="SetXmlNodesReceiverParameter"/>.</summary>
    public static bool TryGetXmlNodesReceiverParameter(this ICompound node, IDecorable instance, out string parameterName)
    {
        // A saved empty name counts as absent, so the method returns false for it.
        parameterName = node.GetDecoration(instance, XmlNodesReceiverParameterKey, string.Empty) ?? string.Empty;
        return parameterName.Length > 0;
    }

    /// <summary>
    /// Records which context text slot the node reads.
    /// </summary>
    public static void SetXmlContextTextRead(this ICompound node, IDecorable instance, int textIndex)
    {
        node.SetDecoration(instance, XmlContextTextReadKey, textIndex);
    }

    /// <summary>
    /// Returns the slot recorded by <see cref="SetXmlContextTextRead"/>, or <c>false</c> when there is none.
    /// </summary>
    public static bool TryGetXmlContextTextRead(this ICompound node, IDecorable instance, out int textIndex)
    {
        textIndex = node.GetDecoration(instance, XmlContextTextReadKey, NoContextTextRead);
        return textIndex != NoContextTextRead;
    }

    /// <summary>
    /// Marks a <c>.nodes()</c> query whose source is a derived XML value.
    /// </summary>
    public static void SetDerivedXmlNodesShred(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, DerivedXmlNodesShredKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetDerivedXmlNodesShred"/>.
    /// </summary>
    public static bool IsDerivedXmlNodesShred(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, DerivedXmlNodesShredKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a read of a derived XML shred.
    /// </summary>
    public static void SetXmlDerivedShredReader(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlDerivedShredReaderKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlDerivedShredReader"/>.
    /// </summary>
    public static bool IsXmlDerivedShredReader(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlDerivedShredReaderKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a case-insensitive GUID read.
    /// </summary>
    public static void SetXmlCaseInsensitiveGuidRead(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlCaseInsensitiveGuidReadKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlCaseInsensitiveGuidRead"/>.
    /// </summary>
    public static bool IsXmlCaseInsensitiveGuidRead(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlCaseInsensitiveGuidReadKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a shred whose receiver is variable text.
    /// </summary>
    public static void SetXmlShredReceiverVariableText(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlShredReceiverVariableTextKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlShredReceiverVariableText"/>.
    /// </summary>
    public static bool IsXmlShredReceiverVariableText(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlShredReceiverVariableTextKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a read of a parsed context item.
    /// </summary>
    public static void SetXmlParsedContextItemRead(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlParsedContextItemReadKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlParsedContextItemRead"/>.
    /// </summary>
    public static bool IsXmlParsedContextItemRead(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlParsedContextItemReadKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a read of a parsed-text shred.
    /// </summary>
    public static void SetXmlParsedTextShredReader(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlParsedTextShredReaderKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlParsedTextShredReader"/>.
    /// </summary>
    public static bool IsXmlParsedTextShredReader(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlParsedTextShredReaderKey, defaultValue: false);
    }

    /// <summary>
    /// Marks the node as a column read through a <c>.nodes()</c> alias.
    /// </summary>
    public static void SetXmlNodesAliasColumnRead(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlNodesAliasColumnReadKey, true);
    }

    /// <summary>
    /// Returns whether the node is flagged by <see cref="SetXmlNodesAliasColumnRead"/>.
    /// </summary>
    public static bool IsXmlNodesAliasColumnRead(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, XmlNodesAliasColumnReadKey, defaultValue: false);
    }

    /// <summary>
    /// Appends an alias-named .nodes() table factor to the factors recorded on the node.
    /// </summary>
    public static void AddXmlNodesAliasFactor(this ICompound node, IDecorable instance, TSqlXmlNodesShredFactor factor)
    {
        // A new list is built each time instead of mutating the stored one, so a list handed out
        // earlier by GetXmlNodesAliasFactors keeps its contents.
        var existing = node.GetXmlNodesAliasFactors(instance);
        var count = existing.Count + 1;
        var descriptors = new List<TSqlXmlNodesShredFactor>(count);
        // SetCount sizes the list to its final length so the span writes below land in valid
        // slots; with two existing factors count is 3 and the new factor goes to index 2.
        System.Runtime.InteropServices.CollectionsMarshal.SetCount(descriptors, count);
        var span = System.Runtime.InteropServices.CollectionsMarshal.AsSpan(descriptors);
        var i = 0;
        foreach (var existingFactor in existing)
        {
            span[i] = existingFactor;
            i++;
        }

        // The new factor always goes last, so factors keep the order in which they were added.
        span[i] = factor;
        node.SetDecoration(instance, XmlNodesAliasFactorsKey, descriptors);
    }

    /// <summary>
    /// Returns the alias-named .nodes() factors recorded by <see cref="AddXmlNodesAliasFactor"/>, or an
    /// empty sequence when none were recorded.
    /// </summary>
    public static IReadOnlyList<TSqlXmlNodesShredFactor> GetXmlNodesAliasFactors(this ICompound node, IDecorable instance)
    {
        // Returns an empty list when nothing was recorded, so callers can iterate without a null
        // check.
        return node.GetDecoration<List<TSqlXmlNodesShredFactor>>(instance, XmlNodesAliasFactorsKey, null) ?? [];
    }

    /// <summary>
    /// Records the tag filters of a <c>.nodes()</c> shred that come from the WHERE clause.
    /// </summary>
    public static void SetXmlNodesFiltersInWhere(this ICompound node, IDecorable instance, TSqlXmlNodesShredTagFilters filters)
    {
        node.SetDecoration(instance, XmlShredFiltersInWhereKey, filters);
    }

    /// <summary>
    /// Returns false and a null filters object when no WHERE filters were recorded.
    /// </summary>
    public static bool TryGetXmlNodesFiltersInWhere(this ICompound node, IDecorable instance, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out TSqlXmlNodesShredTagFilters? filters)
    {
        filters = node.GetDecoration<TSqlXmlNodesShredTagFilters>(instance, XmlShredFiltersInWhereKey, null);
        return filters is not null;
    }

    public static bool HasXmlNodesFiltersInWhere(this ICompound node, IDecorable instance)
        => node.TryGetXmlNodesFiltersInWhere(instance, out _);

    /// <summary>
    /// Records how a shredded attribute comparison should be rewritten.
    /// See <see cref="TSqlXmlShreddedAttributeComparison"/>.
    /// </summary>
    public static void SetXmlShreddedAttributeComparison(
        this ICompound node,
        IDecorable instance,
        TSqlXmlShreddedAttributeComparison comparison)
    {
        // Stored as its integer value and cast back on read.
        node.SetDecoration(instance, XmlShreddedAttributeComparisonKey, (int)comparison);
    }

    /// <summary>
    /// Returns the enum member with value 0 when no comparison was recorded.
    /// </summary>
    public static TSqlXmlShreddedAttributeComparison GetXmlShreddedAttributeComparison(
        this ICompound node,
        IDecorable instance)
    {
        return (TSqlXmlShreddedAttributeComparison)node.GetDecoration(
            instance,
            XmlShreddedAttributeComparisonKey,
            defaultValue: 0);
    }
}
