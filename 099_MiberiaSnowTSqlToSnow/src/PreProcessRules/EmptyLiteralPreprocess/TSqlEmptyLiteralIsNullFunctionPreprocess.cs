/*
 * For ISNULL calls whose second argument is the literal '', tags that literal with the type
 * resolved for the first argument. Calls to other functions return at once, compared
 * case-insensitively by name.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlEmptyLiteralIsNullFunctionPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            if (!FunctionArgumentUtils.GetFunctionName(node, NameFormat.Original)
                .Equals("ISNULL", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // The first argument decides the type. In ISNULL(@qty, ''), for example, the literal
            // is tagged with the type of @qty.
            var leftExpr = FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[0])?.Expr;
            var dataType = TSqlTypeSolver.Instance.GetType(leftExpr,
                key => ctx.SymbolResolver.GetSymbol(key));
            var rightExpr = FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[1])?.Expr;
            var isEmptyLiteral = rightExpr is SqlLiteralExpr { Literal.Text: "''" };
            // No decoration happens when the first argument's type cannot be resolved.
            if (dataType is not null && isEmptyLiteral && rightExpr is not null)
            {
                TSqlDecorations.SetIsDataTypeEmptyString(rightExpr, ctx.ItemInstance!, dataType);
            }
        }
    }
}
