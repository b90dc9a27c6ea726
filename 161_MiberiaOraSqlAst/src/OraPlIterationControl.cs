/*
 * Provides the common abstract base that PL/SQL iteration control nodes derive from. It holds no
 * children of its own and only passes each construction form, whether normal, located, error or
 * from raw text, through to OraCompound.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Base class of the PL/SQL iteration controls, such as <pl_iteration_of_control>.
  /// </summary>
  public abstract class OraPlIterationControl : OraCompound
  {
    public const string NodeName = "PlIterationControl";

    #region Node constructor

    /// <summary>
    /// The integer argument only picks the plain non-error base constructor; subclasses pass 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlIterationControl(Int32 __filler)
      : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlIterationControl(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    
    #endregion
    
    #region General constructors

    [ExcludeFromCodeCoverage]
    protected OraPlIterationControl(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Always builds an error node for the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlIterationControl(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlIterationControl(PlainAtom node)
      : base(node)
    {
    }

    #endregion
  }
}
