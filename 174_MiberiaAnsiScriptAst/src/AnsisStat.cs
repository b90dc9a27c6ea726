// Added: AnsisStat of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsStat of 103_MiberiaCalScriptAst.
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ansi.Script.Ast;

/// <summary>
/// Base for statement nodes; every constructor forwards unchanged to AnsisCompound so subclasses can
/// build valid, error or text-only nodes.
/// </summary>
public abstract class AnsisStat : AnsisCompound, IAnsisScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected AnsisStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected AnsisStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected AnsisStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// A location-only statement is always built as an error node (isError true).
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected AnsisStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected AnsisStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
