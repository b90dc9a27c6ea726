// Added: NzsAtom of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsAtom of 048_MiberiaPgScriptAst.
using Zenletia.Common.AST;

namespace Miberia.Netezza.Script.Ast;

#region Handcoded nodes
/// <summary>
/// Base for leaf tokens; the constructors pass text, kind and metadata straight to Atom.
/// </summary>
public abstract class NzsAtom : Atom {
  static readonly Zenletia.Common.Nil InitToken = NzsLanguageServices.InitToken;

  #region IConstructors
  protected NzsAtom() {
  }

  protected NzsAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected NzsAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected NzsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected NzsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected NzsAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected NzsAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
