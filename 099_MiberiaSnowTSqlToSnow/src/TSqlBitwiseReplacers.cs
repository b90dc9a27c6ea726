/*
 * Rewrites T-SQL bitwise AND, OR and exclusive-or nodes into Snowflake function calls named
 * BITAND, BITOR and BITXOR. Each replacer passes TSqlBitwiseCallBuilder the function name, both
 * operands, the context's original node and the EWI processor, and that builder produces the call.
 * Both classes carry exports under "TSql->Snow" and "Sy->Snow".
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBitwiseReplacer : TSqlSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// The only keys are LogicalAnd and LogicalOr, so the lookup in NewNode throws
        /// KeyNotFoundException for any other operator kind.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.AST.Operator, string> bitwiseOperators = new()
        {
            { Miberia.AnsiSql.AST.Operator.LogicalAnd, "BITAND" },
            { Miberia.AnsiSql.AST.Operator.LogicalOr, "BITOR" }
        };

        protected override bool IsApplicable(SqlCalculationOperation node, TSqlToSnowContext context)
        {
            return node is SqlLogicalAnd || node is SqlLogicalOr;
        }

        protected override SqlExpr NewNode(SqlCalculationOperation node, TSqlToSnowContext ctx)
        {
            var binOp = (SqlBinaryOperation)node;
            return TSqlBitwiseCallBuilder.Build<SqlCalculationOperation>(bitwiseOperators[binOp.Operator.Kind], binOp.Left, binOp.Right, ctx.OriginalNode, ctx, EwiProcessor);
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlBitwiseXorReplacer : TSqlSingleReplaceAstDelegate<TSqlBitwiseExclusiveOr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// With no IsApplicable override, this replacer leaves the choice of which
        /// TSqlBitwiseExclusiveOr nodes to rewrite to the base class.
        /// </summary>
        protected override SqlExpr NewNode(TSqlBitwiseExclusiveOr node, TSqlToSnowContext ctx)
        {
            return TSqlBitwiseCallBuilder.Build<TSqlBitwiseExclusiveOr>("BITXOR", node.Left, node.Right, ctx.OriginalNode, ctx, EwiProcessor);
        }
    }
}
