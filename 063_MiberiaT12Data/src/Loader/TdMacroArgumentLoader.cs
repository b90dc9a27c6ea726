/*
 * Loads each macro argument as a parameter symbol during full semantic analysis. The symbol is
 * named from the argument's column name in simple format, and its type is built from the declared
 * column type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdMacroArgumentLoader : SymbolLoaderDelegate<TdMacroArgument, TdSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<SymbolData> CreateSymbolData(TdMacroArgument node, TdSymbolLoaderContext ctx)
    {
        yield return new SymbolData(node.ColumnName.GetName(NameFormat.Simple));
    }

    protected override ISymbol CreateSymbol(TdMacroArgument node, TdSymbolLoaderContext ctx, ref SymbolData data)
    {
        // The type analyzer converts the declared ColumnType into a symbol type; every argument
        // gets ParameterModeKind.DefaultMode.
        return new ParameterSymbol(data.Key, data.Name, ctx.TypeAnalyzer.CreateType(node.ColumnType), ParameterModeKind.DefaultMode);
    }
}
