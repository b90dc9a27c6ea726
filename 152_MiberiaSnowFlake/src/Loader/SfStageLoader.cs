/*
 * Builds a stage symbol for each SfCreateStage node and is exported through MEF under the
 * "FullSemanticAnalysis" contract. GetSymbolName gives the node's single name, and CreateScope
 * builds the SfStageSymbol from data.Key and the current top-level name and schema of the loader
 * context.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snowflake.Loader;

/// <summary>
/// Creates a stage symbol for each stage declaration.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SfStageLoader : TopLevelScopeLoader<SfCreateStage, SfSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(SfCreateStage node, SfSymbolLoaderContext ctx)
    {
        return new SqlName[] { node.Name };
    }

    protected override IScopeSymbol CreateScope(SfCreateStage node, SfSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The empty database name is dropped by CreateQualifiedName, so the symbol's FullName
        // comes out as schema.name, for example "S1.ST1".
        return new SfStageSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, "");
    }
}
