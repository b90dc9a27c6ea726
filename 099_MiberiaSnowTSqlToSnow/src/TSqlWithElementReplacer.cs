/*
 * Registered under both contracts, this replacer returns the WITH element itself and reports
 * success, so every element passes through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithElementReplacer : TSqlScopeReplaceAstDelegate<SqlWithElement, SqlWithElement, TSqlToSnowContext>
    {
        protected override bool ReplaceScope(SqlWithElement node, TSqlToSnowContext ctx, out SqlWithElement result)
        {
            result = node;
            return true;
        }
    }
}
