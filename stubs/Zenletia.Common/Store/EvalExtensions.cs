// Part of the replacement of Zenletia.Common.Store (maker's framework, not in the first commit): Eval, which
// a relation calls on a static value in Initialize (140 WorkspaceRelation: extensionSeparators.Eval()) to
// make sure it was computed (its static initializer ran) before the relation is used.
namespace Zenletia.Common.Store;

public static class EvalExtensions
{
    /// <summary>Touches <paramref name="value"/> (keeps it reachable up to this point).</summary>
    public static void Eval<T>(this T value) => GC.KeepAlive(value);
}
