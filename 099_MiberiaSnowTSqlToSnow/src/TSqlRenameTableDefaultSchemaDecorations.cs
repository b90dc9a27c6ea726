/*
 * Sets a true flag on a node to say that its table rename needs its default schema aligned, and
 * reads that flag back as a plain bool.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration marking a T-SQL table rename whose default schema must be aligned.
/// </summary>
internal static class TSqlRenameTableDefaultSchemaDecorations
{
    private const long AlignTableRenameDefaultSchemaKey = 639582019384756311L;

    internal static void AlignTableRenameDefaultSchema(
        this ICompound node,
        IDecorable instance)
        => node.SetDecoration(instance, AlignTableRenameDefaultSchemaKey, true);

    internal static bool TryGetAlignTableRenameDefaultSchema(
        this ICompound node,
        IDecorable instance)
    {
        // A null instance or node, an absent flag and a stored false all give false.
        if (instance == null || node == null) return false;

        return instance
            .GetDecoration<bool>(AlignTableRenameDefaultSchemaKey)
            .TryGetValue(node, out bool enabled) && enabled;
    }
}
