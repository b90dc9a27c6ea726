using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;


#pragma warning disable 162

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  ///  Definition of SqlAtom : represents a single atom 
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
  public abstract class SqlAtom : Atom, ISqlAtom
  {
    /// <summary>
    /// Assigned in the static constructor so that SqlLanguageServices is initialized before any
    /// atom type is used.
    /// </summary>
    private static readonly Nil InitToken;

    static SqlAtom()
    {
      InitToken = SqlLanguageServices.InitToken;
    }

    protected SqlAtom()
      : base()
    {
    }

    protected SqlAtom(String text, ref EmitMetadata md)
      : base(text, ref md)
    {
    }

    // Here to not break copies of AST
    protected SqlAtom(string text, ref AtomMetadata md) 
      : base(text, ref md)
    {
    }


    protected SqlAtom(int kind, ref EmitMetadata md)
      : base(kind, ref md)
    {
    }

    // Here to not break copies of AST
    protected SqlAtom(int kind, ref AtomMetadata md)
      : base(kind, ref md)
    {
    }

    protected SqlAtom(String text, int kind, ref EmitMetadata md)
      : base(text, kind, ref md)
    {
    }

    // Here to not break copys of AST
    protected SqlAtom(String text, int kind, ref AtomMetadata md)
      : base(text, kind, ref md)
    {
    }
  }
}


#pragma warning restore 162
#pragma warning restore 219
