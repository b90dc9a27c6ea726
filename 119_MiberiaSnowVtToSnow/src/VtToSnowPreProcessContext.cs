/*
 * Pre-processing context for Vertica that uses the shared Vertica type solver and
 * VtBindingManager.Instance, passing null as the base's first argument.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Vt.SymbolTable;

namespace Miberia.Snow.VtToSnow
{
    public class VtToSnowPreProcessContext : PreProcessContext
    {
        public override AnsiTypeSolver TypeSolver { get; set; } = VtTypeSolver.Instance;
        public VtToSnowPreProcessContext() : base(null, VtBindingManager.Instance)
        {
        }
    }
}
