/*
 * Two delegates cooperate during SYSEXECSQL conversion inside a CREATE TABLE. The ident name
 * option delegate sets a context flag while its children are visited and clears it afterwards. The
 * templated name delegate claims names only while that flag is set. Both return the node they
 * receive as the replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSysExecSqlIdentNameOptionReplacer : BaseReplaceAstDelegate<TdIdentNameOption, TdIdentNameOption, T12ToSnowReplacerContext>
    {
		protected override void BeforeChildren(TdIdentNameOption node, T12ToSnowReplacerContext ctx)
        {
            //Keep context information when a SYSexec is being processed and an IdentNameOption is detected
            ctx.IsInsideSysExecSqlIdentNameOption = true;
			base.BeforeChildren(node, ctx);
		}

		protected override void AfterChildren(TdIdentNameOption node, T12ToSnowReplacerContext ctx)
		{
			// Clearing the flag after the children ensures that templated names outside this
			// option are not claimed.
			ctx.IsInsideSysExecSqlIdentNameOption = false;
			base.AfterChildren(node, ctx);
		}

		protected override bool IsApplicable(TdIdentNameOption node, T12ToSnowReplacerContext ctx)
        {
            // The option is claimed only when it appears inside a SYSEXECSQL call and a CREATE
            // TABLE at the same time.
            return ctx.IsInsideCallSysExecSql && ctx.IsInCreateTable;
		}

        protected override bool Replace(TdIdentNameOption node, T12ToSnowReplacerContext ctx, out TdIdentNameOption result)
        {
            // Returning the same node with true means the option is matched but left as it is.
            result = node;
			return true;
		}
	}

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSysExecSqlIdentNameReplacer : BaseReplaceAstDelegate<TdBashTemplatedName, TdBashTemplatedName, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdBashTemplatedName node, T12ToSnowReplacerContext ctx)
        {
            // This depends on the flag being set by
            // TdSysExecSqlIdentNameOptionReplacer.BeforeChildren before child names are visited.
            return ctx.IsInsideSysExecSqlIdentNameOption;
		}

        protected override bool Replace(TdBashTemplatedName node, T12ToSnowReplacerContext ctx, out TdBashTemplatedName result)
        {
			result = node;

			return true;
		}
	}

}
