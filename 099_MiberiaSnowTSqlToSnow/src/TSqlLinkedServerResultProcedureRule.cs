using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Order 900: a query with a complete ordered result lowers to a procedure
/// that returns the result (SqlFactory.BuildResultProcedure).
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationRule))]
public class TSqlLinkedServerResultProcedureRule : TSqlLinkedServerMigrationRuleBase
{
    [ImportingConstructor]
    public TSqlLinkedServerResultProcedureRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory) : base(sqlFactory)
    {
    }

    /// <summary>
    /// 900 is the highest order shown, so it is reached only when no earlier rule ended with
    /// Terminal.
    /// </summary>
    public override int Order => 900;

    public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
    {
        // Without a complete ordered result this rule defers; only later rules, if any, can still
        // claim the context.
        if (!context.HasCompleteOrderedResult)
        {
            return TSqlLinkedServerMigrationRuleResult.Continue;
        }

        return TSqlLinkedServerMigrationRuleResult.Terminal(
            SqlFactory.BuildResultProcedure(context.Source, context.Mappings));
    }
}
