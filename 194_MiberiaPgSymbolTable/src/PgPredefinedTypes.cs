/*
 * Holds a shared symbol type for PostgreSQL TEXT, whose name is taken from the enum member's name.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.SymbolTable
{
    public static class PgPredefinedTypes
    {
        public static readonly SqlSymbolType Text = new SqlSymbolType((SqlType)PgType.Text, PgType.Text.ToString(), null);
    }
}
