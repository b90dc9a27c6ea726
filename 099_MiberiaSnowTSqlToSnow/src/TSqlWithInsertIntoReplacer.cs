using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites the with insert into statements to a supported format
    /// </summary>
    /// <example>
    /// <code>
    /// WITH cte as (
    ///   select c, d
    ///   from destinationTable
    /// )
    /// insert into destinationTable(c, d)
    /// select c, d from cte as x
    /// </code>
    /// <para>
    /// Converts to a insert into select and an independent select
    /// <code>
    /// INSERT INTO destinationTable (c, d)
    /// SELECT c, d
    /// FROM destinationTable
    /// ;
    /// SELECT c, d
    /// ;
    /// </code>
    /// </para>
    /// </example>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlWithInsertIntoReplacer : TSqlsStatHandler
    {
        private readonly WithInsertIntoReplacer withInsertIntoReplacer;

        [ImportingConstructor]
        public TSqlWithInsertIntoReplacer(WithInsertIntoReplacer withInsertIntoReplacer)
        {
            this.withInsertIntoReplacer = withInsertIntoReplacer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Skipped when the output is Snow Scripting, so this runs only for plain SQL output.
            return !context.ShouldMigrateToSnowScript &&
                node.Statement is SqlWithCte with &&
                withInsertIntoReplacer.IsApplicable(with);
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            var with = (SqlWithCte)node.Statement;
            var resultAsList = new List<ITSqlsStatement>();
            var termination = (TSqlsStatementTermination)null;
            // Called for its effect on the context only, and the result is discarded. The flag is
            // reset once the statement has been emitted.
            withInsertIntoReplacer.IsFirstElementSelectStatement(with.CTEs[0], ctx);

            // INSERT ... SELECT is folded into a single statement. Any other insert form splits
            // into the CTE select followed by the original statement.
            if (withInsertIntoReplacer.IsInsertUsingQuery(with.Statement))
            {
                resultAsList.Add(withInsertIntoReplacer.GetNewWithInsertQuery(with));
            }
            else
            {
                SqlQuery newWith = withInsertIntoReplacer.GetNewSelectQuery(with, with);
                resultAsList.Add(TSqlsEmit.Instance.Stat(newWith, termination));
                resultAsList.Add(TSqlsEmit.Instance.Stat(with.Statement, termination));
            }
            // Reset so the first-element state does not carry over into the next statement.
            ctx.IsFirstElementSelect = false;

            result = resultAsList.ToArray();
            return true;
        }
    }
}
