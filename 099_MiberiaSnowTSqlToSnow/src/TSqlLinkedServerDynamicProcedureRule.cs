/*
 * A linked-server migration rule with Order 1000 that acts only when the context has a dynamic
 * procedure call. It ends processing with a dynamic call built from the source and mappings;
 * otherwise it returns Continue.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerDynamicProcedureRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerDynamicProcedureRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 1000; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            if (!context.HasDynamicProcedureCall)
            {
                return TSqlLinkedServerMigrationRuleResult.Continue;
            }

            // The mappings from the context are passed together with the source.
            return TSqlLinkedServerMigrationRuleResult.Terminal(SqlFactory.BuildDynamicProcedureCall(context.Source, context.Mappings));
        }
    }
}
