/*
 * Abstract base for Sybase atoms. It forwards each constructor unchanged to SqlAtom and adds the
 * ISyAtom interface.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
  public abstract class SyAtom : SqlAtom, ISyAtom
  {
    #region Constructors
    protected SyAtom()
      : base() { }

    protected SyAtom(Int32 kind, ref EmitMetadata md)
      : base(kind, ref md) { }

    protected SyAtom(String text, Int32 kind, ref EmitMetadata md)
      : base(text, kind, ref md) { }

    protected SyAtom(String text, Int32 kind, ref AtomMetadata md)
      : base(text, kind, ref md) { }
    #endregion

    /// <summary>
    /// Reading this field during static initialisation makes SyLanguageServices initialise before
    /// SyAtom's statics complete.
    /// </summary>
    private static readonly Nil InitToken = SyLanguageServices.InitToken;
  }
}
