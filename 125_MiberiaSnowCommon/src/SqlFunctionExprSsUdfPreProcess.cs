/*
 * Classifies each function call inside a function being preprocessed and narrows what the
 * enclosing function can become. A window or aggregate call rules out both script and SQL
 * expression UDFs, a user-defined call rules out only the script UDF, and a call with no symbol
 * rules out the script UDF and flags an unresolved call. Each check that matches also adds text
 * naming the element to the unsupported list, which SqlCreateFunctionPreProcess stores on the
 * function when it exits.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess checks the usage of a compound function, a aggregate function, a user defined function 
    /// and contained functions and decorates the parent function that it contains unsupported elements
    /// for scripting UDF or SQL expression UDF.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlFunctionExprSsUdfPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, PreProcessContext>
    {
        protected override bool IsApplicable(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return ctx.IsInsideFunction;
        }

        protected override void Visit(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // Checks run in order and stop at the first match, so a call is reported under one
            // reason only; e.g. a windowed call whose name is also in the aggregate inventory is
            // listed only as a window function.
            if (IsWindowFunction(node, ctx) || IsAggregateFunction(node, ctx))
            {
                ctx.ToSnowScriptUdf = false;
                ctx.ToSqlExpressionUdf = false;
                return;
            }

            if (IsUserDefinedFunction(node, ctx))
            {
                ctx.ToSnowScriptUdf = false;
                return;
            }

            // Reached only when the call is not user-defined; an unresolved call still leaves the
            // SQL expression UDF flag as it was.
            if (IsSymbolNotFound(node, ctx))
            {
                ctx.ToSnowScriptUdf = false;
                ctx.HasUnresolvedFunctionCall = true;
            }
        }

        private bool IsAggregateFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // A null name becomes empty, and an empty name is never looked up in the inventory.
            var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Qualified) ?? string.Empty;
            if (!string.IsNullOrEmpty(functionName) && ctx.AggregateFunctionsInventory.Contains(functionName))
            {
                ctx.UnsupportedSsUdfElements.Add($"AGGREGATE FUNCTION {functionName}");
                return true;
            }
            return false;
        }

        private bool IsUserDefinedFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            SqlSymbolType symbolType = default;
            // The lambda lets the type solver look up symbols through the context's symbol
            // resolver.
            if (ctx.TypeSolver.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out symbolType))
            {
                ctx.UnsupportedSsUdfElements.Add($"USER-DEFINED FUNCTION {FunctionArgumentUtils.GetFunctionName(node, NameFormat.Qualified) ?? string.Empty}");
                return true;
            }
            return false;
        }

        private bool IsSymbolNotFound(SqlFunctionExpr node, PreProcessContext ctx)
        {
            var symbol = ctx.SymbolResolver.GetSymbol<ISymbol>(node.GetName(), false);
            if (symbol is null) 
            {
                ctx.UnsupportedSsUdfElements.Add($"MISSING FUNCTION SYMBOL {FunctionArgumentUtils.GetFunctionName(node, NameFormat.Qualified) ?? string.Empty}");
                return true;
            }
            return false;
        }

        private bool IsWindowFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // Only composite calls carry post-function clauses such as OVER; a null PostFunctions
            // list counts as no window.
            if (node is not SqlCompositeFunction compositeFunction)
            {
                return false;
            }

            if (compositeFunction.PostFunctions?.Any(postFunc => postFunc is ISqlOverWindowClause) ?? false)
            {
                ctx.UnsupportedSsUdfElements.Add($"WINDOW FUNCTION {FunctionArgumentUtils.GetFunctionName(node, NameFormat.Qualified) ?? string.Empty}");
                return true;
            }
            return false;
        }
    }
}
