// Added: AnsisAtom of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsAtom of 103_MiberiaCalScriptAst.
using Zenletia.Common.AST;

namespace Miberia.Ansi.Script.Ast;

#region Handcoded nodes
/// <summary>
/// Base for leaf tokens; the constructors pass text, kind and metadata straight to Atom.
/// </summary>
public abstract class AnsisAtom : Atom {
  static readonly Zenletia.Common.Nil InitToken = AnsisLanguageServices.InitToken;

  #region IConstructors
  protected AnsisAtom() {
  }

  protected AnsisAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected AnsisAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected AnsisAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected AnsisAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected AnsisAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected AnsisAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
