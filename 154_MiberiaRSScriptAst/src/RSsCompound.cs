// Added: RSsCompound of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.RS.Script.Ast;

/// <summary>
/// Base of all compound nodes in this language; every constructor touches InitToken.
/// </summary>
public abstract class RSsCompound : Compound {
  public const string NodeName = "Compound";

  /// <summary>
  /// Reading this field forces RSsLanguageServices to initialise before any node exists; the
  /// discards in the constructors keep that access.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = RSsLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected RSsCompound(int __filler) : base(0) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected RSsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected RSsCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected RSsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected RSsCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => RSsLanguageServices.Instance;
}
