using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Small linked-server rule base used by concrete rules. Creator: rule files; Consumer: TSqlLinkedServerMigrationPlanner.
/// </summary>
public abstract class TSqlLinkedServerMigrationRuleBase : ITSqlLinkedServerMigrationRule
{
    /// <summary>
    /// Stores the SQL factory for derived rules.
    /// </summary>
    protected TSqlLinkedServerMigrationRuleBase(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
    {
        // Held for derived rules, which build SQL through the same factory instance the planner
        // uses for its context.
        SqlFactory = sqlFactory;
    }

    /// <summary>
    /// Shared SQL factory for derived rules.
    /// </summary>
    protected ITSqlLinkedServerMigrationSqlFactory SqlFactory { get; }

    /// <inheritdoc />
    public abstract int Order { get; }

    /// <inheritdoc />
    public abstract TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context);
}
