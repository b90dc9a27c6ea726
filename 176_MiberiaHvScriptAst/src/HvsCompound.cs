// Added: HvsCompound of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Hv.Script.Ast;

/// <summary>
/// Base of all compound nodes in this language; every constructor touches InitToken.
/// </summary>
public abstract class HvsCompound : Compound {
  public const string NodeName = "Compound";

  /// <summary>
  /// Reading this field forces HvsLanguageServices to initialise before any node exists; the
  /// discards in the constructors keep that access.
  /// </summary>
  static readonly Zenletia.Common.Nil InitToken = HvsLanguageServices.InitToken;

  #region Constructors
  [ExcludeFromCodeCoverage]
  protected HvsCompound(int __filler) : base(0) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected HvsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected HvsCompound(Sequence<PlainAtom> text) : base(text) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected HvsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    _ = InitToken;
  }
  [ExcludeFromCodeCoverage]
  protected HvsCompound(PlainAtom node) : base(node) {
    _ = InitToken;
  }
  #endregion

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => HvsLanguageServices.Instance;
}
