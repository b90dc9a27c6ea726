// Added: AnsisCompound of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsCompound of 103_MiberiaCalScriptAst.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ansi.Script.Ast;

/// <summary>
/// Base of all compound nodes in this language; every constructor touches InitToken.
/// </summary>
public abstract class AnsisCompound : Compound {
  public const string NodeName = "Compound";

  /// <summary>
  /// Reading this field forces AnsisLanguageServices to initialise before any node exists; the
  /// discards in the constructors keep that access.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = AnsisLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected AnsisCompound(int __filler) : base(0) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected AnsisCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected AnsisCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected AnsisCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected AnsisCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => AnsisLanguageServices.Instance;
}
