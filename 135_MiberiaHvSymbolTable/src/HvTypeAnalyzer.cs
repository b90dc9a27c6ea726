/*
 * Hive type analyzer with no overrides of its own, shared through an eagerly created Instance.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable
{
    public class HvTypeAnalyzer : SqlTypeAnalyzer
    {
        protected HvTypeAnalyzer() : base()
        {
        }

        private static HvTypeAnalyzer instance = new HvTypeAnalyzer();
        public static HvTypeAnalyzer Instance => instance;

    }
}
