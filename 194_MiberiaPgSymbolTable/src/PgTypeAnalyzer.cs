/*
 * Provides a single shared type analyzer for PostgreSQL, built eagerly when the class is
 * initialised; the protected constructor still allows subclasses.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.SymbolTable
{
    public class PgTypeAnalyzer : SqlTypeAnalyzer
    {
        protected PgTypeAnalyzer()
        {
        }

        public static PgTypeAnalyzer Instance => instance;

        private static PgTypeAnalyzer instance = new PgTypeAnalyzer();
    }
}
