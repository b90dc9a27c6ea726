/*
 * On the third pass, records each call whose name resolves to a function symbol: its argument
 * types are resolved and stored in the usages inventory under the function's full name with the
 * current iteration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Represents a loader for PyFuncCallUsages nodes.
/// </summary>
[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class PyFuncCallUsagesLoader : PyLoaderDelegate<PyFuncCall>
{
    protected override void Visit3(
        PyFuncCall node,
        IPyLoaderContext ctx)
    {
        var funcCallName = node.GetName();
        var symbol = ctx.SymbolResolver.GetSymbol(funcCallName) as PyFunctionSymbol;
        if (symbol != null)
        {
            // An argument whose type can't be resolved is recorded as "any"; for f(x, 1) with x
            // unresolved, the first entry is "any".
            var argTypes = ctx.SymbolResolver.ResolveTypes(node.Arguments.Value)
                .Select(t => t?.FullName ?? "any").ToArray();
            ctx.UsagesInventory.AddUsage(symbol.FullName, argTypes, ctx.Iteration);
        }
    }
}
