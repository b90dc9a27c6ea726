// Added: NzsCompound of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsCompound of 048_MiberiaPgScriptAst.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Netezza.Script.Ast;

/// <summary>
/// Base of all compound nodes in this language; every constructor touches InitToken.
/// </summary>
public abstract class NzsCompound : Compound {
  public const string NodeName = "Compound";

  /// <summary>
  /// Reading this field forces NzsLanguageServices to initialise before any node exists; the
  /// discards in the constructors keep that access.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = NzsLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected NzsCompound(int __filler) : base(0) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected NzsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected NzsCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected NzsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected NzsCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => NzsLanguageServices.Instance;
}
