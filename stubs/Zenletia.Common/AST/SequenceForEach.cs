// Replaces the ForEach helper of the maker's framework sequences (Zenletia.Common.AST; not in the first
// commit): callers (194 PgSymbolFactory, 032 TdCreateProcedureTransformer) run an action on each item of a
// sequence with its index: sequence.ForEach((item, index) => ...).
namespace Zenletia.Common.AST;

/// <summary>Iteration helper on sequences.</summary>
public static class SequenceForEachExt
{
    /// <summary>Runs <paramref name="action"/> on each item of <paramref name="sequence"/>, in order, with its index.</summary>
    public static void ForEach<T>(this Sequence<T> sequence, Action<T, int> action)
    {
        int index = 0;
        foreach (var item in sequence)
            action(item, index++);
    }
}
