// Added: PgsAtom of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using Zenletia.Common.AST;

namespace Miberia.Pg.Script.Ast;

#region Handcoded nodes
/// <summary>
/// Base for leaf tokens; the constructors pass text, kind and metadata straight to Atom.
/// </summary>
public abstract class PgsAtom : Atom {
  static readonly Zenletia.Common.Nil InitToken = PgsLanguageServices.InitToken;

  #region IConstructors
  protected PgsAtom() {
  }

  protected PgsAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected PgsAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected PgsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected PgsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected PgsAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected PgsAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
