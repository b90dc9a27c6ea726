/*
 * Rewrites an UPDATE under a WITH clause whose FROM clause joins tables, taking the target, its
 * alias and the filter from that FROM clause. The target is the first table factor found there,
 * either standalone or on the left of a join. The ON condition of the first qualifying natural
 * qualified join becomes the new WHERE condition. GetTablesFromUpdateOptions keeps the FROM tables
 * except those carrying the very alias node given. Name checks here use ordinal case-insensitive
 * string comparison.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

[Export("Transformer", typeof(IWithUpdateHelper))]
public class WithUpdateTransformer : WithUpdateTransformerHelper
{
    protected override SqlName GetTargetName(SqlUpdateStatement updateStatement, out SqlAsCorrelationName asCorrelationName)
    {
        // The target is the first FROM element that is a table factor or a join with a table
        // factor on its left; null is returned when none exists.
        SqlFromClause fromClause = GetFromClause(updateStatement.UpdateOptions.ToList());
        asCorrelationName = null;
        if (fromClause != null)
        {
            foreach (SqlFromElement table in fromClause.Tables)
            {
                if (table is SqlTableOrQueryFactor tableOrQueryFactor)
                {
                    // Returns the factor's existing alias node, or null when it has no alias.
                    asCorrelationName = tableOrQueryFactor.GetOption<SqlAsCorrelationName>();
                    return tableOrQueryFactor.TableOrQuery;
                }

                if (table is SqlJoinedTable joinedTable && joinedTable.TableReference is SqlTableOrQueryFactor joinedTableOrQueryFactor)
                {
                    asCorrelationName = joinedTableOrQueryFactor.GetOption<SqlAsCorrelationName>();
                    return joinedTableOrQueryFactor.TableOrQuery;
                }
            }
        }

        return null;
    }

    protected override bool CheckFromClauseInFirstCase(SqlUpdateStatement updateStatement, string lastCteName, out bool returnValue)
    {
        SqlFromClause fromClause = GetFromClause(updateStatement.UpdateOptions.ToList());
        returnValue = false;
        if (fromClause != null)
        {
            // Only the first join with a table factor on its left is checked. Standalone factors
            // and other joins are skipped.
            foreach (SqlFromElement table in fromClause.Tables)
            {
                if (table is SqlJoinedTable joinedTable && joinedTable.TableReference is SqlTableOrQueryFactor tableFactor)
                {
                    // This comparison is ordinal and case-insensitive, like the identifier
                    // comparer.
                    returnValue = !string.Equals(tableFactor.TableOrQuery.GetName(), lastCteName, StringComparison.OrdinalIgnoreCase);
                    // True means a join was found, and returnValue then tells whether its left
                    // table is not the last CTE. False means no such join, with returnValue left
                    // false.
                    return true;
                }
            }
        }

        return false;
    }

    protected override SqlUpdateWhereOption GetWhereClause(
        List<SqlUpdateOption> options,
        SqlAsCorrelationName correlationNameFromTable = null,
        SqlAsCorrelationName correlationNameFromCte = null)
    {
        SqlFromClause fromClause = GetFromClause(options);
        if (fromClause != null)
        {
            foreach (SqlFromElement table in fromClause.Tables)
            {
                if (table is SqlJoinedTable joinedTable)
                {
                    // Joined tables of other kinds, or with a non-ON specification, are passed
                    // over, and the search continues to the next element.
                    if (joinedTable.Join is TSqlNaturalQualifiedJoin naturalJoin
                        && naturalJoin.Specification.Value is SqlOnCondition on)
                    {
                        return GetNewUpdateWhereOption(on.Condition, correlationNameFromTable, correlationNameFromCte);
                    }
                }
            }
        }

        return null;
    }

    protected override SqlAsCorrelationName GetAsCorrelationName(SqlFromClause fromClause = null, SqlName firstCteName = null)
    {
        // Either argument missing means no alias can be matched.
        if (fromClause == null || firstCteName == null)
        {
            return null;
        }

        foreach (SqlFromElement table in fromClause.Tables)
        {
            if (table is SqlJoinedTable joinedTable)
            {
                if (joinedTable.TableReference is SqlTableOrQueryFactor tableOrQueryFactor)
                {
                    if (string.Equals(tableOrQueryFactor.TableOrQuery.GetName(), firstCteName.GetName(), StringComparison.OrdinalIgnoreCase))
                    {
                        // A match on the left side returns the existing alias node itself,
                        // possibly null, not a copy.
                        return tableOrQueryFactor.GetOption<SqlAsCorrelationName>();
                    }
                    else if (joinedTable.Join is TSqlNaturalQualifiedJoin naturalQualifiedJoin)
                    {
                        if (naturalQualifiedJoin.TableReference2.Value is SqlTableOrQueryFactor toqFactor
                            && string.Equals(toqFactor.TableOrQuery.GetName(), firstCteName.GetName(), StringComparison.OrdinalIgnoreCase))
                        {
                            // A match on the right side gets a fresh alias node; when the right
                            // table has no alias, null is returned.
                            SqlAsCorrelationName rightAlias = toqFactor.GetOption<SqlAsCorrelationName>();
                            return rightAlias == null ? null : Sql.AsCorrelationName(true, rightAlias.CorrelationName.Value);
                        }
                    }
                }
            }
        }

        return null;
    }

    protected override List<SqlFromElement> GetTablesFromUpdateOptions(Sequence<SqlUpdateOption> updateOptions, SqlAsCorrelationName asCorrelationName = null)
    {
        List<SqlFromElement> tables = new();
        // Only a FROM option placed first is read; otherwise the list is empty.
        if (updateOptions.First is SqlUpdateFromOption sqlUpdateFromOption)
        {
            foreach (SqlFromElement fromElement in sqlUpdateFromOption.FromClause.Tables)
            {
                if (fromElement is SqlJoinedTable joinedTable)
                {
                    tables.Add(GetFromElementFromJoinedTable(joinedTable, asCorrelationName));
                }
                else if (fromElement is SqlTableOrQueryFactor
                    || (fromElement is SqlTableValuedFunctionCall tableValuedFunctionCall
                        && IsDifferentFromCorrelationName(tableValuedFunctionCall.GetOption<SqlAsCorrelationName>(), asCorrelationName)))
                {
                    tables.Add(fromElement);
                }
            }
        }

        return tables;
    }

    private SqlFromElement GetFromElementFromJoinedTable(
        SqlJoinedTable joinedTable,
        SqlAsCorrelationName asCorrelationName = null)
    {
        // The left factor is preferred. The right side of a natural qualified join is tried only
        // when the left does not qualify, and null is returned when neither does.
        if (joinedTable.TableReference is SqlTableOrQueryFactor tableOrQueryFactor
            && IsDifferentFromCorrelationName(tableOrQueryFactor.GetOption<SqlAsCorrelationName>(), asCorrelationName))
        {
            return tableOrQueryFactor;
        }
        else if (joinedTable.Join is TSqlNaturalQualifiedJoin naturalJoin
            && naturalJoin.TableReference2.Value is SqlTableOrQueryFactor factor
            && IsDifferentFromCorrelationName(factor.GetOption<SqlAsCorrelationName>(), asCorrelationName))
        {
            return factor;
        }

        return null;
    }

    private bool IsDifferentFromCorrelationName(
        SqlAsCorrelationName correlationNameInTable,
        SqlAsCorrelationName correlationNameInCte = null)
    {
        // This compares node identity, not alias text: two separate alias nodes spelling the same
        // name count as different, and two nulls count as equal. So an unaliased function call is
        // dropped when no alias is given.
        return !ReferenceEquals(correlationNameInTable, correlationNameInCte);
    }
}
