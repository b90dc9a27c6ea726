// Replaces Zenletia.Common.AST.Slot of the maker's framework (not in the first commit): the cell through
// which a compound hands out one of its children (Compound.GetSlot(index, ref slot)). A slot holds a
// single node, or the nodes of an Option/Sequence/Choice member in document order.
namespace Zenletia.Common.AST;

/// <summary>One child member of a compound, as handed out by <see cref="Compound.GetSlot"/>.</summary>
public struct Slot
{
    private IAst single;
    private IReadOnlyList<IAst> many;

    /// <summary>Puts one node (or nothing, for null) in the slot; returns the number of nodes held.</summary>
    public int Fill<T>(T node)
    {
        many = null;
        single = node as IAst;
        return single == null ? 0 : 1;
    }

    /// <summary>Puts several nodes (items and separators in document order) in the slot.</summary>
    public int FillMany(IReadOnlyList<IAst> nodes)
    {
        single = null;
        many = nodes;
        return nodes?.Count ?? 0;
    }

    /// <summary>Empties the slot.</summary>
    public int Clear()
    {
        single = null;
        many = null;
        return 0;
    }

    /// <summary>Number of nodes held.</summary>
    public readonly int Count => many?.Count ?? (single == null ? 0 : 1);

    /// <summary>The nodes held, in document order.</summary>
    public readonly IEnumerable<IAst> Nodes
    {
        get
        {
            if (many != null) return many;
            return single == null ? Array.Empty<IAst>() : new[] { single };
        }
    }

    /// <summary>Fills <paramref name="slot"/> with an optional node.</summary>
    public static int Make<T>(ref Slot slot, Option<T> option) => option.Fill(ref slot);
}
