/*
 * Abstract base for the PostgreSQL compound AST nodes: it passes each constructor form through to
 * SqlCompound and returns PgLanguageServices.Instance as every node's language services.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

#nullable enable
#pragma warning disable SA1649 // FileNameMustMatchTypeName
namespace Miberia.Pg.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

public abstract class PgCompound : SqlCompound, IPgAst, IPgCompound
{
    public const string NodeName = "Compound";

    private static readonly Nil InitToken = PgLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    protected PgCompound(int __filler) : base(0)
    {
        // Reading the static field forces this class's static initializer, and with it the read of
        // PgLanguageServices.InitToken, to have run before any node is built; every constructor
        // below repeats this for the same reason.
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgCompound(
            ref LocationInfo locationInfo,
            bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgCompound(
            Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgCompound(
            ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgCompound(
            PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
}
