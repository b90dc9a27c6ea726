using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decorations carrying the single output column a lowered simple <c>OPENJSON(@json)</c> shred
/// synthesizes and whether the single-output DMF projects that column, from the lowering to the shared
/// view assembler.
/// </summary>
public static class TSqlOpenJsonShredDecorations
{
    /// <summary>
    /// The three keys sit next to the WITH-schema and STRING_SPLIT keys of the same range, so a new
    /// key must not reuse any of them.
    /// </summary>
    private const long LoweredOpenJsonShredKey = 638948160000000020L;
    private const long OpenJsonShredColumnKey = 638948160000000021L;
    private const long OpenJsonShredProjectsNameKey = 638948160000000022L;

    /// <summary>
    /// Marks a node as the lowered single-output <c>OPENJSON(@json)</c> shred.
    /// </summary>
    public static void SetLoweredOpenJsonShred(this ICompound node, IDecorable instance)
    {
        // The flag is written through the typed decoration slot, while reads use the node-level
        // getter under the same key.
        instance.GetDecoration<bool>(LoweredOpenJsonShredKey).Save(node, true);
    }

    /// <summary>
    /// Whether the node is a lowered single-output <c>OPENJSON(@json)</c> shred.
    /// </summary>
    public static bool IsLoweredOpenJsonShred(this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, LoweredOpenJsonShredKey, false);
    }

    /// <summary>
    /// Records the synthesized output column the single-output DMF projects and whether that DMF projects
    /// the name.
    /// </summary>
    public static void SetOpenJsonShredColumn(this ICompound node, IDecorable instance, string column, bool projectsName)
    {
        // The column and flag are written separately, so a node can carry a column without being
        // marked as a shred, and the reverse.
        instance.GetDecoration<string>(OpenJsonShredColumnKey).Save(node, column);
        instance.GetDecoration<bool>(OpenJsonShredProjectsNameKey).Save(node, projectsName);
    }

    /// <summary>
    /// Tries to read back the synthesized output column the single-output DMF projects and whether that DMF
    /// projects the name. Returns <c>false</c> when no column was recorded.
    /// </summary>
    public static bool TryGetOpenJsonShredColumn(this ICompound node, IDecorable instance, out string column, out bool projectsName)
    {
        // A missing or null column gives empty, which makes the call return false.
        column = node.GetDecoration(instance, OpenJsonShredColumnKey, string.Empty) ?? string.Empty;
        projectsName = node.GetDecoration(instance, OpenJsonShredProjectsNameKey, false);
        // Only the column decides success; projectsName falls back to false when it was never
        // recorded.
        return column.Length > 0;
    }
}
