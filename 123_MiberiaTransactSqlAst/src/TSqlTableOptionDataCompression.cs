using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Class;
using Miberia.AnsiSql.AST.Exp;
using Miberia.AnsiSql.AST.Misc;
using Miberia.AnsiSql.AST.Stmt;

namespace Miberia.Transact.Sql.Ast
{
  // This file contains custom code for TSqlTableOptionDataCompression.

  public partial class TSqlTableOptionDataCompression
  {
  }
}
