/*
 * A linked-server migration rule with Order 200 that acts only when the context is Denied. It ends
 * processing with a deferred procedure built from the source; otherwise it returns Continue.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerDeniedExecutionRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerDeniedExecutionRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 200; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            if (!context.Denied)
            {
                return TSqlLinkedServerMigrationRuleResult.Continue;
            }

            // No mappings are passed; the deferred procedure is built from the source alone.
            return TSqlLinkedServerMigrationRuleResult.Terminal(SqlFactory.BuildDeferredProcedure(context.Source));
        }
    }
}
