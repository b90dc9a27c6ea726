#region Usings

using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

#endregion

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces Teradata's BYTES function with equivalent Snowflake LENGTH functionality.
    /// </summary>
    /// <remarks>
    /// The replacer identifies BYTES functions and replaces them with LENGTH, adding a warning
    /// when the argument is a BYTE column.
    /// </remarks>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdBytesFunctionReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Determines if the node represents a BYTES function.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Both "bytes" and "byte" spellings are accepted, ignoring case.
            var name = node.GetFunctionName();
            return name.Equals("bytes", StringComparison.OrdinalIgnoreCase)||
                name.Equals("byte", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces the Teradata BYTES function with Snowflake's LENGTH function.
        /// </summary>
        /// <param name="node">The Teradata BYTES function node.</param>
        /// <param name="ctx">The SQL to Snow's context.</param>
        /// <returns>The equivalent Snowflake LENGTH function node.</returns>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The copy keeps the original arguments and only swaps the function name to LENGTH, so
            // BYTES(x) becomes LENGTH(x).
            var result = node.Copy(
                SqlEmit.Instance.SingleNameExpr("LENGTH"),
                null);

            // Only the first argument is inspected; a call with no arguments is not guarded here.
            var argument = node.ArgumentList.Arguments.First.GetExpression();
            if (ParameterIsByteColumn(argument, ctx))
            {
                result = GenerateBytesFunctionBehaviorWarning(result, ctx);
            }
            return result;
        }

        private SqlFunctionExpr GenerateBytesFunctionBehaviorWarning(
            SqlFunctionExpr node, 
            T12ToSnowReplacerContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.T12_21_BytesFunctionBehavior);
            return node;
        }

        private bool ParameterIsByteColumn(SqlExpr argument, T12ToSnowReplacerContext ctx)
        {
            // Only a bare column name can be resolved to a symbol; any other expression, such as a
            // cast or literal, never gets the warning.
            if (argument is not SqlSingleNameExpr expr) return false;

            var symbol = SymbolUtils.GetSymbol<IColumnSymbol>(ctx, expr.Name.Text);

            // A missing symbol yields null here, so an unresolved name gives no warning instead of
            // throwing.
            var typename = ((ISqlTypeSymbol)symbol)?.Type;
            // The type name check is case-sensitive and exact, so only a type named "BYTE"
            // matches.
            return typename != null && typename.Name == "BYTE";
        }
    }
}
