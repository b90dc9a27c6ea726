/*
 * Converts an Oracle UPDATE whose target is an inline view (a lateral subquery wrapping a SELECT)
 * into a Snowflake UPDATE with FROM and WHERE options. IsApplicable accepts only that shape, and
 * ReplaceTopLevel then reads everything from the wrapped SELECT. It picks the real target table
 * from the view's FROM list, using a PARALLEL hint after the UPDATE keyword when one names a table
 * or alias, else the first plain table. SET references are mapped through the view's select list
 * to the underlying expressions. The view's WHERE clause is carried over, and the remaining FROM
 * tables become the update's FROM option.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites oracle update Select-rooted statements into Snowflake UPDATE statements.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUpdateSelectStatementReplacer : OraTopLevelQueryReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlUpdateStatement updateStatement, OraToSnowContext ctx)
        {
            // This is the same shape GetTargetSelect requires; GetTargetSelect throws for any
            // other shape.
            return updateStatement.TargetTable.First is OraLateralSubquery lateralSubquery && lateralSubquery.DerivedTable is SqlSubQuery subQuery && subQuery.QueryExpression is SqlSelect;
        }

        /// <see cref="ITopLevelQueryReplacerCallback{SqlQueryStatement, SqlQueryStatement}.ReplaceTopLevel"/>
        protected override bool ReplaceTopLevel(SqlUpdateStatement node, OraToSnowContext ctx, out SqlUpdateStatement result)
        {
            SqlSelect updateSelectStatement = GetTargetSelect(node);
            // When the view's FROM list yields no plain table, the target is null and the
            // statement is returned unchanged with false.
            SqlUpdateTarget? updateTarget = GetTargetTable(node.TargetTable.First, node, updateSelectStatement);
            if (updateTarget == null)
            {
                result = node;
                return false;
            }
            // Maps each select-list name to the expression behind it, so SET items written against
            // view column names can be rewritten to target-table expressions.
            var columnsUsed = GetColumnsUsed(updateSelectStatement.SelectBody.Columns);
            SqlWhereClause? whereCondition = GetWhereCondition(updateSelectStatement);
            var(alias, tableName) = GetTableAndAlias(updateTarget);
            // Null when the view has no correlation name; ResolveSetSideExpr then leaves every
            // qualified reference alone.
            string sqlInlineViewAlias = GetInlineViewAlias(node.TargetTable.First);
            SqlUpdateSetClause setValues = GetSetValues(node.SetClause, columnsUsed, sqlInlineViewAlias);
            // The target's alias and table name are passed so the target table is dropped from the
            // FROM list and does not appear twice.
            SqlFromClause fromClause = GetFromClause(updateSelectStatement, alias, tableName);
            var snow = BuildUpdateStatement(node, updateTarget, setValues, fromClause, whereCondition);
            result = snow;


            return true;
        }

        private static string GetInlineViewAlias(ISqlUpdateTarget targetTable)
        {
            if (targetTable is not OraLateralSubquery lateralSubquery)
            {
                return null;
            }

            // The correlation name is optional, so its absence yields null rather than an alias.
            var correlation = lateralSubquery.GetCorrelationName().Value;
            if (correlation == null)
            {
                return null;
            }

            return correlation.CorrelationName.Value?.GetName(NameFormat.Uppercase);
        }

        private SqlSelect GetTargetSelect(SqlUpdateStatement updateStatement)
        {
            if (updateStatement.TargetTable.First is OraLateralSubquery lateralSubquery
                && lateralSubquery.DerivedTable is SqlSubQuery subQuery
                && subQuery.QueryExpression is SqlSelect selectStatement)
            {
                return selectStatement;
            }

            throw new InvalidOperationException("Update select target is not an OraLateralSubquery with SqlSelect.");
        }

        /// <summary>
        /// Extracts the first argument of a PARALLEL( hint, searched case-insensitively. For "+
        /// PARALLEL(emp, 4)" the text after the 9-character "PARALLEL(" is "emp, 4)", the first
        /// terminator is the comma at index 3, and "emp" is returned. It returns an empty string
        /// when the hint is absent or no terminator follows, and also for "PARALLEL()".
        /// </summary>
        private static string GetParallelValue(string textComment)
        {
            string parallelValue = string.Empty;
            int index = textComment.IndexOf("PARALLEL(", StringComparison.InvariantCultureIgnoreCase);

            if (index == -1)
            {
                return parallelValue;
            }

            string subString = textComment.Substring(index + 9).TrimStart();
            // A comma or whitespace ends the value as well as a close parenthesis, so only the first hint
            // argument is taken, which is read as a table name or alias.
            int closeParenthesisIndex = subString.IndexOfAny(new char[] { ')', ',', ' ', '\t', '\r', '\n' });

            if (closeParenthesisIndex == -1)
            {
                return parallelValue;
            }

            parallelValue = subString.Substring(0, closeParenthesisIndex);

            return parallelValue;
        }

        /// <summary>
        /// Only SET items that are an equality expression are rebuilt; other element kinds are not
        /// carried into the new clause.
        /// </summary>
        private static SqlUpdateSetClause GetSetValues(SqlUpdateSetClause nodeSetClause, Dictionary<string, SqlExpr> columnsUsed, string inlineViewAlias)
        {
            List<SqlUpdateSetElement> setValues = new();

            foreach (SqlUpdateSetElement element in nodeSetClause.SetClauseList)
            {
                if (element is SqlUpdateSetExprElement exprElement && exprElement.Expr is SqlEql eqlExpr)
                {
                    // Both sides are resolved. With view alias V and select list "e.sal AS salary,
                    // e.bonus AS bonus", "salary = v.bonus" becomes "e.sal = e.bonus". Only a bare
                    // name or a V-qualified member at the top of each side is replaced; nested
                    // references inside larger expressions stay as written.
                    SqlEql newEql = Sql.Eql(
                        ResolveSetSideExpr(columnsUsed, eqlExpr.Left, inlineViewAlias),
                        ResolveSetSideExpr(columnsUsed, eqlExpr.Right, inlineViewAlias));
                    setValues.Add(Sql.UpdateSetExprElement(newEql));
                }
            }

            return Sql.UpdateSetClause(setValues, default);
        }

        private static Dictionary<string, SqlExpr> GetColumnsUsed(Sequence<SqlExpr, SqlComma> selectBodyColumns)
        {
            // Keys are case-insensitive, so SET names match select-list names regardless of case.
            Dictionary<string, SqlExpr> cols = new (StringComparer.OrdinalIgnoreCase);

            foreach (SqlExpr expr in selectBodyColumns)
            {
                // An aliased column is keyed by its alias and maps to the inner expression without
                // the alias. Any other column is keyed by its upper-cased expression name.
                var (name, expression) = expr is SqlExprAliasBase exprAlias
                    ? (exprAlias.GetAliasName(), exprAlias.Expr)
                    : (expr.GetExpressionName(NameFormat.UppercaseNoDelimiter), expr);

                if (!string.IsNullOrEmpty(name))
                {
                    // TryAdd keeps the first column when two share a name; columns without a name
                    // are skipped.
                    cols.TryAdd(name, expression);
                }
            }

            return cols;
        }

        /// <summary>
        /// Resolves SET-clause left/right references for UPDATE...FROM:
        /// - Unqualified Column -> target expressions from table to Modify with their aliases
        /// - Qualified VarAlias.Column -> from VarAlias to it's Column target. This is the expression used after inline table valued function (cross apply)
        /// For both cases the target expression is the table to modify column.
        /// </summary>
        private static SqlExpr ResolveSetSideExpr(Dictionary<string, SqlExpr> columnsUsed, SqlExpr expr, string inlineViewAlias)
        {
            // An unqualified name found in the select list is replaced by its underlying
            // expression; unknown names fall through unchanged.
            if (expr is SqlSingleNameExpr singleName && columnsUsed.TryGetValue(singleName.Name, out var colsSubStmt))
            {
                return colsSubStmt;
            }

            // A qualified reference is rewritten only when its owner is the inline view's alias;
            // references to other owners are returned as written.
            if (string.IsNullOrEmpty(inlineViewAlias)
                || expr is not SqlMemberAccessExpr memberAccess
                || memberAccess.Owner is not ISqlName ownerName
                || !ownerName.GetName(NameFormat.Uppercase).Equals(inlineViewAlias, StringComparison.OrdinalIgnoreCase))
            {
                return expr;
            }

            string memberName = memberAccess.Member.GetName(NameFormat.Uppercase);
            // A view member with no matching select-list entry is left as the original qualified
            // expression.
            return columnsUsed.TryGetValue(memberName, out var inlineViewExpr) ? inlineViewExpr : expr;
        }

        private SqlUpdateTarget GetTargetTable(ISqlUpdateTarget targetTable, SqlUpdateStatement update, SqlSelect select)
        {
            if (targetTable is SqlUpdateTarget directTarget)
            {
                return directTarget;
            }

            string aliasOrTable = GetAliasOrTableFromTag(update);
            // The select body's FromClause property is preferred; otherwise the first FROM clause
            // among the body clauses is used.
            SqlFromClause? fromClause = select.SelectBody.FromClause ?? select.SelectBody.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();
            return GetAliasOrTableFromClause(aliasOrTable, fromClause);
        }

        /// <summary>
        /// Resolve target name by tracing ora update statement tag for column alias or tablename
        /// </summary>
        private SqlUpdateTarget? GetAliasOrTableFromClause(string aliasOrTable, SqlFromClause? selectBodyFromClause)
        {
            if (selectBodyFromClause == null)
            {
                return null;
            }

            SqlUpdateTarget? firstTableName = null;
            SqlUpdateTarget? updateTargetName = null;

            foreach (var item in selectBodyFromClause.Tables)
            {
                if (item is SqlTableOrQueryFactor table)
                {
                    SqlAsCorrelationName? alias = table.GetOption<SqlAsCorrelationName>();

                    // ??= captures only the first plain table, which serves as the fallback
                    // target.
                    firstTableName ??= Sql.UpdateTargetName(table.TableOrQuery, alias);

                    if (table.TableOrQuery.Names.Last().Equals(aliasOrTable, StringComparison.InvariantCultureIgnoreCase))
                    {
                        updateTargetName = Sql.UpdateTargetName(table.TableOrQuery, alias);
                    }
                    else if (alias is not null && alias.CorrelationName.HasValue && alias.CorrelationName.Value.GetName(NameFormat.UppercaseNoDelimiter).Equals(aliasOrTable, StringComparison.InvariantCultureIgnoreCase))
                    {
                        updateTargetName = Sql.UpdateTargetName(table.TableOrQuery, alias);
                    }
                }
            }

            if (updateTargetName is null && firstTableName != null)
            {
                updateTargetName = firstTableName;
            }

            return updateTargetName;
        }

        private string GetAliasOrTableFromTag(SqlUpdateStatement update)
        {
            string aliasOrTable = string.Empty;
            if (update.UpdateStart is not SqlUpdateKeywordStart updKeywordStart)
            {
                return aliasOrTable;
            }

            List<IComment> nodeHintComments = CommentUtils.ExtractAtomComments(updKeywordStart.Update)[CommentPos.After];

            if (nodeHintComments.Count > 0 && nodeHintComments[0] is BlockComment blockCommentLine && blockCommentLine.LineCount > 0)
            {
                aliasOrTable = GetParallelValue(blockCommentLine.Lines.First());
            }

            return aliasOrTable;
        }

        /// <summary>
        /// The existing update options keep their order, with FROM and then WHERE appended. FROM is
        /// added only when tables remain after the target is removed.
        /// </summary>
        private SqlUpdateStatement BuildUpdateStatement(
            SqlUpdateStatement update,
            SqlUpdateTarget target,
            SqlUpdateSetClause setValues,
            SqlFromClause fromClause,
            SqlWhereClause whereCondition)
        {
            var options = update.UpdateOptions.ToList();

            if (fromClause.Tables.Any())
            {
                options.Add(Sql.UpdateFromOption(fromClause));
            }
            if (whereCondition is not null)
            {
                options.Add(Sql.UpdateWhereOption(whereCondition));
            }

            // The target sequence is rebuilt with the single resolved table, replacing the inline
            // view.
            return Sql.UpdateStatement(update.UpdateStart, Sequence.Create<ISqlUpdateTarget>(target), setValues, options);
        }

        private SqlWhereClause? GetWhereCondition(SqlSelect select)
        {
            // Only the first WHERE clause in the select body is carried over; null means no WHERE
            // option is added.
            return select.SelectBody.SelectBodyClauses.FirstOrDefault(item => item is SqlWhereClause) as SqlWhereClause;
        }

        /// <summary>
        /// Both parts stay empty when absent. The table name is read only for named targets, so
        /// other target kinds yield an empty name.
        /// </summary>
        private (string alias, string tableName) GetTableAndAlias(SqlUpdateTarget target)
        {
            string alias = string.Empty;
            string tableName = string.Empty;

            if (target.AsCorrelationName.HasValue && target.AsCorrelationName.Value.CorrelationName.HasValue)
            {
                alias = target.AsCorrelationName.Value.CorrelationName.Value.GetName(NameFormat.UppercaseNoDelimiter);
            }

            if (target is SqlUpdateTargetName updateTargetName)
            {
                tableName = updateTargetName.NameTarget.GetName(NameFormat.UppercaseNoDelimiter);
            }

            return (alias, tableName);
        }

        /// <summary>
        /// Rebuilds the FROM list without the target table. An entry is dropped when the last part
        /// of its name equals the target table. When the target has an alias and the entry has one
        /// too, the aliases must also match, which keeps other references to the same table.
        /// Example: FROM emp e, dept d with target emp alias E drops "emp e" and keeps "dept d".
        /// Entries that are not plain table factors are not copied.
        /// </summary>
        private SqlFromClause GetFromClause(SqlSelect select, string? targetAlias, string? targetTable)
        {
            SqlFromClause? fromClause = select.SelectBody.SelectBodyClauses.FirstOrDefault(item => item is SqlFromClause) as SqlFromClause;

            List<SqlFromElement> fromElements = new();

            if (fromClause == null)
            {
                // An empty FROM clause is returned here; BuildUpdateStatement then adds no FROM
                // option because it has no tables.
                return Sql.FromClause(true, fromElements, default);
            }

            foreach (var element in fromClause.Tables)
            {
                if (element is SqlTableOrQueryFactor table)
                {
                    string primaryAlias = string.Empty;
                    SqlAsCorrelationName? correlation = table.GetOption<SqlAsCorrelationName>();

                    // The entry's alias is read only when the target itself has one; otherwise
                    // matching is by table name alone.
                    if (!string.IsNullOrEmpty(targetAlias) && correlation is not null && correlation.CorrelationName.HasValue)
                    {
                        primaryAlias = correlation.CorrelationName.Value.GetName(NameFormat.UppercaseNoDelimiter);
                    }

                    bool isTargetMatch = table.TableOrQuery.Names.Last().Equals(targetTable, StringComparison.InvariantCultureIgnoreCase);

                    if (!string.IsNullOrEmpty(primaryAlias))
                    {
                        isTargetMatch = isTargetMatch && primaryAlias.Equals(targetAlias, StringComparison.InvariantCultureIgnoreCase);
                    }

                    if (!isTargetMatch)
                    {
                        fromElements.Add(element);
                    }
                }
            }

            return Sql.FromClause(true, fromElements, default);
        }

    }
}
