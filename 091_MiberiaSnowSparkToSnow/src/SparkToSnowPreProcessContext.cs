/*
 * Pre-process context that pairs the Spark type solver with the Spark binding manager singleton.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow;
using Miberia.Spark.SymbolTable;

namespace Miberia.Snow.SparkToSnow;

public class SparkToSnowPreProcessContext : HvToSnowPreProcessContext
{
    public override AnsiTypeSolver TypeSolver { get; set; } = SparkTypeSolver.Instance;

    /// <summary>
    /// Lets subclasses supply a different binding manager.
    /// </summary>
    protected SparkToSnowPreProcessContext(BindingManager bindingManager) : base(bindingManager)
    {
    }

    /// <summary>
    /// The public form always uses the shared SparkBindingManager instance.
    /// </summary>
    public SparkToSnowPreProcessContext() : base(SparkBindingManager.Instance)
    {
    }
}
