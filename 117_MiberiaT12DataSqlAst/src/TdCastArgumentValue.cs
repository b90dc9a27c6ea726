/*
 * Abstract base for dialect AST nodes named CastArgumentValue. It adds no members of its own. It
 * offers only protected constructors that forward to SqlCompound's filler, location, error, text
 * and atom forms, and a Services property fixed to TdLanguageServices.Instance.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public abstract class TdCastArgumentValue : SqlCompound
{
    public new const string NodeName = "CastArgumentValue";

    /// <summary>
    /// Assigning this from TdLanguageServices.InitToken in the static constructor makes that class
    /// initialize before this type is used. Each instance constructor reads the field again and
    /// discards the value.
    /// </summary>
    private static readonly Nil InitToken;

    static TdCastArgumentValue()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdCastArgumentValue(int __filler) : base(0)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdCastArgumentValue(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdCastArgumentValue(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdCastArgumentValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdCastArgumentValue(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    { get { return TdLanguageServices.Instance; } }
}
