using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// This interface provides methods to determine if a     
  /// AST node is referencable by name. (An AST Node representing a column, 
  /// a param or a variable declaration can be referencable) 
  /// </summary>
  public interface IPartiallyReferencedElement : INamedElement
  {
    //It could be used on a partial reference  
    IName GetPartialName();

    /// <summary>
    /// Defaults to true, so implementers opt out of partial-name matching by overriding it.
    /// </summary>
    bool AllowUsePartialName => true;        
    
  }
}
