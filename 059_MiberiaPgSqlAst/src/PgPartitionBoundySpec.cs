/*
 * Abstract base for partition bound spec nodes, with no members of its own. It only passes its
 * constructor forms to PgCompound: normal, error, raw-text and wrapped-node forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Pg.Sql.Ast;

using static PgConstants;

public abstract class PgPartitionBoundySpec : PgCompound
{
  public const string NodeName = "PartitionBoundySpec";
  [ExcludeFromCodeCoverage]
  protected PgPartitionBoundySpec(int __filler) : base(0) { }
  [ExcludeFromCodeCoverage]
  protected PgPartitionBoundySpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  [ExcludeFromCodeCoverage]
  protected PgPartitionBoundySpec(Sequence<PlainAtom> text) : base(text) { }
  /// <summary>
  /// Given only a location, this form always passes true for the error flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgPartitionBoundySpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected PgPartitionBoundySpec(PlainAtom node) : base(node) { }
}
