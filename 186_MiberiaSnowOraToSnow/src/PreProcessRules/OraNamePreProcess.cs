using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
	/// <summary>
	/// Manages conversion of names representing variables.
	/// Applies to all names. Takes care of selecting which names match package variable format
	/// as well declaring decorations in those cases.
	/// </summary>
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class OraNamePreProcess : BaseSearchAstDelegate<SqlName, OraPreprocessContext>
	{
		/// <summary>
		/// Only a name whose parent is not a dotted name is checked; the whole dotted name is
		/// checked as one unit.
		/// </summary>
		protected override void EnterNodeLogic(SqlName node, OraPreprocessContext ctx)
		{
			// avoid entering nested children by searching
			if (ctx.Parent is not SqlDotName)
			{
				OraPackageVariablesTransformationUtils.DecorateIfIsPackageVariable(node, ctx);
				// Children are skipped so the parts of a name are not checked again as separate
				// names.
				ctx.Visitor.SkipChildren(true);
			}
			base.EnterNodeLogic(node, ctx);
		}
	}
}
