/*
 * Builds a stream symbol for each SfCreateStream node and is exported through MEF under the
 * "FullSemanticAnalysis" contract. GetSymbolName gives the node's single name, and CreateScope
 * builds the SfStreamSymbol from data.Key and the current top-level name and schema of the loader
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
/// Creates a stream symbol for each stream declaration.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SfStreamLoader : TopLevelScopeLoader<SfCreateStream, SfSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(SfCreateStream node, SfSymbolLoaderContext ctx)
    {
        return new SqlName[] { node.Name };
    }

    protected override IScopeSymbol CreateScope(SfCreateStream node, SfSymbolLoaderContext ctx, ref ScopeData data)
    {
        // With an empty database name, FullName keeps only the schema and the name, for example
        // "S1.STR1"; the name comes from ctx.CurrentTopLevelName.
        return new SfStreamSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, "");
    }
}
