/*
 * Builds T12-specific symbols for CREATE TABLE and CREATE PROCEDURE statements, extending the ANSI
 * symbol factory through one shared instance. Table creation first chooses between a volatile
 * TdTableSymbol, built from the table scope, index names and element names, and the base table
 * symbol. Afterwards a range partition and a primary index from the node are recorded on the
 * result when it is a SqlTableSymbol. Column names of CREATE TABLE AS subqueries come from an
 * explicit column list or, failing that, from the SELECT output names. Procedure symbols carry the
 * parsed dynamic result set count and the procedure parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.SymbolTable;

/// <summary>
/// Represents the Symbol Table Factory for T12.
/// </summary>
public class TdSymbolFactory : SqlSymbolFactory
{
    private const string ExpectedIndexPrefix = "index";
    /// <summary>
    /// Created on the first read of Instance and reused afterwards; the private constructor keeps
    /// other code from making more.
    /// </summary>
    private static TdSymbolFactory? instance;

    /// <inheritdoc/>
    protected override SqlTypeAnalyzer TypeAnalyzer { get; } = TdTypeAnalyzer.Instance;

    private TdSymbolFactory()
    {
    }

    /// <summary>
    /// Gets the instance of the T12 SQL symbol Factory.
    /// </summary>
    public static TdSymbolFactory Instance => instance ??= new TdSymbolFactory();

    /// <inheritdoc/>
    public override ITableSymbol CreateTable(ISymbolKey key, SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        ITableSymbol tableSymbol;

        // Only a volatile scope gets the T12 symbol here, and a null or any other scope goes to
        // the base factory. This path needs TableContentsSource to have a value, since it is read
        // with the null-forgiving operator.
        if (GetTableScope(node) is TdVolatileTableScope)
        {
            tableSymbol = new TdTableSymbol(
                key: key,
                tableName: ctx.CurrentTopLevelName!,
                isVolatile: true,
                indexNames: GetIndexes(node),
                isGlobalTemporary: IsGlobalTemporary(node),
                tableElementList: GetElementNamesList(node.TableContentsSource!.Value));
        }
        else
        {
            tableSymbol = base.CreateTable(key, node, ctx);
        }

        var rangePartition = node.GetRangePartition();
        // Partition info is applied to the symbol from either branch, but only when the node has a
        // range partition and the symbol is a SqlTableSymbol.
        if (rangePartition is { } rp && tableSymbol is SqlTableSymbol sqlTable)
        {
            var kindString = rp.Kind switch
            {
                PartitionBoundKind.Date => "date",
                PartitionBoundKind.Numeric => "numeric",
                _ => null,
            };
            // Kinds other than Date and Numeric still record the partition column and range, just
            // with null bounds.
            var bounds = kindString is null
                ? null
                : new PartitionRangeBounds(kindString, rp.Lower, rp.Upper, rp.Interval);
            sqlTable.SetPartitionInfo(rp.Column, rp.Range, bounds);
        }

        // Runs for volatile and non-volatile tables alike, after any partition info has been set.
        CapturePrimaryIndexAsNonKeyConstraint(node, tableSymbol);

        return tableSymbol;
    }

    private static SqlTableScope? GetTableScope(SqlCreateTable node)
    {
        // The scope can sit in either of two attribute shapes; when the attributes are missing or
        // the option carries no scope, the result is null.
        if (node.TableStart is not TdCreateTableStart { Attributes.HasValue: true } createStart)
        {
            return null;
        }

        return createStart.Attributes.Value switch
        {
            TdCreateTableOptionScope { TableScope.HasValue: true } optionScope => optionScope.TableScope.Value,
            TdCreateTableScopeOption { TableScope.HasValue: true } scopeOption => scopeOption.TableScope.Value,
            _ => null
        };
    }

    private static void CapturePrimaryIndexAsNonKeyConstraint(SqlCreateTable node, ITableSymbol symbol)
    {
        // Nothing is recorded when the table has no primary index or the symbol is not a
        // SqlTableSymbol.
        if (node.GetPrimaryIndex() is (var columns, var isTemporal) && symbol is SqlTableSymbol sqlSymbol)
        {
            sqlSymbol.SetPrimaryIndex(columns, isTemporal);
        }
    }

    /// <inheritdoc/>
    public override IProcedureSymbol CreateProcedure(ISymbolKey key, SqlCreateProcedure node, SqlSymbolLoaderContext ctx)
    {
        // The result set count comes from the DYNAMIC RESULT SETS characteristic, where 0 means
        // the clause was absent and -1 means unparsable text.
        return new TdProcedureSymbol(
            key,
            ctx.CurrentTopLevelName!,
            ctx.CurrentTopLevelSchema,
            GetDynamicResultSetsNumber(node),
            GetProcedureParameters(node));
    }

    protected override ImmutableList<string> GetElementNamesList(ISqlTableContentsSource source)
    {
        if (source is not SqlAsSubqueryClause asSubquery)
        {
            return base.GetElementNamesList(source);
        }

        // An explicit column list in the AS clause wins over anything derived from the query
        // itself.
        if (asSubquery.ColumnNameList is { HasValue: true } columnNameList)
        {
            return columnNameList.Value.ColumnNames
                .Select(columnName => columnName.GetName(NameFormat.Simple))
                .ToImmutableList();
        }

        // SELECT output names are used only when every column has a simple name or alias and none
        // repeat ignoring case. For example, SELECT a, b AS c gives a and c, while SELECT a, A or
        // SELECT * gives null and so the empty list below.
        if (asSubquery.TableSubquery.QueryExpression is SqlSelect select &&
            TdSelectOutputNames.Get(select) is { } outputNames)
        {
            return outputNames;
        }

        return ImmutableList<string>.Empty;
    }

    /// <inheritdoc/>
    protected override bool IsGlobalTemporary(SqlCreateTable node) =>
        node.TableStart is TdCreateTableStart { Attributes.HasValue: true } createStart &&
        createStart.Attributes.Value is TdCreateTableScopeOption { TableScope.HasValue: true } scopeOption &&
        scopeOption.TableScope.Value is SqlTemporaryScope { Keyword.HasValue: true } temporary &&
        temporary.Keyword.Value.Text.Equals("Global", StringComparison.OrdinalIgnoreCase) ||
        base.IsGlobalTemporary(node);

    private string GetIndexConstraintName(SqlName? name, IEnumerable<SqlName> referencedConstraints)
    {
        const string expectedIndexPrefix = ExpectedIndexPrefix;
        // The index prefix goes to the shared name generator together with the name and the
        // indexed columns.
        return this.GenerateIndexName(name, referencedConstraints, expectedIndexPrefix);
    }

    private ImmutableList<string> GetIndexes(SqlCreateTable node)
    {
        var result = new List<string>();

        // A table filled from a subquery or another source has no element list, so it returns no
        // index names at all, and its table options are not scanned either.
        if (node.TableContentsSource.Value is not SqlTableElementList element)
        {
            return ImmutableList.Create<string>();
        }

        // Unique constraint names come first, in declaration order, followed by primary or base
        // index names from the table options.
        foreach (var tableElement in element.TableElements)
        {
            if (tableElement is SqlTableConstraintDefinition constraintDefinition &&
                constraintDefinition.TableConstraint is SqlUniqueConstraintDefinition uniqueConstraintDefinition)
            {
                List<SqlName> columns = uniqueConstraintDefinition.ColumnList.Select(element => element.ColumnName).ToList();
                result.Add(
                    this.GetUniqueConstraintName(
                        constraintDefinition.ConstraintNameDefinition.Value?.Name,
                        columns));
            }
        }

        foreach (var createTableOption in node.CreateTableOptions)
        {
            if (createTableOption is TdIndexDefinitionOrPartitionOption { Value: TdBaseOrPrimaryIndex baseOrPrimaryIndex })
            {
                result.Add(this.GetIndexConstraintName(
                    baseOrPrimaryIndex.IndexName.Value,
                    baseOrPrimaryIndex.IndexColumns.ColumnNames));
            }
        }

        return result.ToImmutableList();
    }

    private int GetDynamicResultSetsNumber(SqlCreateProcedure node)
    {
        // Stays 0 when the procedure has no DYNAMIC RESULT SETS characteristic.
        int resultSetsNumber = 0;

        foreach (var characteristic in node.RoutineCharacteristics)
        {
            // If several such characteristics appear, the last one wins. Text that parses as an
            // integer, such as 5, is used as it is; any other text gives -1.
            if (characteristic is SqlDynamicResultSetRoutineCharacteristic dynamicResultSetRoutineCharacteristic)
            {
                // When the DYNAMIC RESULT SETS clause is omitted, the number of result sets is zero by default.
                // When a query contains a dynamic result set, the total number of dynamic result sets is unlimited.
                resultSetsNumber =
                    int.TryParse(dynamicResultSetRoutineCharacteristic.MaximumReturnedResultSet.Text, out var number)
                        ? number
                        : -1;
            }
        }

        return resultSetsNumber;
    }
}
