/*
 * Holds a count of untraceable AST items together with their summed lines and characters; each
 * value defaults to zero.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

public class SummarizedUntraceableAst
{
    public SummarizedUntraceableAst(int count = 0, ulong lines = 0, ulong characters = 0)
    {
        Count = count;
        Lines = lines;
        Characters = characters;
    }

    public int Count { get; set; }

    public ulong Lines { get; set; }

    public ulong Characters { get; set; }
}
