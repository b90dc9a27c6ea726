using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Removes an INSERT into a constant-value table variable inside a UDF converted to
    /// Snowflake Scripting, by substituting an empty query.
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSConstantTableVariableInsertRemover : TSqlStatHandler
    {
        /// <summary>
        /// Determines whether the statement is an INSERT marked as a constant table-variable
        /// statement.
        /// </summary>
        /// <param name="node">The T-SQL statement under inspection.</param>
        /// <param name="context">The transformation context providing the UDF flag and the constant table-variable metadata.</param>
        /// <returns><c>true</c> when the statement is an INSERT into a constant-value table variable inside a UDF; otherwise, <c>false</c>.</returns>
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // Outside a UDF converted to Snowflake Scripting every INSERT is kept.
            if (!context.IsUdfUseInSnowScriptUDF)
                return false;

            var sqlInsert = node.Stat as SqlInsertStatement;
            if (sqlInsert is null)
                return false;

            // The constant table-variable mark is looked up on the item instance, not on the
            // INSERT node itself.
            return TSqlDecorations.IsConstantTableVariableStatement(sqlInsert, context.ItemInstance);
        }

        /// <summary>
        /// Stops the search traversal from descending into the INSERT's children.
        /// </summary>
        /// <param name="node">The statement being descended into.</param>
        /// <param name="context">The transformation context whose search state carries the visitor.</param>
        public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
        {
            // Children of the removed INSERT are not visited, since they are discarded with it.
            context.Visitor.SkipChildren(false);
        }

        /// <summary>
        /// Substitutes the original INSERT with an empty query statement.
        /// </summary>
        /// <param name="node">The original T-SQL statement.</param>
        /// <param name="ctx">The transformation context (unused; the replacement is unconditional).</param>
        /// <returns>An array containing a single empty query statement.</returns>
        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // An empty query stands in for the INSERT so the statement list keeps one entry in its
            // place.
            return [Sf.EmptyQuery()];
        }
    }
}
