/*
 * Abstract base shared by the constraint state items OraInitially and OraNotDeferrable, so that an
 * OraConstraintState can hold both kinds in one sequence. Its constructors only forward to
 * OraCompound, offering the plain, located, error and raw-text forms that subclasses chain to.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  
  public abstract partial class OraConstraintStateItem : OraCompound
  {
    #region Constructors
    
    /// <summary>
    /// The int only selects this plain overload; the base always receives 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraConstraintStateItem( int __filler )
      : base( 0 )
    {
    
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintStateItem( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintStateItem( Sequence<PlainAtom> text ) : base( text ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintStateItem( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintStateItem( PlainAtom node ) : base( node ) { }
    
    #endregion
    
    #region Rawtree interface
    
    public const string NodeName = "ConstraintStateItem";

    #endregion
  }
}
