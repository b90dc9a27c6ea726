/*
 * One migration step: an integer Order, plus Apply, which maps a context to a result.
 */
namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlLinkedServerMigrationRule
{
    int Order { get; }

    TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context);
}
