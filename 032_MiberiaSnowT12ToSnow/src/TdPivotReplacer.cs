/*
 * Rewrites a source-dialect PIVOT table reference into a form Snowflake accepts, or leaves it
 * unchanged with issue decorations when it can't. NewNode first tries the multi-aggregate
 * rewriter. That path needs the full list of grouping columns: every column of the pivoted source
 * except the pivot and measure columns, read from the table's symbol or from a derived table's
 * leading SELECT list. If that path fails, HasNotSupportedCase flags unsupported shapes. Otherwise
 * a single FOR column with its first aggregate is rebuilt as a new pivot operation. All name sets
 * here share one comparer, so membership tests between pivot, measure and select-list names follow
 * one rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Exported through MEF under the "T12-&gt;SqlSnow" contract name as an IExtensibleAstDelegate.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPivotReplacer
    : TdSingleReplaceAstDelegate<SqlPivotUnpivotTableReference, SqlTableReference, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Detail texts passed with the PivotUnpivotNotSupportedCases issue, naming which unsupported
    /// shape was found.
    /// </summary>
    private const string MultipleFunctions = "MULTIPLE FUNCTION";
    private const string MultipleColumn = "MULTIPLE COLUMN";
    private const string InClauseSubquery = "IN CLAUSE SUBQUERY";
    private const string Asterisk = "*";
    /// <summary>
    /// Used by every name set built below, so names from symbols, select lists and aggregate
    /// arguments are matched consistently.
    /// </summary>
    private static readonly IEqualityComparer<string> ColumnNameComparer = new TdPivotColumnNameComparer();

    protected override bool IsApplicable(SqlPivotUnpivotTableReference node, T12ToSnowReplacerContext context)
    {
        return node.PivotUnpivot is SqlPivotOperation;
    }

    protected override SqlTableReference NewNode(SqlPivotUnpivotTableReference node, T12ToSnowReplacerContext ctx)
    {
        // Returning the original node from NewNode means no replacement is made.
        var pivotOperation = node.PivotUnpivot as SqlPivotOperation;

        if (pivotOperation == null)
        {
            return node;
        }

        // Conditions short-circuit in order: grouping columns are only collected once the pivot is
        // convertible and its pivot columns are known. The rewrite only runs if that grouping list
        // is complete.
        if (TdPivotMultiAggregateRewriter.IsConvertible(pivotOperation) &&
            TdPivotUnpivotHelper.TryGetPivotColumns(pivotOperation, out List<SqlName> pivotColumns) &&
            TryCollectCompleteGroupingColumns(
                node,
                ctx,
                pivotColumns,
                CollectMeasureColumnNames(pivotOperation),
                out List<SqlName> groupingColumns) &&
            TdPivotMultiAggregateRewriter.TryRewrite(
                node,
                pivotOperation,
                groupingColumns,
                ctx,
                out SqlTableReference? multiAggregateReplacement))
        {
            // Decorations on the original reference are carried over to the replacement, so issues
            // already attached to it are not lost.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(
                multiAggregateReplacement!,
                node,
                true);

            return multiAggregateReplacement!;
        }

        // Decorations are added inside the check, so an unsupported pivot is returned unchanged
        // but annotated.
        if (HasNotSupportedCase(pivotOperation, ctx))
            return node;

        // Single pivot column with a single aggregate: rebuilt as a Snowflake PIVOT.

        if (!TdPivotUnpivotHelper.TryGetSinglePivotColumn(pivotOperation, out SqlName pivotColumnName))
        {
            // The FOR clause did not yield a single column name; the node is kept as is.
            return node;
        }

        // The pivot column is needed twice: as the FOR column definition and as the expression
        // that replaces a literal or * aggregate argument.
        SqlPivotSingleColumn pivotColumnDefinition = Sql.PivotSingleColumn(pivotColumnName);
        SqlExpr pivotColumnExpr = TdPivotUnpivotHelper.ColumnNameToExpr(pivotColumnName);

        SqlPivotInClause inClause = pivotOperation.For.InClause;
        // inItemHasAlias becomes true when any IN alias is a quoted simple name, and then the
        // aggregate alias is quoted too. The other two flags detect a mix of aliased and plain IN
        // items.
        bool inItemHasAlias = false;
        bool hasNonAliasedInItems = false, hasAliasedInItems = false;

        // Value1 is safe here because a subquery IN clause already made HasNotSupportedCase return
        // true at the check above.
        foreach (ISqlPivotInItem item in inClause.ItemsOrSubquery.Value1!.Items)
        {
            if (!item.ContainsAs())
            {
                hasNonAliasedInItems = true;
                continue;
            }

            hasAliasedInItems = true;

            if (item is SqlPivotInItem sqlPivotInItem
                && sqlPivotInItem.Aas.HasValue
                && TdPivotUnpivotHelper.IsQuotedSimpleName(sqlPivotInItem.Aas.Value.Name))
            {
                inItemHasAlias = true;
            }
        }

        // Only the first aggregate is converted. More than one would have added a MULTIPLE
        // FUNCTION decoration, and the pivot would already have been returned unchanged.
        SqlAggregateExpressionAs convertedAggregate = ConvertAggregate(
            pivotOperation.AggregateFunctionList[0],
            pivotColumnExpr,
            inItemHasAlias,
            ctx);

        // A mix of aliased and non-aliased IN items gets an explicit derived-table column list.
        Option<SqlAsClause> outputAlias = pivotOperation.AsDerivedTableName;

        // For example, IN ('a' AS x, 'b') mixes both forms. The explicit column list is only built
        // when the grouping columns are fully known and non-empty.
        if (hasNonAliasedInItems && hasAliasedInItems
            && TryCollectCompleteGroupingColumns(
                node,
                ctx,
                [pivotColumnName],
                CollectMeasureColumnNames(pivotOperation),
                out List<SqlName> outputGroupingColumns)
            && outputGroupingColumns.Count > 0)
        {
            outputAlias = BuildOutputAlias(pivotOperation, outputGroupingColumns);
        }

        // Keeps the original pivot keyword, WITH list and alias (or the rebuilt alias), replacing
        // only the FOR clause and aggregate list.
        SqlPivotOperation pivotOperationReplace = Sql.PivotOperation(
            pivotOperation.PivotUnpivot,
            Sql.PivotForClause(pivotColumnDefinition, inClause),
            Sequence.Create<SqlAggregateExpressionAs, SqlComma>(convertedAggregate),
            (SqlWithAggregateFunctionList)pivotOperation.WithAggregateFunctionList,
            (SqlAsClause)outputAlias);
        return
            node.Copy(
                null,
                pivotOperationReplace,
                ctx);
    }

    /// <summary>
    /// The IN-subquery decoration goes on the IN clause, not the pivot node, so the return checks
    /// HasValue2 directly. Other cases are detected through the EWI count on the node, which also
    /// counts any EWIs already attached to it before this call.
    /// </summary>
    private bool HasNotSupportedCase(SqlPivotOperation node, T12ToSnowReplacerContext ctx)
    {
        if (node.AggregateFunctionList.Count > 1)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PivotUnpivotNotSupportedCases, CommentPos.Prefix, MultipleFunctions);
        }

        if (node.For.InClause.ItemsOrSubquery.HasValue2)
        {
            EwiProcessor.AddEwiDecoration(
                node.For.InClause,
                ctx,
                IssueName.PivotUnpivotNotSupportedCases,
                CommentPos.Prefix,
                InClauseSubquery);
        }
        else if ((node.For.Columns is SqlPivotNameColumnList nameColumnList
                  && nameColumnList.Columns.ColumnNames.Count > 1)
                 || node.For.InClause.ItemsOrSubquery.Value1!.Items.All(item =>
                     item is TdPivotInItem && ((TdPivotInItem)item).Exprs.Expressions.Count > 1)
            )
        {
            // Reached when the FOR clause lists several columns, or when every IN item is a
            // TdPivotInItem carrying several expressions.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PivotUnpivotNotSupportedCases, CommentPos.Prefix, MultipleColumn);
        }

        return node.For.InClause.ItemsOrSubquery.HasValue2 ||
               AssessmentDecorations.GetDecorationEwis(node, ctx.ItemInstance).Count > 0;
    }

    /// <summary>
    /// The alias is dropped to null when absent. When quoteAlias is set, it is rebuilt as a quoted
    /// identifier from its unquoted text, so an alias sales becomes "sales".
    /// </summary>
    private static SqlAggregateExpressionAs ConvertAggregate(
        SqlAggregateExpressionAs aggregate,
        SqlExpr? pivotColumnExpr,
        bool quoteAlias,
        T12ToSnowReplacerContext ctx)
    {
        var function = RewriteConstantAggregateArgument(aggregate.Function, pivotColumnExpr, ctx);

        if (!aggregate.Aas.HasValue)
        {
            return aggregate.Copy(function, null, ctx);
        }

        SqlAsClause aas = aggregate.Aas.Value;

        if (quoteAlias)
        {
            aas = Sql.AsClause(
                TdPivotUnpivotHelper.QuotedIdentifier(TdPivotUnpivotHelper.UnquotedNameText(aas.Name)));
        }

        return aggregate.Copy(function, aas, ctx);
    }

    private static Choice<SqlFunctionExpr, SqlGeneralSetFunction> RewriteConstantAggregateArgument(
        Choice<SqlFunctionExpr, SqlGeneralSetFunction> function,
        SqlExpr? pivotColumnExpr,
        T12ToSnowReplacerContext ctx)
    {
        // A literal or asterisk as the aggregate's first argument is replaced by the pivot column.
        if (pivotColumnExpr is null || !function.HasValue1)
        {
            // Only the plain function form is rewritten; the general set function form passes
            // through unchanged.
            return function;
        }

        SqlFunctionExpr functionExpr = function.Value1;
        SqlArgument? argument = FunctionArgumentUtils.GetArgumentAt(functionExpr, 0) as SqlArgument;

        if (argument is null || !IsRejectedPivotAggregateArgument(argument.Expr))
        {
            return function;
        }

        // The whole argument list is replaced with the single pivot column, so COUNT(*) over FOR
        // month becomes COUNT(month).
        return functionExpr.Copy(
            null,
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { Sql.Argument(pivotColumnExpr) }),
            ctx);
    }

    /// <summary>
    /// Three forms count as rejected: any literal, a select-all node with an asterisk, and a single
    /// name whose unquoted text is "*".
    /// </summary>
    private static bool IsRejectedPivotAggregateArgument(SqlExpr expr)
    {
        if (expr is SqlLiteralExpr)
        {
            return true;
        }

        if (expr is ISqlSelectAllColumns selectAll
            && selectAll.HasAsterisk)
        {
            return true;
        }

        return expr is SqlSingleNameExpr name
            && name.GetName(NameFormat.Unquoted) == Asterisk;
    }

    // Builds the derived-table alias with an explicit column name list: the grouping
    // columns followed by one output column per IN item.
    private static Option<SqlAsClause> BuildOutputAlias(
        SqlPivotOperation pivotOperation,
        List<SqlName> groupingColumns)
    {
        // Copies the list so the caller's grouping columns are not modified by the appends below.
        List<SqlName> columnNames = new(groupingColumns);
        // The aggregate alias is used unquoted as a suffix for each IN-item output column.
        string? aggregateAlias = pivotOperation.AggregateFunctionList[0].Aas.HasValue
            ? TdPivotUnpivotHelper.UnquotedNameText(pivotOperation.AggregateFunctionList[0].Aas.Value.Name)
            : null;

        foreach (ISqlPivotInItem item in pivotOperation.For.InClause.ItemsOrSubquery.Value1!.Items)
        {
            columnNames.Add(BuildOutputColumnName(item, aggregateAlias));
        }

        // "Tmp" is the fallback table alias when the pivot has no derived table name; an existing
        // name is kept.
        SqlName aliasName = Sql.SimpleName("Tmp");

        if (pivotOperation.AsDerivedTableName.HasValue)
        {
            aliasName = pivotOperation.AsDerivedTableName.Value.Name;
        }

        SqlColumnNameList aliasColumns = Sql.ColumnNameList((Sequence<SqlName, SqlComma>)columnNames);

        return Td.AsClause(aliasName, columnNameList: aliasColumns);
    }

    // Aliased item -> its alias (or "col"), suffixed with the aggregate alias if any.
    // Non-aliased item -> the quoted literal value, suffixed likewise, or "col" if not a literal.
    private static SqlName BuildOutputColumnName(
        ISqlPivotInItem item,
        string? aggregateAlias)
    {
        // With IN alias x and aggregate alias s, the result is x_s. It stays bare only if the
        // combination is a bare identifier and the original alias was not quoted; otherwise it is
        // quoted.
        if (item.ContainsAs())
        {
            if (!TdPivotUnpivotHelper.TryReadInAlias(item, out SqlName? innerName))
            {
                // An aliased item whose alias can't be read still gets a placeholder so the column
                // count matches the IN list.
                innerName = Sql.SimpleName("col");
            }

            string innerText = TdPivotUnpivotHelper.UnquotedNameText(innerName);

            if (aggregateAlias is null)
            {
                return TdPivotUnpivotHelper.IsBareSnowflakeIdentifier(innerText)
                       && !TdPivotUnpivotHelper.IsQuotedSimpleName(innerName)
                    ? innerName
                    : TdPivotUnpivotHelper.QuotedIdentifier(innerText);
            }

            string combined = innerText + "_" + aggregateAlias;

            return TdPivotUnpivotHelper.IsBareSnowflakeIdentifier(combined)
                   && !TdPivotUnpivotHelper.IsQuotedSimpleName(innerName)
                ? Sql.SimpleName(combined)
                : TdPivotUnpivotHelper.QuotedIdentifier(combined);
        }

        // Non-literal items fall back to "col". A literal 'Jan' with aggregate alias s yields a
        // quoted identifier containing 'Jan'_s, with the single quotes kept inside.
        if (!TryGetInLiteralValue(item, out string inValue))
        {
            return Sql.SimpleName("col");
        }

        return aggregateAlias is null
            ? TdPivotUnpivotHelper.QuotedIdentifier($"'{inValue}'")
            : TdPivotUnpivotHelper.QuotedIdentifier($"'{inValue}'_{aggregateAlias}");
    }

    private static bool TryGetInLiteralValue(ISqlPivotInItem item, out string inValue)
    {
        // Fails for items other than plain SqlPivotInItem, for non-literal expressions, for empty
        // literal text, and for text that is empty once quotes are removed.
        inValue = string.Empty;

        if (item is not SqlPivotInItem plain ||
            plain.Expr is not SqlLiteralExpr literal ||
            literal.Literal?.Text is not { Length: > 0 } text)
        {
            return false;
        }

        inValue = LiteralEmitterUtils.RemoveQuotes(text);
        return !string.IsNullOrEmpty(inValue);
    }

    /// <summary>
    /// Names referenced inside aggregate arguments are measure columns; they are later excluded
    /// from the grouping columns.
    /// </summary>
    private static HashSet<string> CollectMeasureColumnNames(SqlPivotOperation pivotOperation)
    {
        HashSet<string> names = new(ColumnNameComparer);

        foreach (SqlAggregateExpressionAs aggregate in pivotOperation.AggregateFunctionList)
        {
            if (TdPivotMultiAggregateRewriter.TryGetAggregateArgument(aggregate, out SqlExpr? argument))
            {
                AddMeasureColumnNames(argument, names);
            }
        }

        return names;
    }

    /// <summary>
    /// Recurses through the expression tree, collecting every name leaf except "*", so SUM(a + b)
    /// contributes both a and b.
    /// </summary>
    private static void AddMeasureColumnNames(Compound node, HashSet<string> names)
    {
        if (node is SqlExprName exprName)
        {
            string exprNameText = exprName.GetName(NameFormat.Unquoted);

            if (exprNameText != Asterisk)
            {
                names.Add(exprNameText);
            }

            return;
        }

        foreach (Compound child in node.Children(false))
        {
            AddMeasureColumnNames(child, names);
        }
    }

    private static bool TryCollectCompleteGroupingColumns(
        SqlPivotUnpivotTableReference node,
        T12ToSnowReplacerContext context,
        IReadOnlyList<SqlName> pivotColumns,
        HashSet<string> measureColumnNames,
        out List<SqlName> groupingColumns)
    {
        groupingColumns = new List<SqlName>();
        // Starts from the measure names and adds each pivot column's unquoted uppercase name,
        // skipping empty ones.
        HashSet<string> excludedNames = new(measureColumnNames, ColumnNameComparer);

        foreach (SqlName pivotColumn in pivotColumns)
        {
            string pivotColumnText = pivotColumn.GetName(NameFormat.UnquotedUppercase);

            if (!string.IsNullOrEmpty(pivotColumnText))
            {
                excludedNames.Add(pivotColumnText);
            }
        }

        if (node.TableReference is SqlTableOrQueryFactor tableFactorRef)
        {
            // The table is looked up by its unquoted uppercase name. If no symbol is found, its
            // columns can't be enumerated and the collection fails.
            SqlTableSymbol? tableSymbol = SymbolUtils.GetSymbol<SqlTableSymbol>(
                context,
                tableFactorRef.TableOrQuery.GetName(NameFormat.UnquotedUppercase));

            if (tableSymbol is null)
            {
                return false;
            }

            groupingColumns = GetPivotTableColumnNames(tableSymbol, excludedNames);
            return true;
        }

        // A derived table with its own column list is skipped, since those names, not the select
        // list, would be the visible columns.
        if (node.TableReference is SqlDerivedTableFactor derivedTableRef
            && derivedTableRef.GetOption<SqlColumnNameList>() is null
            && derivedTableRef.DerivedTable is SqlSubQuery subQuery)
        {
            SqlSelect? query = TryGetLeadingSelect(subQuery.QueryExpression);

            if (query is not null
                && TryGetColumnNamesFromQuery(query, excludedNames, out groupingColumns))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// For a set operation only the left SELECT is used, as its select list names the result
    /// columns.
    /// </summary>
    private static SqlSelect? TryGetLeadingSelect(ISqlQuery? queryExpression)
    {
        if (queryExpression is SqlSelect select)
        {
            return select;
        }

        if (queryExpression is SqlSetOperation setOperation
            && setOperation.Left is SqlSelect leftSelect)
        {
            return leftSelect;
        }

        return null;
    }

    /// <summary>
    /// Fails on any * column or unnamed expression. Plain and qualified names keep their raw text,
    /// and aliases are taken unquoted uppercase.
    /// </summary>
    private static bool TryGetColumnNamesFromQuery(
        SqlSelect query,
        HashSet<string> excludedNames,
        out List<SqlName> groupingColumns)
    {
        groupingColumns = new List<SqlName>();
        HashSet<string> names = new(ColumnNameComparer);

        foreach (SqlExpr selectColumn in query.SelectBody.Columns)
        {
            if (selectColumn is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return false;
            }

            string? columnName = selectColumn switch
            {
                SqlSingleNameExpr singleName => singleName.Name.Text,
                SqlQualifiedNameExpr { Right: SqlSingleNameExpr rightName } => rightName.Name.Text,
                SqlExprAlias { Alias.HasValue: true } alias => alias.Alias!.Value.Name
                    .GetName(NameFormat.UnquotedUppercase),
                _ => null
            };

            if (string.IsNullOrEmpty(columnName) || columnName == Asterisk)
            {
                return false;
            }

            names.Add(columnName);

            if (!excludedNames.Contains(columnName))
            {
                groupingColumns.Add(Sql.SimpleName(columnName));
            }
        }

        // Each pivot and measure column must appear in the select list. Otherwise the grouping
        // list could be missing columns, and the collection fails.
        foreach (string excludedName in excludedNames)
        {
            if (!names.Contains(excludedName))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Non-column symbols and excluded names are skipped, and a null symbol list is treated as
    /// empty. Output follows the symbol order.
    /// </summary>
    private static List<SqlName> GetPivotTableColumnNames(
        SqlTableSymbol tableSymbol,
        HashSet<string> excludedNames)
    {
        List<SqlName> groupingColumns = new();

        foreach (ISymbol symbol in tableSymbol.Symbols ?? Array.Empty<ISymbol>())
        {
            if (symbol is not ColumnSymbol columnSymbol ||
                excludedNames.Contains(columnSymbol.Name))
            {
                continue;
            }

            groupingColumns.Add(Sql.SimpleName(columnSymbol.Name));
        }

        return groupingColumns;
    }
}
