/*
 * Rewrites a simple SQL name that contains an external parameter into a new simple name. The
 * shared utilities convert the parameters in its text to CLI syntax. It runs at medium priority as
 * a single-node replacer.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    class TdsToSSExternalParamSimpleNameReplacer : TdSingleReplaceAstDelegate<SqlName, SqlName, T12ToSnowReplacerContext>
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        public override PriorityLevel SCPriority { get => PriorityLevel.SC_MED; }

        protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context)
        {
            // Error nodes, and any SqlName that is not a SqlSimpleName, are rejected before the
            // name text is checked.
            if(node.IsError || node is not SqlSimpleName)
            {
                return false;
            }

            return TdsToSnowExternalParamReplacingUtils.ContainsExternalParam(node.GetName(), context);
        }

        protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
        {
            // Unlike the applicability check, the conversion does not consult the context; it
            // works on the name text alone.
            var text = TdsToSnowExternalParamReplacingUtils.ConvertExternalParamsToCliSyntax(node.GetName());
            return Sql.SimpleName(text);
        }
    }
}
