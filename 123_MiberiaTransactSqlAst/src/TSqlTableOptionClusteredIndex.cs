using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  // This file contains custom code for TSqlTableOptionClusteredIndex.

  public partial class TSqlTableOptionClusteredIndex
  {
  }
}
