using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraConstraintClauses : SqlAlterTableAction { }
}
