/*
 * Acts as the abstract base for every value that can follow TOP, tying each subclass to the
 * T12Data language services and the shared initialisation token. It adds no children of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// A top set value in a top set quantifier.
/// </summary>
public abstract class TdTopSetValue : SqlCompound, IT12DataAst
{
    public const string NodeName = "TopSetValue";
    private static readonly Nil InitToken;

    /// <summary>
    /// Each constructor only forwards to SqlCompound. The int overload passes 0 and ignores
    /// __filler, and the location-only overload marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTopSetValue(int __filler) : base(0)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValue(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValue(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    static TdTopSetValue()
    {
        InitToken = TdLanguageServices.InitToken;
    }
}
