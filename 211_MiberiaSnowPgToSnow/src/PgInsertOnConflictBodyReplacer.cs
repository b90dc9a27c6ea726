/*
 * Matches the body of an INSERT for which the injected plan provider returns a plan, and hands
 * that body back unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgInsertOnConflictBodyReplacer
        : SingleReplaceAstDelegate<PgInsertIntoBody, PgInsertIntoBody, PgToSnowContext>
    {
        private readonly IPgInsertOnConflictPlanProvider planProvider;

        [ImportingConstructor]
        public PgInsertOnConflictBodyReplacer(IPgInsertOnConflictPlanProvider planProvider)
        {
            this.planProvider = planProvider;
        }

        protected override bool IsApplicable(PgInsertIntoBody node, PgToSnowContext context)
        {
            var insert = context.GetParents().FirstOfType<SqlInsertStatement>(context);
            // ReferenceEquals requires the node to be the nearest enclosing insert's own Body, not
            // another body nested deeper. The plan lookup runs only after both of these checks
            // pass.
            return insert is not null &&
                   ReferenceEquals(insert.Body, node) &&
                   planProvider.GetPlan(insert, context) != null;
        }

        /// <summary>
        /// Returns the same instance, so a match leaves the tree as it was.
        /// </summary>
        protected override PgInsertIntoBody NewNode(PgInsertIntoBody node, PgToSnowContext ctx) => node;
    }
}
