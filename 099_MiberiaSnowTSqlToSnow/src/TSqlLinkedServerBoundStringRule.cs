/*
 * A linked-server migration rule with Order 300 that acts only when the context reports a
 * supplementary-character boundary. It then ends processing with a bound-string procedure for the
 * source. Otherwise it returns Continue.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerBoundStringRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerBoundStringRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 300; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            // Without a supplementary-character boundary the rule makes no change.
            if (!context.HasSupplementaryCharacterBoundary)
            {
                return TSqlLinkedServerMigrationRuleResult.Continue;
            }

            // Uses the local variant of the bound-string procedure (no remote-connection marker).
            return TSqlLinkedServerMigrationRuleResult.Terminal(SqlFactory.BuildBoundStringProcedure(context.Source, includeMarker: false));
        }
    }
}
