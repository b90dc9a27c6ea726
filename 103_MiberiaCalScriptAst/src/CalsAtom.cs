/*
 * Abstract base for the script's leaf atom nodes, built on the shared Atom type and marked as
 * ICalsAtom. Each constructor passes text, a kind number, or both to Atom, together with emit-time
 * or atom-level metadata.
 */
using Zenletia.Common.AST;

namespace Miberia.Cal.Script.Ast;

#region Handcoded nodes
public abstract class CalsAtom : Atom, ICalsAtom {
  /// <summary>
  /// Holds CalsLanguageServices.InitToken in a static field, so the language services value is
  /// referenced from this type's static initializer.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = CalsLanguageServices.InitToken;

  #region IConstructors
  protected CalsAtom() {
  }

  protected CalsAtom(string? text, ref EmitMetadata md) : base(text, ref md) {
  }

  protected CalsAtom(string? text, ref AtomMetadata md) : base(text, ref md) {
  }

  protected CalsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) {
  }

  protected CalsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) {
  }

  protected CalsAtom(string? text, int kind, ref EmitMetadata md) : base(text, kind, ref md) {
  }

  protected CalsAtom(string? text, int kind, ref AtomMetadata md) : base(text, kind, ref md) {
  }
  #endregion
}
#endregion
