using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Order 400: the top-level counterpart of the runtime-identifier procedure
/// rule. The factory itself decides whether the shape supports this; a null
/// result just defers to the later rules.
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationRule))]
public class TSqlLinkedServerTopLevelRuntimeIdentifierRule : TSqlLinkedServerMigrationRuleBase
{
    [ImportingConstructor]
    public TSqlLinkedServerTopLevelRuntimeIdentifierRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory) : base(sqlFactory)
    {
    }

    public override int Order => 400;

    public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
    {
        // This is called for every context, with no flag checked first, so the factory must return
        // null for shapes it does not handle.
        var script = SqlFactory.BuildTopLevelRuntimeIdentifierDrop(context.Source, context.Context);
        // A null script means the shape is unsupported and must defer; returning Terminal(null)
        // would stop the later rules.
        if (script is null)
        {
            return TSqlLinkedServerMigrationRuleResult.Continue;
        }

        return TSqlLinkedServerMigrationRuleResult.Terminal(script);
    }
}
