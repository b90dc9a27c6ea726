using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Node-level marker recording that a declaration's initializer ran in place in its own scope, so a
/// scalar subquery lifted from it belongs to that scope and owner routing must bind it where it runs.
/// </summary>
public static class TSqlDeclareInitializerDecorations
{
    /// <summary>
    /// The key only has to be distinct from the other decoration keys shared on a node instance.
    /// </summary>
    private const long InitializerRunsInPlaceKey = 639675000000000001L;

    /// <summary>
    /// Marks the declared variable's node as an initializer that runs inside the declaring scope.
    /// </summary>
    public static void SetInitializerRunsInPlace(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, InitializerRunsInPlaceKey, true);
    }

    /// <summary>
    /// Whether the declared variable's node ran its initializer in place in the declaring scope.
    /// </summary>
    public static bool InitializerRunsInPlace(this ICompound node, IDecorable instance)
    {
        // A node that was never marked reads as false, so by default the initializer is not
        // treated as running in place.
        return node.GetDecoration(instance, InitializerRunsInPlaceKey, false);
    }
}
