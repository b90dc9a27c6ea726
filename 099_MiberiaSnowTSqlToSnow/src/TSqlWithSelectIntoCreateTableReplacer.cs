/*
 * Handles WITH whose body is a SELECT INTO, or a set operation whose left side is one, that
 * TSqlSelectIntoTransformer accepts. WithSelectIntoTransformation must not claim the body.
 * ReplaceTopLevel acts only once the body is a CREATE TABLE filled from an AS subquery. It moves
 * the WITH into that subquery, giving CREATE TABLE ... AS (WITH ... SELECT), and tags the result
 * as requiring post changes.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithSelectIntoCreateTableReplacer : TSqlTopLevelQueryReplaceAstDelegate<SqlWithCte, ISqlStatement>
    {
        /// <summary>
        /// Highest, not the Highest - 90 used by the other WITH handlers in this folder.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            // Any CTE element that is not a SqlCommonTableExpression rejects the whole statement.
            if (node.CTEs.All(element => element is SqlCommonTableExpression) && GetSelectInto(node.Statement) is SqlSelect select && TSqlSelectIntoTransformer.Instance.IsApplicable(select))
            {
                return !WithSelectIntoTransformation.IsAppplicable(node.Statement);
            }
            return false;
        }

        protected override bool ReplaceTopLevel(SqlWithCte node, TSqlToSnowContext ctx, [NotNullWhen(true)] out ISqlStatement? result)
        {
            if (node.Statement is SqlCreateTable create
                && create.TableContentsSource.Value is SqlAsSubqueryClause asSelect)
            {
                SqlWithCte cteStatement = node.Copy(null, null, null, asSelect.TableSubquery.QueryExpression, trackerTokenSource: ctx)!;
                // Comments cut from the rebuilt CTE are attached to the CREATE TABLE result below,
                // so they stay at the statement's top.
                var cutComments = CommentUtils.CutNodeComments(ref cteStatement, EmbeddedCommentsBehavior.AttachNode);

                SqlSubQuery subQueryWith = asSelect.TableSubquery.Copy(queryExpression: cteStatement, trackerTokenSource: ctx)!;
                result = create.Copy(
                    tableContentsSource: asSelect.Copy(tableSubquery: subQueryWith, trackerTokenSource: ctx)!,
                    trackerTokenSource: ctx)?.AddOriginalComments(cutComments, ctx);

                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.REQUIRES_POST_CHANGES);
                return true;
            }

            // With no CREATE TABLE AS body, the node is returned as is and false reports that no
            // replacement happened.
            result = node;
            return false;
        }

        /// <summary>
        /// For a set operation only the left operand is checked; any other statement kind gives
        /// null.
        /// </summary>
        private static SqlSelect? GetSelectInto(ISqlStatement statement)
        {
            return statement switch
            {
                SqlSelect select => select,
                SqlSetOperation { Left: SqlSelect select } => select,
                _ => null
            };
        }
    }
}
