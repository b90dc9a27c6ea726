/*
 * Base for the script's compound (non-leaf) nodes. Every constructor forwards to Compound and then
 * reads InitToken. Services reports CalsLanguageServices.Instance as the language for all derived
 * nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Cal.Script.Ast;

public abstract class CalsCompound : Compound, ICalsCompound {
  public const string NodeName = "Compound";

  static readonly Zenletia.Common.Nil InitToken = CalsLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected CalsCompound(int __filler) : base(0) {
    // Reading the static field forces this type's static initializer to run, and with it the read
    // of CalsLanguageServices.InitToken, before any compound node finishes construction.
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected CalsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected CalsCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected CalsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected CalsCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  /// <summary>
  /// Derived nodes inherit this, so every compound resolves to the same services singleton.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => CalsLanguageServices.Instance;
}
