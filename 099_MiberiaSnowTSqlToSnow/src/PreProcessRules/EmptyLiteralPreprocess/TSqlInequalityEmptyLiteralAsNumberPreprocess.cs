/*
 * Handles the not-equal forms of comparison, checking both sides so that '' is tagged whether it
 * is written first or second. The literal is tagged only when the other operand's type passes
 * ConvertsEmptyStringToZero. Unlike the equality rule, it uses the context's type solver and
 * filters out some character types.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.EmptyLiteralPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlInequalityEmptyLiteralAsNumberPreprocess
        : BaseSearchAstDelegate<SqlComparisonOperation, TSqlPreProcessContext>
    {
        protected override void Visit(SqlComparisonOperation node, TSqlPreProcessContext ctx)
        {
            // Other comparisons, such as < or =, return here; only SqlNotEq and SqlDifferent pass.
            if (node is not SqlNotEq and not SqlDifferent)
            {
                return;
            }

            // Both orders are tried: a '' on the right takes the left operand's type, and vice
            // versa.
            MarkNumericEmptyLiteral(node.Right, node.Left, ctx);
            MarkNumericEmptyLiteral(node.Left, node.Right, ctx);
        }

        private void MarkNumericEmptyLiteral(SqlExpr candidate, SqlExpr other, TSqlPreProcessContext ctx)
        {
            if (candidate is not SqlLiteralExpr { Literal.Text: "''" })
            {
                return;
            }

            var dataType = ctx.TypeSolver.GetType(other, key => ctx.SymbolResolver.GetSymbol(key), null, true);
            if (!ConvertsEmptyStringToZero(dataType))
            {
                return;
            }

            TSqlDecorations.SetIsDataTypeEmptyString(candidate, ctx.ItemInstance, dataType);
        }

        /// <summary>
        /// Char and NVarchar are excluded explicitly, and Varbinary is accepted. Any other type is
        /// accepted only if IsIsNumeric reports it numeric. A null type never qualifies.
        /// </summary>
        private static bool ConvertsEmptyStringToZero(SqlSymbolType? dataType)
        {
            if (dataType is null)
            {
                return false;
            }

            return dataType.Value switch
            {
                SqlType.Char or SqlType.NVarchar => false,
                SqlType.Varbinary => true,
                _ => dataType.Value.IsIsNumeric()
            };
        }
    }
}
