/*
 * Rewrites a top-level set operation that has a row-count limit into one whose ORDER BY ends in
 * FETCH FIRST n ROW ONLY. `ReplaceTopLevel` reads the limit from the original node when the
 * context has one, then hands the current node to `TransformRowcountToFetch`. That method builds
 * the fetch clause or, when it cannot, leaves the node as it is and adds an issue decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetOperationReplacer : TSqlTopLevelQueryReplaceAstDelegate<SqlSetOperation, SqlSetOperation>
    {
        /// <summary>
        /// Handed to `TryBuildLimitExpression` when the row-count limit is turned into a fetch
        /// quantity.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

        [ImportingConstructor]
        public TSqlSetOperationReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        protected override bool ReplaceTopLevel(SqlSetOperation node, TSqlToSnowContext ctx, out SqlSetOperation result)
        {
            result = node;

            // The limit is read from the original set operation when the context provides one,
            // while any rewrite is applied to the current node.
            var semanticSource = node;
            if (ctx.OriginalNode is SqlSetOperation originalSetOperation)
            {
                semanticSource = originalSetOperation;
            }

            var rowcountLimit = semanticSource.GetRowcountLimit(ctx.ItemInstance);
            if (rowcountLimit is not null)
            {
                result = TransformRowcountToFetch(node, rowcountLimit, ctx);
            }

            // Returns true whether or not a rewrite happened. When there is no limit, `result`
            // stays the unchanged node.
            return true;
        }

        private SqlSetOperation TransformRowcountToFetch(SqlSetOperation node, SqlExpr limit, TSqlToSnowContext ctx)
        {
            // The fetch clause is added only when the node has a TSql ORDER BY and has no OFFSET
            // or FETCH either in the ORDER BY or on the node. For example, a limited set operation
            // with no ORDER BY, or a limit the builder rejects, takes the decoration path instead.
            if (node.OrderBy.Value is not TSqlOrderBy orderBy
                || orderBy.ResultOffset.HasValue
                || orderBy.Fetch.HasValue
                || node.FetchFirstClause.HasValue
                || node.ResultOffset.HasValue
                || !TSqlRowcountLimitBuilder.TryBuildLimitExpression(limit, ctx, procedureVariableTransformationProvider, out var fetchExpression))
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Replacer_SelectTopOrSetRowCount);
                return node;
            }

            var fetchFirstClause = Sql.FetchFirstClause(
                FirstNextKeyword.First,
                RowRowsKeyword.Row,
                Sql.Keyword(Miberia.AnsiSql.AST.Keyword.Only),
                Sql.FetchFirstQuantity(fetchExpression));

            // If the null-ordering helper returns something other than a `TSqlOrderBy`, the
            // existing ORDER BY is used instead.
            var normalizedOrderBy = TSqlRowLimitQualifyBuilder.WithTSqlNullOrderingOnClause(orderBy, ctx) as TSqlOrderBy ?? orderBy;

            return node.Copy(orderBy: normalizedOrderBy.Copy(fetch: fetchFirstClause));
        }
    }
}
