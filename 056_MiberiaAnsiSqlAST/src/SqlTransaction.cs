/*
 * Abstract base for transaction statement nodes; it adds only the NodeName constant and forwards
 * each constructor to SqlStat, with the location-only overload marking the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlTransaction : SqlStat
{
    public const string NodeName = "Transaction";

    [ExcludeFromCodeCoverage]
    protected SqlTransaction(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransaction(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransaction(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always flags the node as an error at the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTransaction(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransaction(PlainAtom node)
        : base(node)
    {
    }
}
