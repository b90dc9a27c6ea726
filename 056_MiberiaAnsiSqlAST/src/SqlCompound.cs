/*
 * Base class for the SQL AST nodes, tying each one to SqlLanguageServices.Instance through
 * Services and forcing InitToken to be read before any node is constructed.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;


namespace Miberia.AnsiSql.AST;

public abstract class SqlCompound : Compound, ISqlCompound
{
    [ExcludeFromCodeCoverage]
    protected SqlCompound( int __filler )
    : base( 0 )
    {
        // Reading the static field makes sure SqlLanguageServices.InitToken has been evaluated
        // before this node exists; each constructor repeats this read.
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompound( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompound( Sequence<PlainAtom> text ) : base( text )
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompound( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompound( PlainAtom node ) : base( node )
    {
        _ = InitToken;
    }

    public const string NodeName = "Compound";
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return SqlLanguageServices.Instance; }
    }

    static readonly Nil InitToken = SqlLanguageServices.InitToken;
}
