/*
 * Supplies one shared Vertica type analyzer, created once by a private constructor and returned by
 * a static property; VtTypeSolver, VtSymbolTable and VtSymbolLoaderContext all use this same
 * instance.
 */
using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Vt.SymbolTable;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Analyzes Vertica types
    /// </summary>
    public class VtTypeAnalyzer : SqlTypeAnalyzer
    {
        /// <summary>
        /// Private, so code outside this class cannot make a second analyzer.
        /// </summary>
        private VtTypeAnalyzer()
            : base()
        {

        }

        /// <summary>
        /// Singleton for type analyzer
        /// </summary>
        public static VtTypeAnalyzer Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Set by the static initializer before Instance is first read, so Instance does not return
        /// null.
        /// </summary>
        private static VtTypeAnalyzer instance = new VtTypeAnalyzer();
    }
}
