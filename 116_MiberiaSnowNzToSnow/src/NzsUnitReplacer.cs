/*
 * Handles every NzsUnit scope without rewriting it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Netezza.Script.Ast;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow
{
	[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
	public class NzsUnitReplacer : ScopeReplaceAstDelegate<NzsUnit, NzsUnit, NzToSnowContext>
	{
		/// <summary>
		/// The node is handed back unchanged and true is returned, so every unit reports a
		/// replacement that is the unit itself.
		/// </summary>
		protected override bool ReplaceScope(NzsUnit node, NzToSnowContext ctx, out NzsUnit result)
		{
			result = node;
			return true;
		}
	}
}
