/*
 * Opens the scope of a custom type named on the left of ::, so that the static method on the right
 * resolves against that type's members. CreateScopeData looks up the left name as a
 * SqlTopLevelCustomTypeSymbol and carries the symbol it finds in SymbolCopy. CreateScope then
 * returns that existing symbol and does not build a new one.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Loader;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Transact.SymbolTable.Loader;

/// <summary>
/// Registers the type scope of static method scope resolution calls
/// (like <c>geography::STMPointFromGeoJSON</c> or <c>geometry::UnionAggregate</c>)
/// so they can be validated as well.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlTypeStaticMethodReferenceLoader : BaseScopeLoader<TSqlScopeResolution, TSqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<ScopeData> CreateScopeData(TSqlScopeResolution node, TSqlSymbolLoaderContext ctx)
    {
        if (node.Left is not ISqlName name)
        {
            // A left side that is not a name, or a name that resolves to no custom type, gets no
            // scope.
            return Array.Empty<ScopeData>();
        }

        var text = name.GetName(NameFormat.SimpleQualified);
        var type = ctx.SymbolResolver.GetSymbol<SqlTopLevelCustomTypeSymbol>(text);
        return type is not null
            ? [new ScopeData(type.ScopeName) { SymbolCopy = type }]
            : Array.Empty<ScopeData>();
    }

    /// <summary>
    /// Each item that CreateScopeData yields has SymbolCopy set to the type it found.
    /// </summary>
    protected override IScopeSymbol CreateScope(TSqlScopeResolution node, TSqlSymbolLoaderContext ctx, ref ScopeData data)
        => data.SymbolCopy!;
}
