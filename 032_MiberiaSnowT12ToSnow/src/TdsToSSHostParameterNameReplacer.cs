/*
 * Replaces a host parameter name in script units with the column expression that the context maps
 * to the parameter's simple name. Applicability requires that key in LayoutFieldColumnExpressions,
 * so the lookup in NewNode finds a mapped value instead of the default.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSHostParameterNameReplacer : TdSingleReplaceAstDelegate<SqlHostParameterName, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlHostParameterName node, T12ToSnowReplacerContext context) 
            => context.IsScript && context.LayoutFieldColumnExpressions.ContainsKey(node.GetName(NameFormat.Simple));

        protected override SqlExpr NewNode(SqlHostParameterName node, T12ToSnowReplacerContext ctx) 
            => ctx.LayoutFieldColumnExpressions.GetValueOrDefault(node.GetName(NameFormat.Simple));
    }
}
