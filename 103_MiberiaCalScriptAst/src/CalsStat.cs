/*
 * Abstract base for statement nodes. It adds the statement interface to CalsCompound and forwards
 * every constructor unchanged.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Cal.Script.Ast;

public abstract class CalsStat : CalsCompound, ICalsScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected CalsStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected CalsStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected CalsStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  [ExcludeFromCodeCoverage]
  protected CalsStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected CalsStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
