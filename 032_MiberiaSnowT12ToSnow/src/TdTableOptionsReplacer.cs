using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Removes every table options clause from the output.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTableOptionsReplacer : TdSingleReplaceAstDelegate<TdOptions, TdOptions, T12ToSnowReplacerContext>
    {
		protected override void BeforeChildren(TdOptions node, T12ToSnowReplacerContext ctx)
		{
			// Children are still visited before the removal, so nested replacers keep running.
			ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
		}

		protected override TdOptions NewNode(TdOptions node, T12ToSnowReplacerContext ctx)
		{
            // All casses that match this delegate (Options construct) are not supported and will be deleted
            return null;
		}
	}
}
