// Added: HvsAtom of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using Zenletia.Common.AST;

namespace Miberia.Hv.Script.Ast;

#region Handcoded nodes
/// <summary>
/// Base for leaf tokens; the constructors pass text, kind and metadata straight to Atom.
/// </summary>
public abstract class HvsAtom : Atom {
  static readonly Zenletia.Common.Nil InitToken = HvsLanguageServices.InitToken;

  #region IConstructors
  protected HvsAtom() {
  }

  protected HvsAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected HvsAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected HvsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected HvsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected HvsAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected HvsAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
