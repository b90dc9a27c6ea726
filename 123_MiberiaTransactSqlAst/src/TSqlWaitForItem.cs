/*
 * Abstract base for the item a WAITFOR statement holds. It adds no members and only forwards each
 * constructor form to TSqlCompound.
 */
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract class TSqlWaitForItem : TSqlCompound
{
    public const string NodeName = "WaitForItem";

    protected TSqlWaitForItem(int __filler) : base(0)
    {
    }

    protected TSqlWaitForItem(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected TSqlWaitForItem(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected TSqlWaitForItem(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected TSqlWaitForItem(PlainAtom node)
        : base(node)
    {
    }
}
