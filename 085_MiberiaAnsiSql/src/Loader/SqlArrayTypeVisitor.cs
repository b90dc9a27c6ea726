using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// Marks the context while children of an array type are visited so other loaders can tell they are
/// inside an array type definition.
/// </summary>
[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlArrayTypeVisitor : SearchAstDelegate<SqlArrayType,SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void BeforeChildren(SqlArrayType node, SqlSymbolLoaderContext ctx)
    {
        // The flag is a plain bool, not a counter, so leaving a nested array type clears it for
        // the enclosing one too.
        ctx.IsInsideArrayTypeDefinition = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlArrayType node, SqlSymbolLoaderContext ctx)
    {
        // Cleared before the base call, mirroring the set before the base call on entry.
        ctx.IsInsideArrayTypeDefinition = false;
        base.AfterChildren(node, ctx);
    }
}
