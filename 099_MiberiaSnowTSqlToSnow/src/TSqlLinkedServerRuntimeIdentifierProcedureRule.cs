using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Order 500: input with a runtime identifier lowers to a procedure built by
/// the factory; the factory decides how the shape is handled.
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationRule))]
public class TSqlLinkedServerRuntimeIdentifierProcedureRule : TSqlLinkedServerMigrationRuleBase
{
    [ImportingConstructor]
    public TSqlLinkedServerRuntimeIdentifierProcedureRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory) : base(sqlFactory)
    {
    }

    public override int Order => 500;

    public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
    {
        // Only the flag is checked here; a top-level runtime identifier may already have been
        // claimed by the order-400 rule.
        if (!context.HasRuntimeIdentifier)
        {
            return TSqlLinkedServerMigrationRuleResult.Continue;
        }

        // This receives context.Context rather than the mappings, unlike the result and top-level
        // execution rules.
        return TSqlLinkedServerMigrationRuleResult.Terminal(
            SqlFactory.BuildRuntimeIdentifierProcedure(context.Source, context.Context));
    }
}
