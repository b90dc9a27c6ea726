using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// This interface provides methods to determine if a     
  /// AST node is referencable by name. (An AST Node reprresenting a column, 
  /// a param or a variable declaration can be referencable) 
  /// </summary>
  public interface IReferencingElement : INamedElement
  {        
    ElementKind GetElementKind();
    /// <summary>
    /// Defaults to false, so every referencing element takes part in lineage unless it overrides
    /// this.
    /// </summary>
    bool ExcludeFromLineage => false;    
  }

}
