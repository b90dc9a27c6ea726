using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess
{
    /// <summary>
    /// Marks a call to a user-defined function, made inside a function that
    /// returns a table, whose arguments may carry a value from the caller.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCallerBoundArgumentCallPreprocess
        : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// The cheap context checks run before walking the ancestors, and a call with no argument
        /// list is never marked.
        /// </summary>
        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlPreProcessContext ctx) =>
            ctx.IsInsideFunction
            && node.ArgumentList != null
            && ctx.SymbolResolver != null
            && IsInTableFunction(ctx);

        /// <summary>
        /// Whether the nearest enclosing function with a <c>RETURNS</c> clause
        /// returns something other than a plain data type.
        /// </summary>
        private static bool IsInTableFunction(TSqlPreProcessContext ctx)
        {
            // The walk stops at the first function with a RETURNS clause, so an inner scalar
            // function hides an outer table function.
            foreach (Zenletia.Common.AST.Compound ancestor in ctx.GetParents())
            {
                if (ancestor is not SqlCreateFunction function
                    || !function.ReturnsClause.HasValue)
                {
                    continue;
                }

                return function.ReturnsClause.Value.ReturnsType
                    is not SqlReturnsDataType;
            }

            // No enclosing function with a RETURNS clause means the call is not in a table
            // function.
            return false;
        }

        protected override void EnterNodeLogic(
            SqlFunctionExpr node,
            TSqlPreProcessContext ctx)
        {
            // The call is marked only when both hold: it resolves to a user-defined function, and
            // its arguments may carry a caller value judged from the enclosing nodes.
            if (ctx.TypeSolver.IsUserDefinedFunction(
                    node,
                    key => ctx.SymbolResolver.GetSymbol(key, null, default),
                    out _)
                && TSqlCallerBoundArgumentDetector.MayCarryCallerValue(
                    node.ArgumentList,
                    ctx.GetParents(),
                    ctx.SymbolResolver.KeyFactory))
            {
                TSqlDecorations.MarkAsCallerBoundArgumentCall(
                    node,
                    ctx.ItemInstance);
            }
        }
    }
}
