/*
 * Adds the return clause field to the partial function heading node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  public partial class OraPlFunctionHeading
  {
    public readonly SqlReturnsClause ReturnClause;
  }
}
