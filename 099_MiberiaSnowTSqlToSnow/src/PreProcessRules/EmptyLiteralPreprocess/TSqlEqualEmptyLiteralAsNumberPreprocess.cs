/*
 * Tags a '' literal on the right of an equality with the type resolved for the left operand, as in
 * x = ''. A '' written on the left side is not handled here.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlEqualEmptyLiteralAsNumberPreprocess : BaseSearchAstDelegate<SqlEql, TSqlPreProcessContext>
    {
        protected override void Visit(SqlEql node, TSqlPreProcessContext ctx)
        {
            var leftExpr = node.Left;
            var rightExpr = node.Right;
            // The type is resolved even when the right side is not ''. A null result skips the
            // decoration.
            var dataType = TSqlTypeSolver.Instance.GetType(leftExpr,
                key => ctx.SymbolResolver.GetSymbol(key));
            if (rightExpr is SqlLiteralExpr { Literal.Text: "''" } && dataType is not null)
            {
                TSqlDecorations.SetIsDataTypeEmptyString(rightExpr, ctx.ItemInstance!, dataType);
            }
        }
    }
}
