/*
 * Lowers linked-server input outside a procedure to the top-level execution script that the
 * factory builds, and hands procedures on to other rules.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Order 800: the top-level (outside any procedure) execution shapes,
/// built by the factory.
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationRule))]
public class TSqlLinkedServerTopLevelExecutionRule : TSqlLinkedServerMigrationRuleBase
{
    [ImportingConstructor]
    public TSqlLinkedServerTopLevelExecutionRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory) : base(sqlFactory)
    {
    }

    public override int Order => 800;

    public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
    {
        // Procedures are never handled here, and Continue leaves them to the other rules.
        if (context.IsProcedure)
        {
            return TSqlLinkedServerMigrationRuleResult.Continue;
        }

        // Every input that is not a procedure ends here with a terminal result, whatever the
        // factory builds from the source and the name mappings.
        return TSqlLinkedServerMigrationRuleResult.Terminal(
            SqlFactory.BuildTopLevelExecution(context.Source, context.Mappings));
    }
}
