/*
 * Turns a named table return variable into a local variable symbol of table type. A RETURNS TABLE
 * without a variable name yields no symbol data, so nothing is registered.
 */
#nullable enable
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
/// Registers the named table-result return variable such as
/// <c>RETURNS @items TABLE (...)</c> as a local variable of table type.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlReturnsTableVariableLoader : SymbolLoaderDelegate<TSqlReturnsTableType, TSqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<SymbolData> CreateSymbolData(TSqlReturnsTableType node, TSqlSymbolLoaderContext ctx)
    {
        if (!node.VariableName.HasValue)
        {
            yield break;
        }

        yield return new SymbolData(node.VariableName.Value.GetName(NameFormat.SimpleQualified));
    }

    /// <summary>
    /// The kind and the type name both come from SqlType.Table, because a RETURNS table variable
    /// has no separately named type.
    /// </summary>
    protected override ISymbol CreateSymbol(TSqlReturnsTableType node, TSqlSymbolLoaderContext ctx, ref SymbolData data)
        => new LocalVariableSymbol(data.Key, data.Name, new SqlSymbolType(SqlType.Table, SqlType.Table.ToString()), false);
}
