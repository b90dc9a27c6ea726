// Added: the first commit uses this node base (Db2AllArgument, Db2NToNArgument and Db2PartitionList
// derive from it; Db2PartitionOption holds one as its argument) but does not hold it; written from those
// callers, with the constructors they chain to.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast;

/// <summary>The argument of a PARTITION (...) option: ALL, a range n TO m, or a list of partitions.</summary>
public abstract class Db2PartitionArgument : Db2Compound
{
    public const string NodeName = "PartitionArgument";

    [ExcludeFromCodeCoverage]
    protected Db2PartitionArgument(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionArgument(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionArgument(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionArgument(PlainAtom node)
        : base(node)
    {
    }
}
