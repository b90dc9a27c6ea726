/*
 * A linked-server migration rule with Order 600 that acts only when the context has runtime data.
 * It ends processing with an interpolated-value procedure built from the source and mappings;
 * otherwise it returns Continue.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerInterpolatedValueRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerInterpolatedValueRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 600; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            if (!context.HasRuntimeData)
            {
                return TSqlLinkedServerMigrationRuleResult.Continue;
            }

            // The mappings from the context are passed together with the source.
            return TSqlLinkedServerMigrationRuleResult.Terminal(
                SqlFactory.BuildInterpolatedValueProcedure(context.Source, context.Mappings));
        }
    }
}
