/*
 * Preprocessing context for Databricks that uses the Databricks type solver and binds names
 * through the single DbxBindingManager instance, so preprocessing never treats a function call as
 * a UDF.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Databricks.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.SparkToSnow;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.DbxToSnow
{
    public class DbxToSnowPreProcessContext : SparkToSnowPreProcessContext
    {
        public override AnsiTypeSolver TypeSolver { get; set; } = DbxTypeSolver.Instance;

        public DbxToSnowPreProcessContext()
            : base(DbxBindingManager.Instance)
        {
        }
    }
}
