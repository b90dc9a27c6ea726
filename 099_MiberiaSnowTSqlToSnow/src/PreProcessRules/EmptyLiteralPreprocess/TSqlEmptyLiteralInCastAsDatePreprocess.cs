/*
 * Marks a '' literal used as a CAST operand with the type the cast resolves to. Operands whose
 * parent is not a CAST specification are ignored.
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
    public class TSqlEmptyLiteralInCastAsDatePreprocess : BaseSearchAstDelegate<SqlCastOperand, TSqlPreProcessContext>
    {
        private const string EmptyLiteral = "''";

        protected override void Visit(SqlCastOperand node, TSqlPreProcessContext ctx)
        {
            var castAsParent = ctx.Parent as SqlCastSpecification;
            if (castAsParent is not null)
            {
                // The type is resolved from the whole CAST specification, that is its AS target,
                // not from the literal.
                var dataType = TSqlTypeSolver.Instance.GetType(castAsParent, resolver =>
                ctx.SymbolResolver.GetSymbol(resolver));
                // The match is on the literal text with its quotes, so only exactly '' qualifies.
                var isEmptyLiteral = node.Operand.Value is SqlLiteralExpr { Literal.Text: EmptyLiteral };
                if (dataType is not null && isEmptyLiteral) {
                    TSqlDecorations.SetIsDataTypeEmptyString(node.Operand.Value1, ctx.ItemInstance!, dataType);
                }
            }
        }
    }
}
