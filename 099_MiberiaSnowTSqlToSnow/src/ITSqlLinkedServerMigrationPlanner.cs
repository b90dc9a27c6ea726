/*
 * Try-style step that builds a migration plan from a source name and reports success.
 */
namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlLinkedServerMigrationPlanner
{
    bool TryCreatePlan(string sourceName, out TSqlLinkedServerMigrationPlan plan);
}
