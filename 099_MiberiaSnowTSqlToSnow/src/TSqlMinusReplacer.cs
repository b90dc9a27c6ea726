/*
 * Replaces a subtraction with a call to SUBTRACT_TIMESTAMP_TZ_UDF when the subtraction resolves to
 * a date/time type, passing the left and right operands in their source order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlMinusReplacer : TSqlSingleReplaceAstDelegate<SqlMinus, SqlExpr, TSqlToSnowContext>
    {
        private const string SubtractTimestampUdf = "SUBTRACT_TIMESTAMP_TZ_UDF";

        protected override bool IsApplicable(SqlMinus node, TSqlToSnowContext context)
        {
            // Symbols are resolved through the context, and IsApplicable is false when the type
            // solver returns null.
            var type = TSqlTypeSolver.Instance.GetType(node, key => context.SymbolResolver.GetSymbol(key));
            return type != null && type.Value.IsDateTime();
        }

        protected override SqlExpr NewNode(SqlMinus node, TSqlToSnowContext ctx)
        {
            var args = new System.Collections.Generic.List<SqlArgumentBase>
            {
                Sql.Argument(node.Left),
                Sql.Argument(node.Right),
            };

            // When the context has no UdfManager, the replacement is null.
            return ctx.UdfManager?.GetUdfInvocation(SubtractTimestampUdf, Sql.ArgumentList(args), ctx);
        }
    }
}
