using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.Collections.Generic;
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

    private readonly Stack<bool> _previousInsideArray = new Stack<bool>();

    protected override void BeforeChildren(SqlArrayType node, SqlSymbolLoaderContext ctx)
    {
        // The flag is a plain bool, so its previous value is saved and restored on leaving, which
        // keeps it set for an enclosing array type.
        _previousInsideArray.Push(ctx.IsInsideArrayTypeDefinition);
        ctx.IsInsideArrayTypeDefinition = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlArrayType node, SqlSymbolLoaderContext ctx)
    {
        // Restored before the base call, mirroring the set before the base call on entry.
        ctx.IsInsideArrayTypeDefinition = _previousInsideArray.Count > 0 && _previousInsideArray.Pop();
        base.AfterChildren(node, ctx);
    }
}
