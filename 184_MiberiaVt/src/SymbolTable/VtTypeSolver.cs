/*
 * Supplies one shared Vertica type solver, built once over the shared Vertica type analyzer.
 */
using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Vt.SymbolTable;


using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Determines the type of an expression in Vertica
    /// </summary>
    public class VtTypeSolver : AnsiTypeSolver
    {
        /// <summary>
        /// Passes the analyzer singleton to the base, so the solver and VtSymbolTable work with the
        /// same analyzer object.
        /// </summary>
        private VtTypeSolver()
            : base(VtTypeAnalyzer.Instance)
        {

        }

        /// <summary>
        /// Singleton
        /// </summary>
        public static VtTypeSolver Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Building this reads VtTypeAnalyzer.Instance, which first runs that class's static
        /// initializer.
        /// </summary>
        private static VtTypeSolver instance = new VtTypeSolver();
    }
}
