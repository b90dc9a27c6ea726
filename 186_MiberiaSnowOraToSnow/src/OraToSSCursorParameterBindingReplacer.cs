/*
 * Applies only while the FORALL context holds a pattern whose transformation is Pattern. A single
 * name is replaced when it is a key of the pattern's CursorParameters map. Both methods read the
 * name in the same identifier form, so the check and the lookup agree.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rewrites bare references to a FORALL statement's cursor parameters to the expression bound for
/// the current iteration.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCursorParameterBindingReplacer : OraToSSSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraForAllToSnowContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

	protected override bool CustomIsApplicable(SqlSingleNameExpr node, OraForAllToSnowContext context)
	{
		var pattern = context.ForAllPattern;
		if (pattern is null)
		{
			return false;
		}

		var name = node.GetName(NameFormat.AsIdentInputValue);
		return pattern.ForAllTransformation == ForAllTransformation.Pattern &&
			(pattern.CursorParameters?.ContainsKey(name) ?? false);
	}

	protected override SqlExpr NewNode(SqlSingleNameExpr node, OraForAllToSnowContext ctx)
	{
		var name = node.GetName(NameFormat.AsIdentInputValue);
		// CustomIsApplicable has already confirmed that this key is present, so the indexer finds
		// it.
		return ctx.ForAllPattern.CursorParameters[name];
	}
}
