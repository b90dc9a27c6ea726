/*
 * Contract that produces an insert-on-conflict plan for an insert statement in the current
 * context.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

public interface IPgInsertOnConflictPlanProvider
{
    PgInsertOnConflictPlan GetPlan(SqlInsertStatement statement, PgToSnowContext context);
}
