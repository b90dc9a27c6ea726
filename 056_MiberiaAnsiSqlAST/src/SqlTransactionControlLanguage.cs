/*
 * Abstract base for transaction control language statement nodes that derive from SqlStat and
 * implement ISqlTcl. It declares NodeName and passes every constructor to the base, the
 * location-only one with isError set to true.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlTransactionControlLanguage : SqlStat, ISqlTcl
{
    public const string NodeName = "TransactionControlLanguage";

    /// <summary>
    /// The int argument is ignored; base(0) is passed instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTransactionControlLanguage(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransactionControlLanguage(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransactionControlLanguage(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransactionControlLanguage(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTransactionControlLanguage(PlainAtom node)
        : base(node)
    {
    }
}
