/*
 * Declares a try-style hoist planner for a nested procedure definition, given a preprocess
 * context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraNestedProcedureHoistPlanner
    {
        bool TryPlanHoist(ISqlNestedProcedureDefinition node, OraPreprocessContext ctx);
    }
}
