using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    /// <remarks>
    /// Standalone (non-Dynamic SQL) MERGE WITH REMOVE DUPLICATES statements: this replacer converts
    /// a top-level MERGE … REMOVE DUPLICATES into an equivalent DELETE.
    /// </remarks>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSMergeWithRemoveDuplicatesReplacer : RSTopLevelQueryReplaceAstDelegate<SqlMergeStatement, SqlDeleteStatement>
    {
        /// <summary>
        /// High priority lets the remove-duplicates MERGE become a DELETE before lower-priority
        /// replacers, such as the generic MERGE flagger, see it as a MERGE.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlMergeStatement node, RSToSnowContext context)
        {
            // Limited to standalone statements; RSMergeRemoveDuplicatesInDynamicSqlReplacer only
            // flags the dynamic SQL form.
            return MergeRemoveDuplicatesTransformationHelper.IsRemoveDuplicatesMerge(node) &&
                !RSDynamicSql.IsDynamicSql(context);
        }

        protected override SqlDeleteStatement NewNode(SqlMergeStatement node, RSToSnowContext ctx)
        {
            // The alias (if any) becomes a table alias on the DELETE target so that
            // references to it in the WHERE clause still resolve.
            Sequence<ISqlTableFactorOption> targetAliases = Sequence<ISqlTableFactorOption>.Empty;
            // Without an alias the option list stays empty and the target is referenced by its
            // table name.
            if (node.AsCorrelationName.HasValue)
            {
                targetAliases = Sequence.Create<ISqlTableFactorOption>(node.AsCorrelationName.Value);
            }

            // DELETE FROM target USING items WHERE the merge's search condition: the MERGE's match
            // condition selects the target rows to delete.
            var deleteStatement = PgEmit.Instance.Delete(
                Sql.FromClause(
                    true,
                    Sequence.Create<SqlFromElement, SqlComma>(
                        Sql.TableOrQueryFactor(node.GetTargetTable(), targetAliases))),

                Sql.Using(
                    false,
                    MergeRemoveDuplicatesTransformationHelper.GetDeleteUsingItems(node),
                    false),

                Sql.WhereClause(node.SearchCondition));

            // The DELETE is still flagged, so the conversion is marked for review in the output.
            this.EwiProcessor.AddEwiDecoration(deleteStatement, ctx, IssueName.RsMergeNotSupportedEwi);
            return deleteStatement;
        }
    }
}
