/*
 * Wraps a division in TRUNC when both operands resolve to INTEGER or DATE, so the result keeps
 * only its whole-number part. For example, 7 / 2 becomes TRUNC(7 / 2), which gives 3 rather than
 * 3.5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Newtonsoft.Json;
namespace Miberia.Snow.T12ToSnow.Expressions
{
    /// <summary>
    /// Wraps a division whose operands both resolve to a supported type in a TRUNC function call.
    /// The operand types must be resolved in order for this rule to be applied.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDivExpressionReplacer : TdSingleReplaceAstDelegate<SqlDiv, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string TRUNC = "TRUNC";

        private static readonly HashSet<SqlType> SupportedTypes = new HashSet<SqlType> { SqlType.Integer, SqlType.Date};
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;

        protected override bool IsApplicable(SqlDiv node, T12ToSnowReplacerContext context)
        {
            var leftDataType = TdTypeSolver.Instance.GetType(node.Left, key => context.SymbolResolver.GetSymbol(key));
            var rightDataType = TdTypeSolver.Instance.GetType(node.Right, key => context.SymbolResolver.GetSymbol(key));

            // If either operand's type is unresolved (null), or the left operand is an interval
            // literal, the node is left as it is.
            if ((node.Left is not SqlIntervalLiteral) && 
                (leftDataType != null) && SupportedTypes.Contains(leftDataType.Value) &&
                (rightDataType != null) && SupportedTypes.Contains(rightDataType.Value))
            {
                return true;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlDiv node, T12ToSnowReplacerContext ctx)
        {
            // The original division node itself becomes the only argument of TRUNC; its operands
            // are not rebuilt.
            var argumentsList = new List<SqlArgumentBase>()
            {
                SqlEmit.Argument(node, default, default),
            };

            return SqlEmit.FunctionExpr(
                    SqlEmit.SingleNameExpr(
                            SqlEmit.Ident(TRUNC)
                    ),
                    SqlEmit.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argumentsList))
            );
        }
    }
}
