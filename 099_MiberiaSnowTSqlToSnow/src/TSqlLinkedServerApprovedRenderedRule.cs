/*
 * A linked-server migration rule with Order 1100 that has no precondition. It always ends rule
 * processing by rewriting the already rendered SQL with the context's mappings and adding runtime
 * bindings for the source.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlLinkedServerMigrationRule))]
    public class TSqlLinkedServerApprovedRenderedRule : TSqlLinkedServerMigrationRuleBase
    {
        [ImportingConstructor]
        public TSqlLinkedServerApprovedRenderedRule(ITSqlLinkedServerMigrationSqlFactory sqlFactory)
            : base(sqlFactory)
        {
        }

        public override int Order { get { return 1100; } }

        public override TSqlLinkedServerMigrationRuleResult Apply(TSqlLinkedServerMigrationContext context)
        {
            // The rewrite runs first, and its result is the input to AddRuntimeBindings.
            var rewritten = SqlFactory.RewriteApprovedRendered(context.Rendered, context.Mappings);
            return TSqlLinkedServerMigrationRuleResult.Terminal(SqlFactory.AddRuntimeBindings(context.Source, rewritten));
        }
    }
}
