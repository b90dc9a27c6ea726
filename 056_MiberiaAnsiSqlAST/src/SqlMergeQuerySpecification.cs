/*
 * Abstract base for MERGE query-specification nodes. Each subclass reports its MergeAction through
 * Type. The class adds no children and only forwards each constructor form to SqlCompound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

public abstract class SqlMergeQuerySpecification : SqlCompound, ISqlMergeQuery
{
    public const string NodeName = "MergeQuerySpecification";

    public abstract MergeAction Type { get; }

    /// <summary>
    /// The int argument is never read; it only tells this overload apart from the others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlMergeQuerySpecification( int __filler ) : base( 0 ) { }
    [ExcludeFromCodeCoverage]
    protected SqlMergeQuerySpecification( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
    [ExcludeFromCodeCoverage]
    protected SqlMergeQuerySpecification( Sequence<PlainAtom> text ) : base( text ) { }
    [ExcludeFromCodeCoverage]
    protected SqlMergeQuerySpecification( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
    [ExcludeFromCodeCoverage]
    protected SqlMergeQuerySpecification( PlainAtom node ) : base( node ) { }
}
