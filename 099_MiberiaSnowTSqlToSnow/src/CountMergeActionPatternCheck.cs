/*
 * Recognizes a T-SQL statement of the form SELECT @n = COUNT(...) FROM @table WHERE x =
 * 'INSERT'|'UPDATE'|'DELETE' and describes it as a MergeActionCountPattern. GetPattern runs a
 * short-circuit chain of checks. The assigned variable comes from the column list, the table name
 * and its set of merge actions come from the context's MergeOutputTables, and the action comes
 * from the WHERE literal. The action's position in that sorted set is then located. If any step
 * fails, the result is null.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Checks for a select expression with the following structure:
    /// 
    /// SELECT @n=COUNT(*) FROM @outputtable WHERE Query_Type = &lt;type&gt;
    /// 
    /// where type is:
    ///  - 'INSERT'
    ///  - 'UPDATE'
    ///  - 'DELETE'
    /// </summary>
    [Export(typeof(CountMergeActionPatternCheck))]
    public class CountMergeActionPatternCheck
    {
        private bool IsCountingElements(
            TSqlLocalVariableAssignExpression node, out ISqlName assignedVariable)
        {
            // The variable is captured even when the expression is not COUNT, and it is null when
            // the target is not an ISqlName; GetPattern rejects the null case.
            assignedVariable = node.Variable as ISqlName;

            if (node.Expression is SqlFunctionExpr functionExpr)
            {
                // Only the function name is compared, case-insensitively, and the arguments are
                // never inspected, so any COUNT call qualifies.
                return functionExpr.GetFunctionName().Equals("COUNT", StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        private bool IsUsingMergeOutputTable(ISqlName name, TSqlPreProcessContext ctx, out string table,
            out SortedSet<MergeAction> mergeActions)
        {
            mergeActions = null;
            table = name.GetName(NameFormat.FullyQualified);
            // When MergeOutputTables is null, the null-conditional result compares unequal to
            // true, so the method returns false instead of throwing.
            return ctx.MergeOutputTables?.TryGetValue(table, out mergeActions) == true;
        }

        private bool IsQueryType(SqlLiteralExpr literal, out MergeAction action)
        {
            // Surrounding single quotes are stripped, so the literal 'update' becomes update and
            // then matches UPDATE through the case-insensitive dictionary.
            var queryTypeName = literal.Literal.Text.Trim('\'');
            return validQueryTypes.TryGetValue(queryTypeName, out action);
        }

        private MergeActionCountPattern CreateMergeActionPattern(
            int index, ISqlName assignedVariable, string table)
        {
            // The located index is shifted by one before it is stored, so an action at index 0 is
            // recorded as 1.
            return new MergeActionCountPattern(index + 1, assignedVariable, table);
        }

        public MergeActionCountPattern? GetPattern(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            if (IsCountingElements(node.Columns, out ISqlName assignedVariable)
                && assignedVariable is not null
                && node.FromClause is not null
                && IsUsingMergeOutputTable(node.FromClause, ctx, out string table, out SortedSet<MergeAction> mergeActions)
                && table is not null
                && mergeActions is not null
                && node.WhereClause is not null
                && IsFilteringByQueryType(node.WhereClause, out MergeAction action)
                && mergeActions.TryGetIndex(action, out int index))
            {
                return CreateMergeActionPattern(index, assignedVariable, table);
            }

            return null;
        }

        /// <summary>
        /// Returns true when the column list has a local variable assigning a COUNT
        /// </summary>
        private bool IsCountingElements(
            IEnumerable<SqlExpr> columns, out ISqlName? assignedVariable)
        {
            assignedVariable = null;
            // The loop stops at the first local-variable assignment that is a COUNT; earlier
            // non-COUNT assignments are skipped.
            foreach (var node in columns)
            {
                if (
                    node is TSqlLocalVariableAssignExpression expr
                    && IsCountingElements(expr, out assignedVariable))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsUsingMergeOutputTable(SqlFromClause node, TSqlPreProcessContext ctx, out string table,
            out SortedSet<MergeAction> mergeActions)
        {
            table = null;
            mergeActions = null;
            foreach (var element in node.Tables)
            {
                // Only the first variable factor that has a SqlName decides the result; later
                // tables are never examined.
                if (element is TSqlVariableFactor variableFactor
                    && variableFactor.Variable is SqlName variable
                    && variable is ISqlName sqlName)
                {
                    return IsUsingMergeOutputTable(sqlName, ctx, out table, out mergeActions);
                }
            }
            return false;
        }

        private bool IsFilteringByQueryType(SqlWhereClause node, out MergeAction action)
        {
            // INSERT is only a placeholder required by the out parameter, and it is meaningful
            // only when the method returns true.
            action = MergeAction.INSERT;
            SqlExpr condition = node.Condition;
            SqlExpr right = null;

            // Only a bare equality with the literal on the right side matches, so a literal on the
            // left or an AND-combined condition yields false.
            if (condition is SqlEql expr)
            {
                right = expr.Right;
                if (right is SqlLiteralExpr rightLiteral)
                {
                    return IsQueryType(rightLiteral, out action);
                }
            }

            return false;
        }

        /// <summary>
        /// The dictionary uses a case-insensitive comparer, which lets the literal's case vary
        /// freely.
        /// </summary>
        private static Dictionary<string, MergeAction> validQueryTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["INSERT"] = MergeAction.INSERT,
            ["UPDATE"] = MergeAction.UPDATE,
            ["DELETE"] = MergeAction.DELETE,
        };
    }
}
