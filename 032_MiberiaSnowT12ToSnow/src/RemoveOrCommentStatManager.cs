using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Contains logic to identify and remove/comment out T12 statements that are deemed
    /// useless or create misleading assessment issues.
    /// </summary>
    public class RemoveOrCommentStatManager
    {
        #region Sql utility statements
        /// <summary>
        /// Contains the types of the statements to be commented out.
        /// </summary>
        public HashSet<Type> TdQueriesToComment { get; } = [typeof(TdCreateErrorTable), typeof(SqlCommit)];

        /// <summary>
        /// Contains the types of the statements to be commented out when FDMs are included.
        /// </summary>
        HashSet<Type> TdQueriesToCommentWithNorvevex { get; } = [typeof(TdCollect), typeof(TdCollectStatisticsAlternateOptimizerForm),
            typeof(TdHelpStatistics), typeof(TdDropStatistics)];

        /// <summary>
        /// The queries that are only useful in T12 and for snowflake they don't represent an issue.
        /// </summary>
        public HashSet<Type> TdQueriesToRemove { get; } = [typeof(TdsEmptyStat)];
        #endregion

        /// <summary>
        /// Singleton instance of the manager.
        /// </summary>
        private static RemoveOrCommentStatManager instance;

        /// <summary>
        /// Gets the singleton instance of the manager.
        /// </summary>
        public static RemoveOrCommentStatManager Instance => instance ??= new RemoveOrCommentStatManager();

        /// <summary>
        /// Validates if a statement, or the query it holds, is of any of the provided types.
        /// </summary>
        /// <param name="statement">The node to validate.</param>
        /// <param name="types">The types to look for.</param>
        /// <returns>True if its a statement to remove/comment.</returns>
        public bool CheckTypesForStatement(IAst statement, HashSet<Type> types)
        {
            if (statement != null)
            {
                // Queries wrapped in a compilation unit are unwrapped so the wrapped query's type,
                // not the wrapper's, is matched.
                IScriptTopLevelElement queryFromUnit = TdToSnowTransformationUtilities
                    .TryGetQueryFromSqlCompilationUnit(statement, out IScriptTopLevelElement query) ? query : null;
                // A direct SqlQuery takes precedence over any query extracted from a compilation
                // unit.
                IScriptTopLevelElement scriptNode = statement is SqlQuery sqlQuery ? sqlQuery : queryFromUnit;

                if (scriptNode != null)
                {
                    return types.Contains(scriptNode.GetType());
                }
                else if (statement is TdsStatementSColon { } firstLevelStat)
                {
                    return CheckTypesForTdsStatementSColon(firstLevelStat, statement, types);
                }

                // If nothing can be unwrapped, the node's own runtime type is compared; null input
                // always returns false.
                return types.Contains(statement.GetType());
            }
            return false;
        }

        /// <summary>
        /// Validates if a statement is found in the '<see cref="TdQueriesToComment"/>'.
        /// </summary>
        /// <param name="statement">The node to validate.</param>
        /// <returns>True if its found in the list.</returns>
        public bool HasToBeCommentedOut(IAst statement, bool includeFdms = false)
        {
            var listToUse = TdQueriesToComment;
            if (includeFdms)
            {
                // A fresh set is built on each call so the shared comment set is never changed by
                // NORVEVEX requests.
                listToUse = new HashSet<Type>(TdQueriesToComment.Concat(TdQueriesToCommentWithNorvevex));
            }

            return CheckTypesForStatement(statement, listToUse);
        }

        /// <summary>
        /// Validates if a statement is found in the '<see cref="TdQueriesToRemove"/>'.
        /// </summary>
        /// <param name="statement">The node to validate.</param>
        /// <returns>True if its found in the list.</returns>
        public bool HasToBeRemoved(IAst statement)
        {
            return CheckTypesForStatement(statement, TdQueriesToRemove);
        }


        private bool CheckTypesForTdsStatementSColon(TdsStatementSColon tdsStat, IAst statement, HashSet<Type> types)
        {
            // Empty statements that hold parse errors fall through to the generic check on the
            // inner statement type.
            if (tdsStat.Statement is TdsEmptyStat { } tdsEmptyStat
                && !tdsEmptyStat.IsError)
            {
                if (tdsEmptyStat is null
                    || !(CommentUtils.Natives.GetCommentsAtPosition(tdsEmptyStat.Semicolon, CommentPos.Right)?.Count > 0))
                {
                    return types.Contains(tdsStat.Statement.GetType());
                }
                return false;
            }
            // For a non-empty inner statement its type decides; a null inner statement makes
            // Contains get null and yields false.
            return types.Contains((statement as TdsStatementSColon)?.Statement.GetType());

        }
    }
}
