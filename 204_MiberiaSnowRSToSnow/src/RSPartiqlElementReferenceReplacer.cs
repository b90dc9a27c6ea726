/*
 * Rewrites a dotted name that RSDecorations marks as a PartiQL element reference into a Snowflake
 * path. The first name becomes the owner of VALUE, and the remaining names are appended through
 * RSPartiqlPathUtils.AppendLowerCaseKeys.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSPartiqlElementReferenceReplacer : SingleReplaceAstDelegate<SqlExprName, SqlExpr, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(SqlExprName node, RSToSnowContext context)
	{
		return RSDecorations.IsPartiqlElementReference(node, context.ItemInstance);
	}

	protected override SqlExpr NewNode(SqlExprName node, RSToSnowContext ctx)
	{
		// For e.B.C, names is [e, B, C]; e.VALUE becomes the base and B and C are handed to
		// AppendLowerCaseKeys. At least one name is assumed to be present.
		var names = node.Names.ToList();
		SqlQualifiedNameExpr value = Sql.QualifiedNameExpr(Sql.SingleNameExpr(names[0]), Sql.SingleNameExpr("VALUE"));
		return RSPartiqlPathUtils.AppendLowerCaseKeys(value, names.Skip(1));
	}
}
