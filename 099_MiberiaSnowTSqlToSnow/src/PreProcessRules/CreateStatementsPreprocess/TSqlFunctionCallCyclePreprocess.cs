/*
 * Builds a call graph between user-defined functions. For each function call expression inside a
 * function body, it resolves the symbol of the enclosing CREATE FUNCTION and the symbol of the
 * called function. It then adds a caller-to-callee edge to the context's shared FunctionCallCycles
 * graph and decorates the call with both identities. Identities combine database, schema and name
 * keys, so functions that share a name in different schemas stay distinct. Calls that are not
 * user-defined, or whose symbols cannot be resolved, add nothing.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

/// <summary>
/// Records user-defined function calls found in function bodies in the shared FunctionCallCycles graph
/// and decorates each call with the calling and called function identities.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionCallCyclePreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    /// <summary>
    /// Only calls made inside a function, with a cycle graph and a symbol resolver present, reach
    /// Visit.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        => ctx.IsInsideFunction && ctx.FunctionCallCycles != null && ctx.SymbolResolver != null;

    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        ITSqlFunctionCallCycles functionCallCycles = ctx.FunctionCallCycles;
        if (functionCallCycles == null)
        {
            return;
        }

        // The nearest CREATE FUNCTION among the context's parents is taken as the caller.
        SqlCreateFunction currentFunction = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx);
        if (currentFunction == null)
        {
            return;
        }

        var currentFunctionSymbol = ctx.SymbolResolver.GetSymbol<IFunctionSymbol>(currentFunction);
        // Both a caller symbol and a resolved callee are required; calls for which
        // IsUserDefinedFunction is false add no edge.
        if (currentFunctionSymbol == null
            || !ctx.TypeSolver.IsUserDefinedFunction(
                node,
                key => ctx.SymbolResolver.GetSymbol(key),
                out _,
                out var calledFunction)
            || calledFunction == null)
        {
            return;
        }

        var currentFunctionIdentity = GetFunctionIdentity(currentFunctionSymbol, ctx.SymbolResolver.KeyFactory);
        var calledFunctionIdentity = GetFunctionIdentity(calledFunction, ctx.SymbolResolver.KeyFactory);
        functionCallCycles.AddCall(currentFunctionIdentity, calledFunctionIdentity);
        TSqlDecorations.SetUserFunctionCall(node, ctx.ItemInstance, currentFunctionIdentity, calledFunctionIdentity);
    }

    /// <summary>
    /// A missing database or schema name becomes an empty key, and a null key from the factory is
    /// replaced by an empty SymbolKey. The identity therefore always holds three entries: database,
    /// schema and the function's own key.
    /// </summary>
    private static Miberia.Common.SymbolTable.Interfaces.ISymbolKey GetFunctionIdentity(
        IFunctionSymbol function,
        SqlSymbolKeyFactory keyFactory)
        => new Miberia.Common.SymbolTable.QualifiedSymbolKey([
            keyFactory.CreateKey(function.DatabaseName ?? string.Empty)
                ?? new Miberia.Common.SymbolTable.SymbolKey(string.Empty),
            keyFactory.CreateKey(function.SchemaName ?? string.Empty)
                ?? new Miberia.Common.SymbolTable.SymbolKey(string.Empty),
            function.Key
        ]);
}
