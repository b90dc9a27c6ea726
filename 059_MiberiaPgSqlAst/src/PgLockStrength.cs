/*
 * Serves as the abstract base for the lock-strength nodes and fixes their language services to
 * PgLanguageServices.Instance. Every constructor reads the static InitToken, so the static
 * constructor, which reads PgLanguageServices.InitToken, has run before any derived node is built.
 */
namespace Miberia.Pg.Sql.Ast;

#pragma warning disable 660, 661

using global::System;
using global::System.Collections;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Linq;

using global::Zenletia.Common;
using global::Zenletia.Common.AST;
using global::Zenletia.Common.Tools;

using global::Miberia.AnsiSql.AST;

public abstract class PgLockStrength : SqlLockStrengthBase
{
  #region Constructors

  [ExcludeFromCodeCoverage]
  protected PgLockStrength(int __filler)
      : base(0)
  {
    // Discards the value. The read exists so that building a node causes the static field to be
    // initialized.
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockStrength(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockStrength(Sequence<PlainAtom> text)
      : base(text)
  {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockStrength(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
  {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockStrength(PlainAtom node)
      : base(node)
  {
    _ = InitToken;
  }

  #endregion Constructors

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => PgLanguageServices.Instance;

  /// <summary>
  /// Derived classes declare their own NodeName with new, which hides this one.
  /// </summary>
  public const string NodeName = "LockStrength";
  private static readonly Nil InitToken;

  static PgLockStrength()
  {
    InitToken = PgLanguageServices.InitToken;
  }
}
