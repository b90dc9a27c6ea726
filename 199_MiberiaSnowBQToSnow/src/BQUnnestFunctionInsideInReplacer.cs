/*
 * Claims Unnest calls that sit directly under an IN predicate and returns them unchanged. The name
 * check is ordinal, so its case must match FunctionNames.Unnest exactly.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQUnnestFunctionInsideInReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context) => context.Parent is SqlInPredicate && node.GetNodeName().Equals(FunctionNames.Unnest, StringComparison.Ordinal);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx) => node;
    }
}
