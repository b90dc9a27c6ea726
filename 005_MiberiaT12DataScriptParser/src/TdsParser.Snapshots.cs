// The snapshots the script rules keep of what they bound before an optional part is tried, so that a
// part that matches only partly can be undone (as 136's SqlParser.Snapshots.cs for the ANSI rules): each
// holds the values or list lengths, and the rule restores them from its fields.
namespace Miberia.T12Data.Script.Parser;

/// <summary>Numbers of items and separators bound, before another separator and item are tried.</summary>
internal sealed class Pair<T1, T2>
{
    public readonly T1 itemList;
    public readonly T2 sepList;

    public Pair(T1 itemList, T2 sepList)
    {
        this.itemList = itemList;
        this.sepList = sepList;
    }
}

/// <summary>Numbers of table names and commas bound, before another name is tried.</summary>
internal sealed class u<T1, T2>
{
    public readonly T1 tablenames;
    public readonly T2 commas;

    public u(T1 tablenames, T2 commas)
    {
        this.tablenames = tablenames;
        this.commas = commas;
    }
}

/// <summary>BUFLEN value and REQBUFLEN tokens, before REQBUFLEN is tried.</summary>
internal sealed class MρTmp<T1, T2>
{
    public readonly T1 b;
    public readonly T2 reqbuflen;

    public MρTmp(T1 b, T2 reqbuflen)
    {
        this.b = b;
        this.reqbuflen = reqbuflen;
    }
}
