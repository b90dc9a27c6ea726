using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// This interface provides methods to determine if a     
  /// AST node is referencable by name. (An AST Node representing a column, 
  /// a param or a variable declaration can be referencable) 
  /// </summary>
  public interface IReferencedElement : INamedElement
  {
    /// <summary>
    /// Defaults to false; when overridden to true, GetSkippedChildrenOnLineage lists the children
    /// to leave out.
    /// </summary>
    bool SkipChildrenOnLineage => false;
    IEnumerable<ICompound> GetSkippedChildrenOnLineage()
    {
      // An empty default means no children are skipped.
      yield break;
    }
  }
}
