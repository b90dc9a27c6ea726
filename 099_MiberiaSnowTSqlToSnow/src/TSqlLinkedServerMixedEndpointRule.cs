using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Order 100: the rendered-marker substitution for a batch/procedure that
/// spans several distinct remote endpoints. Stands down unless there really
/// are multiple remote executions and the endpoint was approved.
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationRule))]
public class TSqlLinkedServerMixedEndpointRule : TSqlLinkedServerMigrationRuleBase
{
    [ImportingConstructor]
    public TSqlLinkedServerMixedEndpointRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory) : base(sqlFactory)
    {
    }

    /// <summary>
    /// 100 is the lowest order shown here, so this rule is tried before every other rule in these
    /// files.
    /// </summary>
    public override int Order => 100;

    public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
    {
        // Both conditions are needed: a single remote execution, or an endpoint that was not
        // approved, falls through to the higher-order rules.
        if (!context.HasMultipleRemoteExecutions || !context.EndpointApproved)
        {
            return TSqlLinkedServerMigrationRuleResult.Continue;
        }

        // Terminal ends rule evaluation, so no rule with a higher Order sees this context.
        return TSqlLinkedServerMigrationRuleResult.Terminal(
            SqlFactory.RewriteMixedEndpointRendered(context.Rendered, context.Mappings));
    }
}
