/*
 * Registers the rowset of a call like @doc.nodes(...) AS alias(cols) as a query scope, then adds
 * each listed column with the XML type. CreateScopeData yields one scope only when the call is
 * named as a dotted nodes method and has an alias that no table in the enclosing statement already
 * uses. CreateScope makes a QuerySymbol for it, and VisitScope adds the columns.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Loader;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Linq;

namespace Miberia.Transact.SymbolTable.Loader;

/// <summary>
/// Registers the row source yielded by the T-SQL xquery <c>nodes()</c> method
/// (for example <c>CROSS APPLY @xml.nodes('/root/item') AS item(value)</c>), which the
/// grammar parses as a two-part table-valued function call.
///
/// Each column listed in the correlation name is registered with the XML type.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesRowsetLoader : BaseScopeLoader<SqlTableValuedFunctionCall, TSqlSymbolLoaderContext>
{
    private const string NodesMethodName = "nodes";

    public override int Priority => 1;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlTableValuedFunctionCall node, TSqlSymbolLoaderContext ctx)
    {
        var correlationName = GetCorrelationName(node);
        return correlationName is not null && !IsNamedByTableReference(correlationName, ctx)
            ? [new ScopeData(correlationName)]
            : Array.Empty<ScopeData>();
    }

    protected override IScopeSymbol CreateScope(SqlTableValuedFunctionCall node, TSqlSymbolLoaderContext ctx, ref ScopeData data)
        => new QuerySymbol(data.Key, data.Name, false);

    protected override void VisitScope(SqlTableValuedFunctionCall node, TSqlSymbolLoaderContext ctx)
    {
        if (node.GetOption<SqlColumnNameList>() is not { } columnNameList)
        {
            return;
        }

        foreach (var columnName in columnNameList.ColumnNames)
        {
            ctx.SymbolTableLoader.AddColumn(
                columnName.GetName(NameFormat.SimpleQualified),
                TSqlPredefinedTypes.Xml,
                null,
                null,
                ctx.SymbolTableLoader.CurrentScope.ToScope());
        }
    }

    private static string? GetCorrelationName(SqlTableValuedFunctionCall node)
    {
        // The method name is matched case-insensitively on the right part of a dotted name, so
        // @x.NODES qualifies but a one-part nodes call does not.
        if (node.Name is not SqlDotName dotName
            || !dotName.Right.GetName(NameFormat.SimpleQualified)
                .Equals(NodesMethodName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // An AS clause whose correlation name has no value counts as no alias.
        return node.GetOption<SqlAsCorrelationName>() is { CorrelationName: { HasValue: true, Value: { } correlationName } }
            ? correlationName.GetName(NameFormat.SimpleQualified)
            : null;
    }

    private static bool IsNamedByTableReference(string correlationName, TSqlSymbolLoaderContext ctx)
    {
        // Do not register the rowset when a table referenced by the enclosing
        // statement already uses the same name.
        if (ctx.GetParents().FirstOrDefault(ctx, static (_, parent) => parent is ISqlStatement) is not ISqlStatement statement)
        {
            return false;
        }

        // Names are compared as keys from the key factory, so matching follows that factory's key
        // equality. For example, in FROM item CROSS APPLY item.x.nodes('/r') AS item(v), the table
        // item shares the alias, so no scope is made.
        var correlationKey = ctx.Factory.KeyFactory.CreateKey(correlationName);
        return statement.Descendants().OfType<ISqlSingleTableReference>()
            .Any(reference => reference.GetBaseTableName() is { } tableName
                && correlationKey.Equals(ctx.Factory.KeyFactory.CreateKey(
                    tableName.GetName(NameFormat.SimpleQualified))));
    }
}
