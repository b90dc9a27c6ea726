/*
 * Strips colon-prefixed names, turning a reference such as ":p_id" into the simple name "p_id".
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzColonNameReplacer : SingleReplaceAstDelegate<SqlName, SqlName, NzToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.DataTypeReplacer;

        protected override bool IsApplicable(SqlName node, NzToSnowContext context)
        {
            var name = node.GetName(NameFormat.NoQuotes);
            // A name that both starts and ends with double quotes is left alone even when it
            // starts with a colon.
            return !CommonUtils.StartsAndEndsWithDoubleQuotes(name) &&
                   name.StartsWith(':');
        }

        protected override SqlName NewNode(SqlName node, NzToSnowContext ctx)
        {
            // Replace removes every colon, not just the first one, so ":a:b" becomes "ab".
            return Sql.SimpleName(node.GetName(NameFormat.NoQuotes).Replace(":", String.Empty));
        }
    }
}
