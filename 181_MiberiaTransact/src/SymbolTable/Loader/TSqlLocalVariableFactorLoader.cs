/*
 * Builds the correlation scope for a variable used as a table source, and picks the symbol by the
 * variable's type. CreateScopeData names the scope after the alias, CreateScope resolves the
 * variable through the symbol table loader, and VisitScope then adds any explicit column list for
 * table-typed variables. A table-typed variable gets a plain table symbol under the alias. Any
 * other variable gets a table symbol keyed by the variable name, filled from multi-type contents
 * and wrapped in an alias symbol.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Loader;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable.Loader;

/// <summary>
/// Registers the correlation scope of a variable used as a table source,
/// such as <c>FROM @variable AS alias (...)</c>.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlLocalVariableFactorLoader : BaseScopeLoader<TSqlVariableFactor, TSqlSymbolLoaderContext>
{
    public override int Priority => 1;

    /// <summary>
    /// The name is null when there is no AS alias, and CreateScope then stops before it uses the
    /// name.
    /// </summary>
    protected override IEnumerable<ScopeData> CreateScopeData(TSqlVariableFactor node, TSqlSymbolLoaderContext ctx)
        => new[]
        {
            new ScopeData(node.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value.GetName(NameFormat.SimpleQualified))
        };

    protected override IScopeSymbol? CreateScope(TSqlVariableFactor node, TSqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Without an alias there is no name to scope by, so no scope is created and the visitor
        // skips the node's children.
        if (!node.HasOptionType<SqlAsCorrelationName>())
        {
            ctx.Visitor.SkipChildren();
            return null;
        }

        var variableName = node.Variable.GetName(NameFormat.SimpleQualified);
        var variableSymbol = ctx.SymbolTableLoader.GetSymbol(variableName);
        // For example, for a table variable @t used as FROM @t AS x (a, b), x becomes a table
        // symbol and VisitScope later adds a and b.
        if (variableSymbol is ISqlTypeSymbol typeSymbol && typeSymbol.Type == SqlType.Table)
        {
            return new SqlTableSymbol(data.Key, data.Name, false, String.Empty);
        }

        var keyFactory = ctx.Factory.KeyFactory;
        // When the variable symbol is neither table-typed nor a multi-type collection, this table
        // stays empty, and the alias still wraps it.
        var tableSymbol = new SqlTableSymbol(keyFactory.CreateKey(variableName), variableName, false, String.Empty);
        tableSymbol.SetRepository(ctx.SymbolTableLoader.Repository);
        // Materialize the columns of a multi-type variable as table columns so
        // `alias.column` references resolve.
        AddColumnsFromMultiType(tableSymbol, keyFactory, variableSymbol);
        var aliasSymbol = new AliasSymbol(data.Key, data.Name, tableSymbol.Key);
        aliasSymbol.SetRepository(ctx.SymbolTableLoader.Repository);
        // The table sits inside the alias, so alias.column lookups reach the materialized columns
        // through it.
        aliasSymbol.ToBuilder(false).AddSymbol(tableSymbol);
        return aliasSymbol;
    }

    protected override void VisitScope(TSqlVariableFactor node, TSqlSymbolLoaderContext ctx)
    {
        var variableName = node.Variable.GetName(NameFormat.SimpleQualified);
        // Only table-typed variables take a column list here, because other variables already got
        // their columns in CreateScope.
        if (ctx.SymbolTableLoader.GetSymbol(variableName) is not ISqlTypeSymbol variableSymbol
            || variableSymbol.Type != SqlType.Table)
        {
            return;
        }

        if (!node.HasOptionType<SqlColumnNameList>())
        {
            return;
        }

        foreach (var columnName in node.GetOption<SqlColumnNameList>().ColumnNames)
        {
            // Only the last part of each column name is used, and the column's type name is the
            // variable type's name, added to the loader's current scope.
            ctx.SymbolTableLoader.AddColumn(
                columnName.GetEnd().Text,
                new SqlSymbolType(SqlType.Table, variableSymbol.Type.Name),
                null,
                null,
                ctx.SymbolTableLoader.CurrentScope.ToScope());
        }
    }

    /// <summary>
    /// Materializes the contents of a multi-type collection variable as columns of the
    /// given table symbol, so that <c>alias.column</c> references over such a variable
    /// resolve. Any other variable is skipped.
    /// </summary>
    private static void AddColumnsFromMultiType(
        SqlTableSymbol tableSymbol,
        SqlSymbolKeyFactory keyFactory,
        ISymbol variableSymbol)
    {
        if (variableSymbol is not ISqlTypeSymbol { Type: SqlMultiTypeCollectionSymbolType multiType })
        {
            return;
        }

        var builder = tableSymbol.ToBuilder(false);
        foreach (var contentInfo in multiType.Contents)
        {
            // Each content item becomes one column that uses the item name for its key, name and
            // last argument, and the item's symbol type.
            var columnSymbol = new ColumnSymbol(keyFactory.CreateKey(contentInfo.ItemName), contentInfo.ItemName, contentInfo.SymbolType, [], contentInfo.ItemName);
            builder.AddSymbol(columnSymbol);
        }
    }
}
