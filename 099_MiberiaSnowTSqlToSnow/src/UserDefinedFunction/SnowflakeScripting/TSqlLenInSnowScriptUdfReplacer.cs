/*
 * Rewrites single-argument LEN calls through TSqlLenFunctionReplacerHelper.ReplaceWithLength, but
 * only while the context is inside a SnowScript UDF or is emitting an inline SQL UDF body.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Replaces LEN(x) calls in SnowScript UDFs and inline SQL UDF bodies with LENGTH(x).
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLenInSnowScriptUdfReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Function100;

        /// <summary>
        /// Only function calls keyed by the name LEN reach IsApplicable.
        /// </summary>
        protected override object SelectionKey => "LEN";

        /// <summary>
        /// Either context flag is enough on its own; calls with zero or several arguments are left
        /// as they are.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
			(context.IsUdfUseInSnowScriptUDF || context.ShouldEmitInlineSqlUdfBody) && node.ArgumentList.Arguments.Count == 1;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
            TSqlLenFunctionReplacerHelper.ReplaceWithLength(node, ctx);
    }
}
