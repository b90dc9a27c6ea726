/*
 * Replaces a member access that resolves to a constant of a package with a single flat name, at
 * very low priority. For example, PKG.MAX_ROWS becomes PKG_MAX_ROWS.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSConstantExpressionReplacer : OraToSSSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

	protected override bool CustomIsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
	{
		return OraConstantsAndVariablesUtils.IsPackageConstant(
			node,
			context.SymbolResolver,
			context.CurrentPackageName,
			context.ProcedureOrFunctionName);
	}

	protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
	{
		// Every dot in the identifier form becomes an underscore, so nested qualifiers flatten
		// too.
		var formattedName = node.GetName(NameFormat.AsIdentInputValue).Replace(".", "_");
		return Sql.SingleNameExpr(formattedName);
	}
}
