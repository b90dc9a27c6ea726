/*
 * Leaves Oracle FETCH ... INTO statements unchanged, but records an INTO variable and flags
 * fetches inside loops. BeforeChildren stores the first INTO argument's name in the context's
 * ForLoopIteratorName when it is a single name. NewNode then returns the same node, adding the
 * PlSql64056 issue when the context's loop counter is positive.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;
using Miberia.Assessment.AssessmentMode;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Processes cursor variables in PL/SQL.
    /// The following is an example for how the replacer will process the sql:
    ///
    /// ORACLE:
    /// <code>
    /// FETCH c
    /// INTO x;
    /// </code>
    /// SNOWFLAKE:
    /// <code>
    /// FETCH c
    /// INTO x;
    /// </code>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSFetchCursorReplacer
        : OraSingleReplaceAstDelegate<SqlFetchStatement, SqlFetchStatement, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override void BeforeChildren(SqlFetchStatement node, OraToSnowContext ctx)
        {
            // The iterator name is set only when an INTO action is present and its first argument
            // is a single name; otherwise the context keeps whatever value it already held.
            if (node.Action is { HasValue: true } actionOption && 
                actionOption.Value is SqlFetchStatementInto { Into : { Arguments: { } sqlArgs } } into &&
                sqlArgs.FirstOrDefault() is SqlArgument { Expr: SqlSingleNameExpr expr } arg)
            {
                ctx.ForLoopIteratorName = (string)expr.Name;
            }
        }

        protected override SqlFetchStatement NewNode(SqlFetchStatement node, OraToSnowContext ctx)
        {
            // No new node is built; the only change is a possible issue decoration.
            SqlFetchStatement newFetch = node;
            AddWarningIfFetchInsideWhileStatement(ctx, newFetch);

            return newFetch;
        }

        private void AddWarningIfFetchInsideWhileStatement(OraToSnowContext ctx, SqlFetchStatement newFetch)
        {
            // A positive LoopCounter means the FETCH sits inside at least one loop.
            if (ctx.LoopCounter > 0)
            {
                EwiProcessor.AddEwiDecoration(newFetch, ctx, IssueName.PlSql64056);
            }
        }
    }
}
