// Added: RSsAtom of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using Zenletia.Common.AST;

namespace Miberia.RS.Script.Ast;

#region Handcoded nodes
/// <summary>
/// Base for leaf tokens; the constructors pass text, kind and metadata straight to Atom.
/// </summary>
public abstract class RSsAtom : Atom {
  static readonly Zenletia.Common.Nil InitToken = RSsLanguageServices.InitToken;

  #region IConstructors
  protected RSsAtom() {
  }

  protected RSsAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected RSsAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected RSsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected RSsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected RSsAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected RSsAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
