/*
 * Serves as the abstract base of TdUcKeyword and TdUppercaseKeyword; it adds no members and
 * forwards each constructor to TdCompound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdUppercaseKeywordAbstract : TdCompound
{

  public const string NodeName = "UppercaseKeywordAbstract";

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeywordAbstract(int __filler) : base(0)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeywordAbstract(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeywordAbstract(Sequence<PlainAtom> text) : base(text)
  {
  }

  /// <summary>
  /// Always passes true for isError, so nodes built through this constructor are error nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeywordAbstract(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdUppercaseKeywordAbstract(PlainAtom node) : base(node)
  {
  }
}
