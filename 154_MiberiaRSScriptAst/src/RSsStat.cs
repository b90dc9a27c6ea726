// Added: RSsStat of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Script.Ast;

/// <summary>
/// Base for statement nodes; every constructor forwards unchanged to RSsCompound so subclasses can
/// build valid, error or text-only nodes.
/// </summary>
public abstract class RSsStat : RSsCompound, IRSsScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected RSsStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected RSsStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected RSsStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// A location-only statement is always built as an error node (isError true).
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected RSsStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected RSsStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
