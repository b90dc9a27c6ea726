/*
 * Writes execution flow inventory rows for calls that resolve to symbols from the input code. Each
 * row links the scope at the front of the resolver's scope stack to the called symbol.
 * InsertTailFuncCallsRows resolves each tail call against its primary node and hands it to
 * InsertExecutionFlowInventoryRow. That method filters the call, builds the row and writes it
 * through the pre-collector inventories writer.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;

internal static class ExecutionFlowCollectorUtils
{
    internal static void InsertTailFuncCallsRows(
        PyPrimary node,
        IEnumerable<PyTailFuncCall> tailFuncCalls,
        IPreCollectionContext ctx)
    {
        if(!tailFuncCalls.Any())
        {
            return;
        }

        foreach (var tail in tailFuncCalls)
        {
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(tail.FuncCall, node);
            InsertExecutionFlowInventoryRow(
                tail,
                symbol,
                ctx);
        }
    }

    internal static void InsertExecutionFlowInventoryRow(
        IAst node,
        IPySymbol? funcCallSymbol,
        IPreCollectionContext ctx)
    {
        // Only symbols whose origin is the input code pass. A null symbol, a symbol from any other
        // origin, or one named as a special error package returns without a row.
        var isCallToOutsideFile = funcCallSymbol != null && funcCallSymbol.Origin == SparkCommon.Utils.Enums.Origin.InputCode;
        var isSpecialErrorPackage = funcCallSymbol != null && NamesHelper.IsSpecialErrorPackage(funcCallSymbol.FullName);

        if (!isCallToOutsideFile || isSpecialErrorPackage)
        {
            return;
        }

        var funcCallFullName = funcCallSymbol!.FullName;
        // Holds the called symbol's kind as text, from GetScopeType, so the row carries the kind
        // of both the caller scope and the callee.
        var funcCallNormalizedFullName = GetScopeType(funcCallSymbol.FullName, ctx);
        var scopeName = ctx.PySymbolResolver.ScopeStack.First().Item1.ScopeName;
        var scopeSymbol = ctx.PySymbolResolver.GetSymbol(scopeName)!;
        var scopeFullName = scopeSymbol.FullName;
        var scopeType = GetScopeType(scopeFullName, ctx);
        var inventoryRow = new ExecutionFlowInventoryRow(
             SparkFullNameUtils.GetNormalizedFullName(scopeFullName),
             scopeType,
             SparkFullNameUtils.GetNormalizedFullName(funcCallFullName),
             funcCallNormalizedFullName,
             ctx.GetCurrentFileId(true),
             ctx.CurrentNotebookCellId,
             ctx.GetLineNumber(node),
             ctx.GetColumnNumber(node),
             new Guid(ctx.ExecutionId));

        ctx.PyPreCollectorInventoriesWriter.ExecutionFlowInventory.WriteRow(inventoryRow);
    }

    /// <summary>
    /// Looks the full name up again in the resolver and returns the name of its kind, or an empty
    /// string when no symbol is found.
    /// </summary>
    private static string GetScopeType(string symbolFullName, IPreCollectionContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(symbolFullName);
        return symbol?.Kind.ToString() ?? string.Empty;
    }
}
