using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    // Rewrites a PostgreSQL `INSERT … ON CONFLICT … DO UPDATE SET …` statement
    // into the equivalent Snowflake `MERGE` statement when a conversion plan is
    // available for it and its shape can be rebuilt.
    //
    // When no MERGE can be built, the statement keeps its original body and the
    // body is decorated with a diagnostic naming the ON CONFLICT clause.
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgInsertOnConflictToMergeReplacer : PgTopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlDataManipulationLanguage>
    {
        const string OnConflictClauseName = "ON CONFLICT CLAUSE";

        readonly IPgInsertOnConflictPlanProvider planProvider;

        [ImportingConstructor]
        public PgInsertOnConflictToMergeReplacer(IPgInsertOnConflictPlanProvider planProvider)
        {
            this.planProvider = planProvider;
        }

        /// <summary>
        /// The plan is looked up on the node as it is now, while ReplaceTopLevel looks it up on the
        /// original node.
        /// </summary>
        protected override bool IsApplicable(SqlInsertStatement node, PgToSnowContext context)
            => planProvider.GetPlan(node, context) != null;

        protected override bool ReplaceTopLevel(SqlInsertStatement node, PgToSnowContext ctx, out SqlDataManipulationLanguage result)
        {
            // The plan comes from the original node and the shape from the current, possibly
            // already rewritten node; all four must succeed for a MERGE.
            if (ctx.OriginalNode is SqlInsertStatement original &&
                planProvider.GetPlan(original, ctx) is { } plan &&
                PgInsertOnConflictShape.Read(node) is { } shape &&
                PgInsertOnConflictMergeBuilder.Build(shape, plan) is { } merge)
            {
                result = merge;
                return true;
            }

            // No MERGE could be built: keep the statement and flag the clause.
            EwiProcessor.AddEwiDecoration(node.Body, ctx, IssueName.SchemaMapping, CommentPos.Left, OnConflictClauseName);
            result = node;
            return true;
        }
    }
}
