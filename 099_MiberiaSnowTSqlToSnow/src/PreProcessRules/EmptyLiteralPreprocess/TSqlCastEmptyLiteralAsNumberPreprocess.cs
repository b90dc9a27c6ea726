/*
 * Flags the operand of a CAST when that operand is the empty string literal '' and the enclosing
 * cast specification has a type that AnsiTypeSolver can resolve. The resolved type is stored as a
 * decoration on the operand.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCastEmptyLiteralAsNumberPreprocess
    : BaseSearchAstDelegate<SqlCastOperand, TSqlPreProcessContext>
{
    protected override void Visit(SqlCastOperand node, TSqlPreProcessContext ctx)
    {
        var isNull = false;

        // Only the exact literal text '' counts, with two quotes and nothing between them, so a
        // literal holding a space leaves the flag false.
        if (node.Operand.Value is SqlLiteralExpr sqlLiteralExpr
            && sqlLiteralExpr.Literal.Text.Equals("''"))
            isNull = true;

        var castSpecification = ctx.Parent as SqlCastSpecification;
        var type = AnsiTypeSolver.Instance.GetType(castSpecification as SqlExpr);

        // No decoration is set when the literal is not empty or when the type cannot be resolved.
        if (isNull && type is not null)
            TSqlDecorations.SetIsDataTypeEmptyString(node.Operand.Value1, ctx.ItemInstance, type);
    }
}
