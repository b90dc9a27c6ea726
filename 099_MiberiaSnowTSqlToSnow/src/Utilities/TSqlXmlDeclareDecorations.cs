using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Node-level marker recording that an <c>xml</c> declaration's value scalar subquery must be rebuilt as a
/// reparse plan.
/// </summary>
public static class TSqlXmlDeclareDecorations
{
    /// <summary>
    /// The key shares its range with the OPENJSON keys, so it has to stay distinct from them.
    /// </summary>
    private const long AllReferencesReparseKey = 638948160000000014L;

    /// <summary>
    /// Marks an <c>xml</c> <c>DECLARE</c>'s value scalar subquery for reparse rebuild.
    /// </summary>
    public static void SetAllReferencesReparseXml(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, AllReferencesReparseKey, true);
    }

    /// <summary>
    /// Whether the <c>xml</c> <c>DECLARE</c>'s value was marked for the reparse rebuild.
    /// </summary>
    public static bool AllReferencesReparseXml(this ICompound node, IDecorable instance)
    {
        // An unmarked declaration reads as false and keeps the normal lowering, without the
        // reparse rebuild.
        return node.GetDecoration(instance, AllReferencesReparseKey, false);
    }
}
