/*
 * Attaches a cursor usage warning to Oracle MERGE statements met while a FORALL pattern
 * transformation is active. It skips them when the cursor query is given by name, the case in
 * which the temporary-table statement added ahead of the loop's DML carries the warning instead.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllMergeStatementReplacer : OraToSSSingleReplaceAstDelegate<OraMergeStatement, OraMergeStatement, OraForAllToSnowContext>
{

	private readonly IOraCursorUsagesUtils OraCursorUsagesUtils;

	[ImportingConstructor]
	public OraToSSForAllMergeStatementReplacer(
        [System.ComponentModel.Composition.Import(AllowDefault = true)] IOraCursorUsagesUtils oraCursorUsagesUtils)
	{
		OraCursorUsagesUtils = oraCursorUsagesUtils;
	}

	// We want to execute it only if we have pattern transformation.
	protected override bool CustomIsApplicable(OraMergeStatement node, OraForAllToSnowContext context)
		=> context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Pattern
		&& context.ForAllPattern?.CursorQuery is not AnsiSql.AST.ISqlName;

	protected override OraMergeStatement NewNode(
			OraMergeStatement node,
			OraForAllToSnowContext ctx)
		=> OraCursorUsagesUtils.AddWarning(node, ctx);
}
