/*
 * Turns each explain node into a copy built with plan and for set to false and statement passed as
 * null, using the context as the tracker token source.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Cal.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrExplainReplacer: SingleReplaceAstDelegate<CalExplain, CalExplain, DrToSnowContext>
	{
		protected override CalExplain NewNode(CalExplain node, DrToSnowContext ctx)
		{
            return node.Copy(
				plan: false,
				@for: false, 
				statement: null, 
				trackerTokenSource: ctx);
        }
	}
}
