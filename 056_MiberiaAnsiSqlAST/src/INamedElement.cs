using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Middle level approach for named elements. Can be instanced by nodes that have a name as
  /// Database Names and Table Names.  
  /// </summary>
  public interface INamedElement : ICompound
  {
    /// <summary>
    /// Returns the element name.
    /// </summary>
    IName GetName() => default;
  }
}
