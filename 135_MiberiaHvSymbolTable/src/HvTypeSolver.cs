/*
 * Hive type solver over a given analyzer or, through the shared Instance, the Hive analyzer
 * singleton; both constructors pass null as the second base argument.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable
{
    public class HvTypeSolver : AnsiTypeSolver
    {
        public HvTypeSolver(SqlTypeAnalyzer typeAnalyzer) : base(typeAnalyzer, null)
        {
        }

        protected HvTypeSolver() : base(HvTypeAnalyzer.Instance, null)
        {
        }
        private static HvTypeSolver instance = new HvTypeSolver();
        public static HvTypeSolver Instance => instance;
    }
}
