/*
 * Removes WITH CHECK and WITH NOCHECK clauses by returning null, and records in the context which
 * of the two was seen. The WITH CHECK flag is read and reset by
 * TSqlAlterTableReplacer.AfterChildren, while the NOCHECK flag is reset in its BeforeChildren.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithCheckNoCheckReplacer : TSqlSingleReplaceAstDelegate<TSqlWithCheckNoCheck, TSqlWithCheckNoCheck, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override TSqlWithCheckNoCheck NewNode(TSqlWithCheckNoCheck node, TSqlToSnowContext ctx)
        {
            // The comparison ignores case; any other keyword text falls through to the NOCHECK
            // branch.
            if (node.CheckNoCheck.Text.Equals("CHECK", StringComparison.OrdinalIgnoreCase))
            {
                // Mark when WITH CHECK was removed for EWI decoration in parent Alter Table statement node
                ctx.HasWithCheckClauseRemoved = true;
                return null;
            }
            ctx.HasWithNoCheckClauseRemoved = true;
            return null;
        }
    }
}
