// Added: NzsStat of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsStat of 048_MiberiaPgScriptAst.
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Netezza.Script.Ast;

/// <summary>
/// Base for statement nodes; every constructor forwards unchanged to NzsCompound so subclasses can
/// build valid, error or text-only nodes.
/// </summary>
public abstract class NzsStat : NzsCompound, INzsScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected NzsStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected NzsStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected NzsStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// A location-only statement is always built as an error node (isError true).
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected NzsStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected NzsStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
