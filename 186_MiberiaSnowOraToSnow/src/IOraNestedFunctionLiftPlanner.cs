/*
 * Declares a try-style lift planner for a function, given a preprocess context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraNestedFunctionLiftPlanner
    {
        bool TryPlanLift(SqlCreateFunction node, OraPreprocessContext ctx);
    }
}
