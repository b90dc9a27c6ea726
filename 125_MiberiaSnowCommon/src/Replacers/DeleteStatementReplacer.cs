using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.Common.Replacers
{
    [Export(typeof(DeleteStatementReplacer))]
    public class DeleteStatementReplacer
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Determines whether a SQL DELETE statement is applicable for replacement and initializes its context information.
        /// </summary>
        /// <param name="node">The SQL DELETE statement node to evaluate.</param>
        /// <param name="context">The conversion context containing state and metadata needed for the replacement process.</param>
        /// <param name="localCtx">When this method returns, contains the initialized delete context information for the DELETE statement.</param>
        /// <returns>True if the DELETE statement is applicable for replacement; otherwise, false.</returns>
        public bool IsApplicable(SqlDelete node, ToSnowContext context, out DeleteContextStruct localCtx)
        {
            localCtx = new DeleteContextStruct
            {
                JoinElementDataList = new List<JoinElementData>(),
                TargetTableAlias = null,
                TargetTableAliasHasAs = false,
                TargetTableFromClauseComments = null,
                ContainsFullJoin = false
            };

            return true;
        }

        /// <summary>
        /// Performs post-processing operations after the delete statement node has been completely processed.
        /// Extracts and stores the target table name from the delete statement for later use in the conversion process.
        /// </summary>
        /// <param name="node">The SQL DELETE statement node that was processed in the preceding phase.</param>
        /// <param name="context">The conversion context containing state and metadata for the replacement process.</param>
        /// <param name="localCtx">The context structure containing delete-specific information. The target table name is set in this structure.</param>
        public void AfterChildren(SqlDelete node, ToSnowContext context, ref DeleteContextStruct localCtx)
        {
            localCtx.TargetTableName = GetTableName(node);
        }

        /// <summary>
        /// Replaces the current node based on provided context.
        /// IsApplicable must be called before ReplaceScope to initialize and fill the DeleteContextStruct struct.
        /// </summary>
        public bool ReplaceScope(SqlDelete node, ToSnowContext ctx, ref DeleteContextStruct localCtx, out SqlCompound result, string appliedSchema = null)
        {
            var from = GetFrom(node);
            // When the FROM clause did not parse, it is passed through unchanged with no USING
            // list, so nothing is inferred from broken input.
            if (from is not null && from.IsError)
            {
                result = Sf.Delete(from, null, CreateNewWhere(node, localCtx, appliedSchema));
                return true;
            }

            // This must run before the target table name and alias are read, because collecting
            // the FROM elements is what fills the alias, AS flag, comments and join data in
            // localCtx.
            var sfUsing = CreateUsing(node, ctx, ref localCtx);
            var targetTableName = CastToName(localCtx.TargetTableName);

            SqlFromElement deleteTable;

            if (localCtx.TargetTableAlias is null)
            {
                // When no alias was found, the name from the DELETE node wins and the name
                // gathered while walking FROM is only a fallback.
                deleteTable = Sql.TableOrQueryFactor(GetTableName(node) ?? targetTableName);
            }
            else
            {
                var targetTableAlias = new List<ISqlTableFactorOption>
                {
                    Sql.AsCorrelationName(localCtx.TargetTableAliasHasAs, CastToName(localCtx.TargetTableAlias))
                };
                deleteTable = Sql.TableOrQueryFactor(targetTableName, targetTableAlias);
            }

            if (localCtx.TargetTableFromClauseComments is not null)
            {
                deleteTable = deleteTable.AddOriginalComments(localCtx.TargetTableFromClauseComments, ctx);
            }

            var sqlFromClause = Sql.FromClause(
                true,
                new SqlFromElement[] {
                    deleteTable
                });

            // The FROM clause is read again because the error branch above returned early; here it
            // supplies the comments to carry onto the new FROM clause and the element list for the
            // duplicate-row check.
            from = GetFrom(node);
            if (from is not null)
            {
                sqlFromClause = CommentUtils.PreserveComments(from.From.Value, sqlFromClause, ctx);
            }

            var whereClause = CreateNewWhere(node, localCtx, appliedSchema);
            // The duplicate-row pattern is tested only after the WHERE clause is built, so join
            // conditions folded into it take part in the check; when it matches, the whole DELETE
            // becomes an INSERT OVERWRITE and the USING list is dropped.
            if (CheckIfItIsPatternToDeleteDuplicates(from?.Tables, whereClause, out var insertOverwriteResult))
            {
                result = insertOverwriteResult;
                return true;
            }
            result = Sf.Delete(sqlFromClause, sfUsing, whereClause);

            var sqlCompound = result;
            // Trailing comments are cut from the finished statement; the delete path keeps them
            // only where they were reattached to individual nodes.
            CommentUtils.Natives.CutCommentsAtPosition(ref sqlCompound, CommentPos.Below, null);
            result = sqlCompound;

            return true;
        }

        /// <summary>
        /// Detects the pattern where a DELETE statement is used to remove duplicate rows:
        /// DELETE FROM (
        ///     SELECT ..., ROW_NUMBER() OVER (PARTITION BY ... ORDER BY ...) AS rn FROM table_name
        /// ) WHERE ... > 1
        /// When detected, generates INSERT OVERWRITE INTO table_name SELECT * FROM table_name
        ///     QUALIFY ROW_NUMBER() OVER (PARTITION BY ... ORDER BY ...) = 1
        /// </summary>
        /// <param name="deleteFromElements">The FROM clause elements of the DELETE statement.</param>
        /// <param name="whereClause">The WHERE clause of the DELETE statement.</param>
        /// <param name="insertOverwriteResult">The resulting INSERT OVERWRITE statement when the pattern is matched.</param>
        /// <returns>True if the duplicate-deletion pattern was detected and the INSERT OVERWRITE was generated; otherwise, false.</returns>
        private bool CheckIfItIsPatternToDeleteDuplicates(
            Sequence<SqlFromElement, SqlComma> deleteFromElements,
            SqlWhereClause whereClause,
            out SqlInsertStatement insertOverwriteResult)
        {
            insertOverwriteResult = null;

            // Only a WHERE of the form "x > 1" over exactly one FROM element qualifies; a bare
            // AND, another comparison, or several FROM elements fall back to a normal DELETE.
            if (!CheckIfTheWhereConditionHasAGreaterThanOneExpr(whereClause) || deleteFromElements == null || deleteFromElements.Count != 1)
            {
                return false;
            }

            // The single element must be a derived table whose subquery is a plain SELECT with an
            // aliased ROW_NUMBER column; any other shape is kept as a DELETE.
            if (deleteFromElements[0] is not SqlDerivedTableFactor derivedTable ||
                derivedTable.DerivedTable is not SqlSubQuery subQuery ||
                subQuery.QueryExpression is not SqlSelect innerSelect ||
                !HasRowNumberColumn(innerSelect.SelectBody.Columns, out var rowNumberCompositeFunction))
            {
                return false;
            }

            var innerFromClause = innerSelect.SelectBody.SelectBodyClauses
                .FirstOrDefault(item => item is SqlFromClause) as SqlFromClause;
            // Only the first plain table or query factor of the inner FROM is used as the
            // overwrite target, and it must be a simple name, not a nested query.
            var table = innerFromClause?.Tables.FirstOrDefault(item => item is SqlTableOrQueryFactor) as SqlTableOrQueryFactor;
            if (table?.TableOrQuery is not SqlName targetTableName)
            {
                return false;
            }

            insertOverwriteResult = EmitInsertOverwrite(rowNumberCompositeFunction, innerFromClause, targetTableName);
            return true;
        }

        /// <summary>
        /// Emits an INSERT OVERWRITE statement that replaces duplicate rows with deduplicated rows.
        /// </summary>
        private static SqlInsertStatement EmitInsertOverwrite(
            SqlCompositeFunction rowNumberCompositeFunction,
            SqlFromClause fromClause,
            SqlName targetTableName)
        {
            // Keeping rows numbered 1 is the complement of deleting rows numbered above 1, e.g.
            // among three copies numbered 1, 2 and 3, only copy 1 survives.
            var qualifyClause = Sql.Qualify(
                Sql.Eql(rowNumberCompositeFunction, Sql.SingleNameExpr("1")));

            // The inner FROM clause is reused as-is, so any joins or filters in it also narrow the
            // rows that are written back.
            var selectBody = Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
                Sequence.Create<SqlSelectBodyClause>(fromClause, qualifyClause));

            var insertValuesSubQuery = Sql.InsertValuesSubQuery(
                Sql.Select(selectBody));

            // The true flag marks the insert as an overwrite, so the table is replaced by the
            // selected rows instead of having them appended.
            return Sql.InsertStatement(
                Sf.InsertStatementStart(true),
                Sql.InsertIntoBody(
                    Sql.InsertionTargetName(targetTableName),
                    true,
                    insertValuesSubQuery));
        }

        /// <summary>
        /// Checks if the WHERE clause has a condition with a greater-than expression where the right operand is '1'.
        /// </summary>
        private static bool CheckIfTheWhereConditionHasAGreaterThanOneExpr(SqlWhereClause sqlWhereClause)
        {
            // Only the right operand is checked, and only when it is a signed numeric literal
            // whose text is exactly "1"; forms such as "1.0" or "+1" are not treated as a match.
            if (sqlWhereClause?.Condition is SqlGt gtCondition &&
                gtCondition.Right is SqlSignedNumericLiteral leftOperand)
            {
                return leftOperand.Literal.Text.Equals("1", StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// Checks whether a column sequence contains a ROW_NUMBER() window function column.
        /// </summary>
        private static bool HasRowNumberColumn(Sequence<SqlExpr, SqlComma> columnsSeq, out SqlCompositeFunction rowNumberCompositeFunction)
        {
            rowNumberCompositeFunction = null;

            foreach (var expr in columnsSeq)
            {
                // Only an aliased ROW_NUMBER call counts, because the outer WHERE refers to that
                // column by its alias; an unaliased call is skipped.
                if (expr is not SqlExprAlias sqlExprAlias ||
                    sqlExprAlias.Expr is not SqlCompositeFunction compositeFunction ||
                    compositeFunction.Name is not SqlSingleNameExpr singleNameExpr ||
                    !singleNameExpr.Name.Text.Equals("ROW_NUMBER", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // The first matching column is used when several exist.
                rowNumberCompositeFunction = compositeFunction;
                return true;
            }

            return false;
        }

        private static SqlWhereClause CreateNewWhere(SqlDelete node, DeleteContextStruct localCtx, string appliedSchema)
        {
            SqlExpr condition = null;
            // Join conditions gathered while walking FROM are combined first, and the original
            // WHERE is ANDed in front of them.
            condition = JoinConditionUtils.GetCondition(localCtx.JoinElementDataList, condition, appliedSchema);
            if (node.Where.HasValue)
            {
                condition = condition == null ? node.Where.Value.Condition : Sql.And(node.Where.Value.Condition, condition);
                return Sql.WhereClause(condition);
            }
            else
            {
                // With no WHERE and no join conditions, the original empty WHERE is returned
                // unchanged, so the statement keeps having no filter.
                return condition == null ? node.Where.Value : Sql.WhereClause(condition);
            }
        }

        private SqlName GetTableName(SqlDelete delete)
        {
            return delete.GetTableName() as SqlName;
        }

        private SqlFromClause GetFrom(SqlDelete delete)
        {
            return delete.GetFromClause();
        }

        private SqlUsing CreateUsing(
            SqlDelete node,
            ToSnowContext context,
            ref DeleteContextStruct localCtx)
        {
            var fromClause = GetFromElementsInformation(node, context, ref localCtx)
                .Select(x => x.ElementNode).ToList();

            // A null USING clause, rather than an empty list, is returned when every FROM element
            // was the target table.
            return fromClause.Count > 0 ? Sql.Using(
                false,
                fromClause) : null;
        }

        private void ExtractTableReferencesFromWhere(
            SqlDelete delete,
            ToSnowContext ctx,
            HashSet<DeleteFromClauseElement> currentElements,
            DeleteContextStruct localCtx)
        {
            if (!delete.Where.HasValue || delete.Where.Value.Condition is null)
            {
                return;
            }

            var node = delete.Where.Value.Condition;
            var hasLeft = true;

            // AND and OR chains lean to the left, so the loop takes each right operand and then
            // moves left until a non-boolean leaf is reached, which is processed last.
            do
            {
                // currently its processing right to left
                if (node is SqlBooleanOperation cond)
                {
                    ProcessTables(cond.Right, ctx, currentElements, localCtx);
                    node = cond.Left;
                }
                else
                {
                    hasLeft = false;
                    ProcessTables(node, ctx, currentElements, localCtx);
                }
            }
            while (hasLeft);
        }

        private HashSet<DeleteFromClauseElement> GetFromElementsInformation(SqlDelete node, ToSnowContext context, ref DeleteContextStruct localCtx)
        {
            var from = GetFrom(node);
            var deleteTablesElements = new HashSet<DeleteFromClauseElement>();

            if (from == null)
                return deleteTablesElements;

            // Each element can change the known target name or alias as it is visited, so a later
            // element can be matched against an alias set by an earlier one.
            foreach (var element in from.Tables)
            {
                if (element is SqlJoinedTable joinedTable)
                {
                    ValidateJoinElement(joinedTable, deleteTablesElements, ref localCtx);
                }
                else
                {
                    AddFromElement(element, deleteTablesElements, ref localCtx);
                }
            }

            // Tables named only in WHERE comparisons are added after the FROM elements, so the
            // target identity is already known when they are tested.
            ExtractTableReferencesFromWhere(node, context, deleteTablesElements, localCtx);

            return deleteTablesElements;
        }

        /// <summary>
        /// Updates the information about the target table in the SQL DELETE statement.
        /// </summary>
        private void ValidateJoinElement(SqlJoinedTable joinedTable, HashSet<DeleteFromClauseElement> fromClauseElements, ref DeleteContextStruct localCtx)
        {
            // The data for every join, nested ones included, is kept so CreateNewWhere can turn ON
            // conditions into WHERE predicates.
            JoinElementData joinElementData = JoinConditionUtils.GetJoinElementData(joinedTable);
            localCtx.JoinElementDataList.Add(joinElementData);

            if (joinElementData.JoinType == JoinType.FULL)
            {
                localCtx.ContainsFullJoin = true;
            }

            // Layer 1
            if (joinedTable.TableReference is SqlJoinedTable joinedTableNested)
            {
                ValidateJoinElement(joinedTableNested, fromClauseElements, ref localCtx);
            }
            else
            {
                AddFromElement(joinedTable.TableReference, fromClauseElements, ref localCtx);
            }

            // Layer 2
            if (joinedTable.Join.TableReference2.HasValue)
            {
                AddFromElement(joinedTable.Join.TableReference2.Value, fromClauseElements, ref localCtx);
            }
        }

        private void AddFromElement(
            SqlFromElement element,
            HashSet<DeleteFromClauseElement> elements,
            ref DeleteContextStruct localCtx)
        {
            ISqlName tableName = null;
            ISqlName tableAlias = null;

            if (element is ISqlTableReference tableRef)
            {
                tableName = tableRef.GetName();
                tableAlias = tableRef.GetTableAlias();

                // Track target table and alias, isolated from the final FROM clause
                UpdateTargetTableInformation(tableName, tableAlias, HasAsCorrelationName(element), ref localCtx);
            }

            var targetAlias = localCtx.TargetTableAlias?.GetName(NameFormat.Fullname) ?? string.Empty;
            var targetName = localCtx.TargetTableName?.GetName(NameFormat.Fullname) ?? string.Empty;

            var currentTableName = tableName?.GetName(NameFormat.Fullname) ?? string.Empty;
            var currentTableAlias = tableAlias?.GetName(NameFormat.Fullname) ?? string.Empty;

            // With a known target alias, an element is matched by alias; otherwise its alias is
            // compared with the target table name.
            var matchesTarget = localCtx.TargetTableAlias is not null
                ? currentTableAlias.Equals(targetAlias, StringComparison.OrdinalIgnoreCase)
                : currentTableAlias.Equals(targetName, StringComparison.OrdinalIgnoreCase);

            // Element that refers to the target table
            if (currentTableName.Equals(targetName, StringComparison.OrdinalIgnoreCase) &&
                (string.IsNullOrEmpty(currentTableAlias) || matchesTarget))
            {
                localCtx.TargetTableFromClauseComments = CommentUtils.CutNodeComments(ref element, EmbeddedCommentsBehavior.All, false, null);
            }
            else
            {
                // The set is keyed by whatever equality the element type defines, so a repeated
                // table may or may not be removed as a duplicate.
                elements.Add(new DeleteFromClauseElement
                {
                    TableName = tableName,
                    AliasName = tableAlias,
                    ElementNode = element
                });
            }
        }

        /// <summary>
        /// Updates the information about the target table in the DELETE statement if necessary.
        /// </summary>
        private void UpdateTargetTableInformation(ISqlName tableName, ISqlName tableAlias, bool hasAsCorrelationName, ref DeleteContextStruct localCtx)
        {
            var targetFqn = localCtx.TargetTableName?.GetName(NameFormat.Fullname) ?? string.Empty;
            var currentAliasName = tableAlias?.GetName(NameFormat.Fullname) ?? string.Empty;
            var targetParts = targetFqn.Split('.');
            // The last dot-separated part is the unqualified name, e.g. "db.sch.orders" gives
            // "orders"; an alias equal to it marks this element as the target.
            var targetSimpleName = targetParts[targetParts.Length - 1];

            // The first table seen becomes the target when none is known yet.
            if (string.IsNullOrEmpty(targetFqn) || currentAliasName.Equals(targetSimpleName, StringComparison.OrdinalIgnoreCase))
            {
                localCtx.TargetTableName = tableName;
                localCtx.TargetTableAlias = tableAlias;
                // The AS flag is combined with OR, so once any chosen alias used AS, it stays set.
                localCtx.TargetTableAliasHasAs |= hasAsCorrelationName;
            }
            else
            {
                var currentTableName = tableName?.GetName(NameFormat.Fullname) ?? string.Empty;
                var currentSimpleAlias = localCtx.TargetTableAlias?.GetName(NameFormat.Fullname) ?? string.Empty;

                // Alias substitution rule
                if (currentTableName.Equals(targetFqn, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(currentAliasName))
                {
                    if (string.IsNullOrEmpty(currentSimpleAlias) || currentAliasName.Equals(targetSimpleName, StringComparison.OrdinalIgnoreCase))
                    {
                        localCtx.TargetTableAlias = tableAlias;
                        localCtx.TargetTableAliasHasAs |= hasAsCorrelationName;
                    }
                }
            }
        }

        /// <summary>
        /// Detects the presence of an AS correlation name keyword in a FROM element's parsed options.
        /// Returns true only for table factors with an AS correlation name option that has an explicit AS keyword.
        /// </summary>
        private bool HasAsCorrelationName(SqlFromElement element)
        {
            return element is SqlTableFactor table &&
                table.HasOptionType<SqlAsCorrelationName>() &&
                table.GetOption<SqlAsCorrelationName>().Aas.HasValue;
        }

        private void ProcessTables(
            SqlExpr right,
            ToSnowContext ctx,
            HashSet<DeleteFromClauseElement> elements,
            DeleteContextStruct localCtx)
        {
            if (right is not SqlEvaluationOperation cond)
            {
                return;
            };

            if (cond.Right is not ISqlName nameColumn)
            {
                return;
            };

            var column = CastToName(nameColumn);

            if (column is null)
            {
                return;
            }

            var targetAlias = localCtx.TargetTableAlias?.GetName(NameFormat.Fullname) ?? string.Empty;

            // Comparing the name convention is ignored for the moment
            var tableName = localCtx.TargetTableName?.GetName(NameFormat.Fullname) ?? string.Empty;
            // The right operand of a comparison is treated as a candidate table name, and it
            // counts only when the symbol resolver knows it as a table.
            var currentName = nameColumn.GetName(NameFormat.Fullname);
            var matchesAnyTarget = tableName.Equals(currentName, StringComparison.OrdinalIgnoreCase) ||
                targetAlias.Equals(currentName, StringComparison.OrdinalIgnoreCase);

            // The target itself, by name or alias, is never added, which keeps it out of the USING
            // list.
            if (string.IsNullOrEmpty(currentName) || !ctx.SymbolResolver.IsTable(currentName) || matchesAnyTarget)
            {
                return;
            }

            var delete = new DeleteFromClauseElement
            {
                TableName = nameColumn,
                ElementNode = Sql.TableOrQueryFactor(column)
            };

            elements.Add(delete);
        }

        private SqlName CastToName(ISqlName name)
        {
            if (name is SqlName result)
            {
                return result;
            }

            return null;
        }
    }
}
