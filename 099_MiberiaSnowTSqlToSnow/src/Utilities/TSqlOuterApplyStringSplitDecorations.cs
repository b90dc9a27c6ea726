using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decorations carrying the single output column a lowered <c>OUTER APPLY</c> over a
/// <c>STRING_SPLIT</c> synthesizes, and whether the DMF projects that column's name, from the lowering to
/// the shared per-column view assembler.
/// </summary>
public static class TSqlOuterApplyStringSplitDecorations
{
    /// <summary>
    /// These keys sit next to the OPENJSON shred keys, and the readers depend on each one being
    /// unique.
    /// </summary>
    private const long LoweredOuterApplyStringSplitKey = 638948160000000040L;
    private const long OuterApplyStringSplitColumnKey = 638948160000000041L;
    private const long OuterApplyStringSplitProjectsNameKey = 638948160000000042L;

    /// <summary>
    /// Marks a lateral join as the lowered <c>OUTER APPLY</c> <c>STRING_SPLIT</c> synthesis.
    /// </summary>
    public static void SetLoweredOuterApplyStringSplit(this ICompound node, IDecorable instance)
    {
        // This setter writes through the node-level helper, while the OPENJSON classes use the
        // typed slot; both are read through GetDecoration.
        node.SetDecoration(instance, LoweredOuterApplyStringSplitKey, true);
    }

    /// <summary>
    /// Whether the lateral join is the lowered <c>OUTER APPLY</c> <c>STRING_SPLIT</c> synthesis.
    /// </summary>
    public static bool IsLoweredOuterApplyStringSplit(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, LoweredOuterApplyStringSplitKey, false);
    }

    /// <summary>
    /// Records the output column the lowered <c>OUTER APPLY</c> STRING_SPLIT carries and whether the DMF
    /// projects its name.
    /// </summary>
    public static void SetOuterApplyStringSplitColumn(this ICompound node, IDecorable instance, string column, bool projectsName)
    {
        // The column and its projects-name flag are stored as a pair, but the read only requires
        // the column.
        node.SetDecoration(instance, OuterApplyStringSplitColumnKey, column);
        node.SetDecoration(instance, OuterApplyStringSplitProjectsNameKey, projectsName);
    }

    /// <summary>
    /// Tries to read back the output column a lowered <c>OUTER APPLY</c> STRING_SPLIT recorded and whether
    /// the DMF projects its name.
    /// </summary>
    public static bool TryGetOuterApplyStringSplitColumn(this ICompound node, IDecorable instance, out string column, out bool projectsName)
    {
        // A null or missing column is turned into empty, so the Length check stays null-free.
        column = node.GetDecoration(instance, OuterApplyStringSplitColumnKey, string.Empty) ?? string.Empty;
        projectsName = node.GetDecoration(instance, OuterApplyStringSplitProjectsNameKey, false);
        // Without a column, the projectsName value that was read is meaningless even when it is
        // true.
        return column.Length > 0;
    }
}
