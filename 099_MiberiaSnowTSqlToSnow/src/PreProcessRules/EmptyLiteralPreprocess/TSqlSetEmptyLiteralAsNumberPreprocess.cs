/*
 * Tags a '' literal assigned by SET @variable = '' with the variable's type, looked up by name
 * through the symbol resolver.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetEmptyLiteralAsNumberPreprocess : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlSetLocalVariableStatement node, TSqlPreProcessContext ctx)
        {
            // Despite its name, rightExpr holds the variable being assigned, which is the left
            // side of the SET.
            var rightExpr = node.VariableName;
            var expr = node.Expr.Value;
            var dataType = TSqlTypeSolver.Instance.GetTypeByName(rightExpr, key => ctx.SymbolResolver.GetSymbol(key));
            // Nothing is tagged when the variable's type cannot be resolved or the assigned value
            // is not exactly ''.
            if (expr is SqlLiteralExpr { Literal.Text: "''" } && dataType is not null)
            {
                TSqlDecorations.SetIsDataTypeEmptyString(expr, ctx.ItemInstance!, dataType);
            }
        }
    }
}
