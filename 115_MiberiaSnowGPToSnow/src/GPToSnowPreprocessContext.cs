/*
 * Preprocessing context for Greenplum. It passes null and the Greenplum binding manager singleton
 * to the Pg base and defaults the type solver to the Greenplum one.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.GP.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.GPToSnow
{
    public class GPToSnowPreProcessContext : PgToSnowPreProcessContext
    {
        public GPToSnowPreProcessContext() : base(null, GPBindingManager.Instance)
        {
        }

        public override AnsiTypeSolver TypeSolver { get; set; } = GPTypeSolver.Instance;
    }
}
