/*
 * Turns a T-SQL INSERT INTO ... EXEC into an insert fed by a subquery, but only when
 * TSqlXpLogingInfoUtility recognizes the executed call. The query comes from that same utility.
 * While the node's children are converted, the shared context flag IsSelectIntoExecute is raised,
 * and it is lowered again afterwards.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using AnsiAst = Miberia.AnsiSql.AST;
using AstUtils = Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    /// <summary>
    /// Replaces an <c>INSERT INTO ... EXEC</c> of a login information procedure with an insert
    /// from the query built by <see cref="TSqlXpLogingInfoUtility"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertIntoExecXpLoginReplacer : TSqlSingleReplaceAstDelegate<TSqlInsertIntoExecute, AnsiAst.SqlInsertValuesSubQuery, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(TSqlInsertIntoExecute node, TSqlToSnowContext context)
        {
            return TSqlXpLogingInfoUtility.IsApplicable(node.Execute);
        }

        protected override void BeforeChildren(TSqlInsertIntoExecute node, TSqlToSnowContext ctx)
        {
            // The flag is set on the shared context before the children are converted, so code
            // that runs on the nested EXEC can see that it sits inside an insert fed by EXEC.
            ctx.IsSelectIntoExecute = true;
        }

        protected override void AfterChildren(TSqlInsertIntoExecute node, TSqlToSnowContext ctx)
        {
            // The flag is cleared once the children are done, so it does not stay set for
            // statements converted after this one.
            ctx.IsSelectIntoExecute = false;
        }

        protected override AnsiAst.SqlInsertValuesSubQuery NewNode(TSqlInsertIntoExecute node, TSqlToSnowContext ctx)
        {
            // The current, already converted EXEC is handed to the utility together with the
            // context and the issue processor. Only the resulting query is used; the column list,
            // override and using clauses are left at default.
            var query = TSqlXpLogingInfoUtility.Replace(node.Execute, ctx, EwiProcessor);

            return Sql.InsertValuesSubQuery(
                queryExpression: query,
                columnList: default,
                overrideClause: default,
                usingClause: default);
        }
    }
}
