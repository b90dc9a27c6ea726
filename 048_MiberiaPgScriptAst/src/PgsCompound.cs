// Added: PgsCompound of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Pg.Script.Ast;

/// <summary>
/// Base of all compound nodes in this language; every constructor touches InitToken.
/// </summary>
public abstract class PgsCompound : Compound {
  public const string NodeName = "Compound";

  /// <summary>
  /// Reading this field forces PgsLanguageServices to initialise before any node exists; the
  /// discards in the constructors keep that access.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = PgsLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected PgsCompound(int __filler) : base(0) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected PgsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected PgsCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected PgsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected PgsCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => PgsLanguageServices.Instance;
}
