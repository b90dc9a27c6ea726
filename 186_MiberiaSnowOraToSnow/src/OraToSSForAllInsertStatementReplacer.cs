/*
 * Attaches a cursor usage warning to INSERT statements met while a FORALL pattern transformation
 * is active. It does nothing when the cursor query is given by name. In that case the replacer
 * that builds the temporary table adds its own warning.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllInsertStatementReplacer : OraToSSSingleReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement, OraForAllToSnowContext>
{
	private readonly IOraCursorUsagesUtils OraCursorUsagesUtils;

	[ImportingConstructor]
	public OraToSSForAllInsertStatementReplacer(
        [Import(AllowDefault = true)] IOraCursorUsagesUtils oraCursorUsagesUtils)
	{
		OraCursorUsagesUtils = oraCursorUsagesUtils;
	}

	// We want to execute it only if we have pattern transformation.
	protected override bool CustomIsApplicable(SqlInsertStatement node, OraForAllToSnowContext context)
		=> context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Pattern
		&& context.ForAllPattern?.CursorQuery is not ISqlName;

	protected override SqlInsertStatement NewNode(
			SqlInsertStatement node,
			OraForAllToSnowContext ctx)
		=> OraCursorUsagesUtils.AddWarning(node, ctx);
}
