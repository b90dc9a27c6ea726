/*
 * A linked-server migration rule with Order 700 that acts only when the context has a direct
 * procedure call. It ends processing with a direct call built from the source and mappings;
 * otherwise it returns Continue.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerDirectProcedureRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerDirectProcedureRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 700; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            if (!context.HasDirectProcedureCall)
            {
                return TSqlLinkedServerMigrationRuleResult.Continue;
            }

            // The mappings from the context are passed together with the source.
            return TSqlLinkedServerMigrationRuleResult.Terminal(SqlFactory.BuildDirectProcedureCall(context.Source, context.Mappings));
        }
    }
}
