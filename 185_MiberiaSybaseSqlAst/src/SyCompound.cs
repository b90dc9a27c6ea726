// Added: the first commit uses this class (the base of its node classes, the delegate providers) but
// does not hold it; written from its callers, in the form of the other dialects' compound bases.
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

#nullable enable
#pragma warning disable SA1649 // FileNameMustMatchTypeName
namespace Miberia.Sybase.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Base for every Sybase compound node; each constructor touches InitToken so the static field,
/// and with it SyLanguageServices, is initialised before any node exists.
/// </summary>
public abstract class SyCompound : Miberia.Transact.Sql.Ast.TSqlCompound, ISyAst
{
    public const string NodeName = "Compound";

    private static readonly Nil InitToken = SyLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    protected SyCompound(int __filler) : base(0)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SyCompound(
            ref LocationInfo locationInfo,
            bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SyCompound(
            Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SyCompound(
            ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SyCompound(
            PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// All Sybase nodes resolve language services through the Sybase instance rather than the T-SQL
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SyLanguageServices.Instance;
}
