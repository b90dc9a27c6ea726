/*
 * Translation context for Spark to Snowflake that keeps the Hv context behaviour but solves types
 * with the Spark type solver.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.HvToSnow;
using Miberia.Spark.SymbolTable;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Snow.SparkToSnow;

public class SparkToSnowContext : HvToSnowContext
{
   /// <summary>
   /// The initializer replaces the Hv solver for each new context unless a caller sets another one.
   /// </summary>
   public override AnsiTypeSolver TypeSolver { get; set; } = SparkTypeSolver.Instance;



    public SparkToSnowContext(IEwiProcessor ewiProcessor, 
        ILocationService locationService, ExceptionHandler exceptionHandler)
        : base(ewiProcessor, locationService, exceptionHandler)
    {
        // Each context starts with its own new assessment state.
        AssessmentState = new AssessmentState();
    }
}
