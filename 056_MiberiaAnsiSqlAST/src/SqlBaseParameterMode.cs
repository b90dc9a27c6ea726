/*
 * Abstract base for syntax-tree nodes that describe a parameter mode. It stores no children or
 * state of its own and passes every constructor straight to SqlCompound. Each subclass reports its
 * kind through the abstract Mode property.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


#pragma warning disable 162

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  ///  Definition of SqlBaseParameterMode : represents a single atom
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
  public abstract class SqlBaseParameterMode : SqlCompound, ISqlParameterMode
  {
    public const string NodeName = @"BaseParameterMode";

    #region vanilla constructors

    #endregion vanilla constructors

    #region constructors with locationInfo

    // special constructor to disambiguate from the LocationInfo one.
    protected SqlBaseParameterMode(int __filler)
      : base(0)
    {
    }

    /// <summary>
    /// Error-node form with an explicit flag. The single-argument location constructor below always
    /// passes true.
    /// </summary>
    protected SqlBaseParameterMode(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    protected SqlBaseParameterMode(Sequence<PlainAtom> text) : base(text)
    {
    }

    protected SqlBaseParameterMode(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected SqlBaseParameterMode(PlainAtom node)
      : base(node)
    {
    }

    #endregion constructors with locationInfo

    /// <summary>
    /// Each concrete subclass supplies the kind; this base holds no field for it.
    /// </summary>
    public abstract ParameterModeKind Mode { get; }


  }
}


#pragma warning restore 162
#pragma warning restore 219
