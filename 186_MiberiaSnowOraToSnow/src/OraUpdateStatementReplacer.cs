/*
 * Moves a partition restriction recorded as a decoration on the original Oracle UPDATE into the
 * WHERE clause of the Snowflake UPDATE. ReplaceTopLevel fetches the predicate from the context's
 * original node and requires a single Oracle named target. It rebuilds that target through Copy
 * and has MergeWhere fold the predicate into the WHERE options. It then tags the result with an
 * issue decoration noting the move.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites update statement with partition rowtext restriction top-level predicate into a snow update statement.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUpdateStatementReplacer : OraTopLevelQueryReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement>
    {
        /// <see cref="ITopLevelQueryReplacerCallback{SqlQueryStatement, SqlQueryStatement}.ReplaceTopLevel"/>
        protected override bool ReplaceTopLevel(SqlUpdateStatement node, OraToSnowContext ctx, out SqlUpdateStatement result)
        {
            // Presetting result means every false return leaves the statement unchanged.
            result = node;

            // The decoration is looked up on the context's original node; if that node is not an
            // update statement, there is no predicate and nothing is rewritten.
            var predicate = ctx.OriginalNode is SqlUpdateStatement updateStatement
                ? Decorations.GetDecorationRecoverablePartitionPredicate(updateStatement, ctx.ItemInstance)
                : null;

            if (predicate is null)
            {
                return false;
            }

            // Statements with several targets, or a target of another kind, are left untouched.
            if (node.TargetTable.Count != 1 || node.TargetTable.First is not OraUpdateTargetName targetName)
            {
                return false;
            }

            var target = targetName.Copy(null, Option.Empty, null, ctx);
            var updateOptions = MergeWhere(node.UpdateOptions, predicate);

            result = node.Copy(targetTable: Sequence.Create<ISqlUpdateTarget>(target), updateOptions: Sequence.Create<SqlUpdateOption>(updateOptions), trackerTokenSource: ctx);

            // Marks the rewritten statement so the move of the partition predicate into WHERE is
            // reported.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UpdateStatementPartitionPredicateMovedToWhereClause);

            return true;
        }

        /// <summary>
        /// Merges any recoverable partition predicate node into the existing top level update where clause. 
        /// </summary>
        private static List<SqlUpdateOption> MergeWhere(
            Sequence<SqlUpdateOption> updateOptions,
            SqlExpr predicate)
        {
            var sql = SqlEmit.Instance;
            var rebuilt = new List<SqlUpdateOption>();
            var mergedPredicate = false;

            foreach (var option in updateOptions)
            {
                if (option is SqlUpdateWhereOption whereOption)
                {
                    var existingWhere = WhereClauseMerger.MergeCondition(whereOption.WhereClause, predicate);
                    rebuilt.Add(sql.UpdateWhereOption(sql.WhereClause(existingWhere)));
                    mergedPredicate = true;
                }
                else
                {
                    rebuilt.Add(option);
                }
            }

            if (!mergedPredicate)
            {
                rebuilt.Add(sql.UpdateWhereOption(sql.WhereClause(predicate)));
            }

            return rebuilt;
        }
    }
}
