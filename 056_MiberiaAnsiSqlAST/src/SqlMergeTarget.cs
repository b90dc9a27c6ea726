/*
 * Abstract base for the target of a MERGE statement. It adds no children and forwards each
 * constructor form to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlMergeTarget : SqlCompound
{
  public const string NodeName = "MergeTarget";

  /// <summary>
  /// The int argument is never read; it only distinguishes this overload from the others.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SqlMergeTarget( int __filler ) : base( 0 ) { }
  [ExcludeFromCodeCoverage]
  protected SqlMergeTarget( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
  [ExcludeFromCodeCoverage]
  protected SqlMergeTarget( Sequence<PlainAtom> text ) : base( text ) { }
  /// <summary>
  /// The location-only form always passes true as the base error flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SqlMergeTarget( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
  [ExcludeFromCodeCoverage]
  protected SqlMergeTarget( PlainAtom node ) : base( node ) { }
}
