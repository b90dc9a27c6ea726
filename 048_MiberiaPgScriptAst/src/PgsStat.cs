// Added: PgsStat of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Script.Ast;

/// <summary>
/// Base for statement nodes; every constructor forwards unchanged to PgsCompound so subclasses can
/// build valid, error or text-only nodes.
/// </summary>
public abstract class PgsStat : PgsCompound, IPgsScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected PgsStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected PgsStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected PgsStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// A location-only statement is always built as an error node (isError true).
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgsStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected PgsStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
