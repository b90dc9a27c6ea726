// Added: HvsStat of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Script.Ast;

/// <summary>
/// Base for statement nodes; every constructor forwards unchanged to HvsCompound so subclasses can
/// build valid, error or text-only nodes.
/// </summary>
public abstract class HvsStat : HvsCompound, IHvsScriptStatement {
  public const string NodeName = "Stat";
  #region Constructors
  [ExcludeFromCodeCoverage]
  protected HvsStat(int __filler) : base(0) {
  }
  [ExcludeFromCodeCoverage]
  protected HvsStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  [ExcludeFromCodeCoverage]
  protected HvsStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// A location-only statement is always built as an error node (isError true).
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected HvsStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage]
  protected HvsStat(Zenletia.Common.AST.PlainAtom node) : base(node) {
  }
  #endregion
}
