using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  // This file contains custom code for TSqlTableOptionDataCompression.

  public partial class TSqlTableOptionDataCompression
  {
  }
}
